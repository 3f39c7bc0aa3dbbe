/*
 * Inspector-editable ScriptableObject, created from the asset menu, holding board dimensions, tile
 * sizes, the long-word shrink rule and the starting hint count that GameManager reads for each
 * word.
 */
using UnityEngine;

namespace Words
{
    [CreateAssetMenu(fileName = "GameSettings", menuName = "GameSettings", order = 1)]
    public class GameSettings : ScriptableObject
    {
        public float BoardWidth = 1400f;
        public float BoardHeight = 2000f;

        public Vector2 InitialPlayerWordPosition;

        public GameObject LetterViewPrefab;
        public Vector3 SmallSize = new Vector3(.2f, .2f, 1f);
        public Vector3 LetterViewSize = new Vector3(200, 200, 1);
        public float LongWordsDecreaseModifier = 5;
        public int DecreasedWordLengthLimit = 9;
        public int DefaultHintsAmount = 10;
    }
}
