/*
 * Serializable record pairing a display name and sprite with a CurrencyTypes value, set in the
 * inspector and read or replaced through properties.
 */
using UnityEngine;

namespace MelsaVo
{
    [System.Serializable]
    public class CurrencyData
    {
        [Space]
        [SerializeField] string name = null;
        [Space]
        [SerializeField] CurrencyTypes type;
        [Space]
        [SerializeField] Sprite sprite = null;

        public string Name { get => name; set => name = value; }
        public CurrencyTypes Type { get => type; set => type = value; }
        public Sprite Sprite { get => sprite; set => sprite = value; }
    }
}
