/*
 * Runs the built example as a child process for each case, feeding it status, key and button
 * commands, and checks which names are shown and which buttons fire after each frame. Run turns
 * the output into one Frame per frame: index 0 is the frame after Start, and index k is the frame
 * after the k-th command.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Xunit;

//cada prueba corre el ejemplo como lo dice el README y lee lo que se ve tras cada frame
public class ExampleTests
{
    /// <summary>
    /// These strings follow hierarchy order, because shown lists objects in the order the example
    /// creates them under the target.
    /// </summary>
    private const string ArMenu = "mainMenuBtns progMesh mapaMesh ponMesh tallerMesh";
    private const string ArMenuFires = "progBtn mapaBtn ponBtn tallerBtn";
    private const string ArNavFires = "prevBtn nextBtn backtBtn";
    private const string Menu = "menuBtns progMesh mapaMesh ponMesh";

    //shown sin los objetos de los botones virtuales, que siempre están activos
    private record Frame(string Shown, string Fires);

    /// <summary>
    /// Commands are separated by spaces, and each one goes to the example as its own line. Closing
    /// standard input makes ReadLine return null, which ends the example's loop with exit code 0.
    /// </summary>
    private static List<Frame> Run(string manager, string commands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        info.ArgumentList.Add(typeof(Program).Assembly.Location);
        info.ArgumentList.Add(manager);
        using Process process = Process.Start(info);
        process.StandardInput.Write(commands.Replace(' ', '\n'));
        process.StandardInput.Close();
        string[] lines = process.StandardOutput.ReadToEnd().Split('\n');
        process.WaitForExit();
        Assert.Equal(0, process.ExitCode);
        string[] shown = lines.Where(l => l.StartsWith("shown:")).ToArray();
        string[] fires = lines.Where(l => l.StartsWith("fires:")).ToArray();
        // Shown and fires lines are paired by position. Skip(1) drops the "shown:" prefix, and
        // names ending in Btn are the virtual button objects, which are left out.
        return shown.Select((line, i) => new Frame(
            string.Join(" ", line.Split(' ').Skip(1).Where(name => !name.EndsWith("Btn"))),
            fires[i].Substring("fires: ".Length))).ToList();
    }

    [Fact]
    public void ArStartShowsCoverAndMenuAndEveryButtonFires()
    {
        // With no commands, only the frame after Start is printed, so Single holds.
        Frame start = Run("ArMenuManager", "").Single();
        Assert.Equal("portada " + ArMenu, start.Shown);
        Assert.Equal(ArMenuFires + " " + ArNavFires, start.Fires);
    }

    [Fact]
    public void ArFirstTrackingDisablesNavigationOnlyOnce()
    {
        // frames[1] follows the first TRACKED, and frames[4] follows the second one, after ponBtn
        // and NOT_FOUND.
        List<Frame> frames = Run("ArMenuManager", "TRACKED ponBtn NOT_FOUND TRACKED");
        Assert.Equal(ArMenuFires, frames[1].Fires);
        Assert.Equal(ArNavFires, frames[4].Fires);
    }

    [Theory]
    [InlineData("ArMenuManager", ArMenu)]
    [InlineData("MenuManager", Menu)]
    public void ProgramaAndMapa(string manager, string menu)
    {
        List<Frame> frames = Run(manager, "TRACKED progBtn mapaBtn");
        Assert.Equal("programa " + menu, frames[2].Shown);
        Assert.Equal("mapa " + menu, frames[3].Shown);
    }

    [Theory]
    [InlineData("ponBtn", "Ponentes ponente1")]
    [InlineData("tallerBtn", "Talleres taller1")]
    public void ArSectionOpensAtFirstEntry(string button, string section)
    {
        Frame open = Run("ArMenuManager", "TRACKED " + button)[2];
        Assert.Equal(section + " navBtns nextMesh backMesh", open.Shown);
        Assert.Equal(ArNavFires, open.Fires);
    }

    [Fact]
    public void ArBrowsingStopsAtBothEnds()
    {
        // The frames are: 2 ponente1, 3 ponente2, 4 ponente3, 5 still ponente3, 6 ponente2, 7
        // ponente1.
        List<Frame> frames = Run("ArMenuManager", "TRACKED ponBtn nextBtn nextBtn nextBtn prevBtn prevBtn");
        Assert.Equal("Ponentes ponente2 navBtns prevMesh nextMesh backMesh", frames[3].Shown);
        Assert.Equal("Ponentes ponente3 navBtns prevMesh backMesh", frames[4].Shown);
        // Record equality compares both strings, so the third nextBtn must leave the frame
        // unchanged.
        Assert.Equal(frames[4], frames[5]);
        Assert.Equal(frames[3], frames[6]);
        Assert.Equal("Ponentes ponente1 navBtns nextMesh backMesh", frames[7].Shown);
        Assert.Equal("Talleres taller2 navBtns prevMesh backMesh",
            Run("ArMenuManager", "TRACKED tallerBtn nextBtn nextBtn").Last().Shown);
    }

    [Theory]
    [InlineData("ponBtn", "Ponentes ponente1")]
    [InlineData("tallerBtn", "Talleres taller1")]
    public void ArBackShowsProgramaAndRewindsSection(string button, string section)
    {
        // frames[4] follows backtBtn, and frames[5] follows reopening the same section.
        List<Frame> frames = Run("ArMenuManager", $"TRACKED {button} nextBtn backtBtn {button}");
        Assert.Equal(new Frame("programa " + ArMenu, ArMenuFires), frames[4]);
        Assert.Equal(section + " navBtns nextMesh backMesh", frames[5].Shown);
    }

    [Fact]
    public void ArEscapeEndsTheExample()
    {
        // A count of three (Start, TRACKED, Escape) means the loop stopped after the Escape frame,
        // so progBtn was never read.
        Assert.Equal(3, Run("ArMenuManager", "TRACKED Escape progBtn").Count);
    }

    [Fact]
    public void MenuStartShowsCoverAndMenuWithoutNavigation()
    {
        Assert.Equal(new Frame("portada " + Menu, "progBtn mapaBtn ponBtn"), Run("MenuManager", "").Single());
    }

    [Fact]
    public void MenuWalksThePagesBothWays()
    {
        string[] pages = ("bloque1 ponente1 ponente2 bloque2 ponente3 ponente4 ponente5 ponente6 bloque3 " +
            "ponente7 ponente8 ponente9 ponente10").Split(' ');
        // There are 13 pages, 0 to 12. prevMesh is missing only on page 0, and nextMesh is missing
        // only on page 12.
        string Page(int i) => "ponentes " + pages[i] + " " + Menu + " navBtns" + (i > 0 ? " prevMesh" : "") +
            (i < 12 ? " nextMesh" : "");
        // Frames 2 to 14 are pages 0 to 12 going forward. Frames 15 to 26 are pages 11 to 0 going
        // back.
        List<Frame> frames = Run("MenuManager", "TRACKED ponBtn" + string.Concat(Enumerable.Repeat(" nextBtn", 12)) +
            string.Concat(Enumerable.Repeat(" prevBtn", 12)));
        for (int i = 0; i <= 12; i++)
        {
            Assert.Equal(Page(i), frames[2 + i].Shown);
            // For example, i = 0 checks frame 26, the last prevBtn, and i = 12 checks frame 14.
            Assert.Equal(Page(i), frames[26 - i].Shown);
        }
    }

    [Theory]
    [InlineData("progBtn ponBtn")]
    [InlineData("ponBtn")]
    public void MenuLeavingPagesMidwayResetsThem(string buttons)
    {
        // After two nextBtn, leaving and reopening the pages must start again at bloque1.
        Assert.Equal("ponentes bloque1 " + Menu + " navBtns nextMesh",
            Run("MenuManager", "TRACKED ponBtn nextBtn nextBtn " + buttons).Last().Shown);
    }
}
