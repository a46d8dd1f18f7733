/*
 * Serializable state of one daily bonus: its id, whether it was collected, when it becomes
 * available and when it was received. Both constructors leave the object fully settable through
 * its properties.
 */
using System;
using UnityEngine;

namespace MelsaVo
{
    [Serializable]
    public class DailyBonusData
    {
        [Space]
        [SerializeField] int id = 0;
        [Space]
        [SerializeField] bool isAchieved = false;
        [Space]
        [SerializeField] DateTime timeToAvailability;
        [Space]
        [SerializeField] DateTime timeOfReceipt;

        public int Id { get => id; set => id = value; }
        public bool IsAchieved { get => isAchieved; set => isAchieved = value; }
        public DateTime TimeToAvailability { get => timeToAvailability; set => timeToAvailability = value; }
        public DateTime TimeOfReceipt { get => timeOfReceipt; set => timeOfReceipt = value; }

        /// <summary>
        /// Leaves id at 0, the bonus not achieved and both times at DateTime's default value.
        /// </summary>
        public DailyBonusData() { }
        public DailyBonusData(int id, bool isAchieved, DateTime timeToAvailability, DateTime timeOfReceipt)
        {
            Id = id;
            IsAchieved = isAchieved;
            TimeToAvailability = timeToAvailability;
            TimeOfReceipt = timeOfReceipt;
        }
    }
}
