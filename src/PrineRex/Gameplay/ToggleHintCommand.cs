/*
 * Handles a hint toggle request: while HintsModel.WasHintActivated is true, toggling costs
 * nothing. Otherwise the hint is bought through EconomyModel, and a short balance opens
 * NoCurrencyWindow instead.
 */
using UnityEngine;
using PrineRex.Strange;
using PrineRex.Api;
using PrineRex.Economy;
using PrineRex.Marketplace;
using PrineRex.Windows;

namespace PrineRex.Gameplay
{
    public class ToggleHintCommand : TapCommand
    {
        [Inject] private EconomyModel economyModel;
        [Inject] private HintsModel hintsModel;
        [Inject] private WindowFactory windowFactory;

        public ToggleHintCommand() { }

        public override void Execute()
        {
            if (hintsModel.WasHintActivated)
            {
                hintsModel.ToggleHint();
                return;
            }

            // Payment and the usage count increase both happen inside TryUseHint, before the
            // toggle.
            if (economyModel.TryUseHint())
                hintsModel.ToggleHint();
            else
                windowFactory.CreateWindow<NoCurrencyWindow>().Show(0f);
        }
    }
}
