/*
 * Keeps the gem balance in a static field backed by PlayerPrefs. The instance loads the balance on
 * Awake and survives scene loads, and every change is saved immediately.
 */
using UnityEngine;

public class GemManager : MonoBehaviour {
    static int Gems;
    void Awake()
    {
        Load();
        DontDestroyOnLoad(gameObject);
    }
    public static int QueryGems()
    {
        return Gems;
    }
    public static bool UseGems(int Amount)
    {
        // Spending is all-or-nothing: with 300 gems, asking for 500 returns false and leaves the
        // balance at 300.
        if (Amount <= QueryGems()) {
            Gems -= Amount;
            Save();
            return true; 
        }
        else
        {
            return false;
        }
    }
    public static bool AddGems(int Amount)
    {
        Gems += Amount;
        Save();
        return true;
    }
    static void Save()
    {
        PlayerPrefs.SetInt("GEMS", Gems);
    }
    static void Load()
    {
        // A first run with no saved key starts with 1000 gems.
        Gems = PlayerPrefs.GetInt("GEMS",1000);
    }
}
