/*
 * Provides developer key shortcuts that edit the current profile and skip ahead in whichever scene
 * is active. Awake keeps the object alive across scene loads only when a file named Cheats sits in
 * the data folder or its parent, and destroys it otherwise. Update polls keys each frame. F1
 * toggles the debug window for the active scene. The keypad keys grant currency, complete levels
 * or finish gameplay and minigames, and Keypad7 buys the joker item. F9 and F11 push trophy
 * progress. The branches act through the ProfilesController, ScenesController, GameplayController,
 * MinigameController and StoreController singletons.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using MelsaVo;

namespace MelsaVo
{
    public class Cheats : MonoBehaviour
    {
        /// <summary>
        /// Debug window that F1 toggles while the Map scene is active; the other three window
        /// fields pair with Gameplay, Minigame and Trophies in the same way.
        /// </summary>
        [Space]
        [SerializeField]
        private GameObject mapWindowObject;

        [Space]
        [SerializeField]
        private GameObject gameplayWindowObject;

        [Space]
        [SerializeField]
        private GameObject minigameWindowObject;

        [SerializeField]
        private GameObject tropheWindowObject;

        /// <summary>
        /// How many times Keypad5 repeats its complete-and-advance step on the Map scene; with 3,
        /// one press completes three levels.
        /// </summary>
        [Space]
        [Header("Press 5")]
        [SerializeField]
        private int numberOfLevelsToOpen;

        /// <summary>
        /// Item bought by Keypad7; if it is left unassigned, that key does nothing.
        /// </summary>
        [Space]
        [SerializeField]
        private StoreItem jokerItem;

        /// <summary>
        /// Without the Cheats file the object is destroyed here, so no shortcut ever fires; the
        /// second check looks one folder above the data path.
        /// </summary>
        private void Awake()
        {
            if (File.Exists(Application.dataPath + "/Cheats"))
            {
                DontDestroyOnLoad(gameObject);
            }
            else if (File.Exists(Application.dataPath + "/../Cheats"))
            {
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Debug.LogError("Cheats deastroy");
                Destroy(gameObject);
            }

            Debug.Log(13);
        }

        /// <summary>
        /// Shows the minigame's remaining labels one at a time and waits for each ShowLabel
        /// coroutine to end. It reads index 0 again on every pass and stops only when LabelIndices
        /// is empty.
        /// </summary>
        private IEnumerator MinigameComplete()
        {
            while (MinigameController.Instance.LabelIndices.Count > 0)
            {
                yield return StartCoroutine(MinigameController.Instance.ShowLabel(MinigameController.Instance.LabelIndices[0]));
            }


        }

        private void Update()
        {

            // F1 toggles the window for the active scene and hides the other three, so at most one
            // debug window is visible; in any other scene all four are hidden.
            if (Input.GetKeyDown(KeyCode.F1))
            {
                if (ScenesController.GetActiveSceneName().Equals(Scenes.Map))
                {
                    mapWindowObject.SetActive(!mapWindowObject.activeInHierarchy);
                    gameplayWindowObject.SetActive(false);
                    minigameWindowObject.SetActive(false);
                    tropheWindowObject.SetActive(false);
                }
                else
                if (ScenesController.GetActiveSceneName().Equals(Scenes.Gameplay))
                {
                    mapWindowObject.SetActive(false);
                    gameplayWindowObject.SetActive(!gameplayWindowObject.activeInHierarchy);
                    minigameWindowObject.SetActive(false);
                    tropheWindowObject.SetActive(false);
                }
                else
                if (ScenesController.GetActiveSceneName().Equals(Scenes.Minigame))
                {
                    mapWindowObject.SetActive(false);
                    gameplayWindowObject.SetActive(false);
                    tropheWindowObject.SetActive(false);
                    minigameWindowObject.SetActive(!minigameWindowObject.activeInHierarchy);
                }
                else
                if (ScenesController.GetActiveSceneName().Equals(Scenes.Trophies))
                {
                    mapWindowObject.SetActive(false);
                    gameplayWindowObject.SetActive(false);
                    minigameWindowObject.SetActive(false);
                    tropheWindowObject.SetActive(!tropheWindowObject.activeInHierarchy);
                }
                else
                {
                    mapWindowObject.SetActive(false);
                    gameplayWindowObject.SetActive(false);
                    minigameWindowObject.SetActive(false);
                    tropheWindowObject.SetActive(false);
                }
            }

            // KeypadPlus through F9 form one else-if chain, so only the first of these keys
            // pressed in a frame acts; F1 and F11 are checked on their own.
            if (Input.GetKeyDown(KeyCode.KeypadPlus))
            {
                // The loop runs once, for i equal to 0, so only the currency whose enum value is 0
                // gains 500.
                for (int i = 0; i < 1; i++)
                {
                    ProfilesController.Instance.CurrentProfile.AddCurrency((CurrencyTypes)i, 500);
                }
            }
            else
            if (Input.GetKeyDown(KeyCode.Keypad0))
            {
                // On the Map, Keypad0 marks levels 0 to MaximumLevel minus 1 as passed with three
                // stars, moves the current level to the highest available one and reloads the Map
                // so it shows the new data. In Gameplay or Minigame it finishes the running round
                // instead.
                if (ScenesController.GetActiveSceneName().Equals(Scenes.Map))
                {
                    for (int i = 0; i < Game.Instance.MaximumLevel; i++)
                    {
                        ProfilesController.Instance.CurrentProfile.LevelsData[i].StarsCount = 3;
                        ProfilesController.Instance.CurrentProfile.LevelsData[i].IsOpen = true;
                        ProfilesController.Instance.CurrentProfile.LevelsData[i].IsAvailable = true;
                        ProfilesController.Instance.CurrentProfile.LevelsData[i].IsPassed = true;
                    }

                    ProfilesController.Instance.CurrentProfile.SetCurrentLevel(ProfilesController.Instance.CurrentProfile.GetMaximumAvailableLevel());

                    ScenesController.LoadScene(Scenes.Map);
                }
                else
                if (ScenesController.GetActiveSceneName().Equals(Scenes.Gameplay))
                {

                    StartCoroutine(GameplayController.Instance.MoveCardsToFinishPosition());


                }
                else
                if (ScenesController.GetActiveSceneName().Equals(Scenes.Minigame))
                {

                    StartCoroutine(MinigameComplete());

                }

            }
            else
            if (Input.GetKeyDown(KeyCode.Keypad1))
            {
                // Keypad1 completes a single level. It jumps to the highest available level,
                // stores three stars and three true flags for it through SetLevelData, then calls
                // IncreaseLevel before reloading the Map.
                if (ScenesController.GetActiveSceneName().Equals(Scenes.Map))
                {



                    ProfilesController.Instance.CurrentProfile.SetCurrentLevel(ProfilesController.Instance.CurrentProfile.GetMaximumAvailableLevel());
                    ProfilesController.Instance.CurrentProfile.SetLevelData(ProfilesController.Instance.CurrentProfile.GetCurrentLevel(), 3, true, true, true);
                    ProfilesController.Instance.CurrentProfile.IncreaseLevel();

                    ScenesController.LoadScene(Scenes.Map);
                }
                else
                if (ScenesController.GetActiveSceneName().Equals(Scenes.Gameplay))
                {
                    StartCoroutine(GameplayController.Instance.MoveCardsToFinishPosition());
                }

            }
            else
            if (Input.GetKeyDown(KeyCode.Keypad5))
            {
                // Each pass repeats the Keypad1 step, so with numberOfLevelsToOpen at 3, three
                // consecutive levels are completed; CurrentLevel is also written straight into
                // ProfileData. In Gameplay the finish coroutine starts once and the loop breaks.
                for (int i = 0; i < numberOfLevelsToOpen; i++)
                {
                    if (ScenesController.GetActiveSceneName().Equals(Scenes.Map))
                    {



                        ProfilesController.Instance.CurrentProfile.SetCurrentLevel(ProfilesController.Instance.CurrentProfile.GetMaximumAvailableLevel());
                        ProfilesController.Instance.CurrentProfile.ProfileData.CurrentLevel = ProfilesController.Instance.CurrentProfile.GetMaximumAvailableLevel();
                        ProfilesController.Instance.CurrentProfile.SetLevelData(ProfilesController.Instance.CurrentProfile.GetCurrentLevel(), 3, true, true, true);
                        ProfilesController.Instance.CurrentProfile.IncreaseLevel();
                    }
                    else
                    if (ScenesController.GetActiveSceneName().Equals(Scenes.Gameplay))
                    {
                        StartCoroutine(GameplayController.Instance.MoveCardsToFinishPosition());
                        break;
                    }
                }

                // Reloads the Map from every scene except Gameplay, even when the loop changed
                // nothing.
                if (!ScenesController.GetActiveSceneName().Equals(Scenes.Gameplay))
                    ScenesController.LoadScene(Scenes.Map);


            }
            else
            if (Input.GetKeyDown(KeyCode.Keypad7))
            {
                // Only while Gameplay is active, the joker is placed as the store's CurrentItem
                // before ConfirmBuyItem is called with false.
                if (jokerItem != null && ScenesController.GetActiveSceneName().Equals(Scenes.Gameplay))
                {
                    StoreController.Instance.CurrentItem = jokerItem;

                    StoreController.Instance.ConfirmBuyItem(false);
                }
            }
            else
            if (Input.GetKeyDown(KeyCode.F9))
            {
                // Raises trophy types 1 through 12 by each one's QuantityToGet; CheckAllTrophies
                // then runs once, after the loop, over the updated counts.
                for (int i = 1; i < 13; i++)
                {
                    Debug.Log(i);
                    ProfilesController.Instance.CurrentProfile.IncreaseTrophyQuanity((TrophiesTypes)i, ProfilesController.Instance.CurrentProfile.GetTrophy((TrophiesTypes)i).QuantityToGet);
                }

                ProfilesController.Instance.CurrentProfile.CheckAllTrophies();
            }
            // Adds 200 to each entry of the profile's TrophiesData, using the count of
            // Game.Instance.TrophiesData as the bound, and saves the profiles and the current
            // profile after each entry. If the Trophies scene is open, it is reloaded so the new
            // counts show.
            if (Input.GetKeyDown(KeyCode.F11))
            {
                for (int i = 0; i < Game.Instance.TrophiesData.Count; i++)
                {
                    ProfilesController.Instance.CurrentProfile.ProfileData.TrophiesData[i].IncreaseQuanity(200);
                    ProfilesController.Instance.SaveProfilesData();
                    ProfilesController.Instance.SaveProfileData(ProfilesController.Instance.CurrentProfile);
                }
                if (ScenesController.GetActiveSceneName() == Scenes.Trophies)
                    ScenesController.LoadScene(Scenes.Trophies);

            }
        }

    }
}
