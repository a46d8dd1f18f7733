/*
 * Persistent options window that raises or lowers the current profile's music and sound volumes in
 * steps of VolumeStep. Each change works out the new value, stores it in the profile data and
 * saves the profile file. It then sets both scrollbars from the saved values, so the display
 * always shows what was stored. Opening or closing the window also refreshes the scrollbars.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MelsaVo
{
    public class OptionsController : MonoBehaviour
    {
        private static OptionsController instance;

        [SerializeField]
        private Window optionsWindow;

        [Space]
        [SerializeField]
        private Scrollbar musicVolumeScrollbar;

        [SerializeField]
        private Scrollbar soundVolumeScrollbar;

        [Space]
        [SerializeField]
        private float volumeStep = 0.1f;

        public static OptionsController Instance { get => instance; set => instance = value; }
        public Window OptionsWindow { get => optionsWindow; set => optionsWindow = value; }
        public Scrollbar MusicVolumeScrollbar { get => musicVolumeScrollbar; set => musicVolumeScrollbar = value; }
        public Scrollbar SoundVolumeScrollbar { get => soundVolumeScrollbar; set => soundVolumeScrollbar = value; }
        public float VolumeStep { get => volumeStep; set => volumeStep = value; }

        private void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        public void EnableOptionsWindows(bool value)
        {
            OptionsWindow.SetActive(value);
            ShowVolumes();
        }

        public void ChangeMusicVolume(bool increase)
        {
            ProfileData profileData = ProfilesController.Instance.CurrentProfile.ProfileData;
            profileData.MusicVolumeValue = GetNextVolume(profileData.MusicVolumeValue, increase);
            Save();
        }

        public void ChangeSoundVolume(bool increase)
        {
            ProfileData profileData = ProfilesController.Instance.CurrentProfile.ProfileData;
            profileData.SoundVolumeValue = GetNextVolume(profileData.SoundVolumeValue, increase);
            Save();
        }

        private float GetNextVolume(float volume, bool increase)
        {
            // Rounding to two decimals stops repeated float steps from drifting, and Clamp01 keeps
            // the value between 0 and 1. For example, 0.5 + 0.1 gives 0.6, 0.95 + 0.1 = 1.05
            // becomes 1, and 0.05 - 0.1 becomes 0.
            return Mathf.Clamp01((float)Math.Round(volume + (increase ? VolumeStep : -VolumeStep), 2));
        }

        private void Save()
        {
            ProfilesController.Instance.SaveProfileData(ProfilesController.Instance.CurrentProfile);
            ShowVolumes();
        }

        private void ShowVolumes()
        {
            // Both scrollbars use the same 0 to 1 range as the stored volumes.
            MusicVolumeScrollbar.value = ProfilesController.Instance.CurrentProfile.ProfileData.MusicVolumeValue;
            SoundVolumeScrollbar.value = ProfilesController.Instance.CurrentProfile.ProfileData.SoundVolumeValue;
        }
    }
}
