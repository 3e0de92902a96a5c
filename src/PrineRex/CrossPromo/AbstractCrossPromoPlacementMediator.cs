/*
 * Drives a cross-promo placement button. On registration it asks CrossPromoModel whether the
 * placement can show, then hides or fills the view and logs a show event. A click logs an event,
 * opens the entry's link and marks that game clicked so later picks skip it.
 */
using PrineRex.Analytics;
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.CrossPromo
{
    public abstract class AbstractCrossPromoPlacementMediator<T> : TapButtonMediator<T> where T : CrossPromoPlacementView
    {
        [Inject]
        protected CrossPromoModel crossPromoModel;
        [Inject]
        protected IAnalyticsService analyticsService;

        public override void OnRegister()
        {
            base.OnRegister();
            RefreshCrossPromo();
        }

        protected void RefreshCrossPromo()
        {
            // When false, the view's GameObject is deactivated, so OnClick can only run after Data
            // has been set here.
            bool canShow = crossPromoModel.CanShow(view.placement);
            view.SetEnabled(canShow);
            if (canShow)
            {
                CrossPromoData data = crossPromoModel.GetData();
                view.Data = data;
                // Excluded from the "unity" destination; the click event below has no such
                // exclusion.
                analyticsService.LogEvent(AnalyticsEvent.Create("CrossPromoShow")
                    .Parameter("placement", view.placement.ToString())
                    .Parameter("gameName", data.gameName)
                    .Parameter("imageUrl", data.GetImageUrl(view.placement))
                    .DontLogTo("unity"));
            }
        }

        protected override void OnClick()
        {
            analyticsService.LogEvent(AnalyticsEvent.Create("CrossPromoClick")
                .Parameter("placement", view.placement.ToString())
                .Parameter("gameName", view.Data.gameName)
                .Parameter("imageUrl", view.Data.GetImageUrl(view.placement)));
            Application.OpenURL(view.Data.url);
            crossPromoModel.SetClicked(view.Data);
        }
    }
}
