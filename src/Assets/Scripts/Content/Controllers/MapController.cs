/*
 * Drives the world map screen; a single static instance, set in Awake, exposes the map's UI pieces
 * to other scripts. Start waits 0.2 seconds and shows the continue button only when the profile's
 * maximum available level differs from Game.MaximumLevel. InitializeWorlds then plays the open
 * animation for every world whose first level is open. When a next world has become reachable, it
 * records that world in the profile and runs the OpenWorld coroutine. Dialog setup follows on both
 * paths, either at the end of InitializeWorlds or after OpenWorld's animation. Clicking a group
 * fills the five shared level slots and places the level context window beside that group.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using TMPro;

using UnityEngine.Events;

namespace MelsaVo
{
    public class MapController : MonoBehaviour
    {
        /// <summary>
        /// Singleton reference assigned in Awake; whichever MapController wakes last replaces it.
        /// </summary>
        private static MapController instance;
        [Space]
        [SerializeField]
        private ScrollRectMover scrollRectMover;
        [Header("LEVELS CONTEXT WINDOW")]
        public GameObject lcWindow;
        public TMP_Text header;
        [Header("WORLD DATA")]
        public List<MapLevel> levels;
        public List<MapLevelGroup> mapLevelGroups;
        [Header("OTHER")]
        [Space]
        [SerializeField]
        private List<Vector2> worldPositions;
        [Space]
        [SerializeField] 
        private Window lockLevelWindow;
        [Space]
        [SerializeField]
        private Image blocker;
        [Space]
        [SerializeField] 
        private GameObject continueButton;
        /// <summary>
        /// Horizontal distance EnableLCWindow moves the context window away from the clicked group,
        /// in the direction of x = 0.
        /// </summary>
        [Space]
        [SerializeField]
        private float shiftX;

        public static MapController Instance { get => instance; set => instance = value; }
        public ScrollRectMover ScrollRectMover { get => scrollRectMover; set => scrollRectMover = value; }
        public GameObject LCWindow { get => lcWindow; set => lcWindow = value; }
        public TMP_Text Header { get => header; set => header = value; }
        public List<MapLevel> Levels { get => levels; set => levels = value; }
        public List<MapLevelGroup> MapLevelGroups { get => mapLevelGroups; set => mapLevelGroups = value; }
        public List<Vector2> WorldPositions { get => worldPositions; set => worldPositions = value; }
        public Window LockLevelWindow { get => lockLevelWindow; set => lockLevelWindow = value; }
        public Image UIBlocker { get => blocker; set => blocker = value; }
        public GameObject ContinueButton { get => continueButton; set => continueButton = value; }
        public float ShiftX { get => shiftX; set => shiftX = value; }

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Runs as a coroutine so it can wait 0.2 seconds before reading the profile and building
        /// the worlds.
        /// </summary>
        private IEnumerator Start()
        {
            yield return new WaitForSeconds(0.2f);
            ContinueButton.SetActive(ProfilesController.Instance.CurrentProfile.GetMaximumAvailableLevel() != Game.Instance.MaximumLevel ? true : false);

            InitializeWorlds();
        }

        /// <summary>
        /// Each world spans LevelInWorldCount levels and eight entries of MapLevelGroups. With the
        /// defaults of 40 and 200 the loop runs i = 1..5; for i = 2 it reads levels 41 and 81 and
        /// touches groups 8..15. The level just after a world's end (i * count + 1) decides whether
        /// the next world unlocks. For the final world that level lies past MaximumLevel, and
        /// lastLevel is null-checked before use.
        /// </summary>
        private void InitializeWorlds()
        {
            LevelData firstLevel = null;
            LevelData lastLevel = null;
            for (int i = 1; i <= Game.Instance.MaximumLevel / Game.Instance.LevelInWorldCount; i++)
            {
                firstLevel = ProfilesController.Instance.CurrentProfile.GetLevelData((i - 1) * Game.Instance.LevelInWorldCount + 1);
                lastLevel = ProfilesController.Instance.CurrentProfile.GetLevelData(i * Game.Instance.LevelInWorldCount + 1);
                Debug.Log("firstLevel " + firstLevel.IsOpen.ToString());
                if (firstLevel.IsOpen)
                {
                    for (int j = i * 8 - 8; j < i * 8; j++)
                    {
                        MapLevelGroups[j].animator.enabled = true;
                        MapLevelGroups[j].animator.Play("OpenedLevel");
                    }                        
                }
                
                // Opens world i + 1 only when the level after world i is open, the profile's
                // CurrentWorld has not passed i, and CurrentWorld is below the world count.
                // Storing i + 1 first means a later visit to the map no longer matches for this i.
                // The early return hands the DialogsController setup to the end of OpenWorld.
                if (lastLevel != null && lastLevel.IsOpen && ProfilesController.Instance.CurrentProfile.ProfileData.CurrentWorld <= i && ProfilesController.Instance.CurrentProfile.ProfileData.CurrentWorld < Game.Instance.MaximumLevel / Game.Instance.LevelInWorldCount)
                {
                    ProfilesController.Instance.CurrentProfile.ProfileData.CurrentWorld = i + 1;
                    StartCoroutine(OpenWorld(i + 1));
                    return;
                }
            }

            DialogsController.Instance.Initialize();
        }

        public void DialogEnd(int index)
        {
            ProfilesController.Instance.CurrentProfile.SetDialogEnd(index);
        }

        /// <summary>
        /// Blocks input with UIBlocker while the eight groups of worldID play their Levels
        /// animation 0.15 seconds apart. For worldID 2 that is groups 8..15: about 1.2 s of
        /// staggering plus the closing 1.15 s wait, after which the blocker hides and dialogs
        /// initialize.
        /// </summary>
        public IEnumerator OpenWorld(int worldID)
        {
            UIBlocker.gameObject.SetActive(true);
            
            for (int i = worldID * 8 - 8; i < worldID * 8; i++)
            {
                yield return new WaitForSeconds(0.15f);
                MapLevelGroups[i].animator.enabled = true;
                MapLevelGroups[i].animator.Play("Levels");
            }

            yield return new WaitForSeconds(1.15f);
            UIBlocker.gameObject.SetActive(false);

            DialogsController.Instance.Initialize();
        }            

        public void OnClickContinue()
        {
            AudioController.Instance.PlaySound(AudioKey.Click1);
            // Jumps to the highest available level before loading gameplay.
            ProfilesController.Instance.CurrentProfile.SetCurrentLevel(ProfilesController.Instance.CurrentProfile.GetMaximumAvailableLevel());
            ScenesController.LoadSceneAsync(Scenes.Gameplay);
        }

        /// <summary>
        /// Shows the blocker as a dark overlay at alpha 170/255 (about 0.67) with its Window
        /// component disabled. Otherwise it sets alpha 0 and re-enables the Window component; in
        /// both cases the GameObject's active state follows value.
        /// </summary>
        public void EnableBlackUIBlocker(bool value)
        {
            Color color = UIBlocker.color;
            if (value)
            {
                color.a = 170f / 255f;
                UIBlocker.GetComponent<Window>().enabled = false;
            }
            else
            {
                color.a = 0f;
                UIBlocker.GetComponent<Window>().enabled = true;
            }
            UIBlocker.color = color;

            UIBlocker.gameObject.SetActive(value);
        }

        /// <summary>
        /// Clicks on closed groups are ignored. Group Id n maps to levels 5n-4..5n, which are
        /// written into the first five Levels slots; for Id 3, startIndex is 10 and the slots get
        /// Ids 11..15. Levels must therefore hold at least five entries.
        /// </summary>
        public void EnableLCWindow(MapLevelGroup value)
        {
            if (!value.IsOpen)
                return;

            int startIndex = value.Id * 5 - 5;
            for(int i = 0; i < 5; i++)
            {
                Levels[i].Id = startIndex + i + 1;
                Levels[i].Initialize();
            }

            EnableBlackUIBlocker(true);

            Vector3 position = value.transform.position;
            // Mathf.Sign returns 1 for 0, so a group at x = 0 or to the right pushes the window
            // left by ShiftX, and a group on the left pushes it right.
            position.x += ShiftX * -Mathf.Sign(position.x);
            position.y += 50;
            LCWindow.transform.position = position;

            LCWindow.SetActive(true);

            // The world number comes from the group's last level with integer division: Id 8 gives
            // (40 - 1) / 40 + 1 = 1, and Id 9 gives 44 / 40 + 1 = 2, producing the key
            // world_2_name.
            Header.text = Localizator.GetText(string.Format("world_{0}_name", (value.Id * 5 - 1) / Game.Instance.LevelInWorldCount + 1));
        }

        /// <summary>
        /// Ignored while any window is open; otherwise loads gameplay at the profile's maximum
        /// available level if that level reports IsAvailable.
        /// </summary>
        public void RequestLoadLastLevel()
        {
            if (Game.Instance.AnyWindowActive)
                return;
            
            LevelData levelData = ProfilesController.Instance.CurrentProfile.GetLevelData(ProfilesController.Instance.CurrentProfile.GetMaximumAvailableLevel());
            if (levelData.IsAvailable)
            {
                ProfilesController.Instance.CurrentProfile.SetCurrentLevel(levelData.Id);
                ScenesController.LoadSceneAsync(Scenes.Gameplay);
            }
        }

        public void EnableOptionsWindow(bool value)
        {
            OptionsController.Instance.EnableOptionsWindows(value);
        }

        public void EnableItems(bool value)
        {
            StoreController.Instance.EnableStoreWindow(value);
        }

        public void LoadScene(string name)
        {
            ScenesController.LoadSceneAsync(name);
        }

        /// <summary>
        /// Shows at most one tutorial page per call. It picks the first page that has a non-zero
        /// LevelIdToAvailable, whose level exists and is available, and that the profile has not
        /// marked achieved. That page is marked achieved right away, so it is not picked again.
        /// </summary>
        public void CheckAvailableTutorial()
        {
            for(int i = 0; i < TutorialController.Instance.Pages.Count; i++)
                if (TutorialController.Instance.Pages[i].LevelIdToAvailable != 0)
                {
                    LevelData levelData = ProfilesController.Instance.CurrentProfile.GetLevelData(TutorialController.Instance.Pages[i].LevelIdToAvailable);
                    if (levelData != null)
                        if (levelData.IsAvailable)
                            if (!ProfilesController.Instance.CurrentProfile.GetTutorialPagesOnMapStatesWithId(TutorialController.Instance.Pages[i].Id).Achieved)
                            {
                                TutorialController.Instance.EnablePage(TutorialController.Instance.Pages[i].Id);
                                ProfilesController.Instance.CurrentProfile.SetTutorialPagesOnMapStatesWithId(TutorialController.Instance.Pages[i].Id, true);
                                return;
                            }
                }
        }

        /// <summary>
        /// Adds 5000 coins to the current profile.
        /// </summary>
        public void AddCurrencyCheats()
        {
            ProfilesController.Instance.CurrentProfile.AddCurrency(CurrencyTypes.Coins, 5000);
        }

        /// <summary>
        /// Calls SetLevelData for the highest available level with 3 and three true flags, then
        /// advances the profile with IncreaseLevel. It then reloads the map scene synchronously, so
        /// InitializeWorlds runs again against the new progress.
        /// </summary>
        public void PassLastLevelCheats()
        {
            ProfilesController.Instance.CurrentProfile.SetCurrentLevel(ProfilesController.Instance.CurrentProfile.GetMaximumAvailableLevel());
            ProfilesController.Instance.CurrentProfile.SetLevelData(ProfilesController.Instance.CurrentProfile.GetCurrentLevel(), 3, true, true, true);
            ProfilesController.Instance.CurrentProfile.IncreaseLevel();

            ScenesController.LoadScene(Scenes.Map);
        }
    }
}
