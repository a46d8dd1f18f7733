/*
 * Holds whether a perk effect is active and when it ends. The end time is kept as text because
 * Unity's serializer cannot store System.DateTime. It is written with the "G" pattern of the ru-RU
 * culture and read back by GetLifeTime with that same culture, so the two always match.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace MelsaVo
{
    /// <summary>
    /// 
    /// Basic perk effect class 
    /// 
    /// </summary>

    [System.Serializable]
    public class Affect
    {
        [Space]
        [SerializeField] private bool isActive;
        [Space]
        [SerializeField] private string lifeTimeInString;

        #region Properties
        public bool IsActive { get => isActive; set => isActive = value; }
        public string LifeTimeInString { get => lifeTimeInString; set => lifeTimeInString = value; }
        #endregion


        /// <summary>
        /// A new effect starts inactive, with its end time set to the current moment.
        /// </summary>
        public Affect()
        {
            IsActive = false;
            LifeTimeInString = System.DateTime.Now.ToString("G", System.Globalization.CultureInfo.CreateSpecificCulture("ru-RU"));
        }

        public Affect(bool isActive, System.DateTime lifeTime)
        {
            IsActive = isActive;
            // "G" gives date plus time to the second, so any fraction of a second is dropped when
            // the time is stored.
            LifeTimeInString = lifeTime.ToString("G", System.Globalization.CultureInfo.CreateSpecificCulture("ru-RU"));
        }

        /// <summary>
        /// Method return perk life time
        /// </summary>
        /// <returns>Perk life time</returns>

        public System.DateTime GetLifeTime()
        {
            // Parsing only succeeds on text in the ru-RU "G" layout, which both constructors
            // produce.
            return System.DateTime.Parse(LifeTimeInString, System.Globalization.CultureInfo.CreateSpecificCulture("ru-RU"));
        }
    }
}
