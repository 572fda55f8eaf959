// Stand-in for CodeStage Anti-Cheat Toolkit's ObscuredPrefs: values kept in PlayerPrefs under EncryptKey(key) as typed strings ("i:5", "f:1.5", "s:abc", "b:1").
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static string EncryptKey(string key) => "obscured." + key;
        public static bool HasKey(string key) => PlayerPrefs.HasKey(EncryptKey(key));

        public static void SetInt(string key, int value) => Set(key, "i:" + value.ToString(Inv));
        public static void SetFloat(string key, float value) => Set(key, "f:" + value.ToString("R", Inv));
        public static void SetString(string key, string value) => Set(key, "s:" + value);
        public static void SetBool(string key, bool value) => Set(key, value ? "b:1" : "b:0");

        public static int GetInt(string key, int defaultValue = 0) => Number(key) is double d ? (int)d : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Number(key) is double d ? (float)d : defaultValue;
        public static bool GetBool(string key, bool defaultValue = false) => Number(key) is double d ? d != 0 : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Raw(key) is string r ? (r.StartsWith("s:") ? r.Substring(2) : r) : defaultValue;

        static void Set(string key, string value) => PlayerPrefs.SetString(EncryptKey(key), value);

        // The stored text; a plain int or float (what the cloud restore of ManagerPlayerPrefs writes for numeric text) comes back as its number.
        static string Raw(string key)
        {
            string k = EncryptKey(key);
            if (!PlayerPrefs.HasKey(k)) return null;
            string s = PlayerPrefs.GetString(k, "\0");
            if (s != "\0") return s;
            float f = PlayerPrefs.GetFloat(k, float.NaN);
            return !float.IsNaN(f) ? f.ToString("R", Inv) : PlayerPrefs.GetInt(k).ToString(Inv);
        }

        // The number in "i:5" / "f:1.5" / "b:1" or in plain numeric text; null when missing or not a number.
        static double? Number(string key)
        {
            string r = Raw(key);
            if (r == null) return null;
            if (r.Length > 1 && r[1] == ':' && "ifb".IndexOf(r[0]) >= 0) r = r.Substring(2);
            return double.TryParse(r, NumberStyles.Float, Inv, out double d) ? d : null;
        }
    }
}
