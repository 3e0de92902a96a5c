/*
 * A tap button that passes its on or off state on to the toggle graphic it holds.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Settings
{
    public class AudioToggle : TapButton
    {
        [SerializeField]
        private TapToggle toggle;

        public void SetActive(bool active)
        {
            toggle.SetActive(active);
        }
    }
}
