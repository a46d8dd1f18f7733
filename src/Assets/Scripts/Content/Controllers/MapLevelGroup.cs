/*
 * Holds one clickable group of five consecutive map levels and refreshes it whenever its
 * GameObject is enabled. InitializeNumberStars totals the stars of levels 5·Id-4..5·Id and marks
 * the group open if any of them is open. Once all five are passed, it swaps in the
 * completed-button sprites. InitializeState then shows the open or closed visuals and enables the
 * button only when the group is open.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace MelsaVo
{
    public class MapLevelGroup : MonoBehaviour
    {
        public int Id;
        /// <summary>
        /// This class only sets it to true, never back to false; MapController.EnableLCWindow
        /// ignores clicks while it is false.
        /// </summary>
        [HideInInspector]
        public bool IsOpen = false;
        public GameObject OpenState;
        public GameObject ClosedState;
        public RectTransform rectTransform;

        public TMP_Text NumberStars;
        public Animator animator;
        public ButtonState buttonState;
        public Sprite[] sprites;

        public void InitializeNumberStars()
        {
            int numberStars = 0;
            LevelData levelData;
            int levelsIsPassed = 0;
            // For Id 2 the loop covers indices 5..9 and reads levels 6..10; stars of 3, 2, 3, 0
            // and 1 would display as 9.
            for (int i = Id * 5 - 5; i < Id * 5; i++)
            {
                levelData = ProfilesController.Instance.CurrentProfile.GetLevelData(i + 1);
                numberStars += levelData.StarsCount;
                animator.enabled = true;
                animator.Play("ClosedLevel");

                if(levelData.IsOpen)
                {
                    IsOpen = true;
                }

                if (levelData.IsPassed)
                {
                    levelsIsPassed++;                    
                }
            }

            // Needs at least three sprites, because indices 0, 1 and 2 become the normal, hover
            // and pressed images.
            if(levelsIsPassed == 5)
            {
                NumberStars.gameObject.SetActive(true);
                buttonState.Normal = sprites[0];
                buttonState.Hover = sprites[1];
                buttonState.Pressed = sprites[2];
                buttonState.ButtonImage.sprite = sprites[0];
            }
                
            
            NumberStars.text = numberStars.ToString();

            InitializeState(IsOpen);
        }

        public void InitializeState(bool value)
        {
            OpenState.SetActive(value);
            ClosedState.SetActive(!value);

            buttonState.enabled = value;
        }

        private void OnEnable()
        {
            InitializeNumberStars();
        }
    }
}
