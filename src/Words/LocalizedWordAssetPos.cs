/*
 * Lean Localization callback that sets GameManager's Pos word list to the translated WordsAsset;
 * an object of another type leaves it unchanged, and a missing translation restores FallbackAsset.
 * It needs GameManager on the same GameObject.
 */
using Lean.Localization;
using UnityEngine;

namespace Words
{
    public class LocalizedWordAssetPos: LeanLocalizedBehaviour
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
                    gameManager.WordsAssetPos = asset;
                }
            }
            else
            {
                gameManager.WordsAssetPos = FallbackAsset;
            }
        }
    }
}
