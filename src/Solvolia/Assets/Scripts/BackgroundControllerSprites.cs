/*
 * Picks a background sprite for the current profile's level and applies it to an Image when the
 * object starts or is enabled again. Levels above 160 alternate between the entries at index 4 and
 * 5 of BackgroundsData. Lower levels ask each holder in turn for a sprite and use the first one
 * found.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MelsaVo
{
    /// <summary>
    /// 
    /// Basic background controller
    /// For levels > 160 the background alternates between two fixed sprites
    /// </summary>

    public class BackgroundControllerSprites : MonoBehaviour
    {
        [Space]
        [SerializeField] private Image bakcgroundImage;                               // Control image
        [Space]
        [SerializeField] private SpriteValueHolder[] backgroundsData;                 // Cluesters infrom
        #region Properties
        public Image BackgroundImage { get => bakcgroundImage; set => bakcgroundImage = value; }
        public SpriteValueHolder[] BackgroundsData { get => backgroundsData; set => backgroundsData = value; }
        #endregion

        /// <summary>
        /// Above level 160, even levels use entry 4 and odd levels use entry 5, for example 162
        /// gives 4 and 161 gives 5. The array then needs at least six entries.
        /// </summary>
        public Sprite GetSprite()
        {
            var level = ProfilesController.Instance.CurrentProfile.GetCurrentLevel();
            if (level > 160)
            {
                if (level % 2 == 0)
                {
                    return BackgroundsData[4].Background;
                }
                else
                {
                    return BackgroundsData[5].Background;
                }
            }
            // Holders are checked in array order, so when ranges overlap the earlier holder wins;
            // null means no holder covers the level.
            for (int i = 0; i < BackgroundsData.Length; i++)
            {
                var sprite = BackgroundsData[i].GetSprite(level);
                if (sprite != null)
                {
                    return sprite;
                }
            }
            return null;
        }


        private void Start()
        {
            // For levels above 160 the sprite is set again to the same even or odd entry that
            // GetSprite already picked.
            BackgroundImage.sprite = GetSprite();
            var level = ProfilesController.Instance.CurrentProfile.GetCurrentLevel();
            if (level > 160)
            {
                if (level % 2 == 0)
                {
                    BackgroundImage.sprite = BackgroundsData[4].Background;
                    return;
                }
                else if(level % 2 != 0)
                {
                    BackgroundImage.sprite = BackgroundsData[5].Background;
                    return;
                }
            }
        }
        private void OnEnable()
        {
            // Repeats the Start logic so that enabling the object again reflects the current
            // level.
            BackgroundImage.sprite = GetSprite();
            var level = ProfilesController.Instance.CurrentProfile.GetCurrentLevel();
            if (level > 160)
            {
                if (level % 2 == 0)
                {
                    BackgroundImage.sprite = BackgroundsData[4].Background;
                    return;
                }
                else if (level % 2 != 0)
                {
                    BackgroundImage.sprite = BackgroundsData[5].Background;
                    return;
                }
            }
        }
    }
}
