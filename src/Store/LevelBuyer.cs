using UnityEngine;

namespace Store
{
    /// <summary>
    /// The unlock window's buyer: sells the level it offers for Price diamonds.
    /// </summary>
    public class LevelBuyer : MonoBehaviour
    {
        public int CurrentIndex;
        public int Price = 5;

        public void BuyLevel()
        {
            var levelManager = LevelManager.Instance;

            if (levelManager.LevelLocker.BuyLevel(CurrentIndex - 1, Price))
            {
                levelManager.HideUnlockLevel();
            }
        }
    }
}
