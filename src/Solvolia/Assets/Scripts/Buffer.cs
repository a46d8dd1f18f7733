using UnityEngine;

namespace MelsaVo
{
    /// <summary>
    /// 
    /// Class buffer, using for saving requared data between scenes 
    /// for example - gameplay specific values
    /// </summary>

    public class Buffer
    {
        static private GameplayLevel currentLevel;
        static private Sprite currentSpriteBackground;
        #region Navigation properties
        public static GameplayLevel CurrentLevel { get => currentLevel; set => currentLevel = value; }
        public static Sprite CurrentSpriteBackground { get => currentSpriteBackground; set => currentSpriteBackground = value; }
        #endregion
    }
}
