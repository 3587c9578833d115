/*
 * Draws one level button on the level-select screen. Assigning Model redraws the star icons and
 * the level number, and shows either the locked or the unlocked look based on GameStats. Start
 * joins the Toggle on the unlocked child to the nearest parent ToggleGroup, so the level window
 * can tell which level is picked. Toggle simulates a pointer click on that Toggle.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelBtnGui : MonoBehaviour
{
    public static event Action<LevelBtnGui, bool> ButtonToggle;

    public Transform Star1;
    public Transform Star2;
    public Transform Star3;

    public Text LevelNumberText;
    public Transform UnlockedTranform;
    public Transform LockedTransform;

    private Toggle toggle;

    private LevelModel _model;

	// Use this for initialization
	void Start ()
	{
	    SelfTest();
        toggle = UnlockedTranform.GetComponent<Toggle>();
        ToggleGroup group=this.GetComponentInParent<ToggleGroup>();
        toggle.group=group;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Setting the model redraws at once. This can happen before Start, when LevelWndGUI assigns it
    /// right after Instantiate, so Refresh must not rely on the toggle field.
    /// </summary>
    public LevelModel Model
    {
        get { return _model; }
        set
        {
            this._model = value;
            Refresh();
        }
    }

    public bool SelfTest()
    {
        if (Star1 == null || Star2==null || Star3 == null || LevelNumberText==null)
        {
            Logger.Log("ERROR ! LevelBtnGui Missing references in panel");
            return false;
        }

        return true;
    }

    void Refresh()
    {
        // Stars show only for completed levels; an unfinished level shows none, whatever its
        // stored star count.
        if (_model.Completed)
        {
            SetStars(_model.Stars);
        }
        else
        {
            SetStars(0);
        }
        
        LevelNumberText.text = _model.Number.ToString();
        
        bool state = GameStats.IsLevelUnlocked(Model.Number);
        Logger.LogFormat("Level {0} is {1}",Model.Number,state);
        SetState(state);
    }

    void SetStars(int count)
    {
        switch (count)
        {
            case 0:
                Star1.gameObject.SetActive(false);
                Star2.gameObject.SetActive(false);
                Star3.gameObject.SetActive(false);
                break;
            case 1:
                Star1.gameObject.SetActive(true);
                Star2.gameObject.SetActive(false);
                Star3.gameObject.SetActive(false);
                break;
            case 2:
                Star1.gameObject.SetActive(true);
                Star2.gameObject.SetActive(true);
                Star3.gameObject.SetActive(false);
                break;

            case 3:
                Star1.gameObject.SetActive(true);
                Star2.gameObject.SetActive(true);
                Star3.gameObject.SetActive(true);
                break;
        }
    }

    void SetState(bool state)
    {
        if (state)
        {
            UnlockedTranform.gameObject.SetActive(true);
            LockedTransform.gameObject.SetActive(false);
        }
        else
        {
            UnlockedTranform.gameObject.SetActive(false);
            LockedTransform.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Sends a synthetic pointer click to the Toggle, so it behaves as if the player clicked it,
    /// including the group's rules.
    /// </summary>
    public void Toggle()
    {
        toggle.OnPointerClick(new PointerEventData(EventSystem.current));
    }

}
