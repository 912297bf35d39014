/*
 * Drives a marker-based menu. Every virtual button under this object reports its presses here, and
 * the handler shows one section (portada, programa, mapa or ponentes) while hiding the others. The
 * ponentes section is a 13-step slideshow, steps 0 to 12, tracked in state. Prev and next move
 * state by one, and manageScene swaps the visible object for the new step. Leaving the slideshow
 * through progBtn or mapaBtn calls resetPonentes, so the next visit starts again at step 0.
 */
using UnityEngine;
using Vuforia;

public class MenuManager : MonoBehaviour, IVirtualButtonEventHandler
{

    //parte del menu y de la navegación
    public GameObject programa, mapa, portada, menuBtns, navBtns, prevBtn, nextBtn;

    //parte de ponencias
    public GameObject ponentes, bloque1, bloque2, bloque3;
    public GameObject ponente1, ponente2, ponente3, ponente4, ponente5, ponente6, ponente7, ponente8, ponente9, ponente10;

    /// <summary>
    /// Current slideshow step. 0 shows bloque1, 3 shows bloque2, 8 shows bloque3, and the other
    /// steps show ponente1 to ponente10 in order.
    /// </summary>
    private int state;
    private int maxState;
    private int minState;

    private VirtualButtonBehaviour[] vbs;
    /// <summary>
    /// Filled by resetPonentes with ponentes and its active descendants.
    /// </summary>
    private GameObject[] gbs;
    void Start()
    {
        vbs = GetComponentsInChildren<VirtualButtonBehaviour>();
        for (int i = 0; i < vbs.Length; ++i)
        {
            vbs[i].RegisterEventHandler(this);
        }
        maxState = 12;
        minState = 0;
        state = 0;
        portada.SetActive(true);
        mapa.SetActive(false);
        programa.SetActive(false);
        ponentes.SetActive(false);
        menuBtns.SetActive(true);
        navBtns.SetActive(false);
        // The prev and next virtual buttons start disabled; ponBtn enables next when the slideshow
        // opens.
        enableVirtualButton("prevBtn", false);
        enableVirtualButton("nextBtn" , false);

    }
    /// <summary>
    /// Fetches the buttons again on each call and sets the behaviour's enabled flag on every button
    /// whose name matches, so buttons sharing a name switch together.
    /// </summary>
    private void enableVirtualButton(string name, bool active)
    {
        vbs = GetComponentsInChildren<VirtualButtonBehaviour>();
        for( int i = 0; i < vbs.Length; ++i)
        {
            if (vbs[i].VirtualButtonName == name)
                vbs[i].enabled = active;
        }
    }

    private void resetPonentes()
    {
        // GetComponentsInChildren includes ponentes' own transform and by default skips inactive
        // objects, so this hides ponentes itself plus whatever under it is currently shown.
        gbs = System.Array.ConvertAll(ponentes.GetComponentsInChildren<Transform>(), t => t.gameObject);
        state = 0;
        for( int i = 0; i < gbs.Length; ++i)
        {
            gbs[i].SetActive(false);
        }
    }

    //manejar el estado y logica de los botones 
    public void OnButtonPressed(VirtualButtonAbstractBehaviour vb)
    {
   
        switch(vb.VirtualButtonName)
        {
            case "progBtn":
                // Resetting here means ponBtn later starts over at bloque1 rather than at the step
                // left behind.
                if (state != 0){
                     state = 0;
                     resetPonentes();
                }
                portada.SetActive(false);
                mapa.SetActive(false);
                programa.SetActive(true);
                ponentes.SetActive(false);
                
                menuBtns.SetActive(true);
                navBtns.SetActive(false);
                break;
            case "mapaBtn":
                if (state != 0) {
                    state = 0;
                    resetPonentes();
                }
                 portada.SetActive(false);
                 mapa.SetActive(true);
                 programa.SetActive(false);
                 ponentes.SetActive(false);
                
                menuBtns.SetActive(true);
                navBtns.SetActive(false);
                break;
            case "ponBtn":
                // resetPonentes also sets state to 0, and bloque1 is shown below, so reopening
                // always begins at step 0.
                if (state != 0) resetPonentes();
                portada.SetActive(false);
                 mapa.SetActive(false);
                 programa.SetActive(false);
                 ponentes.SetActive(true);
                 bloque1.SetActive(true);
                 menuBtns.SetActive(true);
                 navBtns.SetActive(true);
                 nextBtn.SetActive(true);
                 prevBtn.SetActive(false);
                 enableVirtualButton("prevBtn",false);
                 enableVirtualButton("nextBtn", true);
                break;
            case "prevBtn":
                // The bounds keep state within 0 to 12, so a press at either end is ignored and
                // manageScene never gets an out-of-range step.
                if (state > minState)
                {
                    Debug.Log("prev Pushed");
                    --state;
                    manageScene(state);
                }
                break;
            case "nextBtn":
                if (state < maxState)
                {
                    Debug.Log("next Pushed");
                    ++state;
                    manageScene(state);

                }
                break;

        }
    }
    private void manageScene(int state)
    {
        // Each case shows the new step's object and hides both neighbours, because the user may
        // have arrived from either side. For example, next from 2 gives 3: ponente2 is hidden,
        // bloque2 is shown, and ponente3 is hidden in case prev came from 4.
        switch (state)
        {
            case 0:
                prevBtn.SetActive(false);
                enableVirtualButton("prevBtn", false);
                bloque1.SetActive(true);
                ponente1.SetActive(false);
                break;
            // Step 1 is the first step that can go back, so prev is shown and enabled here; case 0
            // hides it again.
            case 1:
                prevBtn.SetActive(true);
                enableVirtualButton("prevBtn", true);
                bloque1.SetActive(false);
                ponente1.SetActive(true);
                ponente2.SetActive(false);
                break;
            case 2:
                ponente1.SetActive(false);
                ponente2.SetActive(true);
                bloque2.SetActive(false);
                break;
            case 3:
                ponente2.SetActive(false);
                bloque2.SetActive(true);
                ponente3.SetActive(false);
                break;
            case 4:
                bloque2.SetActive(false);
                ponente3.SetActive(true);
                ponente4.SetActive(false);
                break;
            case 5:
                ponente3.SetActive(false);
                ponente4.SetActive(true);
                ponente5.SetActive(false);
                break;
            case 6:
                ponente4.SetActive(false);
                ponente5.SetActive(true);
                ponente6.SetActive(false);
                break;
            case 7:
                ponente5.SetActive(false);
                ponente6.SetActive(true);
                bloque3.SetActive(false);
                break;
            case 8:
                ponente6.SetActive(false);
                bloque3.SetActive(true);
                ponente7.SetActive(false);
                break;
            case 9:
                bloque3.SetActive(false);
                ponente7.SetActive(true);
                ponente8.SetActive(false);
                break;
            case 10:
                ponente7.SetActive(false);
                ponente8.SetActive(true);
                ponente9.SetActive(false);
                break;
            // Arriving back from 12 shows and enables next again, which case 12 turned off at the
            // end of the list.
            case 11:
                ponente8.SetActive(false);
                ponente9.SetActive(true);
                ponente10.SetActive(false);
                nextBtn.SetActive(true);
                enableVirtualButton("nextBtn", true);
                break;
            case 12: 
                ponente9.SetActive(false);
                ponente10.SetActive(true);
                nextBtn.SetActive(false);
                enableVirtualButton("nextBtn", false);
                break;
        }

    }
    /// <summary>
    /// All handling happens on press; release is required by the handler interface and does
    /// nothing.
    /// </summary>
    public void OnButtonReleased(VirtualButtonAbstractBehaviour vb)
    {
    }
}
