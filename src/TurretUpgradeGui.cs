/*
 * Shows whether the tower's selected turret can be upgraded, and recomputes this in Start and on
 * every money change. Refresh asks the selected builder for its upgrade price and checks two
 * things: whether there is enough money and whether the turret's next level is unlocked. SetState
 * turns those results into the button state, the foreground colour, the price text and the colour
 * of the child Text components.
 */
using Assets.Scripts.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class TurretUpgradeGui : MonoBehaviour {

    public Button UpgradeButton;
    public Image ForeImage;
    public Text PriceText;
    public Color DisabledColor = Color.gray;
    public Color ActiveColor = Color.white;

    private List<Text> _textComponents = new List<Text>();

    private void Start() {
        LevelStats.MoneyAmountChanged += LevelStats_MoneyAmountChanged;
        // The Text components are collected once here, so children added later are not recoloured.
        _textComponents = GetComponentsInChildren<Text>().ToList();
        Refresh();
    }

    private void OnDestroy() {
        LevelStats.MoneyAmountChanged -= LevelStats_MoneyAmountChanged;
    }

    private void LevelStats_MoneyAmountChanged(int amount) {
        Refresh();
    }

    private void Update() {

    }

    private void Refresh() {
        if (ReferenceManager.Tower.SelectedTurretBuilder.CanUpgrage) {
            var price = ReferenceManager.Tower.SelectedTurretBuilder.UpgradePrice();
            var canUpgrade = LevelStats.EnoughMoney(price);
            var isUnlocked = UpgradeModelRepository.IsUnlocked(ReferenceManager.Tower.SelectedTurretBuilder.CurrentTurretType,
                ReferenceManager.Tower.SelectedTurretBuilder.TurretLevel + 1);

            SetState(canUpgrade, isUnlocked, price);
        }
        else {
            // Passing "unlocked" with a price of 0 makes the label read "PRICE : 0" when no
            // upgrade is possible.
            SetState(false, true, 0);
        }
    }

    private void SetState(bool state, bool isUnlocked, Int32 price) {
        if (state) {
            // When there is enough money, the unlock state alone decides the display. For example,
            // a turret at level 2 whose type model is also at level 2 asks for level 3, fails the
            // check and shows "Locked!".
            UpgradeButton.interactable = isUnlocked;
            ForeImage.color = isUnlocked ? ActiveColor : DisabledColor;
            PriceText.text = isUnlocked ? string.Format("PRICE : {0}", price) : "Locked!";
            _textComponents.ForEach(x => x.color = (isUnlocked ? ActiveColor : new Color(0.7f, 0.7f, 0.7f)));
        }
        else {
            UpgradeButton.interactable = false;
            ForeImage.color = DisabledColor;
            PriceText.text = isUnlocked ? string.Format("PRICE : {0}", price) : "Locked!";
            _textComponents.ForEach(x => { x.color = DisabledColor; });
        }
    }
}
