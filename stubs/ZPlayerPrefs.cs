// Stand-in for the ZPlayerPrefs encrypted-prefs plug-in: values kept as plain invariant-culture text in PlayerPrefs.
using System.Globalization;
using UnityEngine;

/// <summary>
/// Every value is stored as text with PlayerPrefs.SetString, so a key written with one type reads back
/// with another (SetFloat then GetInt truncates). Nothing is encrypted: Initialize's password and salt
/// and GetInt's encrypt flag are accepted and ignored. Text that does not parse gives the default.
/// </summary>
public static class ZPlayerPrefs
{
    public static void Initialize(string password, string salt)
    {
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static int GetInt(string key, int defaultValue = 0, bool encrypt = true)
    {
        // Non-whole text (from SetFloat) is truncated toward zero; the cast saturates at the int range.
        return PlayerPrefs.HasKey(key) && double.TryParse(PlayerPrefs.GetString(key, ""), NumberStyles.Float, CultureInfo.InvariantCulture, out double number)
            ? (int)number
            : defaultValue;
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));
    }

    public static float GetFloat(string key, float defaultValue = 0f)
    {
        return PlayerPrefs.HasKey(key) && float.TryParse(PlayerPrefs.GetString(key, ""), NumberStyles.Float, CultureInfo.InvariantCulture, out float number)
            ? number
            : defaultValue;
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public static string GetString(string key, string defaultValue = "")
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
}
