// Stand-in for the game's analytics service wrapper (GAHelper): nothing is sent; each event is written
// to the log.
using UnityEngine;

public static class GAHelper
{
    public static void LogEvent(string category, string action, string label = null, long value = 0)
    {
        Debug.Log("GA event: " + category + " / " + action + " / " + label + " / " + value);
    }

    public static void LogRichEvent(string eventName)
    {
        Debug.Log("GA rich event: " + eventName);
    }

    public static void LogTiming(string category, long intervalMs, string name, string label)
    {
        Debug.Log("GA timing: " + category + " / " + intervalMs + " ms / " + name + " / " + label);
    }
}
