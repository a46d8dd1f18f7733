using System.Collections.Generic;
using System.Xml;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using UnityEngine;

namespace MelsaVo
{
    /// <summary>
    /// 
    /// Main localization module
    /// 
    /// </summary>

    public class Localizator
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern System.IntPtr FindWindow(System.String lpClassName, System.String lpWindowName);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern bool SetWindowText(System.IntPtr hwnd, System.String lpString);

        private static Dictionary<string, string> text = new Dictionary<string, string>();       // Buffer with localize text

        #region Navigation properties
        public static Dictionary<string, string> Text { get => text; set => text = value; }
        #endregion


        /// <summary>
        /// Initialize localizator
        /// </summary>

        public static void Initialize()
        {
            // Create dictionary with localize text
            Text = new Dictionary<string, string>();

            // Create xml document instance
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            // Documents for localize in documents XML

            try
            {
                doc.Load(Application.dataPath + "/Resources/Localization/" + Game.Instance.Language + "/strings.xml");
            } 
            
            catch
            {
                TextAsset document = (TextAsset)Resources.Load("Localization/" + Game.Instance.Language + "/strings");
                if (document == null)
                    document = (TextAsset)Resources.Load("Localization/en/strings");
                doc.LoadXml(document.text);
            }

            // Get all documents in XML file by tag 'Row'

            XmlNodeList list = doc.GetElementsByTagName("Row");

            // Fill the dictionary with key and value of each row

            for (int a = 0; a < list.Count; a++)
            {
                string key = list[a].FirstChild.FirstChild.InnerText;

                if (!Text.ContainsKey(key) && key.Length >= 1)
                {
                    Text.Add(key, list[a].LastChild.FirstChild.InnerText);
                }
            }

#if UNITY_STANDALONE_WIN
            SetWindowText(FindWindow(null, Application.productName), GetText("windowname_pc"));
#endif
        }

        /// <summary>
        /// Method returns a Value from a localization dictionary
        /// </summary>
        /// <param name="key">Value key</param>
        /// <returns>Value[key] if key exist or key if not excist</returns>

        public static string GetText(string key)
        {
            if (Text.ContainsKey(key))
            {
                return Text[key];
            }

            return key;
        }

        /// <summary>
        /// A method for replacing a symbol in regular expressions with a replacement, for example: '%n' to '\n'
        /// </summary>
        /// <param name="key">Local key from XML (strings) file</param>
        /// <param name="symbol">Target symbol for replacing</param>
        /// <param name="replace">New symbol instead of old symbol</param>
        /// <returns>Local text key by key from XML (strings) file</returns>

        public static string GetRegexText(string key, string symbol, string replace)
        {
            return Regex.Replace(GetText(key), "(" + symbol + "\\.?)", replace);
        }
    }
}
