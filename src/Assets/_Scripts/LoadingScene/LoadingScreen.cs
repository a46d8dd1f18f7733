/*
 * Runs scene changes behind an animated loading overlay that persists across scenes. Load starts
 * an asynchronous load with activation held back. Update waits out the show animation and then
 * activates the scene once Unity reports the load ready, while a coroutine animates dots on the
 * loading text. Awake registers the instance with ScenesController and hooks scene loads to
 * release unused assets. Listeners added for the loading-finished event run once per invocation
 * and are then removed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using TMPro;

namespace MelsaVo
{
	public class LoadingScreen : MonoBehaviour
	{
        /// <summary>
        /// Set to whichever LoadingScreen ran Awake last; a later one replaces it.
        /// </summary>
        private static LoadingScreen instance;

        private AsyncOperation asyncLoading;

        /// <summary>
        /// Seconds the overlay shows before activation can happen; each Load copies it into
        /// currentAnimationTime.
        /// </summary>
        [Space]
        [SerializeField]
        private float defaultAnimationTime = 1.5f;

        [Space]
        [SerializeField]
        private Canvas canvas;

        [Space]
        [SerializeField]
        private float currentAnimationTime;

        [Space]
        [SerializeField]
        private bool loading;

        [Space]
        [SerializeField]
        private Animator animator;

        [Space]
        [SerializeField]
        private GameObject loadingObject;

        [Space]
        [SerializeField]
        private TMP_Text loadingText;

        [Space]
        [SerializeField]
        private CustomEvent loadingFinishedEvent;

        [Space]
        [SerializeField]
        private IEnumerator ie_loadingText;


        public static LoadingScreen Instance { get => instance; set => instance = value; }
        public AsyncOperation AsyncLoading { get => asyncLoading; set => asyncLoading = value; }
        public Canvas Canvas { get => canvas; set => canvas = value; }
        public float DefaultAnimationTime { get => defaultAnimationTime; set => defaultAnimationTime = value; }
        public float CurrentAnimationTime { get => currentAnimationTime; set => currentAnimationTime = value; }
        public bool Loading { get => loading; set => loading = value; }
        public Animator Animator { get => animator; set => animator = value; }
        public GameObject LoadingObject { get => loadingObject; set => loadingObject = value; }
        public TMP_Text LoadingText { get => loadingText; set => loadingText = value; }
        public CustomEvent LoadingFinishedEvent { get => loadingFinishedEvent; set => loadingFinishedEvent = value; }
        public IEnumerator IE_LoadingText { get => ie_loadingText; set => ie_loadingText = value; }

        private void Awake()
		{
            Instance = this;
            SceneManager.sceneLoaded += OnSceneLoaded;

            ScenesController.LoadingScreen = this;

            DontDestroyOnLoad(gameObject);
		}

        /// <summary>
        /// Activation needs the countdown to reach zero and progress of at least 0.9, where an
        /// async load with allowSceneActivation off stops. So a load that finishes early still
        /// waits out the animation. While the load lags, the dots coroutine starts at most once,
        /// because IE_LoadingText stays set until that coroutine ends.
        /// </summary>
        private void Update()
        {
            if (Loading)
            {
                if (CurrentAnimationTime > 0)
                {
                    CurrentAnimationTime -= Time.deltaTime;
                }
                else
                {
                    if (AsyncLoading.progress >= 0.9f && Loading)
                    {
                        Activate();
                    }
                    else
                    {
                        if (IE_LoadingText == null)
                        {
                            IE_LoadingText = ShowLoadingText();
                            StartCoroutine(IE_LoadingText);
                        }

                    }
                }
            }
        }

        public bool IsActive()
        {
            return LoadingObject.activeInHierarchy;
        }

        public void SetCamera(Camera camera)
        {
            Canvas.worldCamera = camera;
        }

        public void AddLoadingFinishedAction(UnityAction value)
        {
            LoadingFinishedEvent.MainEvent.AddListener(value);
        }

        public void RemoveLoadingFinishedAction(UnityAction value)
        {

            LoadingFinishedEvent.MainEvent.RemoveListener(value);
        }

        /// <summary>
        /// Clears the listeners right after invoking them, so an added action runs for one
        /// completion only and must be added again for the next load.
        /// </summary>
        public void InvokeLoadingFinishedEvent()
        {
            LoadingFinishedEvent.MainEvent.Invoke();

            LoadingFinishedEvent.MainEvent.RemoveAllListeners();
        }

        /// <summary>
        /// Adds one dot every 0.37 seconds, up to three, then restores the original text. isDone is
        /// checked only after that restore, so the text always ends clean before it is hidden and
        /// IE_LoadingText is cleared.
        /// </summary>
        private IEnumerator ShowLoadingText()
        {

            string tempString = LoadingText.text;
           
            LoadingText.gameObject.SetActive(true);
            while (!AsyncLoading.isDone)
            {
                yield return new WaitForSeconds(0.37f);
                LoadingText.text += ".";
                yield return new WaitForSeconds(0.37f);
                LoadingText.text += ".";
                yield return new WaitForSeconds(0.37f);
                LoadingText.text += ".";
                yield return new WaitForSeconds(0.37f);
                LoadingText.text = tempString;
            }

            IE_LoadingText = null;

            LoadingText.gameObject.SetActive(false);
        }

        /// <summary>
        /// Calls made while a load is in progress are ignored. The current scene's name is stored
        /// as LastActiveScene before the switch, while it is still the active scene.
        /// </summary>
        public void Load(string value = null)
        {
            if (!Loading)
            {
                CurrentAnimationTime = DefaultAnimationTime;

                Loading = true;
                LoadingObject.SetActive(true);
                Animator.SetBool("Is Show", true);
                Animator.SetBool("Is Hide", false);
                AsyncLoading = SceneManager.LoadSceneAsync(value);
                AsyncLoading.allowSceneActivation = false;

                ScenesController.LastActiveScene = ScenesController.GetActiveSceneName();
            }
        }

        /// <summary>
        /// Switches the animator to its hide state and lets the held scene activate; clearing
        /// Loading stops Update from calling this again.
        /// </summary>
        private void Activate()
        {
            Loading = false;
            Animator.SetBool("Is Show", false);
            Animator.SetBool("Is Hide", true);
            AsyncLoading.allowSceneActivation = true;
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            // Clean up unreferenced objects ( sprites etc. )
            Resources.UnloadUnusedAssets();
        }
    }
}
