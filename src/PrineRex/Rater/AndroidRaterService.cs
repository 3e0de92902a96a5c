/*
 * Shows the rater window through WindowFactory. When rate is clicked, it opens the store URL built
 * from raterConfig.googlePlayBundleID, then hides the rater window.
 */
using JetBrains.Annotations;
using PrineRex.Strange;
using PrineRex.Utils.Store;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.Rater
{
    [UsedImplicitly]
    public class AndroidRaterService : IRaterService
    {
        [Inject]
        WindowFactory windowFactory { get; set; }
        [Inject]
        WindowModel windowModel { get; set; }
        [Inject]
        RaterConfig raterConfig { get; set; }

        public void ShowRater()
        {
            windowFactory.CreateWindow<RaterWindow>().Show();
        }

        public void RateClicked()
        {
            Application.OpenURL(StoreURL.GetStoreURL(raterConfig.googlePlayBundleID));
            windowModel.Hide<RaterWindow>();
        }
    }
}
