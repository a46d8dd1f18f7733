/*
 * Shows a background sprite chosen by the current profile's level number, looked up as a string
 * key in an inspector list. Start and OnEnable both apply it, so an object that is enabled again
 * picks up a level change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MelsaVo
{

    /// <summary>
    /// 
    /// Basic background controller
    /// Background sprite is selected by the current level number
    /// </summary>

    public class BackgroundController : MonoBehaviour
    {
        [Space]
        [SerializeField] private Image bakcgroundImage;                               // Control image
        [Space]
        [SerializeField] private List<KeySpriteValue> keySpriteValues;                // Main (regular) background

        #region Properties
        public Image BackgroundImage { get => bakcgroundImage; set => bakcgroundImage = value; }
        public List<KeySpriteValue> KeySpriteValues { get => keySpriteValues; set => keySpriteValues = value; }
        #endregion


        private void Start()
        {
            BackgroundImage.sprite = GetSprite(ProfilesController.Instance.CurrentProfile.GetCurrentLevel().ToString());
        }
        private void OnEnable()
        {
            BackgroundImage.sprite = GetSprite(ProfilesController.Instance.CurrentProfile.GetCurrentLevel().ToString()); 
        }

        /// <summary>
        /// Linear search that returns the first entry whose key matches exactly, for example level
        /// 7 looks up "7". It returns null when nothing matches, which leaves the Image without a
        /// sprite.
        /// </summary>
        public Sprite GetSprite(string key)
        {
            for (int a = 0; a < KeySpriteValues.Count; a++)
            {
                if(KeySpriteValues[a].Key == key)
                {
                    return KeySpriteValues[a].Value;
                }
            }
            return null;
        }
    }
}
