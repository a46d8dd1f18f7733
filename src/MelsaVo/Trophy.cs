/*
 * Fills one trophy cell from the current profile's TrophyData for its type. In BronzeIcons mode it
 * loads a numbered sprite from Resources; otherwise it turns on one preset GameObject from a list.
 * In both modes a lock overlay stays visible until the trophy is achieved. The name and
 * description are then localized from the trophy's enum number. Awake runs this automatically, so
 * the profile must be available when the object first wakes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace MelsaVo
{
    public class Trophy : MonoBehaviour
    {
        [SerializeField]
        private TrophiesTypes type;

        [SerializeField]
        private ThrophyState throphyState;

        [Space]
        [SerializeField]
        private Image mainImage;

        [Space]
        [SerializeField]
        private GameObject lockImageObject;

        [Space]
        [SerializeField]
        private TMP_Text nameText;
        [SerializeField]
        private TMP_Text discriptionText;

        [Space]
        [SerializeField]
        private List<GameObject> thropySprites;

        public TrophiesTypes Type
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

        public ThrophyState ThrophyStateWindow
        {
            get
            {
                return throphyState;
            }

            set
            {
                throphyState = value;
            }
        }

        public Image MainImage
        {
            get
            {
                return mainImage;
            }

            set
            {
                mainImage = value;
            }
        }

        public GameObject LockImageObject
        {
            get
            {
                return lockImageObject;
            }

            set
            {
                lockImageObject = value;
            }
        }

        public TMP_Text NameText
        {
            get
            {
                return nameText;
            }

            set
            {
                nameText = value;
            }
        }

        public TMP_Text DiscriptionText
        {
            get
            {
                return discriptionText;
            }

            set
            {
                discriptionText = value;
            }
        }

        public List<GameObject> ThropySprites
        {
            get
            {
                return thropySprites;
            }

            set
            {
                thropySprites = value;
            }
        }

        private void Awake()
        {
            Initialize();
        }

        public void Initialize()
        {
            TrophyData data = ProfilesController.Instance.CurrentProfile.GetTrophy(Type);
            // With no saved data the images and lock are left untouched, but the texts below are
            // still set.
            if (data != null)
            {
                if(ThrophyStateWindow == ThrophyState.BronzeIcons)
                {
                    // The path ends with the enum's integer value, e.g. a type numbered 3 loads
                    // "Textures/Trophies/Trophy 3"; the image appears only once the trophy is
                    // achieved.
                    MainImage.sprite = Resources.Load<Sprite>("Textures/Trophies/Trophy " + ((int)Type).ToString());
                    MainImage.gameObject.SetActive(data.Achieved);
                }
                else
                {
                    // Everything is hidden first so that only the variant chosen below stays
                    // visible.
                    for(int i = 0; i < ThropySprites.Count; i++)
                    {
                        if(ThropySprites[i] != null)
                        {
                            ThropySprites[i].SetActive(false);
                        }
                    }
                    Debug.Log("(int)Type " + ((int)Type));
                    // TrophiesType10, 11 and 12 map to fixed indices 8, 9 and 10; every other type
                    // uses its integer value minus one, so a type numbered 5 shows index 4.
                    if (Type == TrophiesTypes.TrophiesType12)
                    {
                        ThropySprites[10].SetActive(true);
                    }
                    else if (Type == TrophiesTypes.TrophiesType11)
                    {
                        ThropySprites[10].SetActive(false);
                        ThropySprites[9].SetActive(true);
                    }
                    else if (Type == TrophiesTypes.TrophiesType10)
                    {
                        ThropySprites[9].SetActive(false);
                        ThropySprites[8].SetActive(true);
                    }
                    else if(ThropySprites[(int)Type-1] != null)
                    {
                        ThropySprites[(int)Type - 1].SetActive(true);
                    }
                }
                LockImageObject.SetActive(!data.Achieved);
            }

            // Keys are built from the enum number, e.g. type 4 reads "achievements_4_name" and
            // "achievements_4_description".
            NameText.text = Localizator.GetText("achievements_" + (int)Type + "_name");
            DiscriptionText.text = Localizator.GetText("achievements_" + (int)Type + "_description");
        }
    }
}
