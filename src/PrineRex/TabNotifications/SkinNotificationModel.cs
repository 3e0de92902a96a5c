/*
 * Picks the first skin in a category that is still locked and that the current currency can pay
 * for, so a notification can point at it. A flag saved in player prefs turns off all suggestions
 * once SetSkinNotified is called.
 */
using JetBrains.Annotations;
using PrineRex.Economy;
using PrineRex.PlayerPrefs;
using PrineRex.Skins;

namespace PrineRex.TabNotifications
{
	[UsedImplicitly]
	public class SkinNotificationModel
	{
		[Inject] private EconomyModel economyModel;
		[Inject] private SkinsModel skinsModel;
		[Inject] private SkinsConfig skinsConfig;

		private readonly BoolPP skinNotified = new BoolPP("TabNotifications.SkinNotified", false);

		public string GetSkinToNotify(int categoryIndex)
		{
			if (skinNotified)
			{
				return string.Empty;
			}
			
			// categoryIndex must be a valid index into the configured categories.
			var category = skinsConfig.SkinCategories[categoryIndex];

			foreach (var item in category.SkinItems)
			{
				if (!skinsModel.IsSkinUnlocked(item.id) && economyModel.CurrencyAmount >= item.price)
				{
					return item.id;
				}
			}

			return string.Empty;
		}

		public void SetSkinNotified()
		{
			skinNotified.Value = true;
		}
	}
}
