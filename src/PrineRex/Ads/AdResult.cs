namespace PrineRex.Ads
{
	/// <summary>
	/// How a shown ad ended: watched to the end, or broken off / failed.
	/// </summary>
	public enum AdResult
	{
		Finished,
		Failed
	}
}
