/*
 * Shows the result window after Api.TApi.resultDelay seconds, unless a ResultWindow has already
 * been shown during the wait. The command listens to the window-shown signal for the length of the
 * delay and stays retained until the coroutine ends.
 */
using System.Collections;
using PrineRex.Strange;
using PrineRex.Utils.Behaviours;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.Result
{
    public class ShowResultWindowCommand : TapCommand
    {
        [Inject]
        WindowFactory windowFactory { get; set; }
        [Inject]
        WindowShownSignal windowShown { get; set; }

        bool resultShown;

        public override void Execute()
        {
            windowShown.AddListener(OnWindowShown);
            CoroutineManager.StartCoroutine(ShowResultCor());
        }

        void OnWindowShown(Window window)
        {
            if(window is ResultWindow)
            {
                resultShown = true;
            }
        }

        IEnumerator ShowResultCor()
        {
            // Retain keeps the command alive across the wait. Release, after the listener is
            // removed, lets it finish.
            Retain();
            yield return new WaitForSeconds(Api.TApi.resultDelay);
            // If any ResultWindow was shown during the delay, resultShown is set, so a second
            // window is not created.
            if(!resultShown)
            {
                windowFactory.CreateWindow<ResultWindow, ResultWindowConstructor>().Show();
            }
            windowShown.RemoveListener(OnWindowShown);
            Release();
        }
    }
}
