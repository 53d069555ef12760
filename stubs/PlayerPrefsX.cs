// Stand-in for PlayerPrefsX, a community script outside this project: bools kept as PlayerPrefs ints.
using UnityEngine;

/// <summary>
/// Saves a bool under a key as the int 1 or 0.
/// </summary>
public static class PlayerPrefsX
{
    public static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
