using UnityEngine.Events;

namespace PrineRex.Ads
{
	public interface IAdsProviderService
	{
		string ProviderID { get; }
		/// <summary>
		/// Called once per shown ad when it closes.
		/// </summary>
		UnityAction<AdResultData> OnAdComplete { get; set; }
		void Init();
		bool IsAdReady(AdPlacement placement);
		bool TryShowAd(AdPlacement placement);
	}
}
