namespace PrineRex.Analytics
{
	/// <summary>
	/// How a level pack was unlocked; logged with LevelPackUnlocked.
	/// </summary>
	public enum PackUnlockedSource
	{
		Progress,
		Currency,
		Ad
	}
}
