/*
 * Persistent level-select controller that owns PlayerData and the LevelLocker built from it, and
 * shows the diamond count in DiamondsAmount. A level request either loads the level or opens the
 * unlock window with that index handed to Store.LevelBuyer. Instance returns the current
 * component, finding one in the scene or creating an empty object with one when none exists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Words;

public class LevelManager : MonoBehaviour
{
    public GameManager GameManager;
    public GameObject UnlockLevelWindow;

    [HideInInspector] public LevelIndex LevelIndex = LevelIndex.Random;
    public PlayerData PlayerData;
    public LevelLocker LevelLocker;
    public Text DiamondsAmount;

    static LevelManager instance;
    
    public static LevelManager Instance
    {
        get {
            if (instance == null) {
                instance = FindObjectOfType<LevelManager>();
                if (instance == null) {
                    GameObject g = new GameObject(nameof(LevelManager));
                    // AddComponent runs Awake at once, which sets instance before this assignment
                    // repeats it.
                    instance = g.AddComponent<LevelManager>();
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(this);
        // A reloaded scene brings its own LevelManager, which its buttons call: it replaces the one
        // kept from before and becomes Instance.
        if (instance != null) {
            Destroy(instance.gameObject);
        }
        instance = this;
        PlayerData = new PlayerData();
        LevelLocker = new LevelLocker(PlayerData);
        // Every change in the diamond amount refreshes the displayed text.
        PlayerData.OnDiamondsAmountChange += (sender, args) => {
            OnDiamondsChange();
        };
        // Called once directly so the text shows the amount before any change event fires.
        OnDiamondsChange();
    }

    private void OnDiamondsChange() {
        DiamondsAmount.text = PlayerData.BrilliantAmount.ToString();
    }

    public void SetLevelIndex(int levelIndex) {
        Debug.Log("Level index is: " + levelIndex);
        // A level opens only when the one before it is unlocked; e.g. requesting index 3 checks
        // IsUnlocked(2).
        if (!LevelLocker.IsUnlocked(levelIndex - 1)) {
            ShowUnlockLevel(levelIndex);
            return;
        }
        
        LevelIndex = (LevelIndex)levelIndex;
        Utilities.Instance.LoadLevel(levelIndex);
    }

    private void ShowUnlockLevel(int levelIndex) {
        if (UnlockLevelWindow) {
            UnlockLevelWindow.SetActive(true);
            // The buy window learns which level to unlock.
            UnlockLevelWindow.GetComponent<Store.LevelBuyer>().CurrentIndex = levelIndex;
        }
    }

    public void HideUnlockLevel() {
        if (UnlockLevelWindow) {
            UnlockLevelWindow.SetActive(false);
        }
    }
}
