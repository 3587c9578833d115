/*
 * Coordinates the in-level GUI. It keeps a static reference to itself so static helpers can reach
 * its prefabs and canvas. It listens to tower-selection and empty-click events, closing any open
 * tower menu before spawning a new one on the canvas for the chosen tower. Clicking nothing closes
 * the menu and clears the selection. ShowWaveCallers places one wave-caller widget over each
 * marked spawn point.
 */
using System;
using System.Linq;
using Assets.Scripts.Utils;
using UnityEngine;
using Object = UnityEngine.Object;

public class GuiMasterControl : MonoBehaviour
{
    public static GuiMasterControl CurrentGuiMasterControl;
    public Transform TowerBuyGuiPrefab;

    public Transform WaveCallerGuiPrefab;

    private Transform TowerGuiInstance;
    public TowerScript SelectedTower;
    public Transform MainCanvas;

    public bool AnyTowerSelected { get; private set; }


    // Use this for initialization
    void Awake ()
	{
		// Set in Awake so the static ShowWaveCallers and InstatiateWaveCaller can use this
		// instance's prefab and canvas; they need an instance to have woken first.
		CurrentGuiMasterControl = this;

	}

    void Start()
    {
        TowerScript.TowerSelected += TowerScript_TowerSelected;
        // Replaces any inspector value with the object tagged GUI_CANVAS, under which menus and
        // wave callers are parented.
        MainCanvas = GameObject.FindGameObjectWithTag("GUI_CANVAS").transform;
        Clicker.OnClickNothing += Clicker_OnClickNothing;
    }

    void OnDestroy()
    {
        // The events are static, so they are unsubscribed here to stop them calling into this
        // destroyed object.
        TowerScript.TowerSelected -= TowerScript_TowerSelected;
        Clicker.OnClickNothing -= Clicker_OnClickNothing;
    }

    private void Clicker_OnClickNothing(Clicker obj)
    {
        HideCurrentTowerScript();
    }

    // Update is called once per frame
    void Update () {
	
	}



    private void TowerScript_TowerSelected(TowerScript obj)
    {
        
        // Reselecting the tower that is already selected does nothing, so its menu stays open. A
        // null selection or a different tower closes the current menu, and a new menu opens only
        // for a non-null tower.
        if (obj == null || SelectedTower == null || obj !=SelectedTower)
        {
            HideCurrentTowerScript();
            if (obj != null)
            {
                OnTowerSelected(obj);
            }
        }
    }

    private void HideCurrentTowerScript()
    {
        // Unity's bool check turns false once the menu object is destroyed, so a repeated hide
        // skips this block but still clears the selection below.
        if (TowerGuiInstance)
        {
            GuiTowerScript script = TowerGuiInstance.GetComponent<GuiTowerScript>();
            script.Hide();
            Object.Destroy(TowerGuiInstance.gameObject);
        }
        SelectedTower = null;
        AnyTowerSelected = false;
        ReferenceManager.TowerUnselected();
    }

    private void OnTowerSelected(TowerScript script)
    {
        AnyTowerSelected = true;
        SelectedTower = script;
        this.CreateTowerBuyMenu(script);
    }

    public void CreateTowerBuyMenu(TowerScript script)
    {
        
        ReferenceManager.SetTowerSelected(script);
        Vector3 screenpos = Camera.main.WorldToScreenPoint(script.transform.position);
        this.TowerGuiInstance = Instantiate(TowerBuyGuiPrefab);
        TowerGuiInstance.transform.position = screenpos;
        TowerGuiInstance.SetParentAndReset(MainCanvas);
        var posScript = TowerGuiInstance.GetComponent<GuiFixPosition>();
        posScript.Target = script.transform;

    }

    public static void ShowWaveCallers()
    {
        var callers =GameObject.FindGameObjectsWithTag("SPAWN_CALLER_MARK").ToList();
        if (callers.Count > 0)
        {
            callers.ForEach(x => { GuiMasterControl.InstatiateWaveCaller(x.transform); });
        }
        else
        {
            Logger.LogWarning("WARNING ! No wave callers on map !");
        }
      
    }

    public static void InstatiateWaveCaller(Transform stickTo)
    {
       Transform instance = Instantiate(CurrentGuiMasterControl.WaveCallerGuiPrefab);
        var posScript = instance.GetComponentInChildren<GuiFixPosition>();
        posScript.Target = stickTo;
        instance.SetParentAndReset(CurrentGuiMasterControl.MainCanvas);
    }
}
