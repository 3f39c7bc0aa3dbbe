/*
 * ScriptableObject, created from the asset menu, storing a serialized list of Vector3 positions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Words
{
    [CreateAssetMenu(fileName = "Positions", menuName = "Positions", order = 1)]
    public class LetterPositions : ScriptableObject
    {
        public List<Vector3> Positions;
    }
}
