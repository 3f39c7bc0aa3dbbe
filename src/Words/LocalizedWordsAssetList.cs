/*
 * Lean Localization behaviour that, on each translation update, reads the translation's object as
 * a WordsAssetsList; FallbackAsset holds a list asset assigned in the inspector.
 */
using Lean.Localization;
using UnityEngine;

namespace Words
{
    public class LocalizedWordsAssetList : LeanLocalizedBehaviour
    {
        public WordsAssetsList FallbackAsset;
		
        public override void UpdateTranslation(LeanTranslation translation)
        {
            if (translation != null)
            {
                var asset = translation.Object as WordsAssetsList;

                if (asset != null)
                {
                }
            }
            else
            {
            }
        }
    }
}
