// Stand-in for the GCM push service plug-in: registration hands out a new id (kept in PlayerPrefs, as on a device).
using System;
using UnityEngine;

public static class GCM
{
    const string Key = "GCM.registrationId";
    static Action<string> registered;

    public static void Initialize() { }

    public static void SetRegisteredCallback(Action<string> callback) { registered = callback; }

    public static bool IsRegistered() { return PlayerPrefs.HasKey(Key); }

    public static string GetRegistrationId() { return PlayerPrefs.GetString(Key, ""); }

    public static void Register(string[] senderIds)
    {
        string id = Guid.NewGuid().ToString();
        PlayerPrefs.SetString(Key, id);
        if (registered != null) registered(id);
    }
}
