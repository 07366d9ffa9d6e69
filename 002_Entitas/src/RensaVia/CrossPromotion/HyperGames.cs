/*
 * Wrapper holding the games array, since JsonUtility cannot parse a top-level JSON array.
 */
using System;
using UnityEngine;

namespace RensaVia.CrossPromotion {
    [Serializable]
    public class HyperGames {
        public HyperGame[] games;
    }
}
