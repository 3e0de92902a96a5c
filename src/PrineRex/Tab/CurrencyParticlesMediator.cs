/*
 * Plays the currency view's particle animation one frame after a currency gain, and hides the
 * currency display once the last window closes. Subscriptions made in OnRegister are undone in
 * OnRemove.
 */
using System.Collections;
using PrineRex.Economy;
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.Tab
{
	public class CurrencyParticlesMediator : TapMediator<CurrencyParticles>
	{
		[Inject] private EconomyModel economyModel;
		[Inject] private WindowModel windowModel;
		[Inject] private WindowHiddenSignal windowHidden;
		
		public override void OnRegister()
		{
			economyModel.OnCurrencyRefresh += OnCurrencyRefresh;
			windowHidden.AddListener(OnWindowHidden);
		}

		public override void OnRemove()
		{
			economyModel.OnCurrencyRefresh -= OnCurrencyRefresh;
			windowHidden.RemoveListener(OnWindowHidden);
		}

		private void OnCurrencyRefresh(int change)
		{
			if (change > 0)
			{
				// Particles play only for gains above the threshold CurrencyView also uses for
				// counting up; e.g. +25 gets particles, +20 does not.
				StartCoroutine(Animate(change > CurrencyView.DIFF_THRESHOLD));
			}
		}

		private IEnumerator Animate(bool animateParticles)
		{
			// Wait one frame
			yield return 0;

			// Whether a window is still open is read after the one-frame wait.
			view.Animate(windowModel.GetTop() != null, animateParticles);
		}

		private void OnWindowHidden(Window window)
		{
			if (windowModel.GetTop() == null)
			{
				view.HideCurrency(true);
			}
		}
	}
}
