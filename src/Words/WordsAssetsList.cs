using UnityEngine;

namespace Words
{
    public class WordsAssetsList : ScriptableObject
    {
    }
}
