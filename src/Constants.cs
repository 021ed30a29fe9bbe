using UnityEngine;

/// <summary>
/// Saved settings and cash. Sound and music are stored as 0 = on, 1 = off, as MainMenuScript
/// writes them.
/// </summary>
public static class Constants
{
    public static bool isSoundOn()
    {
        return PlayerPrefs.GetInt("sound", 0) == 0;
    }

    public static bool isMusicOn()
    {
        return PlayerPrefs.GetInt("music", 0) == 0;
    }

    public static int GetTotalCash()
    {
        return PlayerPrefs.GetInt("TotalCash", 0);
    }

    /// <summary>
    /// Adds a reward to the saved cash; every caller pays a reward.
    /// </summary>
    public static void SetTotalCash(int cash)
    {
        PlayerPrefs.SetInt("TotalCash", GetTotalCash() + cash);
    }

    public static void ConsumeTotalCash(int cash)
    {
        PlayerPrefs.SetInt("TotalCash", GetTotalCash() - cash);
    }

    public static void SetVehicleControl(string control)
    {
        PlayerPrefs.SetString("VehicleControl", control);
    }
}
