/*
 * Lets any code show one message in every live message box at once. Each box adds its handler to a
 * shared static event in Start and removes it in OnDestroy. The static ShowAllMessageBox raises
 * that event, which sets each box's text and opens its window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MsgBox : MonoBehaviour {
    private UIWindow window;
    public Text TextBox;

    /// <summary>
    /// Starting the event with an empty delegate keeps it non-null even when no box is subscribed.
    /// </summary>
    private static event Action<String> ShowAllMsgBox = delegate { };

    private void Start() {
        window = GetComponent<UIWindow>();
        ShowAllMsgBox += MsgBox_ShowAllMsgBox;
    }

    private void OnDestroy() {
        ShowAllMsgBox -= MsgBox_ShowAllMsgBox;
    }

    private void MsgBox_ShowAllMsgBox(string txt) {
        TextBox.text = txt;
        window.Show();
    }

    private void Update() {
    }

    public void Close() {
        window.Hide();
    }

    public static void ShowAllMessageBox(string content) {
        if (ShowAllMsgBox != null) ShowAllMsgBox(content);
    }
}
