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

        public Sprite GetSprite()
        {
            var temp = ProfilesController.Instance.CurrentProfile.GetCurrentLevel();
            if (temp > 160)
            {
                if (temp % 2 == 0)
                {
                    return BackgroundsData[4].Background;
                }
                else
                {
                    return BackgroundsData[5].Background;
                }
            }
            for (int i = 0; i < BackgroundsData.Length; i++)
            {
                var spr = BackgroundsData[i].GetSprite(temp);
                if (spr != null)
                {
                    return spr;
                }
            }
            return null;
        }


        private void Start()
        {
            BackgroundImage.sprite = GetSprite();
            var temp = ProfilesController.Instance.CurrentProfile.GetCurrentLevel();
            if (temp > 160)
            {
                if (temp % 2 == 0)
                {
                    BackgroundImage.sprite = BackgroundsData[4].Background;
                    return;
                }
                else if(temp % 2 != 0)
                {
                    BackgroundImage.sprite = BackgroundsData[5].Background;
                    return;
                }
            }
        }
        private void OnEnable()
        {
            BackgroundImage.sprite = GetSprite();
            var temp = ProfilesController.Instance.CurrentProfile.GetCurrentLevel();
            if (temp > 160)
            {
                if (temp % 2 == 0)
                {
                    BackgroundImage.sprite = BackgroundsData[4].Background;
                    return;
                }
                else if (temp % 2 != 0)
                {
                    BackgroundImage.sprite = BackgroundsData[5].Background;
                    return;
                }
            }
        }
    }
}
