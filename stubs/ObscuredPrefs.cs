// Stand-in for the anti-cheat prefs (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs): it keeps its values under
// keys of its own, apart from plain PlayerPrefs keys, and saves them with the PlayerPrefs. Nothing is encrypted.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        const string KeyPrefix = "ObscuredPrefs.";

        public static int GetInt(string key, int defaultValue) => PlayerPrefs.GetInt(KeyPrefix + key, defaultValue);

        public static void SetInt(string key, int value) => PlayerPrefs.SetInt(KeyPrefix + key, value);
    }
}
