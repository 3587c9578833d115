using UnityEngine;
using UnityEngine.UI;

public class OptionsBtn : MonoBehaviour
{
    public Transform SettingsWindow;

    private Button _button;
    private OptionsGUI _options;
    

	// Use this for initialization
	void Start ()
	{
	    _button = GetComponent<Button>();
        _button.onClick.AddListener(this.SettingsClick);
        // SettingsWindow must carry an OptionsGUI. Clicks are only forwarded to its
        // ToggleVisibility.
        _options = SettingsWindow.GetComponent<OptionsGUI>();
	}

    void SettingsClick()
    {
        this._options.ToggleVisibility();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
