/*
 * Runs the upgrade menu screen. It keeps the gem label current through the GameStats change event
 * and opens a message window when an ad cannot be shown. Its buttons return to level select or
 * request a rewarded ad. OnDestroy removes both event handlers.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class UpgradeMenuGui : MonoBehaviour {

    public Text GemStatCount;
    public Transform MsgBox;

    private void Start() {
        GameStats.GemsCountChanged += GameStats_GemsCountChanged;
        AdManager.CannotShowAd += AdManager_CannotShowAd;
        Refresh();
    }

    private void AdManager_CannotShowAd() {
        var window = MsgBox.GetComponent<UIWindow>();
        window.Show();
    }

    private void OnDestroy() {
        GameStats.GemsCountChanged -= GameStats_GemsCountChanged;
        AdManager.CannotShowAd -= AdManager_CannotShowAd;
    }

    private void GameStats_GemsCountChanged() {
        Refresh();
    }

    private void Refresh() {
        GemStatCount.text = "Gems : " + GameStats.Gems;
    }

    public void ReturnToMapSelect() {
        LevelLoader.LoadLevelSelect();
    }

    public void ShowAd() {
        AdManager.Current.ShowRewardedAdd();
    }
}
