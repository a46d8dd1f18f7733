/*
 * Shows one currency amount from the current player profile in a TextMeshPro label. On enable the
 * panel looks up the profile's Currency for its Type. While AutoUpdate is on, every FixedUpdate
 * rewrites the label as the prefix followed by the quantity. The SetQuantityText overloads write
 * the label directly, so their text lasts only while AutoUpdate is off; otherwise the next
 * FixedUpdate replaces it.
 */
using UnityEngine;
using TMPro;

namespace MelsaVo
{
    public class CurrencyPanel : MonoBehaviour
    {
        [Space]
        [SerializeField]
        private CurrencyTypes type;

        [HideInInspector]
        private Currency currentCurrency;

        [Space]
        [SerializeField]
        private bool autoUpdate = true;

        /// <summary>
        /// Prefix written before the number; with "Coins: " and a quantity of 25 the label reads
        /// "Coins: 25".
        /// </summary>
        [Space]
        [SerializeField]
        private string initialPanelText;

        [Space]
        [SerializeField]
        private TMP_Text panelText;

        public CurrencyTypes Type
        {
            get
            {
                return type;
            }

            set
            {
                type = value;
            }
        }

        public Currency CurrentCurrency
        {
            get
            {
                return currentCurrency;
            }

            set
            {
                currentCurrency = value;
            }
        }

        public bool AutoUpdate
        {
            get
            {
                return autoUpdate;
            }

            set
            {
                autoUpdate = value;
            }
        }

        public string InitialPanelText
        {
            get
            {
                return initialPanelText;
            }

            set
            {
                initialPanelText = value;
            }
        }

        public TMP_Text PanelText
        {
            get
            {
                return panelText;
            }

            set
            {
                panelText = value;
            }
        }

        /// <summary>
        /// Runs on every activation, so if the current profile changed while the panel was hidden,
        /// the new profile's currency is picked up the next time it is shown.
        /// </summary>
        public virtual void OnEnable()
        {
            CurrentCurrency = ProfilesController.Instance.CurrentProfile.GetCurrency(Type);
        }

        /// <summary>
        /// Runs at the physics rate rather than once per frame, and needs CurrentCurrency to be set
        /// already by OnEnable or SetCurrency.
        /// </summary>
        public virtual void FixedUpdate()
        {
            if (AutoUpdate)
            {
                PanelText.text = InitialPanelText + CurrentCurrency.Quantity.ToString();
            }
        }

        /// <summary>
        /// Only the argument's type is used: the stored Currency is the current profile's own entry
        /// for that type, not the object passed in.
        /// </summary>
        public virtual void SetCurrency(Currency currency)
        {
            Type = currency.Type;
            CurrentCurrency = ProfilesController.Instance.CurrentProfile.GetCurrency(currency.Type);
        }

        public virtual void SetQuantityText(string value)
        {
            PanelText.text = value;
        }

        /// <summary>
        /// With useInitialText the prefix is put in front, matching what FixedUpdate writes;
        /// without it the value is shown bare.
        /// </summary>
        public virtual void SetQuantityText(string value, bool useInitialText)
        {
            PanelText.text = useInitialText ? InitialPanelText + value : value;
        }

        public virtual void SetQuantityText(string value, Color color)
        {
            PanelText.text = value;
            PanelText.color = color;
        }

        public virtual void SetQuantityText(string value, Color color, bool useInitialText)
        {
            PanelText.text = useInitialText? InitialPanelText + value:value;
            PanelText.color = color;
        }
    }
}
