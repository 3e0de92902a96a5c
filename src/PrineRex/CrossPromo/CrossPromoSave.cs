/*
 * Persisted cross-promo state: the day of the year the interstitial window last showed, and the
 * names of games the player has clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PrineRex.CrossPromo
{
    [Serializable]
    public class CrossPromoSave
    {
        public int showDay;
        [SerializeField]
        private List<string> clickedGameNames = new List<string>();

        public void SetClicked(string gameName)
        {
            if (IsClicked(gameName))
            {
                // Duplicates are ignored, so each name is stored once.
                return;
            }
            clickedGameNames.Add(gameName);
        }

        public bool IsClicked(string gameName)
        {
            return clickedGameNames.Any(g => g == gameName);
        }
    }
}
