/*
 * Persistent singleton that loads and saves profiles as JSON files in
 * Application.persistentDataPath. A file named Profiles holds the list of profile names and the
 * chosen name, and each profile has its own Profile_ file plus its name. Awake keeps the object
 * across scene loads, loads that index (or starts an empty one) and then loads the current
 * profile. The class also drives the profile window: it creates numbered profiles up to Game's
 * limit, switches profiles, and marks the current one in the name slots.
 */
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;

namespace MelsaVo
{
    public class ProfilesController : MonoBehaviour
    {
        private static ProfilesController instance;

        [Space]
        [SerializeField] private Window profilesWindow;
        [SerializeField] private List<TMP_Text> profilesNamesTexts;

        [HideInInspector] private ProfilesData profilesData;
        [HideInInspector] private Profile currentProfile;

        public static ProfilesController Instance { get => instance; set => instance = value; }
        public Window ProfilesWindow { get => profilesWindow; set => profilesWindow = value; }
        public List<TMP_Text> ProfilesNamesTexts { get => profilesNamesTexts; set => profilesNamesTexts = value; }
        public ProfilesData ProfilesData { get => profilesData; set => profilesData = value; }
        public Profile CurrentProfile { get => currentProfile; set => currentProfile = value; }

        private void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            // With no index file, an empty name list is used, and the current profile is loaded
            // under the index's current name.
            ProfilesData = Load<ProfilesData>(GetPath("Profiles")) ?? new ProfilesData { ProfilesNames = new List<string>(), CurrentProfileName = string.Empty };
            CurrentProfile = LoadProfile(ProfilesData.CurrentProfileName);
        }

        private static string GetPath(string fileName)
        {
            return Path.Combine(Application.persistentDataPath, fileName + ".json");
        }

        private static T Load<T>(string path) where T : class
        {
            // A missing file gives null, which callers treat as a reason to start fresh.
            return File.Exists(path) ? JsonUtility.FromJson<T>(File.ReadAllText(path)) : null;
        }

        private static void Save(string path, object data)
        {
            // CreateDirectory does nothing when the folder already exists. The write replaces any
            // earlier file with indented JSON.
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(path, JsonUtility.ToJson(data, true));
        }

        private Profile LoadProfile(string name)
        {
            Profile profile = Load<Profile>(GetPath("Profile_" + name));
            // A name with no file yields a new Profile built from Game.Instance. It is not written
            // until something saves it.
            if (profile == null)
                return new Profile(name);

            // After loading, the saved current level is replaced by the highest available level.
            // For example, with levels 1 to 4 available the current level becomes 4.
            profile.ProfileData.CurrentLevel = profile.GetMaximumAvailableLevel();
            return profile;
        }

        public void SaveProfilesData()
        {
            Save(GetPath("Profiles"), ProfilesData);
        }

        public void SaveProfileData(Profile profile)
        {
            // The file name comes from the profile's own name, so a profile whose Name changes is
            // written to a different file.
            Save(GetPath("Profile_" + profile.ProfileData.Name), profile);
        }

        public void EnableProfileWindow(bool value)
        {
            ProfilesWindow.SetActive(value);
            ShowProfilesNames();
        }

        public void CreateProfile()
        {
            if (ProfilesData.ProfilesNames.Count >= Game.Instance.MaxProfileCount)
                return;

            // The name is the localized player text plus the count + 1; with two profiles already,
            // the suffix is 3. The new profile is saved but not chosen.
            string name = Localizator.GetText("player_txt") + " " + (ProfilesData.ProfilesNames.Count + 1);
            ProfilesData.ProfilesNames.Add(name);
            SaveProfileData(new Profile(name));
            SaveProfilesData();
            ShowProfilesNames();
        }

        public void ChooseProfile(int index)
        {
            // Indices at or past the number of names, such as an empty slot, are ignored.
            if (index >= ProfilesData.ProfilesNames.Count)
                return;

            ProfilesData.CurrentProfileName = ProfilesData.ProfilesNames[index];
            CurrentProfile = LoadProfile(ProfilesData.CurrentProfileName);
            SaveProfilesData();
            ShowProfilesNames();
            AudioController.Instance.Refresh();
        }

        private void ShowProfilesNames()
        {
            for (int i = 0; i < ProfilesNamesTexts.Count; i++)
            {
                // Slots with no saved name show the localized empty text. Every slot whose name
                // equals the current name gets a "> " prefix.
                string name = i < ProfilesData.ProfilesNames.Count ? ProfilesData.ProfilesNames[i] : Localizator.GetText("empty_profile_txt");
                ProfilesNamesTexts[i].text = name == ProfilesData.CurrentProfileName ? "> " + name : name;
            }
        }
    }
}
