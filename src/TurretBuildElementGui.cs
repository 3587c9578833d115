/*
 * Runs one turret buy button in the build menu. It finds its button, price label and foreground
 * image under its own transform, and redraws whenever the level's money changes. A click spends
 * the turret's price and builds it on the tower's selected builder. A locked turret shows
 * "Locked!" on a dimmed, inactive button.
 */
using Assets.Scripts.Enums;
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class TurretBuildElementGui : MonoBehaviour {
    public TurretTypeEnum BuyType;
    private Text priceText;
    private Button turretBuyButton;
    private Image foregroundImage;

    private Color disabledColor = new Color(0.6f, 0.6f, 0.6f, 0.5f);
    private Color enabledColor = new Color(255, 255, 255, 255);

    /// <summary>
    /// OnDestroy sets this flag, so a click or money event that arrives afterwards returns early
    /// instead of touching destroyed components.
    /// </summary>
    private Boolean _destroyed = false;

    private void OnDestroy() {
        _destroyed = true;
        LevelStats.MoneyAmountChanged -= LevelStats_MoneyAmountChanged;
    }

    /// <summary>
    /// References are bound in Awake so that they exist before SelfTest checks the price label in
    /// Start and before any Refresh.
    /// </summary>
    private void Awake() {
        BindReferences();
    }

    private void Start() {
        SelfTest();
        LevelStats.MoneyAmountChanged += LevelStats_MoneyAmountChanged;
        Refresh();
    }

    private void LevelStats_MoneyAmountChanged(int obj) {
        Refresh();
    }

    private void SelfTest() {
        if (BuyType == TurretTypeEnum.None) {
            Logger.LogWarning("Buy turret type not assigned for :" + transform.name);
        }
        if (!priceText) {
            Logger.LogWarning("Price text not assigned for :" + transform.name);
        }
    }

    private void BindReferences() {
        var button = transform.Find("Button");
        turretBuyButton = button.GetComponent<Button>();
        turretBuyButton.onClick.AddListener(BuyClick);
        priceText = button.GetComponentInChildren<Text>();

        foregroundImage = turretBuyButton.transform.Find("Foreground").GetComponent<Image>();
    }

    public static event Action<TurretTypeEnum> BuyClicked;

    private void BuyClick() {
        if (_destroyed) return;
        // The event fires on every click, before the purchase and whether or not the purchase
        // succeeds.
        if (BuyClicked != null) BuyClicked(BuyType);
        var price = LevelPrices.CurrentPrices.PriceFor(BuyType);
        var canSpend = LevelStats.EnoughMoney(price);
        // Nothing is spent unless a builder is selected, so a click with no target keeps the
        // money.
        if (canSpend && ReferenceManager.Tower.SelectedTurretBuilder) {
            LevelStats.SpendMoney(price);
            ReferenceManager.Tower.SelectedTurretBuilder.BuildTurret(BuyType);           
        }
    }

    private void Update() {
    }

    public void Refresh() {
        if (_destroyed) return;

        // Level 1 is the unlock threshold: a type whose upgrade model is at level 0 shows as
        // locked.
        var isUnlocked = UpgradeModelRepository.IsUnlocked(BuyType, 1);

        if (!isUnlocked) {
            priceText.text = "Locked!";
            foregroundImage.color = disabledColor;
            turretBuyButton.interactable = false;
            return;
        }

        var price = LevelPrices.CurrentPrices.PriceFor(BuyType);
        priceText.text = price.ToString();
        var canBuy =  LevelStats.EnoughMoney(price);
        turretBuyButton.interactable = canBuy;
        if (canBuy) foregroundImage.color = enabledColor;
        else foregroundImage.color = disabledColor;
    }
}
