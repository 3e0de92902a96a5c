/*
 * Command that hides the loader window through the shared window model and does nothing else.
 */
using PrineRex.Strange;
using PrineRex.Utils.Behaviours;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.AsyncLoader
{
    public class HideAsyncLoaderCommand : TapCommand
    {
        [Inject] private WindowModel windowModel;

        public override void Execute()
        {
            windowModel.Hide<AsyncLoaderWindow>();
        }
    }
}
