namespace PrineRex.Ads
{
	public interface IAdsModel
	{
		void Init();
		/// <summary>
		/// ignoreFill: check only the limits, not whether the provider has an ad loaded.
		/// </summary>
		bool CanShow(AdPlacement placement, bool ignoreFill = false);
		bool TryShowAd(AdPlacement placement);
	}
}
