/*
 * Shows one entry in the upgrade menu: a title built from the model's state, the gem price of the
 * next level and a buy button. The model is looked up lazily by UpgradeType. A successful purchase
 * spends gems and raises the model's level. Every click raises the static SomethingChanged event,
 * so all entries refresh together, and gem-count changes refresh them as well.
 */
using Assets.Scripts.Enums;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeGuiElement : MonoBehaviour {

    private Text _txtName;
    private Button _upgradeBtn;
    private Text _upgradePrice;
    private Image _foregroundImage;
    private UpgradeModel _model;

    public TurretTypeEnum UpgradeType;
    public String TurretName = "NO_NAME";
    public UpgradeModel Model {
        // The first access looks the model up and caches it. If the repository has no model for
        // the type, the result stays null and the lookup is tried again on the next access.
        get { return _model ?? (_model = UpgradeModelRepository.GetElementOfType(UpgradeType)); }
        set { _model = value; }
    }

    public static event Action SomethingChanged;

    private void Start() {
        _txtName = transform.Find("Text").GetComponent<Text>();
        _upgradeBtn = GetComponentInChildren<Button>();
        _upgradePrice = _upgradeBtn.GetComponentInChildren<Text>();
        _foregroundImage = _upgradeBtn.transform.Find("Foreground").GetComponent<Image>();
        _upgradeBtn.onClick.AddListener(BuyClicked);
        GameStats.GemsCountChanged += GameStats_GemsCountChanged;
        SomethingChanged += UpgradeGuiElement_SomethingChanged;
        Refresh();
    }

    private void UpgradeGuiElement_SomethingChanged() {
        Refresh();
    }

    private void OnDestroy() {
        GameStats.GemsCountChanged -= GameStats_GemsCountChanged;
        SomethingChanged -= UpgradeGuiElement_SomethingChanged;
    }

    private void GameStats_GemsCountChanged() {
        Refresh();
    }

    private void BuyClicked() {
        var price = UpgradePrices.GetUpgradePriceFor(Model.UpgradeType, Model.Level + 1);
        if (GameStats.EnoughGemsFor(price) && (Model.CanBeUpgraded) ) {
            GameStats.SpendGems(price);
            UpgradeModelRepository.Upgrade(Model.UpgradeType);
        }
        // This is raised even when the purchase fails, so every entry redraws after any click.
        if (SomethingChanged != null) SomethingChanged();
    }

    private void Update() {
    }

    private void BindReferences() {
        _upgradeBtn = GetComponentInChildren<Button>();
    }

    private void Refresh() {
        var upgradeState = Model.IsUnlocked ? "Upgrade" : "Unlock";
        // For example, a model at level 1 reads "Upgrade <name> level 2", while a model at level 0
        // reads "Unlock <name> " with nothing after it.
        var upgradeNextLvl = Model.IsUnlocked ? string.Format("level {0}", (Model.Level + 1)) : string.Empty;

        _txtName.text = string.Format("{0} {1} {2}", upgradeState, TurretName, upgradeNextLvl);

        var price = UpgradePrices.GetUpgradePriceFor(Model);
        // GetUpgradePriceFor returns -1 for forever-locked or unsupported types, and that is shown
        // as "Locked".
        var prohibited = (price < 0);

        // The maximum-level check comes first, so a model at level 3 shows "Max" even if its type
        // is also prohibited.
        if (!Model.CanBeUpgraded) {
            _upgradePrice.text = "Max";
            _upgradeBtn.interactable = false;
            _foregroundImage.color = Color.gray;
            return;
        }

        if (!prohibited ) {
            _upgradePrice.text = price.ToString();
            var enoughMoney = GameStats.EnoughGemsFor(price);
            Logger.Log("Gems :" + GameStats.Gems);
            _upgradeBtn.interactable = enoughMoney;
            _foregroundImage.color = enoughMoney ? Color.white : Color.gray;
            _upgradePrice.color = enoughMoney ? Color.white : new Color(0.7f, 0.7f, 0.7f, 1f);
        }
        else {
            _upgradePrice.text = "Locked";
            _upgradeBtn.interactable = false;
            _foregroundImage.color = Color.gray;
        }
    }
}
