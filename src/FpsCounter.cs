/*
 * Shows a frames-per-second readout in the Text component on the same object. Each Update counts a
 * frame, and when a one-second IntervalChecker reports elapsed, the count is written to the label
 * and reset. The GameStats flag, read in Start and again on each GameStatsChanged event, blanks
 * the label while it is off. OnDestroy removes the handler from the static event.
 */
using System;
using Assets.Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

public class FpsCounter : MonoBehaviour {
    private IntervalChecker checker;
    private int Fps;
    private Text label;
    private bool _isEnabled;

    private void Start() {
        _isEnabled = GameStats.ShowFpsCounter;
        checker = new IntervalChecker(TimeSpan.FromSeconds(1));
        label = GetComponent<Text>();
        GameStats.GameStatsChanged += GameStats_GameStatsChanged;
    }

    void OnDestroy() {
        GameStats.GameStatsChanged -= GameStats_GameStatsChanged;
    }

    private void GameStats_GameStatsChanged() {
        _isEnabled = GameStats.ShowFpsCounter;
    }

    // Update is called once per frame
    private void Update() {
        if (!_isEnabled) {
            label.text = string.Empty;
            return;
        }

        // While disabled the counter is neither advanced nor reset, so the first readout after
        // re-enabling includes whatever count was left over.
        Fps++;

        if (checker.CheckElapsed()) {
            label.text = "FPS :" + Fps;
            Fps = 0;
        }
    }
}
