/*
 * Thin wrappers over UnityEngine.Debug; LogFormat formats first. Host prints only warnings and
 * errors, so Log and LogFormat stay off its output.
 */
using UnityEngine;

public static class Logger
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }

    public static void LogFormat(string format, params object[] args)
    {
        Debug.Log(string.Format(format, args));
    }

    public static void LogWarning(object message)
    {
        Debug.LogWarning(message);
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
}
