using UnityEngine;

/// <summary>
/// The player's cubes, kept in PlayerPrefs.
/// </summary>
public static class BlockCurrency
{
    public static int Balance
    {
        get { return PlayerPrefs.GetInt("Cubes"); }
    }

    public static void Add(int amount)
    {
        PlayerPrefs.SetInt("Cubes", Balance + amount);
    }
}
