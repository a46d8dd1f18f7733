/*
 * Serializable pair of a currency type and an integer amount, stored inside profile data. Profile
 * creates one of these for each currency type, starting at 0.
 */
using System;
using UnityEngine;

namespace MelsaVo
{
    [Serializable]
    public class Currency
    {
        [Space]
        [SerializeField] CurrencyTypes type;
        [Space]
        [SerializeField] int quantity;

        public CurrencyTypes Type { get => type; set => type = value; }
        public int Quantity { get => quantity; set => quantity = value; }

        public Currency() { }

        public Currency(CurrencyTypes type, int quantity)
        {
            Type = type;
            Quantity = quantity;
        }
    }
}
