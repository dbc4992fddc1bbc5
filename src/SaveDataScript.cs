using UnityEngine;

/// <summary>
/// Keeps a bool array in PlayerPrefs under the given key, one character per value.
/// </summary>
public class SaveDataScript : MonoBehaviour
{
    public void SetBoolArray(string key, bool[] values)
    {
        char[] flags = new char[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            flags[i] = values[i] ? '1' : '0';
        }
        PlayerPrefs.SetString(key, new string(flags));
    }

    public bool[] GetBoolArray(string key)
    {
        string flags = PlayerPrefs.GetString(key);
        bool[] values = new bool[flags.Length];
        for (int i = 0; i < flags.Length; i++)
        {
            values[i] = flags[i] == '1';
        }
        return values;
    }
}
