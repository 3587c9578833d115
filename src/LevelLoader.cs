/*
 * Moves between scenes by way of a loading scene. The static LoadLevel stores the target name and
 * the ad flag in static fields, then opens the loader scene, and the loader's own instance reads
 * those fields in Start. It either shows an ad first or loads at once. An ad that ends and an ad
 * that cannot be shown both lead to the same asynchronous load. Update copies that load's progress
 * to the loading bar every frame.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections;

public class LevelLoader : MonoBehaviour {

    /// <summary>
    /// This field is static so that the target name survives the change into the loader scene.
    /// </summary>
    private static string levelName;
    public static bool ShowAds;
    public Transform LoadingBar;

    public Text DebugText;
    private UILoadingBar loadingBarSc;
    private AsyncOperation async;

    public static void LoadLevel(string level, bool showAds = false) {
        levelName = level;
        ShowAds = showAds;
        Application.LoadLevel(Consts.Maps.LEVEL_LOADER_NAME);
    }

    public static void LoadLevelSelect() {
        LoadLevel(Consts.Maps.LEVEL_CHOOSE_NAME);
    }

    public static void LoadUpgradeMenu() {
        LoadLevel(Consts.Maps.UPGRADE_NAME);
    }

    public static void LoadMainMenu() {
        LoadLevel(Consts.Maps.MAIN_MENU);
    }

    private void Start() {
        loadingBarSc = LoadingBar.GetComponent<UILoadingBar>();

        AdManager.AdShowEnd += AdManager_AdShowEnd;
        AdManager.CannotShowAd += AdManager_CannotShowAd;
        // An ad is requested only when the caller asked for one and the platform supports ads.
        // Otherwise loading starts without waiting for either ad event.
        if (ShowAds && Advertisement.isSupported) {
            if (DebugText) {
                DebugText.text = "LOADING BY ADS";
            }
            AdManager.Current.ShowAd();
        }
        else {
            if (DebugText) {
                DebugText.text = "LOADING DIRECTLY";
            }
            LoadLevel();
        }

    }

    private void AdManager_CannotShowAd() {
        if (DebugText) {
            DebugText.text = "CANNOT SHOW ADS";
        }
        LoadLevel();
    }

    private void OnDestroy() {
        AdManager.AdShowEnd -= AdManager_AdShowEnd;
        AdManager.CannotShowAd -= AdManager_CannotShowAd;
    }

    private void AdManager_AdShowEnd(ShowResult obj) {
        Logger.Log("Begin load");
        LoadLevel();
    }

    private void LoadLevel() {
        StartCoroutine(LoadALevel(levelName));
    }

    private void Update() {
        // This stays null until the coroutine starts the load, so the bar is left alone while an
        // ad is showing.
        if (async != null) {
            var progress = async.progress;
            loadingBarSc.SetFillAmount(progress);
        }
    }

    private IEnumerator LoadALevel(string lvlName) {
        async = Application.LoadLevelAsync(lvlName);
        yield return async;
    }
}
