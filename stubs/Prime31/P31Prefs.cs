// Stand-in for Prime31's P31Prefs (Prime31 plugin): reads and writes the engine's PlayerPrefs store,
// with bools kept as the ints 1 and 0.
using UnityEngine;

namespace Prime31
{
    public static class P31Prefs
    {
        public static bool hasKey(string key) { return PlayerPrefs.HasKey(key); }

        public static int getInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }

        public static void setInt(string key, int val) { PlayerPrefs.SetInt(key, val); }

        public static bool getBool(string key) { return PlayerPrefs.GetInt(key) == 1; }

        public static void setBool(string key, bool val) { PlayerPrefs.SetInt(key, val ? 1 : 0); }
    }
}
