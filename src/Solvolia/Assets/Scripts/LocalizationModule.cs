/*
 * Fills a TextMeshPro text with the localized string for Key when the object starts. The text
 * comes from Localizator's dictionary, so Localizator.Initialize must run before Start for real
 * translations to show.
 */
using UnityEngine;
using TMPro;

namespace MelsaVo
{
    /// <summary>
    /// 
    /// Part of localization module
    /// 
    /// </summary>

    [System.Serializable]
    public class LocalizationModule : MonoBehaviour
    {
        [SerializeField] private string key;                         // Key in localization xml file
        [SerializeField] private TMP_Text localizableText;           // Text component
        [SerializeField] private bool toLower;                       // Text style

        #region Properties
        public string Key { get => key; set => key = value; }
        public TMP_Text LocalizableText { get => localizableText; set => localizableText = value; }
        public bool ToLower { get => toLower; set => toLower = value; }
        #endregion


        /// <summary>
        /// Takes the text component from the same object when none is assigned, and logs and gives
        /// up if there is none.
        /// </summary>
        private void Start()
        {
            // Init component
            if (localizableText == null)
                localizableText = GetComponent<TMP_Text>();

            // Check component is init

            if (localizableText == null)
            {
                Debug.Log("Text with key " + key + " don`t init");
                return;
            }

            LocalizeText();
        }

        /// <summary>
        /// Localize a text by key
        /// </summary>
        public void LocalizeText()
        {
            // An empty key skips the lookup and leaves the text unchanged. A key missing from the
            // dictionary makes GetText return the key itself, which is then shown.
            string description = Key != string.Empty ? Localizator.GetText(Key) : string.Empty;

            if (description != string.Empty)
            {
                if (ToLower)
                {
                    description = description.ToUpper();
                }

                if (LocalizableText != null)
                {
                    LocalizableText.SetText(description);
                }
            }
        }
    }
}
