/*
 * Stores bools in PlayerPrefs as the ints 1 and 0.
 */
using UnityEngine;

public class PlayerPrefsX : MonoBehaviour
{
    public static void SetBool(string name, bool booleanValue) {
        PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
    }

    /// <summary>
    /// A missing key reads as 0, so this returns false; the overload below returns a chosen default
    /// instead.
    /// </summary>
    public static bool GetBool(string name) {
        return PlayerPrefs.GetInt(name) == 1 ? true : false;
    }

    public static bool GetBool(string name, bool defaultValue) {
        if (PlayerPrefs.HasKey(name)) {
            return GetBool(name);
        }

        return defaultValue;
    }
}
