using System.Collections.Generic;
using UnityEngine;
using Vuforia;

/// <summary>
/// Listens to both the on-target virtual buttons and the target's tracking state. SetActive on a
/// GameObject only shows or hides its meshes. VirtualButton.SetEnabled decides whether a button
/// area still fires, so hiding and disabling are done separately.
/// </summary>
public class ArMenuManager : MonoBehaviour, IVirtualButtonEventHandler, ITrackableEventHandler
{
    //colocamos los botones en las variables para poderles encender y apagar el mesh renderer a nuestra conveniencia
    public GameObject mainMenuBtns;
    public GameObject navBtns;
    public GameObject prevBtn;
    public GameObject nextBtn;
    //colocamos los objetos a mostrar en variables para poderles encender y apagar
    //en vez del mesh renderer
    public GameObject portada;
    public GameObject ponentes;
    public GameObject taller;
    public GameObject mapa;
    public GameObject programa;

    //colocamos en el vector los botones que estan dentro del target
    VirtualButtonBehaviour[] vbs;
    //instanciamos una variable para que reciba la informacion del target
    TrackableBehaviour mTrackableBehaviour;

    /// <summary>
    /// Counts how often the target has been seen, so the first-detection setup runs only once.
    /// </summary>
    private int start;

    //numPonentes representa el num de elementos existentes en el target
    //indexPonentes representa nuestra posicion dentro de la lista
    private int numPonentes;
    private int numTaller;
    private int ponentesIndex;
    private int tallerIndex;

    //creamos una lista que contendrá todos los contenidos de los mesh disponibles
    //para poder mostrarlos y al mismo tiempo que borro aquel que ya no esta en 
    //pantalla
    private List<GameObject> ponentesList;
    private List<GameObject> tallerList;

    /// <summary>
    /// The lists are filled before initializeActiveList and before the counts are read. Reordering
    /// these steps would leave numPonentes and numTaller at 0, and next would never advance.
    /// </summary>
    private void Start()
    {
        //colocamos todos los botones en el vector, los activamos y determinamos un Handler principal para recibir 
        //información de los estados del virtual button
        vbs = GetComponentsInChildren<VirtualButtonBehaviour>();
        for (int i = 0; i < vbs.Length; ++i)
        {
            vbs[i].RegisterEventHandler(this);
        }
        //recibimos la información de los botones
        //los activamos
        //determinamos que el Handler a cargo de esta información 
        //será el que se encuentra dentro del objeto del target
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }

        //instanciamos las listas
        //rellenamos las listas
        //manejamos la logica de los botones y la deasctivacion de los elementos
        ponentesList = new List<GameObject>();
        tallerList = new List<GameObject>();

        setObjectsInList("Ponentes", ponentesList);
        setObjectsInList("Talleres", tallerList);
       
        // Both calls reset the shared prevBtn and nextBtn, so the second call decides their
        // initial state.
        initializeActiveList(ponentesList);
        initializeActiveList(tallerList);

        numPonentes = ponentesList.Count;
        numTaller = tallerList.Count;

        portada.SetActive(true);
        mapa.SetActive(false);
        ponentes.SetActive(false);
        taller.SetActive(false);
        mainMenuBtns.SetActive(true);
        navBtns.SetActive(false);
    }

    void Update()
    {
        //en el celular si se da el botón de back la aplicación se cerrara
        //meramente estético y para simular el botón back del celular
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    //manejamos parte de la logica para errores
    private void setObjectsInList(string objectList, List<GameObject> list)
    {
        // GameObject.Find only returns active objects. The named parent must be active when Start
        // runs, or the list stays empty and only a log line is written.
        GameObject element = GameObject.Find(objectList);
        if (element == null) Debug.Log("NO ENTRAMOS A LLENAR LA LISTA****************************");
        else
        {
            Debug.Log(element.transform.childCount + " *******************************");
            // Only direct children are taken, in hierarchy order, and that order is the browsing
            // order.
            for (int i = 0; i < element.transform.childCount; i++)
            {
                Debug.Log(element.transform.GetChild(i).gameObject.name);
                list.Add(element.transform.GetChild(i).gameObject);
            }
        }

    }
    //manejamos parte de la lógica de la aplicación para que al empezar sea visible el primer 
    //elemento y activamos y desactivamos los botones segun sea necesario
    private void initializeActiveList(List<GameObject> lista)
    {
        // i is only a flag. The first element is shown and every later one is hidden. An empty
        // list changes nothing but the two buttons.
        int i = 0;
        foreach (GameObject element in lista)
        {
            if (i == 0)
            {
                if (!element.activeInHierarchy) element.SetActive(true);
                i++;
            }

            else element.SetActive(false);
        }
        // The position is back at index 0, so prev is hidden. Next is shown even when the list has
        // a single entry.
        prevBtn.SetActive(false);
        nextBtn.SetActive(true);
    }
    //manejador del evento tracked para encender o apagar los botones segun su estado
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            Debug.Log("Target trakeado");
            // On first detection only, prev, next and back are disabled while the main menu is up.
            // Later losses and detections leave button state alone.
            if (start == 0)
            {
                actDeactNavBtns(false);
                start++;
            }
        }
        else
        {
            Debug.Log("Target perdido");
        }
    }
    public void OnButtonPressed(VirtualButtonAbstractBehaviour vb)
    {

    }
    //manejador principal de los eventos del target
    public void OnButtonReleased(VirtualButtonAbstractBehaviour vb)
    {
        // These cases must match the VirtualButtonName values set on the target.
        switch (vb.VirtualButtonName)
        {
            //manejamos la logica de apagado y prendido de los mesh segun su estado en 
            //el menu de la aplicación
            case "progBtn":
                Debug.Log("Prog btn pressed");
                portada.SetActive(false);
                programa.SetActive(true);
                mapa.SetActive(false);
                taller.SetActive(false);
                ponentes.SetActive(false);
                break;

            case "mapaBtn":
                Debug.Log("mapa btn pressed");
                portada.SetActive(false);
                programa.SetActive(false);
                mapa.SetActive(true);
                taller.SetActive(false);
                ponentes.SetActive(false);
                break;

            case "tallerBtn":
                Debug.Log("taller btn pressed");
                portada.SetActive(false);
                programa.SetActive(false);
                mapa.SetActive(false);
                ponentes.SetActive(false);
                taller.SetActive(true);
                mainMenuBtns.SetActive(false);
                // Hiding mainMenuBtns only removes the meshes. The menu buttons are also disabled
                // so their areas cannot fire behind the navigation buttons.
                activeDeactMenuBtns(false);
                navBtns.SetActive(true);
                actDeactNavBtns(true);

                break;

            case "ponBtn":
                Debug.Log("ponentes btn pressed");
                portada.SetActive(false);
                programa.SetActive(false);
                mapa.SetActive(false);
                ponentes.SetActive(true);
                taller.SetActive(false);
                mainMenuBtns.SetActive(false);
                activeDeactMenuBtns(false);
                navBtns.SetActive(true);
                actDeactNavBtns(true);
                break;

            case "backtBtn":
                Debug.Log("back btn pressed");
                // Back decides the section from whichever one is visible. Anything other than
                // talleres is treated as ponentes.
                if(taller.activeInHierarchy)
                {
                    taller.SetActive(false);
                    // Rewinds to the first entry and resets the index to match, so reopening the
                    // section starts from the beginning.
                    initializeActiveList(tallerList);
                    tallerIndex = 0;
                }
                else
                {
                    ponentes.SetActive(false);
                    initializeActiveList(ponentesList);
                    ponentesIndex = 0;
                }
                // Back returns to the schedule, not to the cover.
                programa.SetActive(true);
                activeDeactMenuBtns(true);
                actDeactNavBtns(false);
                mainMenuBtns.SetActive(true);
                navBtns.SetActive(false);
                break;

            //manejamos la logica para desactivar el mesh visible y mostrar el siguiente
            //en la lista en caso de las ponencias o talleres
            case "prevBtn":
                Debug.Log("Prev btn pressed");
                // The index is passed by value. prevSelection and nextSelection update the field
                // themselves.
                if (taller.activeInHierarchy) prevSelection(tallerIndex, numTaller, tallerList);
                else prevSelection(ponentesIndex, numPonentes, ponentesList);
                break;

            case "nextBtn":
                Debug.Log("Next btn pressed");
                if(taller.activeInHierarchy) nextSelection(tallerIndex, numTaller, tallerList);
                else nextSelection(ponentesIndex, numPonentes, ponentesList);
                break;
        }
    }
    //metodo para desactivar siguiente y activar el superior
    private void nextSelection(int index, int maxObjects, List<GameObject> lista)
    {
        // Stops at the last entry. With 3 entries the index runs 0..2, and at 2 the test 2 < 2
        // fails, so nothing changes.
        if (index < maxObjects - 1)
        {
            lista[index].SetActive(false);
            index++;
            lista[index].SetActive(true);
            managePrevNextBtns(index, maxObjects);
            // The local index is a copy, so the matching field is advanced here. The lists are
            // compared by reference.
            if (lista == ponentesList) ponentesIndex++;
            else if (lista == tallerList) tallerIndex++;
        }
    }
    //metodo para desactivar actual y activar predecesor
    private void prevSelection(int index, int maxObjects, List<GameObject> lista)
    {
        if (index > 0)
        {
            lista[index].SetActive(false);
            index--;
            lista[index].SetActive(true);
            managePrevNextBtns(index, maxObjects);
            if (lista == ponentesList) ponentesIndex--;
            else if (lista == tallerList) tallerIndex--;
        }

    }
    //metodo para manejar activar y desactivar los botones anterior y siguiente segun segun los parametros
    //dados con sus valores
    private void managePrevNextBtns(int index, int maxObjects)
    {
        // With 3 entries, index 0 hides prev, index 2 hides next, and index 1 shows both. With a
        // single entry both are hidden.
        if (index == 0) prevBtn.SetActive(false);
        else if (!prevBtn.activeInHierarchy) prevBtn.SetActive(true);

        if (index == maxObjects - 1) nextBtn.SetActive(false);
        else if (!nextBtn.activeInHierarchy) nextBtn.SetActive(true);
    }
    //metodo para el manejo de activación y desactivación de los botones del menu principal
    private void activeDeactMenuBtns(bool state)
    {
        for (int i = 0; i < vbs.Length; ++i)
        {
            if (vbs[i].VirtualButtonName == "progBtn" || vbs[i].VirtualButtonName == "mapaBtn" ||
                vbs[i].VirtualButtonName == "ponBtn" || vbs[i].VirtualButtonName == "tallerBtn")
            {
                vbs[i].VirtualButton.SetEnabled(state);
            }
        }
    }
    //metodo para el manejo de activación y desactivación de los botones de menú de apoyo
    private void actDeactNavBtns(bool state)
    {
        for (int i = 0; i < vbs.Length; ++i)
        {
            if (vbs[i].VirtualButtonName == "prevBtn" || vbs[i].VirtualButtonName == "nextBtn"
                || vbs[i].VirtualButtonName == "backtBtn")
            {
                vbs[i].VirtualButton.SetEnabled(state);
            }
        }
    }
    //método para activar o desactivar un botón en específico
    private void activeDeactiveBtn(string name, bool active)
    {
        for (int i = 0; i < vbs.Length; ++i)
        {
            if (vbs[i].VirtualButtonName == name)
            {
                vbs[i].VirtualButton.SetEnabled(active);
            }
        }
    }
}
