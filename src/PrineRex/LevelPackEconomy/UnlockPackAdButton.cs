/*
 * A tap button that only holds the pack ID set by the locked window; its mediator reads that ID on
 * click.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.LevelPackEconomy
{
    public class UnlockPackAdButton : TapButton
    {
        private int packID;

        public void SetData(int packID)
        {
            this.packID = packID;
        }

        public int PackID
        {
            get { return packID; }
        }
    }
}
