/*
 * Keeps one persistent audio controller, reached through the static Instance, that plays music
 * tracks and sound effects looked up by AudioKey in two inspector lists. Initialize copies each
 * AudioObject's base volume from its source. Every play then multiplies that base by the current
 * profile's music or sound volume, or by 0.5 when no usable profile exists. Initialize starts the
 * first gameplay track and the forest ambience, and PlayGameplayTracks then reschedules itself by
 * clip length to pick random tracks. Win and loss sounds lower the music for a short time through
 * LowerVolume and NormalizeVolume, which share TempVolume.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelsaVo
{
    /// <summary>
    /// 
    /// Audio controller
    /// 
    /// </summary>

    public class AudioController : MonoBehaviour
    {
        /// <summary>
        /// Set by Awake, so the last controller to wake is the one every caller reaches.
        /// </summary>
        private static AudioController instance;      // Object instance

        [Space]
        [SerializeField] private List<AudioObject> tracks;

        [Space]
        [SerializeField] private List<AudioObject> sounds;

        [Space]
        [SerializeField] private AudioObject blank;

        /// <summary>
        /// The track PlayTrack last started; PlayTrack stops it before switching, and PauseTrack,
        /// ResumeTrack, TrackVolume and Refresh act on it.
        /// </summary>
        [Space]
        [HideInInspector] private AudioObject currentTrack;

        /// <summary>
        /// The last sound started by PlaySound; Refresh rescales it when the profile volume
        /// changes.
        /// </summary>
        [HideInInspector] private AudioObject currentSound;
        /// <summary>
        /// The last sound started by PlayExtraSound, such as the forest ambience from Initialize.
        /// </summary>
        [HideInInspector] private AudioObject extraSound;

        /// <summary>
        /// Zero means no lowering is in progress; otherwise it holds the music volume saved by
        /// LowerVolume until NormalizeVolume writes it back.
        /// </summary>
        [Space]
        [SerializeField] private float tempVolume;

        #region Properties

        public static AudioController Instance { get => instance; set => instance = value; }
        public List<AudioObject> Tracks { get => tracks; set => tracks = value; }
        public List<AudioObject> Sounds { get => sounds; set => sounds = value; }
        public AudioObject Blank { get => blank; set => blank = value; }
        public AudioObject CurrentTrack { get => currentTrack; set => currentTrack = value; }
        public AudioObject CurrentSound { get => currentSound; set => currentSound = value; }
        public AudioObject ExtraSound { get => extraSound; set => extraSound = value; }
        public float TempVolume { get => tempVolume; set => tempVolume = value; }
        #endregion

        private void Awake()
        {
            // DontDestroyOnLoad keeps this object, and the music it plays, alive across scene
            // loads.
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }


        /// <summary>
        /// Initialize controller
        /// </summary>

        public void Initialize()
        {
            // Iterate tracks
            for (int a = 0; a < Tracks.Count; a++)
            {
                // Records each source's inspector volume as the base that every later play scales
                // by the profile setting.
                Tracks[a].Initialize();
            }

            // Iterate sounds
            for (int i = 0; i < Sounds.Count; i++)
            {
                Sounds[i].Initialize();
            }

            // Cleared so that PlayTrack has no earlier track to stop.
            CurrentTrack = null;
            CurrentSound = null;
            PlayTrack(AudioKey.GameplayTrack1);
            PlayExtraSound(AudioKey.ForestSounds);
            // CurrentTrack is read here, so GameplayTrack1 must be in Tracks; the next random
            // track is scheduled for when this first clip ends.
            Invoke("PlayGameplayTracks", CurrentTrack.Source.clip.length);
        }

        private void LowerVolume()
        {
            // The zero check lets only one lowering run at a time, so a second win or loss sound
            // cannot save the already lowered value.
            if (TempVolume == 0)
            {
                TempVolume = ProfilesController.Instance.CurrentProfile.ProfileData.MusicVolumeValue;
                // Music drops to 30% of the setting, for example 0.8 becomes 0.24, and Refresh
                // applies it to the playing sources at once.
                ProfilesController.Instance.CurrentProfile.ProfileData.MusicVolumeValue *= 0.3f;
                Refresh();
                // After 2.5 seconds NormalizeVolume restores the saved setting and resets
                // TempVolume to zero.
                Invoke("NormalizeVolume", 2.5f);
            }
        }
        private void NormalizeVolume()
        {
            ProfilesController.Instance.CurrentProfile.ProfileData.MusicVolumeValue = TempVolume;
            TempVolume = 0;
            Refresh();
        }

        #region Public methods

        /// <summary>
        /// Play selected audio track in controller
        /// </summary>
        /// <param name="key">Audio object key</param>

        public void PlayTrack(AudioKey key)
        {
            // Iterate tracks
            for (int a = 0; a < Tracks.Count; a++)
            {
                // Check key
                if (Tracks[a].Key == key)
                {
                    // Stop current track
                    CurrentTrack?.Source?.Stop();
                    CurrentTrack = Tracks[a];
                    // The profile's music volume is used only when a profile exists and its name
                    // is not empty; otherwise the base is halved, for example 0.6 plays at 0.3.
                    CurrentTrack.Source.volume = Tracks[a].Volume * (ProfilesController.Instance.CurrentProfile != null &&
                        ProfilesController.Instance.CurrentProfile.ProfileData.Name != string.Empty ?
                        ProfilesController.Instance.CurrentProfile.ProfileData.MusicVolumeValue : 0.5f);

                    CurrentTrack.Source.Play(1);
                    // Only the first track with a matching key is played.
                    return;
                }
            }
        }

        /// <summary>
        /// Play selected audio sound in controller
        /// </summary>
        /// <param name="key">Audio object key</param>

        public void PlaySound(AudioKey key)
        {
            // Iterate sounds
            for (int a = 0; a < Sounds.Count; a++)
            {
                // Check key
                if (Sounds[a].Key == key)
                {
                    // Check key is sound level won or lost

                    if (Sounds[a].Key == AudioKey.LevelWon || Sounds[a].Key == AudioKey.LevelLost)
                    {
                        // Win and loss sounds lower the music for a short time before the sound
                        // starts.
                        LowerVolume();
                    }

                    // There is no return, so every entry with this key plays, and CurrentSound
                    // ends on the last match.
                    CurrentSound = Sounds[a];
                    CurrentSound.Source.volume = Sounds[a].Volume *
                                    (ProfilesController.Instance.CurrentProfile != null &&
                                    ProfilesController.Instance.CurrentProfile.ProfileData.Name != string.Empty ?
                                    ProfilesController.Instance.CurrentProfile.ProfileData.SoundVolumeValue : 0.5f);
                    CurrentSound.Source.Play();

                }
            }
        }

        /// <summary>
        /// Play selected extra audio sound in controller
        /// </summary>
        /// <param name="key">Audio object key</param>

        public void PlayExtraSound(AudioKey key)
        {
            // Iterate sounds
            for (int a = 0; a < Sounds.Count; a++)
            {
                // Check key
                if (Sounds[a].Key == key)
                {
                    // Check key is sound level won or lost
                    if (Sounds[a].Key == AudioKey.LevelWon || Sounds[a].Key == AudioKey.LevelLost)
                    {
                        LowerVolume();
                    }
                    ExtraSound = Sounds[a];
                    // Unlike PlaySound, this only checks that a profile exists, so a profile with
                    // an empty name still supplies its sound volume.
                    ExtraSound.Source.volume = Sounds[a].Volume * (ProfilesController.Instance.CurrentProfile != null ?
                        ProfilesController.Instance.CurrentProfile.ProfileData.SoundVolumeValue : 0.5f);
                    ExtraSound.Source.Play();

                }

            }
        }

        /// <summary>
        /// Play selected audio sound in controller
        /// </summary>
        /// <param name="key">Audio object key</param>

        public void PlayLoopSound(AudioKey key)
        {
            // Iterate sounds
            for (int a = 0; a < Sounds.Count; a++)
            {
                // Check key
                if (Sounds[a].Key == key)
                {
                    // Loop sounds are not stored in CurrentSound or ExtraSound, so Refresh does
                    // not rescale them after a volume change.
                    Sounds[a].Source.volume = Sounds[a].Volume *
                                    (ProfilesController.Instance.CurrentProfile != null ?
                                    ProfilesController.Instance.CurrentProfile.ProfileData.SoundVolumeValue : 0.5f);
                    Sounds[a].Source.Play();
                }
            }
        }

        /// <summary>
        /// Stop selected audio track in controller
        /// </summary>
        /// <param name="key">Audio object key</param>

        public void StopTrack(AudioKey key)
        {
            // Iterate tracks
            for (int a = 0; a < Tracks.Count; a++)
            {
                // Check key
                if (Tracks[a].Key == key)
                {
                    // Every track with this key is stopped, but CurrentTrack still points to it.
                    Tracks[a].Source.Stop();
                }
            }
        }

        /// <summary>
        /// Stop selected audio sound in controller
        /// </summary>
        /// <param name="key">Audio object key</param>

        public void StopSound(AudioKey key)
        {
            // Iterate sounds
            for (int a = 0; a < Sounds.Count; a++)
            {
                // Check key
                if (Sounds[a].Key == key)
                {
                    Sounds[a].Source.Stop();
                }
            }
        }

        /// <summary>
        /// Pause current track in controller
        /// </summary>

        public void PauseTrack()
        {
            try
            {
                // The empty catch hides the error when no track has been played yet.
                Instance.CurrentTrack.Source.Pause();
            }

            catch { }
        }

        /// <summary>
        /// Resume current track in controller
        /// </summary>

        public void ResumeTrack()
        {
            try
            {
                Instance.CurrentTrack.Source.UnPause();
            }

            catch { }
        }

        /// <summary>
        /// Manage current track volume in controller
        /// </summary>
        /// <param name="volume">Track volume</param>

        public void TrackVolume(float volume)
        {
            try
            {
                // Check volume
                if (volume < 1f)
                {
                    // Values below 1 are applied as a raw source volume, with no base or profile
                    // scaling.
                    Instance.CurrentTrack.Source.volume = volume;
                }

                else if (volume == 1f)
                {
                    // Exactly 1 restores the normal level of base times profile music volume.
                    Instance.CurrentTrack.Source.volume = Instance.CurrentTrack.Volume * (ProfilesController.Instance.CurrentProfile != null &&
                        ProfilesController.Instance.CurrentProfile.ProfileData.Name != string.Empty ?
                        ProfilesController.Instance.CurrentProfile.ProfileData.MusicVolumeValue : 0.5f);
                }

                float currentVolume = Instance.CurrentTrack.Volume * (ProfilesController.Instance.CurrentProfile != null &&
                    ProfilesController.Instance.CurrentProfile.ProfileData.Name != string.Empty ?
                    ProfilesController.Instance.CurrentProfile.ProfileData.MusicVolumeValue : 0.5f);

                // Asking for 0.09 never raises the track above its normal level; for example, a
                // base of 0.5 with a music setting of 0.1 gives 0.05, which is below 0.09, so 0.05
                // is kept.
                if (volume == 0.09f && currentVolume < volume)
                {
                    Instance.CurrentTrack.Source.volume = Instance.CurrentTrack.Volume * (ProfilesController.Instance.CurrentProfile != null &&
                        ProfilesController.Instance.CurrentProfile.ProfileData.Name != string.Empty ?
                        ProfilesController.Instance.CurrentProfile.ProfileData.MusicVolumeValue : 0.5f);
                }
            }

            catch { }
        }

        public void Refresh()
        {
            try
            {
                // Unlike the Play methods there is no 0.5 fallback here; each source sits in its
                // own try, so one null source does not stop the others from being updated.
                CurrentTrack.Source.volume = CurrentTrack.Volume * ProfilesController.Instance.CurrentProfile.ProfileData.MusicVolumeValue;
            }

            catch { }

            try
            {
                CurrentSound.Source.volume = CurrentSound.Volume * ProfilesController.Instance.CurrentProfile.ProfileData.SoundVolumeValue;
            }

            catch { }

            try
            {
                ExtraSound.Source.volume = ExtraSound.Volume * ProfilesController.Instance.CurrentProfile.ProfileData.SoundVolumeValue;
            }

            catch { }
        }

        #endregion

        private void PlayGameplayTracks()
        {
            // The integer Random.Range excludes its maximum, and index 0 is never drawn; with six
            // tracks the index is 1 to 5.
            int trackIndex = Random.Range(1, Tracks.Count);
            // Drawing the track that is already playing leads to an immediate redraw below.
            if (CurrentTrack.Key != Tracks[trackIndex].Key)
            {
                switch (trackIndex)
                {
                    case 1:
                        PlayTrack(AudioKey.GameplayTrack1);
                        break;
                    case 2:
                        PlayTrack(AudioKey.GameplayTrack2);
                        break;
                    case 3:
                        PlayTrack(AudioKey.GameplayTrack3);
                        break;
                    case 4:
                        PlayTrack(AudioKey.GameplayTrack4);
                        break;
                    case 5:
                        PlayTrack(AudioKey.GameplayTrack5);
                        break;
                    // An index with no case plays nothing, but the reschedule below still uses the
                    // current clip's length.
                    default:
                        break;
                }

                // Reschedules itself, so gameplay tracks keep changing for as long as this object
                // lives.
                Invoke("PlayGameplayTracks", CurrentTrack.Source.clip.length);
            }

            else
            {
                PlayGameplayTracks();
            }
        }
    }

    /// <summary>
    /// 
    /// Audio object
    /// 
    /// </summary>

    [System.Serializable]
    public class AudioObject
    {
        [SerializeField] private AudioKey key;
        [SerializeField] private AudioSource source;
        [SerializeField] private float volume;

        #region Properties
        public AudioKey Key { get => key; set => key = value; }
        public AudioSource Source { get => source; set => source = value; }
        public float Volume { get => volume; set => volume = value; }
        #endregion


        /// <summary>
        /// Initialize audio object
        /// </summary>
        public void Initialize()
        {
            // Volume becomes the base that the Play methods multiply by the profile setting; this
            // must run before any play.
            Volume = Source.volume;
        }
    }
}
