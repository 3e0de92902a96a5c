namespace PrineRex.Tab
{
	/// <summary>
	/// One per TabView; the names go to analytics.
	/// </summary>
	public enum TabType
	{
		Gameplay,
		LevelPacks,
		Marketplace,
		Skins
	}
}
