// Stand-in for the anti-cheat plug-in's obscured prefs: values are kept in PlayerPrefs as they are.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static int GetInt(string key, int defaultValue) => PlayerPrefs.GetInt(key, defaultValue);

        public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
    }
}
