/*
 * A Window subclass for a purchase dialog: it holds the body text component, a price and a
 * UnityEvent, each set in the Inspector and exposed through read-write properties.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;

namespace MelsaVo
{
    public class BuyItemWindow : Window
    {
        [Space]
        [SerializeField]
        private TMP_Text windowBodyText;

        [Space]
        [SerializeField]
        private Currency price;

        /// <summary>
        /// Listeners are wired in the Inspector; other scripts can read the event through
        /// PurchaseEvent or replace it entirely.
        /// </summary>
        [Space]
        [SerializeField]
        private UnityEvent purchaseEvent;

        public TMP_Text WindowBodyText
        {
            get
            {
                return windowBodyText;
            }

            set
            {
                windowBodyText = value;
            }
        }

        public Currency Price
        {
            get
            {
                return price;
            }

            set
            {
                price = value;
            }
        }

        public UnityEvent PurchaseEvent
        {
            get
            {
                return purchaseEvent;
            }

            set
            {
                purchaseEvent = value;
            }
        }

        public void RequstReceiveItem()
        { }

        public void ConfirmReceiveItem()
        { }

        public void CancelReceiveItem()
        { }
    }
}
