/*
 * Runs the wood and stone tower buy buttons. Awake finds the buttons and their price labels when
 * the inspector left them empty, and it hooks up the click handlers. Every frame, the buttons are
 * enabled or disabled and the prices rewritten from the selected tower builder. A click asks that
 * builder to upgrade to the chosen tower and then raises the matching static event for other
 * listeners.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class GuiTowerBuyMenu : MonoBehaviour
{
    public static event Action WoodTowerBuildClick;
    public static event Action StoneTowerBuildClick;

    public Button StoneTowerBtn;
    public Button WoodTowerBtn;

    public Text StonePriceText;
    public Text WoodPriceText;
    /// <summary>
    /// Set in OnDestroy so the click handlers and Update stop reaching into ReferenceManager once
    /// the menu is gone.
    /// </summary>
    private bool _destroyed;

    void OnDestroy()
    {
        _destroyed = true;
    }

 


    void Awake()
    {
        if (WoodTowerBtn == null)
        {
            // Falls back to a child named BtnWoodTower (or BtnStoneTower below); if no such child
            // exists, the button stays null and no click handler is attached.
            var cand = this.transform.Find("BtnWoodTower");
            if (cand != null)
            {
                WoodTowerBtn = cand.GetComponent<Button>();
            }
        }

        if (StoneTowerBtn == null)
        {
            var cand = this.transform.Find("BtnStoneTower");
            if (cand != null)
            {
                StoneTowerBtn = cand.GetComponent<Button>();
            }
        }


        if (StoneTowerBtn != null)
        {
            // The price label is looked up as a child named txtPrice under the button itself.
            if(StonePriceText==null) StonePriceText=StoneTowerBtn.transform.Find("txtPrice").GetComponent<Text>();
            StoneTowerBtn.onClick.AddListener(OnStoneTowerBtnClick);
        }

        if ( WoodTowerBtn != null)
        {
            if(WoodPriceText==null) WoodPriceText = WoodTowerBtn.transform.Find("txtPrice").GetComponent<Text>();
            WoodTowerBtn.onClick.AddListener(OnWoodTowerBtnClick);
        }



    }


    void OnWoodTowerBtnClick()
    {
        if (_destroyed)
        {
            return;
        }
        Logger.Log("TOWER BUY CLICK");
        // The upgrade request goes out before the static event, so listeners run after the
        // builder's upgrade call.
        ReferenceManager.Tower.SelectedTowerBuilder.Upgrade(BuyItemEnum.WoodTower);
        if (WoodTowerBuildClick != null)
        {
            WoodTowerBuildClick();
        }
    }

    void OnStoneTowerBtnClick()
    {
        if (_destroyed)
        {
            return;
        }
        Logger.Log("TOWER BUY CLICK");
        ReferenceManager.Tower.SelectedTowerBuilder.Upgrade(BuyItemEnum.StoneTower);
        if (StoneTowerBuildClick != null)
        {
            StoneTowerBuildClick();
        }
    }

    void Start()
    {
      
     
        PerformCheck();

      
    }


    void Update()
    {
        if (_destroyed)
        {
            return;
        }
        PerformCheck();
    }

    private void PerformCheck()
    {
        // With no selected tower builder, the buttons and prices keep their last state.
        if (!ReferenceManager.Tower.SelectedTowerBuilder)
        {
            return;
        }
        if (ReferenceManager.Tower.SelectedTowerBuilder.CanBuild(BuyItemEnum.WoodTower))
        {
            WoodTowerBtn.interactable = true;
        }
        else
        {
            WoodTowerBtn.interactable = false;
        }

        if (ReferenceManager.Tower.SelectedTowerBuilder.CanBuild(BuyItemEnum.StoneTower))
        {
            StoneTowerBtn.interactable = true;
        }
        else
        {
            StoneTowerBtn.interactable = false;
        }

        // Produces text such as Price : 25 from the builder's price for each tower type.
        StonePriceText.text=string.Format("Price : {0}",ReferenceManager.Tower.SelectedTowerBuilder.PriceForItem(BuyItemEnum.StoneTower));
        WoodPriceText.text = string.Format("Price : {0}", ReferenceManager.Tower.SelectedTowerBuilder.PriceForItem(BuyItemEnum.WoodTower));
    }
}
