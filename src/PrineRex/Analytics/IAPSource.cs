namespace PrineRex.Analytics
{
	/// <summary>
	/// Which UI started a purchase; logged with the purchase events.
	/// </summary>
	public enum IAPSource
	{
		PlayShop,
		NoAdsWindow,
		Marketplace
	}
}
