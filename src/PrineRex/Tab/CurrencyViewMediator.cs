/*
 * Shows the balance without animation on register, then shows the new total, using SetCurrency's
 * default second argument, on every currency refresh.
 */
using PrineRex.Economy;
using PrineRex.Strange;

namespace PrineRex.Tab
{
	/// <summary>
	/// Keeps the currency label on the player's balance.
	/// </summary>
	public class CurrencyViewMediator : TapMediator<CurrencyView>
	{
		[Inject] private EconomyModel economyModel;

		public override void OnRegister()
		{
			economyModel.OnCurrencyRefresh += OnCurrencyRefresh;
			view.SetCurrency(economyModel.CurrencyAmount, false);
		}

		public override void OnRemove()
		{
			economyModel.OnCurrencyRefresh -= OnCurrencyRefresh;
		}

		/// <summary>
		/// The change amount is ignored; the label is set from the model's total.
		/// </summary>
		private void OnCurrencyRefresh(int change)
		{
			view.SetCurrency(economyModel.CurrencyAmount);
		}
	}
}
