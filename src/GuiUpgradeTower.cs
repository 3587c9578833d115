/*
 * Controls the tower upgrade button. Start finds the child BtnUprTower and its TxtPrice label.
 * CheckState then shows the button only while the selected tower can be upgraded and writes its
 * upgrade price. Every frame, the button is made clickable only if the player can afford that
 * price. A click upgrades the tower and reruns CheckState for the new level.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class GuiUpgradeTower : MonoBehaviour
{
    private Button upgradeButton;
    private Text priceText;
    private bool _destroyed;
    void OnDestroy()
    {
        _destroyed = true;
    }

    void Start ()
    {
        this.upgradeButton = transform.Find("BtnUprTower").GetComponent<Button>();
	    this.priceText=upgradeButton.transform.Find("TxtPrice").GetComponent<Text>();
        this.upgradeButton.onClick.AddListener(this.UpgradeClicked);
        this.CheckState();
    }

    void UpgradeClicked()
    {
        if (_destroyed)
        {
            return;
        }
        ReferenceManager.Tower.SelectedTowerBuilder.Upgrade();
        this.CheckState();
    }

    // Update is called once per frame
    void Update () {
        if (_destroyed)
        {
            return;
        }
        this.CheckCanUpgrade();
	}

    private void CheckCanUpgrade()
    {
        if (ReferenceManager.Tower.SelectedTowerBuilder != null)
        {
            int price = ReferenceManager.Tower.SelectedTowerBuilder.UpradePrice;
            upgradeButton.interactable = LevelStats.EnoughMoney(price);
        }
    }

    private void CheckState()
    {
        if (ReferenceManager.Tower.SelectedTowerBuilder == null)
        {
            return;
        }

        bool stateOk = ReferenceManager.Tower.SelectedTowerBuilder.CanBeUpgrade;
        this.upgradeButton.gameObject.SetActive(stateOk);

        int price = ReferenceManager.Tower.SelectedTowerBuilder.UpradePrice;
        // String concatenation gives text such as Price 40.
        this.priceText.text = "Price " + price;
    }
}
