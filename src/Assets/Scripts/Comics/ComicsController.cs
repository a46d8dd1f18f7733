/*
 * Picks comic windows from a serialized list of ComicsSettings and instantiates them under Parent.
 * Awake and ShowComics run the same scan and spawn the first auto-enabled entry whose Enable check
 * passes. EnableComicsWithId spawns an entry by id if the current profile has not marked it as
 * shown. These checks read ProfilesController.Instance and Game.Instance, which must already exist
 * when these methods run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelsaVo
{
    public class ComicsController : MonoBehaviour
    {
        [SerializeField] List<ComicsSettings> comicsSettings;
        [SerializeField] GameObject parent = null;

        public List<ComicsSettings> ComicsSettings { get => comicsSettings; set => comicsSettings = value; }
        public GameObject Parent { get => parent; set => parent = value; }

        public void Awake()
        {
            for (int i = 0; i < ComicsSettings.Count; i++)
            {
                // Enable() runs before AutoEnable is tested, so profile data is read for every
                // entry scanned, and only the first match is created.
                if (ComicsSettings[i].Enable() && ComicsSettings[i].AutoEnable)
                {
                    Create(ComicsSettings[i].MainObject);
                    return;
                }
            }
        }

        public void ShowComics()
        {
            for (int i = 0; i < ComicsSettings.Count; i++)
            {
                if (ComicsSettings[i].Enable() && ComicsSettings[i].AutoEnable)
                {
                    Create(ComicsSettings[i].MainObject);
                    return;
                }
            }
        }

        void Create(GameObject prefab)
        {
            GameObject mainWindow = Instantiate(prefab);
            mainWindow.transform.SetParent(Parent.transform);
            // Scale and position are reset after parenting, so the window sits at the parent's
            // origin at unit scale.
            mainWindow.transform.localScale = Vector3.one;
            mainWindow.transform.localPosition = Vector3.zero;
        }

        public void EnableComicsWithId(int id)
        {
            for (int i = 0; i < ComicsSettings.Count; i++)
            {
                if (ComicsSettings[i].Id == id)
                {
                    // Nothing is spawned when no entry has this id or when its shown state is
                    // already achieved.
                    if (ProfilesController.Instance.CurrentProfile.GetComicsShowedStateWithId(ComicsSettings[i].Id).Achieved == false)
                    {
                        Create(ComicsSettings[i].MainObject);
                        return;
                    }
                }
            }
        }
    }

    [System.Serializable]
    public class ComicsSettings
    {
        [SerializeField] int id = 0;
        [SerializeField] int world = 0;
        [SerializeField] int level = 0;
        [SerializeField] bool autoEnable;
        [SerializeField] bool afterCompleteLevel = false;
        [SerializeField] GameObject mainObject = null;

        public int Id { get => id; set => id = value; }
        public int World { get => world; set => world = value; }
        public int Level { get => level; set => level = value; }
        public bool AutoEnable { get => autoEnable; set => autoEnable = value; }
        public bool AfterCompleteLevel { get => afterCompleteLevel; set => afterCompleteLevel = value; }
        public GameObject MainObject { get => mainObject; set => mainObject = value; }

        public bool Enable()
        {
            // Integer division maps the 1-based maximum available level to a 0-based world index:
            // with LevelInWorldCount 10, level 10 gives world 0 and level 11 gives world 1.
            int currentWorld = (ProfilesController.Instance.CurrentProfile.GetMaximumAvailableLevel() - 1) / Game.Instance.LevelInWorldCount;
            int currentLevel = ProfilesController.Instance.CurrentProfile.GetMaximumAvailableLevel();
            // AfterCompleteLevel switches the check from the highest available level to the
            // highest completed level in that world.
            LevelData levelData = AfterCompleteLevel == true ? ProfilesController.Instance.CurrentProfile.GetMaxCompleteLevelInWorld(currentWorld) : ProfilesController.Instance.CurrentProfile.GetLevelData(currentLevel);

            if (levelData == null) return false;
            // The entry matches only in the profile's current world and on the chosen level, and
            // only when that level is open and its comic has not been shown.
            return
                World == ProfilesController.Instance.CurrentProfile.ProfileData.CurrentWorld &&
                Level == levelData.Id && levelData.IsOpen == true &&
                ProfilesController.Instance.CurrentProfile.GetComicsShowedStateWithId(Id).Achieved == false ? true : false;
        }
    }
}
