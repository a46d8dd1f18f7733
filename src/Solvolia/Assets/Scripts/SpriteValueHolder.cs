/*
 * Serializable level range paired with a background sprite, used to choose a sprite for a level.
 */
using UnityEngine;

namespace MelsaVo
{
    [System.Serializable]
    public class SpriteValueHolder
    {
        [SerializeField] private int minimumLevel;
        [SerializeField] private int maximumLevel;
        [SerializeField] private Sprite background;

        public int MinimumLevel { get => minimumLevel; set => minimumLevel = value; }
        public int MaximumLevel { get => maximumLevel; set => maximumLevel = value; }
        public Sprite Background { get => background; set => background = value; }

        public Sprite GetSprite(int level)
        {
            // Both bounds are inclusive: with a range of 5 to 10, levels 5 and 10 give the sprite
            // and 11 gives null. If MinimumLevel is above MaximumLevel, no level matches.
            return level >= MinimumLevel && level <= MaximumLevel ? Background : null;
        }
    }
}
