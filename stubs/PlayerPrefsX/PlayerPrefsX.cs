// Stand-in for the PlayerPrefsX script (an add-on to PlayerPrefs): bools are kept as the ints 1 and 0,
// arrays as JSON text in a PlayerPrefs string, and read back as stored.
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool GetBool(string name, bool defaultValue = false)
    {
        return PlayerPrefs.HasKey(name) ? PlayerPrefs.GetInt(name) == 1 : defaultValue;
    }

    public static void SetBool(string name, bool value) { PlayerPrefs.SetInt(name, value ? 1 : 0); }

    public static int[] GetIntArray(string key) { return Get(key, new int[0]); }

    public static void SetIntArray(string key, int[] value) { Set(key, value); }

    public static string[] GetStringArray(string key) { return Get(key, new string[0]); }

    public static void SetStringArray(string key, string[] value) { Set(key, value); }

    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
    {
        return Get(key, Enumerable.Repeat(defaultValue, defaultSize).ToArray());
    }

    public static void SetBoolArray(string key, bool[] value) { Set(key, value); }

    static T[] Get<T>(string key, T[] defaultValue)
    {
        return PlayerPrefs.HasKey(key) ? JsonSerializer.Deserialize<T[]>(PlayerPrefs.GetString(key)) : defaultValue;
    }

    static void Set<T>(string key, T[] value) { PlayerPrefs.SetString(key, JsonSerializer.Serialize(value)); }
}
