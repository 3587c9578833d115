/*
 * Swaps the main menu panel for the options panel when options are opened.
 */
using UnityEngine;

public class MainMenuGUI : MonoBehaviour
{
    public Transform MenuPanel,OptionsPanel;

    public void ShowOptions()
    {
        MenuPanel.gameObject.SetActive(false);
        OptionsPanel.gameObject.SetActive(true);
    }
}
