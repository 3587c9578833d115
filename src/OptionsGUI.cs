/*
 * Runs an options window for quality level, volume and the FPS counter, and pauses play while the
 * window is open. Start caches the controls, hooks their change events and calls Refresh, which
 * copies the saved settings from GameStats into the controls. A quality change is applied and
 * saved at once. A volume change reaches the audio listener immediately but is written to
 * GameStats only when Close runs. Show and Close also switch Time.timeScale and
 * MapGovernor.IsPaused.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class OptionsGUI : MonoBehaviour {
    public Transform FastestQualityBtn;
    public Transform MediumQualityBtn;
    public Transform BestQualityBtn;
    public Transform VolumeSlider;
    public Transform ShowFpsToogle;

    private Toggle _tglFastestQualityBtn;
    private Toggle _tglMediumQualityBtn;
    private Toggle _tglBestQualityBtn;
    private Slider _sliderVolume;
    private Toggle _fpsToogle;
    private UIWindow _uiWindow;
    private float _volume;
    private bool _isVisible;

    private void Start() {
        MapGovernor.IsPaused = false;

        _uiWindow = GetComponent<UIWindow>();

        _tglFastestQualityBtn = FastestQualityBtn.GetComponent<Toggle>();
        _tglMediumQualityBtn = MediumQualityBtn.GetComponent<Toggle>();
        _tglBestQualityBtn = BestQualityBtn.GetComponent<Toggle>();
        _sliderVolume = VolumeSlider.GetComponent<Slider>();
        _fpsToogle = ShowFpsToogle.GetComponent<Toggle>();

        _sliderVolume.onValueChanged.AddListener(OnVolumeChanged);
        _tglBestQualityBtn.onValueChanged.AddListener(OnBestQuality);
        _tglMediumQualityBtn.onValueChanged.AddListener(OnMediumQuality);
        _tglFastestQualityBtn.onValueChanged.AddListener(OnFastestQuality);
        _fpsToogle.onValueChanged.AddListener(OnFpsToggle);
        // Refresh runs after the listeners are attached, so turning on the saved quality toggle
        // can call ChangeQuality and apply that level again.
        Refresh();
    }

    private void Refresh() {
        // Only saved levels 0 to 2 are mapped. Any other value leaves the three toggles as they
        // were.
        switch (GameStats.QualityLevel) {
            case 0:
                _tglFastestQualityBtn.isOn = true;
                _tglMediumQualityBtn.isOn = false;
                _tglBestQualityBtn.isOn = false;
                break;
            case 1:
                _tglFastestQualityBtn.isOn = false;
                _tglMediumQualityBtn.isOn = true;
                _tglBestQualityBtn.isOn = false;
                break;
            case 2:
                _tglFastestQualityBtn.isOn = false;
                _tglMediumQualityBtn.isOn = false;
                _tglBestQualityBtn.isOn = true;
                break;
        }
        _fpsToogle.isOn = GameStats.ShowFpsCounter;
        _sliderVolume.value = GameStats.Volume;
        // Setting the slider to the value it already holds does not fire its listener, so the
        // volume is also applied directly here to keep _volume and the audio listener in step.
        OnVolumeChanged(GameStats.Volume);
    }

    private void OnFpsToggle(bool enable) {
        GameStats.ShowFpsCounter = enable;
    }

    private void OnFastestQuality(bool toogled) {
        // A toggle also reports false when it is switched off, so only the toggle being switched
        // on changes the level.
        if (toogled) ChangeQuality(0);
    }

    private void OnMediumQuality(bool toogled) {
        if (toogled) ChangeQuality(1);
    }

    private void OnBestQuality(bool toogled) {
        if (toogled) ChangeQuality(2);
    }

    private void OnVolumeChanged(float value) {
        _volume = value;
        ChangeVolume(value);
    }

    public void ChangeQuality(int value) {
        QualitySettings.SetQualityLevel(value, true);
        GameStats.QualityLevel = value;
    }

    public void ChangeVolume(float value) {
        AudioListener.volume = value;
    }

    public void ReturnToMainMenu() {
        LevelLoader.LoadMainMenu();
    }

    public void ToggleVisibility() {
        if (_uiWindow.IsOpen) {
            Close();
        } else {
            Show();
        }
        // This is read after Show or Close has run, so the flag matches the window's new open
        // state.
        MapGovernor.IsPaused = _uiWindow.IsOpen;
    }

    public void Show() {
        Time.timeScale = 0.0f;
        _uiWindow.Show();
        _isVisible = true;
        MapGovernor.IsPaused = true;
    }

    public void Close() {
        Time.timeScale = 1f;
        GameStats.Volume = _volume;
        _isVisible = false;
        MapGovernor.IsPaused = false;
        _uiWindow.Hide();
        if (WindowHidden != null) WindowHidden();
    }

    public event Action WindowHidden;
}
