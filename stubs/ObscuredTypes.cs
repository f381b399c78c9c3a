// Stand-in for the anti-cheat toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): each holds its
// plain value, and ObscuredPrefs stores through PlayerPrefs; the encryption is hardening and is left out.
// Not the toolkit's code; written from the scripts' calls.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        private int iValue;
        public static implicit operator ObscuredInt(int value) => new ObscuredInt { iValue = value };
        public static implicit operator int(ObscuredInt value) => value.iValue;
    }

    public struct ObscuredFloat
    {
        private float fValue;
        public static implicit operator ObscuredFloat(float value) => new ObscuredFloat { fValue = value };
        public static implicit operator float(ObscuredFloat value) => value.fValue;
    }

    public struct ObscuredBool
    {
        private bool bValue;
        public static implicit operator ObscuredBool(bool value) => new ObscuredBool { bValue = value };
        public static implicit operator bool(ObscuredBool value) => value.bValue;
    }

    public struct ObscuredString
    {
        private string sValue;
        public static implicit operator ObscuredString(string value) => new ObscuredString { sValue = value };
        public static implicit operator string(ObscuredString value) => value.sValue;
    }

    public static class ObscuredPrefs
    {
        public static int GetInt(string key, int defaultValue) => PlayerPrefs.GetInt(key, defaultValue);
        public static float GetFloat(string key, float defaultValue) => PlayerPrefs.GetFloat(key, defaultValue);
        public static string GetString(string key, string defaultValue) => PlayerPrefs.GetString(key, defaultValue);
        public static bool GetBool(string key, bool defaultValue) => PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
        public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
        public static void SetFloat(string key, float value) => PlayerPrefs.SetFloat(key, value);
        public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);
        public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);
        public static void Save() => PlayerPrefs.Save();
    }
}
