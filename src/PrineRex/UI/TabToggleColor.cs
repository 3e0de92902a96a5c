/*
 * Pushes the shared normal and accent palette colors into the TabToggle on the same object.
 */
using PrineRex.Tab;
using UnityEngine;

namespace PrineRex.UI
{
    [RequireComponent(typeof(TabToggle))]
    public class TabToggleColor : UIColor
    {
        public override void Apply()
        {
            GetComponent<TabToggle>().SetColors(Colors.normalColor, Colors.accentColor);
        }
    }
}
