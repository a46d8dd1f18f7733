/*
 * Drives one level button on the map. Initialize fetches this level's data from the current
 * profile by Id and shows the closed, open, passed and star objects to match it. A click, when no
 * game window or dialog is active, calls RequestLoadLevel. That either records the level as
 * current and loads the gameplay scene or, for an open but unavailable level, shows the map
 * controller's lock window. Initialize must run before clicks, since RequestLoadLevel relies on
 * the LevelData it fetches.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace MelsaVo
{
    public class MapLevel : MonoBehaviour
    {
        #region Properties
        [SerializeField] private int id;
        [Space]
        [SerializeField] private LevelData levelData;
        [Space]
        [Header("Lock Level Window")]
        [SerializeField] private GameObject lockLevelWindow;
        [SerializeField] private GameObject uiBlocker;
        [Space]
        [Header("Components")]
        [SerializeField] private GameObject closedStateObject;
        [Space]
        [SerializeField] private GameObject openStateObject;
        [Space]
        [SerializeField] private GameObject availableStateObject;
        [Space]
        [SerializeField] private GameObject passedStateObject;
        [Space]
        [SerializeField] private List<GameObject> starsObjects;
        [Space]
        [SerializeField] private List<TMP_Text> levelNumberTexts;

        /// <summary>
        /// Cached by Initialize from the same GameObject and used to disable the button for closed
        /// levels.
        /// </summary>
        private ButtonState _buttonState;

        public int Id { get => id; set => id = value; }
        public LevelData LevelData { get => levelData; set => levelData = value; }
        public GameObject LockLevelWindow { get => lockLevelWindow; set => lockLevelWindow = value; }
        public GameObject UIBlocker { get => uiBlocker; set => uiBlocker = value; }
        public GameObject ClosedStateObject { get => closedStateObject; set => closedStateObject = value; }
        public GameObject OpenStateObject { get => openStateObject; set => openStateObject = value; }
        public GameObject AvailableStateObject { get => availableStateObject; set => availableStateObject = value; }
        public GameObject PassedStateObject { get => passedStateObject; set => passedStateObject = value; }
        public List<GameObject> StarsObjects { get => starsObjects; set => starsObjects = value; }
        public List<TMP_Text> LevelNumberTexts { get => levelNumberTexts; set => levelNumberTexts = value; }
        #endregion

        public void Initialize()
        {
            _buttonState = GetComponent<ButtonState>();
            // Replaces any inspector-assigned LevelData with the profile's entry for this Id.
            LevelData = ProfilesController.Instance.CurrentProfile.GetLevelData(Id);
            ClosedStateObject.SetActive(!LevelData.IsOpen);
            OpenStateObject.SetActive(LevelData.IsOpen);

            // Only ever disables; an open level leaves the button state as it was.
            if (!LevelData.IsOpen)
                _buttonState.Disabled();

            // The passed marker needs both flags, so a level marked passed but closed shows no
            // marker.
            PassedStateObject.SetActive(LevelData.IsOpen && LevelData.IsPassed ? true : false);

            // Clears every star first, then lights the first StarsCount; e.g. StarsCount 2 with
            // three objects shows stars 0 and 1. StarsCount above StarsObjects.Count would index
            // past the list.
            for (int i = 0; i < StarsObjects.Count; i++)
                StarsObjects[i].SetActive(false);
            for (int i = 0; i < LevelData.StarsCount; i++)
                StarsObjects[i].SetActive(true);

            // Every number label shows the raw Id, so Id 5 displays "5".
            for (int i = 0; i < LevelNumberTexts.Count; i++)
                LevelNumberTexts[i].text = Id.ToString();
        }

        public void RequestLoadLevel()
        {
            // Availability is checked before openness; a level that is neither available nor open
            // does nothing on click.
            if (LevelData.IsAvailable)
            {
                AudioController.Instance.PlaySound(AudioKey.Click1);

                // The level is recorded on the profile before the gameplay scene starts loading.
                ProfilesController.Instance.CurrentProfile.SetCurrentLevel(Id);                    
                ScenesController.LoadSceneAsync(Scenes.Gameplay);
            }
            else if(LevelData.IsOpen)
            {
                // Shows the map controller's shared lock window while hiding this level's own
                // blocker and lock window.
                MapController.Instance.LockLevelWindow.SetActive(true);
                UIBlocker.SetActive(false);
                LockLevelWindow.SetActive(false);
            }
        }

        private void OnMouseDown()
        {
            // Clicks are ignored while any game window or dialog is active.
            if(!Game.Instance.AnyWindowActive)
                if (!DialogsController.Instance.DialogIsActive())
                    RequestLoadLevel();
        }

        /// <summary>
        /// Waits the given number of seconds, then invokes the callback if it is not null; runs
        /// only when started as a coroutine.
        /// </summary>
        private IEnumerator Wait(float time, UnityEngine.Events.UnityAction callback)
        {
            yield return new WaitForSeconds(time);
            callback?.Invoke();
        }
    }
}
