using UnityEngine;

namespace Words
{
    /// <summary>
    /// One theme's word list in one language, one word a line.
    /// </summary>
    public class WordsAsset : ScriptableObject
    {
        public string Words;
    }
}
