using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MelsaVo
{
    [System.Serializable]
    public class DialogPage
    {
        #region //Properties
        [Space, SerializeField] private string key;

        [Space, SerializeField] private int id;

        [Space, SerializeField] private int levelIdToAvailable;
        /// <summary>
        /// Only Available, Passed and Open are checked against the level data. Any other value
        /// never lets the page autoplay.
        /// </summary>
        [SerializeField] private LevelStates levelToAvailableState;

        [Space, SerializeField] private List<DialogStep> dialogSteps = new List<DialogStep>();

        [Space, SerializeField] private bool autoplay;

        [Space, SerializeField] private UnityEvent startDialogEvent;
        [Space, SerializeField] private UnityEvent endDialogEvent;

        [Space, HideInInspector] private int currentStep;

        #endregion

        #region //Getters/Setters

        public string Key { get => key; set => key = value; }
        public int Id { get => id; set => id = value; }
        public int LevelIdToAvailable { get => levelIdToAvailable; set => levelIdToAvailable = value; }
        public LevelStates LevelToAvailableState { get => levelToAvailableState; set => levelToAvailableState = value; }
        public bool Autoplay { get => autoplay; set => autoplay = value; }
        public List<DialogStep> DialogSteps { get => dialogSteps; set => dialogSteps = value; }
        public UnityEvent StartDialogEvent { get => startDialogEvent; set => startDialogEvent = value; }
        public UnityEvent EndDialogEvent { get => endDialogEvent; set => endDialogEvent = value; }
        public int CurrentStep 
        { 
            get => currentStep;
            set
            {
                currentStep = value;

                // Negative values clamp to 0, so DecreaseStep on the first step shows step 0
                // again. There is no upper clamp.
                if (currentStep < 0)
                {
                    currentStep = 0;
                }
            }
        }

        #endregion

        #region //Methods

        public void Initialize()
        {
            CurrentStep = 0;

            if (StartDialogEvent != null)
            {
                StartDialogEvent.Invoke();
            }

            // Needs at least one step. StartDialogEvent fires before the first step is shown.
            DialogsController.Instance.ShowStep(DialogSteps[CurrentStep]);
        }
        public bool IncreaseStep()
        {
            CurrentStep++;

            // On false, CurrentStep is left equal to Count.
            if (CurrentStep < DialogSteps.Count)
            {
                DialogsController.Instance.ShowStep(DialogSteps[CurrentStep]);
                
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool DecreaseStep()
        {
            CurrentStep--;

            DialogsController.Instance.ShowStep(DialogSteps[CurrentStep]);

            return true;
            
        }
        public void AddDialogStep(DialogStep step)
        {
            DialogSteps.Add(step);
        }
        #endregion
    }

    [System.Serializable]
    public class DialogStep
    {
        #region //Properties
        [Space, SerializeField] private Sprite stepBackgroundSprite;
        [SerializeField] private Color stepColor;

        [Space, SerializeField] private DialogAnimations animation;
        [Space, SerializeField] private EmojiType emoji;

        [Space, SerializeField] private string textKey;

        [Space, SerializeField] private int lockClickTime;
        [SerializeField] private int autoClickTime;

        [Space, SerializeField] private bool availableSkipButton;
        [SerializeField] private bool disableAutoClick;
        #endregion

        #region //Getters/Setters
        public Sprite StepBackgroundSprite { get => stepBackgroundSprite; set => stepBackgroundSprite = value; }
        public Color StepColor { get => stepColor; set => stepColor = value; }
        public DialogAnimations Animation { get => animation; set => animation = value; }
        public EmojiType Emoji { get => emoji; set => emoji = value; }
        public string TextKey { get => textKey; set => textKey = value; }
        public int LockClickTime { get => lockClickTime; set => lockClickTime = value; }
        public int AutoClickTime { get => autoClickTime; set => autoClickTime = value; }
        public bool AvailableSkipButton { get => availableSkipButton; set => availableSkipButton = value; }
        public bool DisableAutoClick { get => disableAutoClick; set => disableAutoClick = value; }

        #endregion

        #region //Constructor
        /// <summary>
        /// The background sprite and color are left at their defaults. A default Color is fully
        /// transparent, so ShowStep hides the background for such steps.
        /// </summary>
        public DialogStep(DialogAnimations animation, string textKey, int lockClickTime, int autoClickTime, bool availableSkipButton, bool disableAutoClick, EmojiType emojiType)
        {
            Animation = animation;
            TextKey = textKey;     
            LockClickTime = lockClickTime;
            AutoClickTime = autoClickTime;
            AvailableSkipButton = availableSkipButton;
            DisableAutoClick = disableAutoClick;
            Emoji = emojiType;
        }
        #endregion
    }

    public class DialogsController : MonoBehaviour
    {
        #region //Properties

        private static DialogsController instance;

        [SerializeField] private Animator animator;

        [SerializeField] private Image backgroundImage;

        [SerializeField] private TMP_Text dialogText;

        [SerializeField] private GameObject skipButtonObject;

        [SerializeField] private List<CharackterEmoji> characterEmoji;

        [Space, SerializeField] private List<DialogPage> dialogPages;

        [HideInInspector] private DialogPage currentPage;

        [SerializeField] private AudioSource audio;
        
        [Space, SerializeField] private UnityEvent closingDialogEvent;

        [Space, SerializeField] private bool isClickAvailable;

        [Space, SerializeField] private char currentCharacterID;

        #endregion

        #region //Getters/Setters

        public static DialogsController Instance { get => instance; set => instance = value; }
        public Animator Animator { get => animator; set => animator = value; }
        public Image BackgroundImage { get => backgroundImage; set => backgroundImage = value; }
        public TMP_Text DialogText { get => dialogText; set => dialogText = value; }
        public GameObject SkipButtonObject { get => skipButtonObject; set => skipButtonObject = value; }
        public List<CharackterEmoji> CharactersEmoji { get => characterEmoji; set => characterEmoji = value; }
        public List<DialogPage> DialogPages { get => dialogPages; set => dialogPages = value; }
        public DialogPage CurrentPage { get => currentPage; set => currentPage = value; }
        public UnityEvent ClosingDialogEvent { get => closingDialogEvent; set => closingDialogEvent = value; }
        public bool IsClickAvailable { get => isClickAvailable; set => isClickAvailable = value; }
        public char CurrentCharacterID { get => currentCharacterID; set => currentCharacterID = value; }

        #endregion

        #region Unity Methods
        private void Awake()
        {
            // The last instance to wake becomes Instance. DialogPage calls go through it, so one
            // must exist before pages are used.
            Instance = this;
        }
        /// <summary>
        /// Returns true if any autoplay page tied to this level was already shown. A failed profile
        /// lookup counts as not shown.
        /// </summary>
        public bool DialogIsAchieved(int levelEmerged)
        {
            for (int i = 0; i < DialogPages.Count; i++)
            {
                if (DialogPages[i].Autoplay)
                {
                    try
                    {
                        if (levelEmerged == DialogPages[i].LevelIdToAvailable && ProfilesController.Instance.CurrentProfile.GetDialogsShowedStateWithId(DialogPages[i].Id).Achieved)
                        {
                            return true;
                        }
                    }
                    catch
                    {

                    }
                }
            }

            return false;
        }
        private void Start()
        {
            // Volume is a 0.3 floor plus the inspector volume scaled by the profile's sound
            // setting, or 0.5 without a profile. For example, inspector 1.0 and setting 0.5 give
            // 0.8.
            audio.volume = 0.3f + audio.volume * (ProfilesController.Instance.CurrentProfile != null ? ProfilesController.Instance.CurrentProfile.ProfileData.SoundVolumeValue : 0.5f);
            
            // Exactly 0.3 means the scaled part was zero, so audio is muted instead of staying at
            // the floor.
            if (audio.volume == 0.3f)
            {
                audio.volume = 0;
            }

            int dialogEnd = ProfilesController.Instance.CurrentProfile != null ? ProfilesController.Instance.CurrentProfile.ProfileData.DialogEnd : 0;

            // The page to autoplay is chosen by list position, so pages 16 and 17 must keep their
            // order in the inspector. Other DialogEnd values change nothing, and Autoplay is never
            // set back to false here.
            if (dialogEnd == 1)
            {
                DialogPages[16].Autoplay = true;
            }
            else if (dialogEnd == 2)
            {
                DialogPages[17].Autoplay = true;
            }
        }
        public void Initialize()
        {
            // Unlike Start, there is no null check here, so a current profile must exist before
            // calling.
            int dialogEnd = ProfilesController.Instance.CurrentProfile.ProfileData.DialogEnd;

            if (dialogEnd == 1)
            {
                DialogPages[16].Autoplay = true;
            }
            else if (dialogEnd == 2)
            {
                DialogPages[17].Autoplay = true;
            }

            // Only the first unshown autoplay page for the current level counts. If its level
            // state doesn't match, the break ends the search and later pages are not tried.
            for (int i = 0; i < DialogPages.Count; i++)
            {
                if (DialogPages[i].Autoplay)
                {
                    try
                    {
                        if (ProfilesController.Instance.CurrentProfile.GetCurrentLevel() == DialogPages[i].LevelIdToAvailable && !ProfilesController.Instance.CurrentProfile.GetDialogsShowedStateWithId(DialogPages[i].Id).Achieved)
                        {
                            LevelData levelState = ProfilesController.Instance.CurrentProfile.GetLevelData(DialogPages[i].LevelIdToAvailable);

                            if ((DialogPages[i].LevelToAvailableState == LevelStates.Available && levelState.IsAvailable)
                                || (DialogPages[i].LevelToAvailableState == LevelStates.Passed && levelState.IsPassed)
                                || (DialogPages[i].LevelToAvailableState == LevelStates.Open && levelState.IsOpen))
                            {
                                EnablePage(i);
                                // The page is marked shown only after EnablePage, and the return
                                // skips ClosingDialogEvent, which fires only when no page opened.
                                ProfilesController.Instance.CurrentProfile.SetDialogsShowedStateWithId(DialogPages[i].Id, true);
                                return;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    catch
                    {

                    }
                }
            }

            ClosingDialogEvent.Invoke();

        }
        private void Update()
        {
            if (Input.GetMouseButtonUp(0) && IsClickAvailable)
            {
                NextStep();
            }
        }
        #endregion
        public bool DialogIsActive()
        {
            return CurrentPage != null;
        }
        public void SkipDialog()
        {
            StopAllCoroutines();
            CancelInvoke(nameof(PlayAudio));
            audio.Stop();
            Animator.Play("Dialogs Idle");

            IsClickAvailable = false;

            if (CurrentPage != null)
            {
                // EndDialogEvent runs while CurrentPage is still set, so listeners still see
                // DialogIsActive as true.
                CurrentPage.EndDialogEvent.Invoke();
            }
            
            CurrentPage = null;

            BackgroundImage.gameObject.SetActive(false);

            AudioController.Instance.TrackVolume(1);

            ClosingDialogEvent.Invoke();
        }
        public void EnablePage(int value)
        {
            // Exceptions from a bad index or an empty page are swallowed. The keyed overload below
            // does not catch them.
            try
            {
                CurrentPage = DialogPages[value];
                CurrentPage.Initialize();
                BackgroundImage.gameObject.SetActive(true);
            }
            catch
            {

            }
        }
        public void EnablePage(string key)
        {
            for (int i = 0; i < DialogPages.Count; i++)
            {
                if (DialogPages[i].Key == key)
                {
                    CurrentPage = DialogPages[i];
                    CurrentPage.Initialize();
                    BackgroundImage.gameObject.SetActive(true);
                    return;
                }
            }
        }

        public void ShowStep(DialogStep step)
        {
            // This cancels the previous step's lock and auto-advance timers, so an old AutoClick
            // cannot skip the new step. It also cancels a pending UnLockClick.
            StopAllCoroutines();
            StartCoroutine(LockClick(step.LockClickTime));

            if (step.DisableAutoClick == false)
            {
                // Both timers start together. An AutoClickTime shorter than LockClickTime still
                // advances the step while clicks are locked.
                StartCoroutine(AutoClick(step.AutoClickTime));
            }

            BackgroundImage.sprite = step.StepBackgroundSprite;
            BackgroundImage.color = step.StepColor;

            SkipButtonObject.SetActive(step.AvailableSkipButton);

            SetEmoji(step);

            if (step.TextKey != "")
            {
                DialogText.text = Localizator.GetText(step.TextKey);
                Debug.Log(Localizator.GetText(step.TextKey));

                if (Game.Instance.voice && Game.Instance.Language == "en")
                {
                    // Music is lowered while the voice plays and restored to 1 only when the
                    // dialog ends or is skipped.
                    AudioController.Instance.TrackVolume(0.09f);
                    audio.clip = Resources.Load<AudioClip>("Voice/" + step.TextKey);
                    // The voice starts 0.6 s after the step appears. An empty TextKey leaves the
                    // previous text on screen.
                    Invoke(nameof(PlayAudio), 0.6f);
                }
            }
            if (step.Animation != DialogAnimations.NULL)
            {
                // Animator state names must match the enum names exactly.
                Animator.Play(step.Animation.ToString());
            }
        }
        private void PlayAudio()
        {
            audio.Play();
        }
        private void SetEmoji(DialogStep step)
        {
            if (step.Animation != DialogAnimations.NULL)
            {
                // The tenth character of the animation's enum name is taken as the character id,
                // so every DialogAnimations name except NULL needs at least ten characters. A NULL
                // animation keeps the id from the previous step.
                CurrentCharacterID = step.Animation.ToString()[9];
            }

            for (int i = 0; i < CharactersEmoji.Count; i++)
            {
                if (CharactersEmoji[i].CharacterID == CurrentCharacterID)
                {
                    for (int j = 0; j < CharactersEmoji[i].CharacterEmotions.Count; j++)
                    {
                        if (step.Emoji == CharactersEmoji[i].CharacterEmotions[j].EmojiIndex)
                        {
                            // Only the emotion whose EmojiIndex matches the step is shown, and the
                            // character's other emotions are hidden. Other characters' objects are
                            // left untouched.
                            CharactersEmoji[i].CharacterEmotions[j].CharacterEmotions.SetActive(true);
                        }
                        else
                        {
                            CharactersEmoji[i].CharacterEmotions[j].CharacterEmotions.SetActive(false);
                        }
                    }

                    // Only the first entry with a matching CharacterID is used.
                    return;
                }
            }
        }
        
        #region //Swipes
        public void NextStep()
        {
            if (CurrentPage != null)
            {            
                // Clicks and auto-advance are ignored while another window is open. An AutoClick
                // that lands here is not retried.
                if (Game.Instance.AnyWindowActive == false)
                {
                    // False means the page ran past its last step. Everything the dialog started
                    // is then torn down.
                    if (CurrentPage.IncreaseStep() == false)
                    {
                        StopAllCoroutines();

                        IsClickAvailable = false;

                        BackgroundImage.gameObject.SetActive(false);
                        CancelInvoke(nameof(PlayAudio));
                        audio.Stop();

                        if (CurrentPage != null)
                        {
                            CurrentPage.EndDialogEvent.Invoke();
                        }
                        
                        CurrentPage = null;

                        ClosingDialogEvent.Invoke();

                        AudioController.Instance.TrackVolume(1);
                    }
                }
            }          
        }
        public void PreviousStep()
        {
            if (CurrentPage != null)
            {
                CurrentPage.DecreaseStep();
            }
        }
        #endregion

        #region //Coroutines
        public void UnLockClick()
        {
            // Clicks come back 0.15 s later unless a new step starts first.
            StartCoroutine(UnLockClick(0.15f));
        }
        private System.Collections.IEnumerator UnLockClick(float time)
        {
            yield return new WaitForSeconds(time);

            IsClickAvailable = true;
        }
        private System.Collections.IEnumerator LockClick(int time)
        {
            // Time is in whole seconds.
            IsClickAvailable = false;

            yield return new WaitForSeconds(time);

            IsClickAvailable = true;
        }
        private System.Collections.IEnumerator AutoClick(int time)
        {

            yield return new WaitForSeconds(time);

            NextStep();
        }
        #endregion
    }

    [System.Serializable]
    public class CharackterEmoji
    {
        [SerializeField] private char characterID;
        [SerializeField] private List<EmojiElement> characterEmotions;

        public char CharacterID { get => characterID; set => characterID = value; }
        public List<EmojiElement> CharacterEmotions { get => characterEmotions; set => characterEmotions = value; }
    }

    [System.Serializable]
    public class EmojiElement
    {
        [SerializeField] private EmojiType emojiType;
        [SerializeField] private GameObject characterEmotions;

        public EmojiType EmojiIndex { get => emojiType; set => emojiType = value; }
        public GameObject CharacterEmotions { get => characterEmotions; set => characterEmotions = value; }
    }
}
