/*
 * Persistent singleton that holds game-wide settings, such as level counts, profile limits,
 * currencies and trophies, plus the shared AnyWindowActive flag. Awake stores the instance and
 * keeps it across scene loads. Start calls Initialize, which reads Game.xml, picks the interface
 * language, then initializes Localizator, AudioController and SplashScreensController in that
 * order. Losing application focus outside the loader scene spawns one pause window from Resources.
 * The currency lookups scan CurrencyDatas linearly and return the first match or null.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using UnityEngine;
using UnityEngine.UI;

namespace MelsaVo
{
    public class Game : MonoBehaviour
    {
        private static Game instance;
        [Space]
        [SerializeField] private int levelInWorldCount = 40;
        [Space]
        [SerializeField] private int maxProfileCount = 4;
        [Space]
        [SerializeField] private int minimalLevel = 1;
        [SerializeField] private int maximumLevel = 200;
        [Space]
        [SerializeField] private int skillsCount = 4;
        [Space]
        [SerializeField] private int itemsCount = 5;
        [Space]
        [SerializeField] private int dialogsCount = 12;
        [Space]
        [SerializeField] private int tutorialPagesOnMapCount = 1;
        [HideInInspector] private bool anyWindowActive;
        [Space]
        [SerializeField] private string language;
		[Space]
		[SerializeField] private List<TrophyData> trophiesData;
        [Space]
        [SerializeField] private int comicsCount;

        [SerializeField] public bool voice;
        [Space]
        [SerializeField] private List<CurrencyData> currencyDatas;

        [Space]
        [SerializeField] private int maximumLifesCount;
        [Space]
        [SerializeField] private TimeSpan recoveryLifeTime;
        [Space]
        [SerializeField] private bool openMinigamesSelect;
        [Space]
        [SerializeField] private bool openExtrasSelect;
        [Space]
        [HideInInspector] private int currentBackSelect;
        [Space]
        [HideInInspector] private GameObject pauseWindow;

        #region Properties
        public static Game Instance { get => instance; set => instance = value; }
        public bool AnyWindowActive { get => anyWindowActive; set => anyWindowActive = value; }
        public string Language { get => language; set => language = value; }
        public int LevelInWorldCount { get => levelInWorldCount; set => levelInWorldCount = value; }
        public List<TrophyData> TrophiesData { get => trophiesData; set => trophiesData = value; }
        public int MaxProfileCount { get => maxProfileCount; set => maxProfileCount = value; }
        public int MinimalLevel { get => minimalLevel; private set => minimalLevel = value; }
        public int MaximumLevel { get => maximumLevel; private set => maximumLevel = value; }
        public int SkillsCount { get => skillsCount; set => skillsCount = value; }
        public int ItemsCount { get => itemsCount; set => itemsCount = value; }
        public int DialogsCount { get => dialogsCount; set => dialogsCount = value; }
        public int ComicsCount { get => comicsCount; set => comicsCount = value; }
        public int TutorialPagesOnMapCount { get => tutorialPagesOnMapCount; set => tutorialPagesOnMapCount = value; }
        public List<CurrencyData> CurrencyDatas { get => currencyDatas; set => currencyDatas = value; }
        public int MaximumLifesCount { get => maximumLifesCount; set => maximumLifesCount = value; }
        public TimeSpan RecoveryLifeTime { get => recoveryLifeTime; set => recoveryLifeTime = value; }
        public bool OpenMinigamesSelect { get => openMinigamesSelect; set => openMinigamesSelect = value; }
        public bool OpenExtrasSelect { get => openExtrasSelect; set => openExtrasSelect = value; }
        public int CurrentBackSelect { get => currentBackSelect; set => currentBackSelect = value; }
        public GameObject PauseWindow { get => pauseWindow; set => pauseWindow = value; }
        #endregion

        private void Awake()
        {
            instance = this;

            DontDestroyOnLoad(gameObject);
        }

        private void Start()
        {
            Initialize();
        }

        /// <summary>
        /// Runs when focus is lost. The PauseWindow check uses Unity's overloaded bool, so an
        /// existing window prevents a duplicate, while a destroyed one counts as missing and a new
        /// one is created on the next focus loss.
        /// </summary>
        private void OnApplicationFocus(bool value)
        {
            if (!value)
                if (!PauseWindow)
                    if (ScenesController.GetActiveSceneName() != Scenes.Loader)
                        PauseWindow = Instantiate(Resources.Load("Pause Window")) as GameObject;
        }

        public void Initialize()
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver stops XmlDocument from fetching external DTDs or entities while
            // parsing.
            doc.XmlResolver = null;
            // Starts from the Resources path inside the data folder and switches to
            // ../Data/Resources only when the first file is absent. If neither file exists, the
            // first path is kept, Load fails, and the catch takes over.
            String path = Application.dataPath + "/Resources/Game.xml";
            if (System.IO.File.Exists(Application.dataPath + "/Resources/Game.xml"))
                path = Application.dataPath + "/Resources/Game.xml";
            else if (System.IO.File.Exists(Application.dataPath + "/../Data/Resources/Game.xml"))
                path = Application.dataPath + "/../Data/Resources/Game.xml";
            try
            {
                doc.Load(path);
            }
            catch
            {
                // Any load failure, including a missing file, falls back to the Game TextAsset
                // bundled in Resources.
                TextAsset textAsset = (TextAsset)Resources.Load("Game");
                doc.LoadXml(textAsset.text);
            }

            // All settings below are read as attributes of the document's first child node.
            XmlElement element = (XmlElement)doc.FirstChild;

            try
            {
                // GetAttribute returns an empty string for a missing attribute, and
                // Convert.ToBoolean throws on it, so the catch falls back to the language
                // attribute. When the value is true, the system language is mapped to a code, with
                // en for any unlisted language.
                if (Convert.ToBoolean(element.GetAttribute("autoLocalization")))
                {
                    if (Application.systemLanguage == SystemLanguage.Russian)
                        Language = "ru";
                    else if (Application.systemLanguage == SystemLanguage.German)
                        Language = "de";
                    else if (Application.systemLanguage == SystemLanguage.Czech)
                        Language = "cz";
                    else if (Application.systemLanguage == SystemLanguage.French)
                        Language = "fr";
                    else if (Application.systemLanguage == SystemLanguage.Spanish)
                        Language = "sp";
                    else if (Application.systemLanguage == SystemLanguage.Italian)
                        Language = "it";
                    else if (Application.systemLanguage == SystemLanguage.Dutch)
                        Language = "du";
                    else if (Application.systemLanguage == SystemLanguage.Portuguese)
                        Language = "br";
                    else
                        Language = "en";
                }
                else
                    Language = element.GetAttribute("language");
            }
            catch
            {
                Language = element.GetAttribute("language");
            }

            Localizator.Initialize();
            AudioController.Instance.Initialize();

            SplashScreensController.Instance.Initialize();
        }

        /// <summary>
        /// Returns the first entry whose Type matches, or null when none does, so callers must
        /// handle null.
        /// </summary>
        public CurrencyData GetCurrencyData(CurrencyTypes type)
        {
            for(int i = 0; i < CurrencyDatas.Count; i++)
            {
                if (CurrencyDatas[i].Type == type)
                    return CurrencyDatas[i];
            }

            return null;
        }
        /// <summary>
        /// Same scan as GetCurrencyData, but returns only the matching entry's Sprite, or null when
        /// no entry matches.
        /// </summary>
        public Sprite GetCurrencySprite(CurrencyTypes type)
        {
            for (int i = 0; i < CurrencyDatas.Count; i++)
            {
                if (CurrencyDatas[i].Type == type)
                    return CurrencyDatas[i].Sprite;
            }

            return null;
        }
    }
}
