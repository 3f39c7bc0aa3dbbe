/*
 * Lean Localization callback that sets GameManager's Clothes word list to the translated
 * WordsAsset; an object of another type leaves the list as it is, and a missing translation
 * restores FallbackAsset. It needs GameManager on the same GameObject.
 */
using Lean.Localization;
using UnityEngine;

namespace Words
{
    public class LocalizedWordsAssetClothes : LeanLocalizedBehaviour
    {
        public WordsAsset FallbackAsset;
		
        public override void UpdateTranslation(LeanTranslation translation)
        {
            var gameManager = GetComponent<GameManager>();

            if (translation != null)
            {
                var asset = translation.Object as WordsAsset;

                if (asset != null)
                {
                    gameManager.WordsAssetClothes = asset;
                }
            }
            else
            {
                gameManager.WordsAssetClothes = FallbackAsset;
            }
        }
    }
}
