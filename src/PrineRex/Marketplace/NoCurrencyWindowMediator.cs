/*
 * Closes the no-currency window as soon as the player's currency goes up, listening to the economy
 * model only while the mediator is registered.
 */
using PrineRex.Economy;
using PrineRex.Strange;
using PrineRex.Windows;
using UnityEngine.Events;

namespace PrineRex.Marketplace
{
    public class NoCurrencyWindowMediator : TapMediator<NoCurrencyWindow>
    {
        [Inject]
        private EconomyModel economyModel = null;

        [Inject]
        private WindowModel windowModel = null;

        public override void OnRegister()
        {
            economyModel.OnCurrencyRefresh += OnCurrencyRefresh;
        }

        public override void OnRemove()
        {
            economyModel.OnCurrencyRefresh -= OnCurrencyRefresh;
        }

        private void OnCurrencyRefresh(int change)
        {
            // Only a gain closes it; a change of zero or a spend leaves it open.
            if (change > 0)
            {
                windowModel.Hide(view);
            }
        }
    }
}
