/*
 * Keeps the cash label, hit-point label and health bar in step with the level's state. Start
 * subscribes to the money and tower-HP events, each event triggers a full redraw, and OnDestroy
 * unsubscribes. BindReferences has to run before the first Refresh, because Refresh writes to the
 * bar component that it caches.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiStats : MonoBehaviour {
    public Text MoneyText;
    public Text CurrentHealth;
    public Transform HealthBar;
    private UIUnitFrame_Bar scrollScript;

    private void Start() {
        BindReferences();

        LevelStats.MoneyAmountChanged += LevelStats_MoneyAmountChanged;
        HomeTower.TowerHpChanged += HomeTower_TowerHpChanged;

        Refresh();
    }

    private void OnDestroy() {
        LevelStats.MoneyAmountChanged -= LevelStats_MoneyAmountChanged;
        HomeTower.TowerHpChanged -= HomeTower_TowerHpChanged;
    }

    private void BindReferences() {
        scrollScript = HealthBar.GetComponent<UIUnitFrame_Bar>();
    }

    private void HomeTower_TowerHpChanged(HomeTower obj) {
        Refresh();
    }

    private void LevelStats_MoneyAmountChanged(int obj) {
        Refresh();
    }

    private void Refresh() {
        MoneyText.text = string.Format("Cash : {0}", LevelStats.CurrentMoney);
        CurrentHealth.text = string.Format("Hp : {0}", HomeTower.CurrentHp);
        // The cast truncates the percentage, so 99.9 shows as 99.
        scrollScript.value = (int)HomeTower.CurrentHpPercentage;
    }
}
