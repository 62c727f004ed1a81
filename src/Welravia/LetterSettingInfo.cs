/*
 * Per-minigame letter settings edited in the inspector: the minigame number used as the lookup
 * key, the letter's line length, and the cursive letter objects whose positions the keyword bars
 * copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Welravia
{
    [Serializable]
    public struct LetterSettingInfo
    {
        [SerializeField]
        private int minigameNumber;
        [SerializeField]
        private int letterLength;
        [SerializeField]
        private List<GameObject> cursiveLetters;
        
        public int MinigameNumber { get { return minigameNumber; } set { minigameNumber = value; } }
        public int LetterLength { get { return letterLength; } set { letterLength = value; } }
        public List<GameObject> CursiveLetters { get { return cursiveLetters; } set { cursiveLetters = value; } }
    }
}
