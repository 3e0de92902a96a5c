/*
 * Creates the loader window and shows it at once, then waits three seconds and dispatches the hide
 * signal. Retain and Release bracket that wait, so the command stays alive while the coroutine
 * runs.
 */
using System.Collections;
using PrineRex.Strange;
using PrineRex.Utils.Behaviours;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.AsyncLoader
{
    public class ShowAsyncLoaderCommand : TapCommand
    {
        [Inject] private WindowFactory windowFactory;
        [Inject] private HideAsyncLoaderSignal hideAsyncLoader;

        public override void Execute()
        {
            Window window = windowFactory.CreateWindow<AsyncLoaderWindow>();
            window.Show(0f);
            CoroutineManager.StartCoroutine(HideAfter(3f));
            // Keeps the command from finishing when Execute returns; Release in HideAfter ends it
            // after the hide signal is sent.
            Retain();
        }

        private IEnumerator HideAfter(float delay)
        {
            yield return new WaitForSeconds(delay);
            hideAsyncLoader.Dispatch();
            Release();
        }
    }
}
