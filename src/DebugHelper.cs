/*
 * Shows the latest Unity log message on this object's Text, followed by its log type. It
 * subscribes to the static Application.logMessageReceived in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugHelper : MonoBehaviour
{
    private Text text;

    // Use this for initialization
    void Start()
    {
        text = GetComponent<Text>();
        Application.logMessageReceived += Application_logMessageReceived;
    }

    void Application_logMessageReceived(string condition, string stackTrace, LogType type)
    {
        // Each message replaces the previous one, and the type is appended with no separator, e.g.
        // "Loaded" at Log gives "LoadedLog".
        text.text = condition + type.ToString();

    }

    void OnDestroy()
    {
        Application.logMessageReceived -= Application_logMessageReceived;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
