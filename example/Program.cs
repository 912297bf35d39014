// Ejemplo: hace la parte del motor y de la cámara. Construye la escena del manager pedido, le
// asigna sus campos como el inspector, llama a su Start como Unity y pasa las órdenes de la
// entrada estándar, una por línea, imprimiendo lo que se ve tras cada frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Vuforia;

public static class Program
{
    private const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    private static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    private static GameObject target;

    public static int Main(string[] args)
    {
        MonoBehaviour manager;
        if (args.Length == 1 && args[0] == "ArMenuManager") manager = BuildArMenuManager();
        else if (args.Length == 1 && args[0] == "MenuManager") manager = BuildMenuManager();
        else
        {
            Console.Error.WriteLine("uso: dotnet run --project example -- ArMenuManager|MenuManager");
            return 2;
        }
        TrackableBehaviour trackable = target.GetComponent<TrackableBehaviour>();
        manager.GetType().GetMethod("Start", Instance).Invoke(manager, null);
        Frame(manager);

        string line;
        while (!Application.quitAsked && (line = Console.ReadLine()) != null)
        {
            string command = line.Trim();
            if (command == "") continue;
            if (Enum.TryParse(command, out TrackableBehaviour.Status status) && status.ToString() == command)
                trackable.SetStatus(status);
            else if (command == "Escape") Input.keyDown = KeyCode.Escape;
            else
            {
                VirtualButtonBehaviour button = target.GetComponentsInChildren<VirtualButtonBehaviour>()
                    .FirstOrDefault(vb => vb.VirtualButtonName == command);
                if (button == null) Console.WriteLine("unknown button: " + command);
                //la cámara solo lee los botones de un target que sigue
                else if (trackable.status != TrackableBehaviour.Status.NOT_FOUND) button.Cover();
            }
            Frame(manager);
        }
        return 0;
    }

    //un frame: Update, si el manager lo tiene, y lo que se ve
    private static void Frame(MonoBehaviour manager)
    {
        manager.GetType().GetMethod("Update", Instance)?.Invoke(manager, null);
        Input.keyDown = null;
        Console.WriteLine("shown: " + string.Join(" ", target.GetComponentsInChildren<Transform>().Skip(1)
            .Where(t => t.gameObject.activeInHierarchy).Select(t => t.gameObject.name)));
        Console.WriteLine("fires: " + string.Join(" ", target.GetComponentsInChildren<VirtualButtonBehaviour>()
            .Where(vb => vb.fires).Select(vb => vb.VirtualButtonName)));
    }

    private static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject gameObject = new GameObject(name, parent);
        gameObject.SetActive(active);
        objects[name] = gameObject;
        return gameObject;
    }

    //un padre con sus hijos, separados por espacios
    private static void Group(string name, string children, bool active = true)
    {
        GameObject parent = Make(name, target);
        foreach (string child in children.Split(' ')) Make(child, parent, active);
    }

    //el target con su TrackableBehaviour y las partes comunes a las dos escenas
    private static void BuildTarget()
    {
        target = new GameObject("target");
        target.AddComponent<TrackableBehaviour>();
        Make("portada", target);
        Make("programa", target, false);
        Make("mapa", target);
    }

    //los botones virtuales, directamente bajo el target, y el manager con sus campos asignados como
    //en el inspector: cada campo GameObject recibe el objeto de su nombre, o el que dice aliases
    private static T AddManager<T>(string buttons, Dictionary<string, string> aliases) where T : MonoBehaviour, new()
    {
        foreach (string name in buttons.Split(' '))
        {
            Make(name, target).AddComponent<VirtualButtonBehaviour>().VirtualButtonName = name;
        }
        T manager = target.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            field.SetValue(manager, objects[aliases.GetValueOrDefault(field.Name, field.Name)]);
        }
        return manager;
    }

    private static MonoBehaviour BuildArMenuManager()
    {
        BuildTarget();
        Group("Ponentes", "ponente1 ponente2 ponente3");
        Group("Talleres", "taller1 taller2");
        Group("mainMenuBtns", "progMesh mapaMesh ponMesh tallerMesh");
        Group("navBtns", "prevMesh nextMesh backMesh");
        return AddManager<ArMenuManager>("progBtn mapaBtn ponBtn tallerBtn prevBtn nextBtn backtBtn",
            new Dictionary<string, string>
            {
                ["ponentes"] = "Ponentes", ["taller"] = "Talleres", ["prevBtn"] = "prevMesh", ["nextBtn"] = "nextMesh"
            });
    }

    private static MonoBehaviour BuildMenuManager()
    {
        BuildTarget();
        Group("ponentes", "bloque1 ponente1 ponente2 bloque2 ponente3 ponente4 ponente5 ponente6 bloque3 " +
            "ponente7 ponente8 ponente9 ponente10", false);
        Group("menuBtns", "progMesh mapaMesh ponMesh");
        Group("navBtns", "prevMesh nextMesh");
        return AddManager<MenuManager>("progBtn mapaBtn ponBtn prevBtn nextBtn",
            new Dictionary<string, string> { ["prevBtn"] = "prevMesh", ["nextBtn"] = "nextMesh" });
    }
}
