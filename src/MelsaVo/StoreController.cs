using System.Collections.Generic;
using UnityEngine;
using Saves;

namespace MelsaVo
{
    public class StoreController : MonoBehaviour
    {
        private static StoreController instance;

        [SerializeField]
        private Window storeWindow;

        [SerializeField]
        private List<StoreItem> storeItems;

        [Space]
        [SerializeField]
        private BuyItemWindow buyItemWindow;

        [SerializeField]
        private Window noCurrencyWindow;

        [Space]
        [SerializeField]
        private StoreItem currentItem;

        public static StoreController Instance { get => instance; set => instance = value; }
        public Window StoreWindow { get => storeWindow; set => storeWindow = value; }
        public List<StoreItem> StoreItems { get => storeItems; set => storeItems = value; }
        public BuyItemWindow BuyItemWindow { get => buyItemWindow; set => buyItemWindow = value; }
        public Window NoCurrencyWindow { get => noCurrencyWindow; set => noCurrencyWindow = value; }
        public StoreItem CurrentItem { get => currentItem; set => currentItem = value; }

        private void Awake()
        {
            // The last instance to wake becomes Instance and is kept across scene loads.
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        public void EnableStoreWindow(bool value)
        {
            StoreWindow.SetActive(value);
            if (value)
            {
                // Items are refreshed only when the store opens, not when it closes.
                InitializeItems();
            }
        }

        private void InitializeItems()
        {
            for (int i = 0; i < StoreItems.Count; i++)
            {
                StoreItems[i].Initialize();
            }
        }

        /// <summary>
        /// Stores the item so ConfirmBuyItem acts on it. Call this first, or the confirmation
        /// applies to whatever CurrentItem already holds.
        /// </summary>
        public void RequstBuyItem(StoreItem item)
        {
            CurrentItem = item;
            BuyItemWindow.Price = item.Price;
            BuyItemWindow.WindowBodyText.text = Localizator.GetRegexText("buy_item_txt", "%s", item.Price.Quantity.ToString());
            BuyItemWindow.SetActive(true);
        }

        /// <summary>
        /// With pay false the item is granted without deducting currency.
        /// </summary>
        public void ConfirmBuyItem(bool pay)
        {
            Profile profile = ProfilesController.Instance.CurrentProfile;
            if (pay)
            {
                profile.GetCurrency(CurrentItem.Price.Type).Quantity -= CurrentItem.Price.Quantity;
            }

            // A non-negative Id marks that item's state achieved. A negative Id adds a new wild
            // card instead, so each negative-Id purchase adds one more.
            if (CurrentItem.Id >= 0)
            {
                profile.GetItemStateWithId(CurrentItem.Id).Achieved = true;
            }
            else
            {
                profile.ProfileData.CollectedWildCards.Add(new GameplayCardState());
            }

            // Items are refreshed after the profile changes so they show the purchase.
            ProfilesController.Instance.SaveProfileData(profile);
            BuyItemWindow.SetActive(false);
            InitializeItems();
        }

        public void EnableNoCurrencyWindow(bool value)
        {
            NoCurrencyWindow.SetActive(value);
        }
    }
}
