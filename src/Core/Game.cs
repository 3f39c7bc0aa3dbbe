/*
 * Holds one word-guessing round: the target word picked from WordsList by CurrentWordIndex, the
 * letters chosen so far in PlayerWord, and sizes used to place the next chosen letter.
 * ChooseLetter appends letters until the guess is as long as the target, CheckWordCorrectness then
 * compares ignoring case, and ResetLevel clears the guess.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core {

    [Serializable]
    public class Game {
        public float BoardHeight;
        public string PlayerWord = string.Empty;
        public float BoardWidth;
        public int CurrentWordIndex;
        public Vector2 InitialPlayerWordPosition;
        public Vector2 LetterSize;
        public Vector2 SmallLetterSize;
        public List<string> WordsList;

        public Game(float boardHeight, float boardWidth, List<string> wordsList, Vector2 initialPlayerWordPosition, Vector2 letterSize, Vector2 smallLetterSize) {
            this.BoardHeight = boardHeight;
            this.BoardWidth = boardWidth;
            this.WordsList = wordsList;
            this.InitialPlayerWordPosition = initialPlayerWordPosition;
            this.LetterSize = letterSize;
            this.SmallLetterSize = smallLetterSize;
        }

        public string CurrentWord {
            get {
                // An index outside WordsList makes the list indexer throw.
                return WordsList[CurrentWordIndex];
            }
        }

        public bool ChooseLetter(Letter letter) {
            PlayerWord += letter.Value.ToString();
            // True once the lengths match, e.g. on the fourth letter of a four-letter word; the
            // letters themselves are not checked here.
            return PlayerWord.Length == CurrentWord.Length;
        }

        public bool CheckWordCorrectness() {
            return PlayerWord.ToUpper().Equals(CurrentWord.ToUpper());
        }

        public void ResetLevel() {
            PlayerWord = string.Empty;
        }

        public Vector2 NextLetterPosition() {
            // Letters run left to right, each step being LetterSize.x times SmallLetterSize.x;
            // with a step of 0.5 and two letters chosen, the next sits 1.0 right of the start.
            return InitialPlayerWordPosition + new Vector2(LetterSize.x * SmallLetterSize.x, 0) * PlayerWord.Length;
        }
    }
}
