using System;
using UnityEngine;

/// <summary>
/// The player's diamonds, kept in PlayerPrefs.
/// </summary>
public class PlayerData
{
    public event EventHandler OnDiamondsAmountChange;

    public int BrilliantAmount
    {
        get { return PlayerPrefs.GetInt("BrilliantAmount", 0); }
        private set
        {
            PlayerPrefs.SetInt("BrilliantAmount", value);
            OnDiamondsAmountChange?.Invoke(this, EventArgs.Empty);
        }
    }

    public void AddBrilliant()
    {
        BrilliantAmount++;
    }

    /// <summary>
    /// Spends the amount and returns true, or returns false and spends nothing when there are too few.
    /// </summary>
    public bool SpendBrilliants(int amount)
    {
        if (BrilliantAmount < amount)
        {
            return false;
        }

        BrilliantAmount -= amount;
        return true;
    }
}
