/*
 * Gives the TapToggle on the same object the shared accent color as its active color.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.UI
{
    [RequireComponent(typeof(TapToggle))]
    public class TapToggleColor : UIColor
    {
        public override void Apply()
        {
            GetComponent<TapToggle>().SetActiveColor(Colors.accentColor);
        }
    }
}
