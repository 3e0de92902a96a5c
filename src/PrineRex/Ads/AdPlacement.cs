namespace PrineRex.Ads
{
	/// <summary>
	/// Where an ad is requested. Focus and Level are interstitials; the others are rewarded
	/// (IsRewardedExtension).
	/// </summary>
	public enum AdPlacement
	{
		Focus,
		Level,
		DoubleGift,
		DoubleSpin,
		Currency,
		LevelSpin,
		LevelPack
	}
}
