/*
 * Serializable progress record for one trophy: a target count, a running count capped at that
 * target, a minimum level value, and flags for achieved and shown. IncreaseQuanity adds progress
 * and calls Check, which marks the trophy achieved once the count reaches the target and asks
 * TrophiesWindowsController to display it while Showed is false.
 */
using UnityEngine;

namespace MelsaVo
{
    [System.Serializable]
    public class TrophyData
    {
        [SerializeField]
        private TrophiesTypes type;

        [Space]
        [SerializeField]
        private int quantityToGet;

        [Space]
        [SerializeField]
        private int currentQuantity;

        [Space]
        [SerializeField]
        private int minimumGetLevel;

        [Space]
        [SerializeField]
        private bool achieved;

        [Space]
        [SerializeField]
        private bool showed;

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

        public int QuantityToGet
        {
            get
            {
                return quantityToGet;
            }

            set
            {
                quantityToGet = value;
            }
        }
        public int CurrentQuantity
        {
            get
            {
                return currentQuantity;
            }

            // Clamps to QuantityToGet, e.g. with a target of 10 setting 15 stores 10; negative
            // values are not clamped.
            set
            {
                currentQuantity = value;
                if(currentQuantity > QuantityToGet)
                {
                    currentQuantity = QuantityToGet;
                }
            }
        }

        public int MinimumGetLevel
        {
            get
            {
                return minimumGetLevel;
            }

            set
            {
                minimumGetLevel = value;
            }
        }

        public bool Achieved
        {
            get
            {
                return achieved;
            }

            set
            {
                achieved = value;
            }
        }

        public bool Showed
        {
            get
            {
                return showed;
            }

            set
            {
                showed = value;
            }
        }

        public TrophyData()
        {
            
        }

        public TrophyData(TrophyData trophyData)
        {
            // QuantityToGet is copied before CurrentQuantity so the clamp uses the copied target
            // rather than this object's default, which would cut the copied count down.
            Type = trophyData.Type;
            QuantityToGet = trophyData.QuantityToGet;
            CurrentQuantity = trophyData.CurrentQuantity;
            Achieved = trophyData.Achieved;
            Showed = trophyData.Showed;
            MinimumGetLevel = trophyData.MinimumGetLevel;
        }

        public void IncreaseQuanity(int value)
        {
            // Progress stops counting once achieved.
            if (!Achieved)
            {
                Debug.Log("IncreaseQuanity " + value);
                CurrentQuantity += value;
                Check();
            }
        }
        public void Check()
        {
            Debug.Log("Check " + Type);
            if (!Achieved)
            {
                if (CurrentQuantity >= QuantityToGet)
                {
                    Achieved = true;
                    if (!Showed)
                    {
                        TrophiesWindowsController.Instance.ShowTrophy(Type);
                    }
                }
            }
            else
            {
                // An achieved trophy is displayed again on every Check while Showed remains false;
                // neither Check nor IncreaseQuanity sets Showed.
                if(!Showed)
                {
                    TrophiesWindowsController.Instance.ShowTrophy(Type);
                }
            }
        }

        public void Achieve()
        {
            // Adding one more than the target guarantees the count reaches it, and the clamp
            // brings it back; e.g. target 5, count 2: 2 + 6 = 8, stored as 5, then Check marks it
            // achieved.
            IncreaseQuanity(QuantityToGet+1);
        }

    }
}
