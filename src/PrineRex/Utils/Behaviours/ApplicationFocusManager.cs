/*
 * Relays Unity's application focus callback through a static delegate stored on the singleton
 * instance. Reading or assigning ApplicationFocusChanged creates the singleton if none exists, and
 * Dispatch skips a null delegate or one with a destroyed target.
 */
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;

namespace PrineRex.Utils.Behaviours
{
    public class ApplicationFocusManager : Singleton<ApplicationFocusManager>
    {
        private UnityAction<bool> FocusChanged;

        public static UnityAction<bool> ApplicationFocusChanged
        {
            get { return Singleton<ApplicationFocusManager>.Instance.FocusChanged; }
            set { Singleton<ApplicationFocusManager>.Instance.FocusChanged = value; }
        }

        private void OnApplicationFocus(bool hasFocus)
        {
            ApplicationFocusChanged.Dispatch(hasFocus);
        }
    }
}
