using UnityEngine;

/// <summary>
/// Which level slots are open, kept in PlayerPrefs; slot 0 (level 1) is always open.
/// </summary>
public class LevelLocker
{
    private readonly PlayerData playerData;

    public LevelLocker(PlayerData playerData)
    {
        this.playerData = playerData;
    }

    public bool IsUnlocked(int slot)
    {
        return slot == 0 || PlayerPrefs.GetInt("LevelUnlocked" + slot, 0) == 1;
    }

    public void UnlockLevel(int slot)
    {
        PlayerPrefs.SetInt("LevelUnlocked" + slot, 1);
    }

    /// <summary>
    /// Unlocks the slot for the price in diamonds; with too few diamonds nothing changes.
    /// </summary>
    public bool BuyLevel(int slot, int price)
    {
        if (!playerData.SpendBrilliants(price))
        {
            return false;
        }

        UnlockLevel(slot);
        return true;
    }
}
