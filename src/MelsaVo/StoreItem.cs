/*
 * Drives one store entry's UI from the current profile. Initialize sets the price label, whether
 * the buy button is shown and enabled, and whether a purchased label or an unlock-level hint
 * appears. Buy checks the player's balance before handing the purchase to StoreController. The id
 * picks the rules: positive ids need both a reached level and an achieved skill-emerged state, id
 * 0 needs only the level, and negative ids depend on the count of collected wild cards. Initialize
 * reads ProfilesController.Instance.CurrentProfile, so that profile must be loaded before it runs.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace MelsaVo
{
    public class StoreItem : MonoBehaviour
    {
        [SerializeField]
        private int id;

        /// <summary>
        /// Compared against the profile's maximum available level to decide whether the item is
        /// unlocked; the same number is also passed into the unlock hint text.
        /// </summary>
        [Space]
        [SerializeField]
        private int levelForEmerged;

        [Space]
        [SerializeField]
        private Currency price;

        [Space]
        [SerializeField]
        private TMP_Text priceText;

        [Space]
        [SerializeField]
        private GameObject buyButtonObject;
        [SerializeField]
        private GameObject purchasedTextObject;

        [SerializeField]
        private TMP_Text openInLevelText;

        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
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

        public TMP_Text PriceText
        {
            get
            {
                return priceText;
            }

            set
            {
                priceText = value;
            }
        }

        public GameObject BuyButtonObject
        {
            get
            {
                return buyButtonObject;
            }

            set
            {
                buyButtonObject = value;
            }
        }

        public GameObject PurchasedTextObject
        {
            get
            {
                return purchasedTextObject;
            }

            set
            {
                purchasedTextObject = value;
            }
        }

        public TMP_Text OpenInLevelText
        {
            get
            {
                return openInLevelText;
            }

            set
            {
                openInLevelText = value;
            }
        }

        public int LevelForEmerged
        {
            get
            {
                return levelForEmerged;
            }

            set
            {
                levelForEmerged = value;
            }
        }

        public void Initialize()
        {
            if (id > 0)
            {
                OpenInLevelText.text = Localizator.GetRegexText("open_in_level_txt", "%s", LevelForEmerged.ToString());
                // Puts the first word of the localized hint on its own line and joins the rest
                // with spaces, leaving a trailing space; for example "Open at level 5" becomes
                // "Open\nat level 5 ".
                string[] texts = OpenInLevelText.text.Split(' ');
                OpenInLevelText.text = texts[0] + "\n";
                for (int i = 1; i < texts.Length; i++)
                {
                    OpenInLevelText.text += texts[i] + " ";
                }

                // Unlocked: the buy button is enabled but visible only while the item is
                // unpurchased, the purchased label takes its place once owned, and the unlock hint
                // is hidden.
                if (ProfilesController.Instance.CurrentProfile.GetMaximumAvailableLevel() >= LevelForEmerged && ProfilesController.Instance.CurrentProfile.GetSkillEmergedStateWithId(id).Achieved)
                {
                    Debug.Log("Item " + Id + " Achieved");
                    AchievedObject item = ProfilesController.Instance.CurrentProfile.GetItemStateWithId(Id);
                    PriceText.text = "<sprite=\"Coins Icon\" index=0>" + Price.Quantity.ToString();
                    BuyButtonObject.GetComponent<ButtonState>().Enabled();
                    BuyButtonObject.SetActive(!item.Achieved);
                    PurchasedTextObject.SetActive(item.Achieved);
                    OpenInLevelText.gameObject.SetActive(false);
                }
                else
                {
                    // Locked: only the unlock hint is visible; neither the buy button nor the
                    // purchased label shows, whatever the ownership state.
                    Debug.Log("Item " + Id + " Not Achieved");
                    AchievedObject item = ProfilesController.Instance.CurrentProfile.GetItemStateWithId(Id);
                    PriceText.text = "<sprite=\"Coins Icon\" index=0>" + Price.Quantity.ToString();
                    OpenInLevelText.gameObject.SetActive(true);
                    BuyButtonObject.SetActive(false);
                    PurchasedTextObject.SetActive(false);
                }
            }
            else if (id == 0)
            {
                // Id 0 ignores skill state; below the level an unowned item still shows its buy
                // button, but switched to its disabled state.
                if(ProfilesController.Instance.CurrentProfile.GetMaximumAvailableLevel() >= LevelForEmerged)
                {
                    AchievedObject item = ProfilesController.Instance.CurrentProfile.GetItemStateWithId(Id);
                    PriceText.text = "<sprite=\"Coins Icon\" index=0>" + Price.Quantity.ToString();
                    BuyButtonObject.GetComponent<ButtonState>().Enabled();
                    BuyButtonObject.SetActive(!item.Achieved);
                    PurchasedTextObject.SetActive(item.Achieved);
                }
                else
                {
                    AchievedObject item = ProfilesController.Instance.CurrentProfile.GetItemStateWithId(Id);
                    PriceText.text = "<sprite=\"Coins Icon\" index=0>" + Price.Quantity.ToString();
                    BuyButtonObject.GetComponent<ButtonState>().Disabled();
                    BuyButtonObject.SetActive(!item.Achieved);
                    PurchasedTextObject.SetActive(item.Achieved);
                }
            }
            else
            {
                PriceText.text = "<sprite=\"Coins Icon\" index=0>" + Price.Quantity.ToString();
                // Only the button's enabled state changes here; its visibility and the purchased
                // label are left as they were. Fewer than 4 collected wild cards enables it, 4 or
                // more disables it.
                if (ProfilesController.Instance.CurrentProfile.ProfileData.CollectedWildCards.Count < 4)
                {
                    BuyButtonObject.GetComponent<ButtonState>().Enabled();
                }
                else
                {
                    BuyButtonObject.GetComponent<ButtonState>().Disabled();
                }
            }
        }

        public void Buy()
        {
            // A balance exactly equal to the price is enough; otherwise the no-currency window
            // opens and no purchase request is made.
            if (ProfilesController.Instance.CurrentProfile.GetCurrency(Price.Type).Quantity >= Price.Quantity)
            {
                StoreController.Instance.RequstBuyItem(this);
            }
            else
            {
                StoreController.Instance.EnableNoCurrencyWindow(true);
            }
        }
    }
}
