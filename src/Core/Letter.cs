/*
 * Serializable record of one letter's character and its X and Y coordinates.
 */
using UnityEngine;

namespace Core {

    [System.Serializable]
    public class Letter {
        public float X;
        public float Y;
        public char Value;

        public Letter(float x, float y, char value) {
            this.X = x;
            this.Y = y;
            this.Value = value;
        }
    }
}
