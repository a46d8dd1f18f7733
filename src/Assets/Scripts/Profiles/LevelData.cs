/*
 * Serializable progress record for one level, with its id, star count and open, available and
 * passed flags. ComicsController reads Id and IsOpen from the profile's LevelData to decide
 * whether a comic should appear.
 */
using System;
using UnityEngine;

namespace MelsaVo
{
    [Serializable]
    public class LevelData
    {
        [Space]
        [SerializeField] int id = 0;
        [Space]
        [SerializeField] int starsCount = 0;
        [Space]
        [SerializeField] bool isOpen = false;
        [Space]
        [SerializeField] bool isAvailable = false;
        [Space]
        [SerializeField] bool isPassed = false;

        public int Id { get => id; set => id = value; }
        public int StarsCount { get => starsCount; set => starsCount = value; }
        public bool IsOpen { get => isOpen; set => isOpen = value; }
        public bool IsAvailable { get => isAvailable; set => isAvailable = value; }
        public bool IsPassed { get => isPassed; set => isPassed = value; }

        /// <summary>
        /// Leaves id and star count at 0 and all three flags false.
        /// </summary>
        public LevelData() { }

        public LevelData(int id, int starsCount, bool isOpen, bool isAvailable, bool isPassed)
        {
            Id = id;
            StarsCount = starsCount;
            IsOpen = isOpen;
            IsAvailable = isAvailable;
            IsPassed = isPassed;
        }
    }
}
