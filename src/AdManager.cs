/*
 * Wraps Unity Ads. Awake initializes the service with the serialized game ID and test flag and
 * publishes the instance in the static Current. ShowAd picks the reward before showing: an empty
 * zone means the default placement and no gems, and any named zone means 20 gems. The result
 * callback shows a message box, adds gems to GameStats only when the ad finished, and then raises
 * AdShowEnd. If the placement is not ready, CannotShowAd is raised instead.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    public static AdManager Current;
    public bool InTestMode;
    public static event Action<ShowResult> AdShowEnd;

    public static event Action CannotShowAd;

    [SerializeField] private string gameID = "YOUR_GAME_ID"; // Put your android game id

    /// <summary>
    /// Set by ShowAd and read later by AdCallbackhandler, so it holds the reward of the most
    /// recently requested ad.
    /// </summary>
    private int _revadedGems = 0;

    private void Awake()
    {
        Current = this;
        Advertisement.Initialize(gameID, InTestMode);
    }

    public void ShowRewardedAdd()
    {
        ShowAd("rewardedVideoZone");
    }

    public void ShowAd(string zone = "")
    {
        var options = new ShowOptions { resultCallback = AdCallbackhandler };

        // An empty zone name is passed on as null to isReady and Show, and earns nothing.
        if (string.Equals(zone, string.Empty))
        {
            zone = null;
            _revadedGems = 0;
        }
        else
        {
            _revadedGems = 20;
        }

        if (Advertisement.isReady(zone))
        {
            Advertisement.Show(zone, options);
        }
        else
        {
            // When not ready, only CannotShowAd is raised; AdShowEnd is not.
            if(CannotShowAd!=null)
                CannotShowAd();
        }
    }

    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                MsgBox.ShowAllMessageBox("You have sucessfully earned " + _revadedGems + " gems.");
                Logger.Log("Ad Finished. Rewarding player...");

                // Gems are credited only on Finished; Skipped and Failed just show a message.
                GameStats.Gems += _revadedGems;

                break;
            case ShowResult.Skipped:
                MsgBox.ShowAllMessageBox("Sorry skipping advertimens don't give you any gems");
                Logger.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                MsgBox.ShowAllMessageBox("Cannot show advetiment ! Try again later.");
                Logger.Log("I swear this has never happened to me before");
                break;
        }

        // Raised for every result, after the message box and any gem credit.
        if (AdShowEnd != null)
            AdShowEnd(result);
    }

    IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }
}
