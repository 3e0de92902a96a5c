/*
 * Concrete notifications and their mediators. The daily spin and rewarded currency badges poll
 * their models every frame. The skin badge refreshes when currency changes and, once visible,
 * marks skins as notified.
 */
using PrineRex.Ads;
using PrineRex.Economy;
using PrineRex.Skins;
using PrineRex.Spin;
using PrineRex.Strange;

namespace PrineRex.TabNotifications
{
	public class DailySpinNotification : UINotification {}
	
	public class DailySpinNotificationMediator : TapMediator<DailySpinNotification>
	{
		[Inject] private SpinModel spinModel;
		
		private void Update() 
		{
			view.SetActive(spinModel.IsDailySpinAvailable);
		}
	}
	
	public class RewardedCurrencyNotification : UINotification {}
	
	public class RewardedCurrencyNotificationMediator : TapMediator<RewardedCurrencyNotification>
	{
		[Inject] private EconomyModel economyModel;
		[Inject] private IAdsModel adsModel;
		
		private void Update()
		{
			// Active when the rewarded timer has run out and an ad can be shown for the currency
			// placement.
			view.SetActive(economyModel.RewardedTimeRemaining <= 0 && adsModel.CanShow(AdPlacement.Currency, false));
		}
	}

	public class SkinNotification : UINotification
	{
		[UnityEngine.SerializeField] private SkinShopItemButton button;
		
		public string SkinID { get { return button.ItemID; } }
		public int SkinCategoryIndex { get { return button.CategoryIndex; } }
	}
	
	public class SkinNotificationMediator : TapMediator<SkinNotification>
	{
		[Inject] private EconomyModel economyModel;
		[Inject] private SkinNotificationModel skinNotificationModel;
		
		public override void OnRegister()
		{
			economyModel.OnCurrencyRefresh += OnCurrencyRefresh;
			
			view.OnVisible += OnVisible;

			// Set once at registration so the badge is right before any currency change arrives.
			RefreshActive();
		}

		public override void OnRemove()
		{
			economyModel.OnCurrencyRefresh -= OnCurrencyRefresh;
			
			view.OnVisible -= OnVisible;
		}

		private void OnCurrencyRefresh(int change)
		{
			RefreshActive();
		}

		private void OnVisible()
		{
			// After this call the model returns no more skin suggestions.
			skinNotificationModel.SetSkinNotified();
		}

		private void RefreshActive()
		{
			var skinID = skinNotificationModel.GetSkinToNotify(view.SkinCategoryIndex);
			
			// Only the button whose skin the model picks shows the badge.
			view.SetActive(skinID == view.SkinID);
		}
	}
}
