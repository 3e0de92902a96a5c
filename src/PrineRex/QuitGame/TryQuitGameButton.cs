/*
 * Try-quit button view and its mediator. The click goes straight to the Android side: it fetches
 * the current activity from UnityPlayer and calls a Java method named exit on it.
 */
using PrineRex.Strange;
using PrineRex.Windows;
using UnityEngine;
using PrineRex.Analytics;
using PrineRex.Ads;

namespace PrineRex.QuitGame
{
        public class TryQuitGameButon : TapButton
        {
            
        }

        public class TryQuitGameButtonMediator : TapButtonMediator<TryQuitGameButon>
        {
            [Inject]
            WindowFactory windowFactory { get; set; }

            protected override void OnClick()
            {
                //第一步、获取AndroidClass类，也是获取一个activity
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                //第二步、获取这个类的属性，即activity中currentActivity属性，为类中的static类型的Object类型，因此为GetStatic<AndroidJavaObject>("currentActivity")
                AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                // AndroidJavaObject.Call looks the method up by name at runtime, so the activity's
                // Java class must define exit.
                currentActivity.Call("exit");
            }
        }
}
