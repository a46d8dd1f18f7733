/*
 * Holds one player profile's saved state: currencies, collected wild cards, skills, items, which
 * dialogs, comics and tutorial pages were shown, settings, trophies and progress. Each list starts
 * empty rather than null, so callers can add to it without a null check. Most members are plain
 * get/set pairs over their fields. Only the two volume setters do more: they push the change to
 * the audio controller when one exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Saves;

namespace MelsaVo
{
    [Serializable]
    public class ProfileData
    {
        [Space]
        [SerializeField] string name = null;
        [Space]
        [Header("Currencys")]
        [SerializeField] List<Currency> currencies = new List<Currency>();
        [Space]
        [Header("Wild Cards")]
        [SerializeField] List<int> collectedWildCardsInLevelsCount = new List<int>();
        [SerializeField] List<GameplayCardState> collectedWildCards = new List<GameplayCardState>();
        [Space]
        [Header("Skills")]
        [SerializeField] List<AchievedObject> skillsEmerged = new List<AchievedObject>();
        [Space]
        [SerializeField] List<int> skillsCount = new List<int>();
        [Space]
        [SerializeField] List<int> skillsCooldownTime = new List<int>();
        [Space]
        [Header("Items")]
        [SerializeField] List<AchievedObject> items = new List<AchievedObject>();
        [Space]
        [Header("Dialogs")]
        [SerializeField] List<AchievedObject> dialogsShowedStates = new List<AchievedObject>();
        [Space]
        [Header("Comics")]
        [SerializeField] List<AchievedObject> comicsShowedStates = new List<AchievedObject>();
        [Space]
        [Header("Tutorial")]
        [SerializeField] List<AchievedObject> tutorialPagesOnMapShowedStates = new List<AchievedObject>();
        [Space]
        [Header("Extras")]
        [SerializeField] List<int> miniGamesComplite = new List<int>();
        [Space]
        [Header("Settings")]
        [SerializeField] int selectedShirtIndex;
        [SerializeField] int selectedSuitIndex;
        [Space]
        [SerializeField, Range(0.0f, 1.0f)] float musicVolumeValue;
        [SerializeField, Range(0.0f, 1.0f)] float soundVolumeValue;
        [SerializeField] bool isFullScreenEnable;
        /// <summary>
        /// The cursor flag starts false. The other settings fields start at their type defaults: 0,
        /// 0.0 and false.
        /// </summary>
        [SerializeField] bool isCursorEnable = false;
        [Space]
        [Header("Trophies")]
        [SerializeField] List<TrophyData> trophiesData = new List<TrophyData>();
        [Space]
        [Header("Current World")]
        [SerializeField] int currentWorld = 0;
        [Space]
        [Header("Other")]
        [HideInInspector]
        List<DateTime> recoveryLifesTimes = new List<DateTime>();
        [HideInInspector]
        DateTime unlimetedLifesTime;
        [Space]
        [HideInInspector]
        int currentLevel;
        [Space]
        [HideInInspector]
        List<int> magaz = new List<int>();
        [Space]
        [HideInInspector]
        int dialogEnd = 0;

        public string Name { get => name; set => name = value; }
        public List<Currency> Currencies { get => currencies; set => currencies = value; }
        public List<int> CollectedWildCardsInLevelsCount { get => collectedWildCardsInLevelsCount; set => collectedWildCardsInLevelsCount = value; }
        public List<GameplayCardState> CollectedWildCards { get => collectedWildCards; set => collectedWildCards = value; }
        public List<AchievedObject> SkillsEmerged { get => skillsEmerged; set => skillsEmerged = value; }
        public List<int> SkillsCount { get => skillsCount; set => skillsCount = value; }
        public List<int> SkillsCooldownTime { get => skillsCooldownTime; set => skillsCooldownTime = value; }
        public List<AchievedObject> Items { get => items; set => items = value; }
        public List<AchievedObject> DialogsShowedStates { get => dialogsShowedStates; set => dialogsShowedStates = value; }
        public List<AchievedObject> ComicsShowedStates { get => comicsShowedStates; set => comicsShowedStates = value; }
        public List<AchievedObject> TutorialPagesOnMapShowedStates { get => tutorialPagesOnMapShowedStates; set => tutorialPagesOnMapShowedStates = value; }
        public List<int> MiniGamesComplite { get => miniGamesComplite; set => miniGamesComplite = value; }
        public int SelectedShirtIndex { get => selectedShirtIndex; set => selectedShirtIndex = value; }
        public int SelectedSuitIndex { get => selectedSuitIndex; set => selectedSuitIndex = value; }
        public float MusicVolumeValue
        {
            get => musicVolumeValue;
            set
            {
                musicVolumeValue = value;
                // Refresh is called only when an audio controller instance exists, so the volume
                // can be set before one is created without a null reference.
                if (AudioController.Instance != null)
                {
                    AudioController.Instance.Refresh();
                }
            }
        }
        public float SoundVolumeValue
        {
            get => soundVolumeValue;
            set
            {
                soundVolumeValue = value;
                if (AudioController.Instance != null)
                {
                    AudioController.Instance.Refresh();
                }
            }
        }
        public bool IsFullScreenEnable { get => isFullScreenEnable; set => isFullScreenEnable = value; }
        public bool IsCursorEnable { get => isCursorEnable; set => isCursorEnable = value; }
        public List<TrophyData> TrophiesData { get => trophiesData; set => trophiesData = value; }
        public int CurrentWorld { get => currentWorld; set => currentWorld = value; }
        public List<DateTime> RecoveryLifesTimes { get => recoveryLifesTimes; set => recoveryLifesTimes = value; }
        public DateTime UnlimetedLifesTime { get => unlimetedLifesTime; set => unlimetedLifesTime = value; }
        public int CurrentLevel { get => currentLevel; set => currentLevel = value; }
        public int DialogEnd { get => dialogEnd; set => dialogEnd = value; }
        /// <summary>
        /// MagazItem is the public name for the private magaz list; the property and field names
        /// differ.
        /// </summary>
        public List<int> MagazItem { get => magaz; set => magaz = value; }
    }
}
