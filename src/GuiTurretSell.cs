/*
 * Sits on a sell button. Start takes the Button on this object, hooks its click and subscribes to
 * tower state changes. Each click raises the static SoldButtonClicked event with this component as
 * sender. Refresh runs at start and on every tower state change, and it deactivates the button's
 * object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GuiTurretSell : MonoBehaviour
{
    private Button SoldButton;

    public static event Action<GuiTurretSell> SoldButtonClicked;

    private bool _destroyed;
    void Start()
    {
        Init();
        Refresh();
    }

    void Awake()
    {
    }

    void OnDestroy()
    {
        this._destroyed = true;
        TowerScript.TowerStateChanged -= TowerScript_TowerStateChanged;
    }

    void Init()
    {
        SoldButton=GetComponent<Button>();
        SoldButton.onClick.AddListener(SoldClicked);
        TowerScript.TowerStateChanged += TowerScript_TowerStateChanged;
    }

    void TowerScript_TowerStateChanged(TowerScript obj)
    {
        if (this._destroyed)
        {
            return;
        }
        Refresh();
    }

    void SoldClicked()
    {
        if (_destroyed)
        {
            return;
        }
        if (SoldButtonClicked != null)
        {
            SoldButtonClicked(this);
        }
    }
    public void Refresh()
    {
        if (_destroyed)
        {
            return;
        }

        SoldButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns false after destruction. Otherwise it returns the tower builder's CanBeSold when one
    /// is selected, and true with a logged warning when none is.
    /// </summary>
    public bool CanBeSold()
    {
        if (_destroyed)
        {
            return false;
        }
        if (ReferenceManager.Tower.SelectedTowerBuilder != null)
        {
            return ReferenceManager.Tower.SelectedTowerBuilder.CanBeSold;
            
        }
        else
        {
            Logger.LogWarning("Warning ! ReferenceManager.Tower.SelectedTowerBuilder is null");
        }
        return true;
    }
}
