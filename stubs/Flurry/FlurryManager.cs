// Stand-in for Flurry analytics: events are printed, one line each.
using System.Collections;
using System.Linq;
using UnityEngine;

public static class FlurryManager
{
    public static void logEvent(string eventName, Hashtable parameters)
    {
        var pairs = parameters.Cast<DictionaryEntry>().Select(e => e.Key + "=" + e.Value).OrderBy(s => s);
        Debug.Log("Flurry: " + eventName + " " + string.Join(", ", pairs));
    }
}
