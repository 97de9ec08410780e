/*
 * Keeps three integer entries and a name string in Unity PlayerPrefs under fixed keys; Init
 * ensures each key exists, SaveData stages an integer, and Save flushes staged changes to disk.
 */
using UnityEngine;

public class Data 
{
    public const string KEY_CLASSIC = "Classic";
    public const string KEY_BOMB = "Bomb";
    public const string KEY_TIME = "Time";
    public const string KEY_NAME = "Name";
    public Data()
    {
    }
    public static  void Init()
    {      
        // Writing back the value just read keeps existing entries and creates missing ones as 0 or
        // empty.
        PlayerPrefs.SetInt(KEY_CLASSIC,  PlayerPrefs.GetInt(KEY_CLASSIC, 0));
        PlayerPrefs.SetInt(KEY_BOMB, PlayerPrefs.GetInt(KEY_BOMB, 0));
        PlayerPrefs.SetInt(KEY_TIME, PlayerPrefs.GetInt(KEY_TIME, 0));
        PlayerPrefs.SetString(KEY_NAME, PlayerPrefs.GetString(KEY_NAME, string.Empty));
    }

    public static void SaveData(string key,int value)
    {
        PlayerPrefs.SetInt(key,value);        
    }
    public static void Save()
    {
        PlayerPrefs.Save();        
    }

    public static int GetData(string key)
    {
        // A missing key returns 0.
        return PlayerPrefs.GetInt(key);
    }
}
