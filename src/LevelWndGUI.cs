/*
 * Builds the level-select window and reacts to its buttons. Start checks the inspector references,
 * adds one LevelBtnGui per level from LevelManager and keeps the child ToggleGroup those buttons
 * join. Accept stores the toggled level as LevelManager.CurrentLevel and loads its scene. The
 * upgrade and main menu buttons load their own scenes.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class LevelWndGUI : MonoBehaviour
{
    public Transform LevelPrefab; //Element that creating in star screen
    public Transform LevelPanel;  //Panel that need to repeat element
    
    private ToggleGroup _toggleGroup;

    public float ElementScaleFactor = 1.6f;

    /// <summary>
    /// Once either menu load has been requested, later calls to ShowUpgradeMenu or ShowMainMenu are
    /// ignored, so repeated clicks cannot start a second load.
    /// </summary>
    private bool _blocker;

    void Start()
    {
        if (SelfCheck())
        {
            Fill(LevelManager.GetLevels());
            _toggleGroup = GetComponentInChildren<ToggleGroup>();

        }
    }

    public void Clear()
    {
        LevelPanel.EnumerateChildren(Object.Destroy);
    }

    private bool SelfCheck()
    {
        if (!LevelPrefab)
        {
            Logger.Log("ERROR ! No LevelPrefab in inspector");
            return false;
        }

        if (!LevelPanel)
        {
            Logger.Log("ERROR ! No LevelPanel in inspector");
            return false;
        }
        return true;
    }

    public void Fill(List<LevelModel> models)
    {
        models.ForEach(
            x =>
            {
                Transform instance = Instantiate(LevelPrefab);
                instance.SetParentAndReset(LevelPanel);
                var component = instance.GetComponent<LevelBtnGui>();
                component.Model = x;
            }
            );
    }

    public void OnAcceptClick()
    {
        // Relies on Start having found the ToggleGroup, which happens only when SelfCheck passed;
        // with no toggle on, nothing loads.
        if (!_toggleGroup.AnyTogglesOn())
        {
            Logger.Log("No level selected. Statement return");
            return;
        }

        Toggle toogle = _toggleGroup.ActiveToggles().First();
        // The active Toggle sits on the button's unlocked child, so the LevelBtnGui is found by
        // searching upward from it.
        LevelBtnGui guiLevel = toogle.GetComponentInParent<LevelBtnGui>();

        string sceneName = LevelManager.GetSceneLevelName(guiLevel.Model);

        LevelManager.CurrentLevel = guiLevel.Model;
        LevelLoader.LoadLevel(sceneName, true);
    }

    public void ShowUpgradeMenu()
    {
        if (_blocker)
        {
            return;
        }
        LevelLoader.LoadUpgradeMenu();
        _blocker = true;
    }

    public void ShowMainMenu()
    {   
        if (_blocker)
        {
            return;
        }
        LevelLoader.LoadMainMenu();
        _blocker = true;
    }
    
}
