/*
 * Save record for one player: a ProfileData block plus one LevelData per level, written to disk as
 * JSON through ProfilesController. The constructor that takes a name builds a fresh profile from
 * counts held by Game.Instance, so Game must exist first. The parameterless constructor leaves the
 * default empty lists. Every method here that changes data saves the whole profile afterwards, so
 * each call costs one file write. Level ids start at 1 and sit at list position id - 1, while
 * achieved-object lists are searched by Id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelsaVo
{
    [Serializable]
    public class Profile
    {
        [Space]
        [SerializeField] ProfileData profileData = new ProfileData();
        [Space]
        [SerializeField] List<LevelData> levelsData = new List<LevelData>();

        public ProfileData ProfileData { get => profileData; set => profileData = value; }
        public List<LevelData> LevelsData { get => levelsData; set => levelsData = value; }

        public Profile() { }

        public Profile(string name)
        {
            ProfileData.Name = name;
            // One zero-balance entry per CurrencyTypes value, so GetCurrency finds every type.
            foreach (CurrencyTypes type in Enum.GetValues(typeof(CurrencyTypes)))
            {
                ProfileData.Currencies.Add(new Currency(type, 0));
            }
            for (int i = 1; i <= Game.Instance.MaximumLevel; i++)
            {
                // Only the level equal to MinimalLevel starts open and available, and no level
                // starts passed or with stars. For example, with MaximumLevel 3 and MinimalLevel
                // 1, level 1 is playable and levels 2 and 3 are locked.
                LevelsData.Add(new LevelData(i, 0, i == Game.Instance.MinimalLevel, i == Game.Instance.MinimalLevel, false));
            }
            ProfileData.SkillsEmerged = CreateAchievedObjects(Game.Instance.SkillsCount);
            ProfileData.Items = CreateAchievedObjects(Game.Instance.ItemsCount);
            ProfileData.DialogsShowedStates = CreateAchievedObjects(Game.Instance.DialogsCount);
            ProfileData.ComicsShowedStates = CreateAchievedObjects(Game.Instance.ComicsCount);
            ProfileData.TutorialPagesOnMapShowedStates = CreateAchievedObjects(Game.Instance.TutorialPagesOnMapCount);
            for (int i = 0; i < Game.Instance.TrophiesData.Count; i++)
            {
                // Each trophy entry is built from the matching template in
                // Game.Instance.TrophiesData, in the same order.
                ProfileData.TrophiesData.Add(new TrophyData(Game.Instance.TrophiesData[i]));
            }
            ProfileData.MusicVolumeValue = 0.5f;
            ProfileData.SoundVolumeValue = 0.5f;
            ProfileData.CurrentLevel = Game.Instance.MinimalLevel;
        }

        /// <summary>
        /// Ids run from 0 to count - 1 and match list positions, all starting unachieved. A count
        /// of 0 gives an empty list.
        /// </summary>
        static List<AchievedObject> CreateAchievedObjects(int count)
        {
            List<AchievedObject> objects = new List<AchievedObject>();
            for (int i = 0; i < count; i++)
            {
                objects.Add(new AchievedObject(i, false));
            }
            return objects;
        }

        static AchievedObject FindWithId(List<AchievedObject> objects, int id)
        {
            // Find returns null when no entry has the id. The Set...WithId methods use the result
            // directly, so they need an id that exists.
            return objects.Find(achievedObject => achievedObject.Id == id);
        }

        void Save()
        {
            // Writes the whole profile to a file named after ProfileData.Name.
            ProfilesController.Instance.SaveProfileData(this);
        }

        public LevelData GetLevelData(int id)
        {
            // Id 1 maps to LevelsData[0]. Ids below 1 or above the count give null instead of
            // throwing.
            return id >= 1 && id <= LevelsData.Count ? LevelsData[id - 1] : null;
        }

        public void SetLevelData(int id, int starsCount, bool isOpen, bool isAvailable, bool isPassed)
        {
            // The id must be in range, because a null result is written to straight away. All four
            // fields are overwritten before the save.
            LevelData levelData = GetLevelData(id);
            levelData.StarsCount = starsCount;
            levelData.IsOpen = isOpen;
            levelData.IsAvailable = isAvailable;
            levelData.IsPassed = isPassed;
            Save();
        }

        public int GetCurrentLevel()
        {
            return ProfileData.CurrentLevel;
        }

        public void SetCurrentLevel(int level)
        {
            ProfileData.CurrentLevel = level;
            Save();
        }

        public int GetMaximumAvailableLevel()
        {
            // FindLast picks the last entry flagged available. Since the list is ordered by id,
            // that is the highest available level: levels 1 to 3 available gives 3. If none is
            // available, MinimalLevel is returned.
            return LevelsData.FindLast(levelData => levelData.IsAvailable)?.Id ?? Game.Instance.MinimalLevel;
        }

        public int GetMaximumOpenLevel()
        {
            return LevelsData.FindLast(levelData => levelData.IsOpen)?.Id ?? Game.Instance.MinimalLevel;
        }

        public void IncreaseLevel()
        {
            // At MaximumLevel the current level stays the same, but the profile is still saved.
            // Otherwise, for example, level 5 becomes 6 and level 6 is opened and made available.
            // The previous level is not marked passed here.
            if (ProfileData.CurrentLevel < Game.Instance.MaximumLevel)
            {
                ProfileData.CurrentLevel++;
                LevelData levelData = GetLevelData(ProfileData.CurrentLevel);
                levelData.IsOpen = true;
                levelData.IsAvailable = true;
            }
            Save();
        }

        public LevelData GetMaxCompleteLevelInWorld(int world)
        {
            // Worlds are numbered from 0. With LevelInWorldCount 10, levels 1 to 10 are world 0
            // and level 11 is world 1, because (11 - 1) / 10 = 1. The result is the last passed
            // level in that world, or null if none is passed.
            return LevelsData.FindLast(levelData => levelData.IsPassed && (levelData.Id - 1) / Game.Instance.LevelInWorldCount == world);
        }

        public void AddCurrency(CurrencyTypes type, int value)
        {
            // The value is added as given, so a negative value subtracts. The type must have an
            // entry in Currencies.
            GetCurrency(type).Quantity += value;
            Save();
        }

        public Currency GetCurrency(CurrencyTypes type)
        {
            return ProfileData.Currencies.Find(currency => currency.Type == type);
        }

        public AchievedObject GetComicsShowedStateWithId(int id)
        {
            return FindWithId(ProfileData.ComicsShowedStates, id);
        }

        public void SetComicsShowedStateWithId(int id, bool value)
        {
            GetComicsShowedStateWithId(id).Achieved = value;
            Save();
        }

        public AchievedObject GetDialogsShowedStateWithId(int id)
        {
            return FindWithId(ProfileData.DialogsShowedStates, id);
        }

        public void SetDialogsShowedStateWithId(int id, bool value)
        {
            GetDialogsShowedStateWithId(id).Achieved = value;
            Save();
        }

        public AchievedObject GetTutorialPagesOnMapStatesWithId(int id)
        {
            return FindWithId(ProfileData.TutorialPagesOnMapShowedStates, id);
        }

        public void SetTutorialPagesOnMapStatesWithId(int id, bool value)
        {
            GetTutorialPagesOnMapStatesWithId(id).Achieved = value;
            Save();
        }

        public AchievedObject GetSkillEmergedStateWithId(int id)
        {
            return FindWithId(ProfileData.SkillsEmerged, id);
        }

        public AchievedObject GetItemStateWithId(int id)
        {
            return FindWithId(ProfileData.Items, id);
        }

        public void SetDialogEnd(int index)
        {
            ProfileData.DialogEnd = index;
            Save();
        }

        public TrophyData GetTrophy(TrophiesTypes type)
        {
            return ProfileData.TrophiesData.Find(trophyData => trophyData.Type == type);
        }

        public void IncreaseTrophyQuanity(TrophiesTypes type, int value)
        {
            // The type must exist in TrophiesData, because the found entry is used directly.
            GetTrophy(type).IncreaseQuanity(value);
            Save();
        }

        public void SetTrophyShowedState(TrophiesTypes type, bool value)
        {
            GetTrophy(type).Showed = value;
            Save();
        }

        public void CheckAllTrophies()
        {
            for (int i = 0; i < ProfileData.TrophiesData.Count; i++)
            {
                // Trophy types already waiting in the trophies window queue are skipped, so they
                // are not checked again while pending. One save at the end covers every trophy
                // that was checked.
                if (!TrophiesWindowsController.Instance.TrophiesQueue.Contains(ProfileData.TrophiesData[i].Type))
                {
                    ProfileData.TrophiesData[i].Check();
                }
            }
            Save();
        }
    }
}
