/*
 * Keeps the player's currency, hint usage count and rewarded-currency cooldown stamp in player
 * prefs. Shop purchases, rewards and hint spending all pass through AddCurrency or TryUseCurrency,
 * which dispatch OnCurrencyRefresh with the signed change. Init must run after injection, since it
 * reads EconomyConfig to seed the cooldown on first launch.
 */
using UnityEngine;
using UnityEngine.Events;
using PrineRex.PlayerPrefs;
using PrineRex.Utils.Extensions;
using System;
using JetBrains.Annotations;
using PrineRex.NoAds;

namespace PrineRex.Economy
{
    [UsedImplicitly]
    public class EconomyModel
    {
        [Inject] private EconomyConfig economyConfig;
        [Inject] private NoAdsModel noAdsModel;

        public UnityAction<int> OnCurrencyRefresh;

        private readonly IntPP currency = new IntPP("Economy.Currency");
        private readonly LongPP rewardedCurrencyTimestamp = new LongPP("Economy.RewardedCurrencyTimestamp");
        private readonly IntPP numHintsUsed = new IntPP("Economy.NumHintsUsed");

        private readonly BoolPP isNew = new BoolPP("Economy.IsNew", true);

        public EconomyModel() { }

        [PostConstruct]
        public void Init()
        {
            if (isNew)
            {
                // Stamps are 100 nanosecond file-time ticks. Backdating the stamp by
                // rewardedCurrencyTime and moving it forward by firstRewardedCurrencyDelay means
                // that, with 300 and 120, the first reward is ready after 120 seconds instead of
                // 300.
                rewardedCurrencyTimestamp.Value = GetCurrentTimestamp() - (long)(economyConfig.rewardedCurrencyTime / ToSeconds) + (long)(economyConfig.firstRewardedCurrencyDelay / ToSeconds);
                isNew.Value = false;
            }
        }

        public bool TryConsumeCurrencyShopItem(string itemID)
        {
            var item = economyConfig.GetCurrencyItem(itemID);
            if (item == null) return false;

            AddCurrency(item.count);
            if (item.noAds) noAdsModel.SetNoAds();
            return true;
        }

        public bool TryAddRewardedCurrency(bool isTimeLimited)
        {
            AddCurrency(economyConfig.rewardedCurrencyAmount);
            // Untimed rewards leave the cooldown untouched, and the method returns true in every
            // case.
            if (isTimeLimited) rewardedCurrencyTimestamp.Value = GetCurrentTimestamp();

            return true;
        }

        public float RewardedTimeRemaining
        {
            get
            {
                // Remaining seconds are rewardedCurrencyTime minus the seconds since the stamp,
                // floored at 0: a stamp 100 s old with a 300 s cooldown gives 200.
                return Mathf.Max(0f, (rewardedCurrencyTimestamp - GetCurrentTimestamp()) * ToSeconds + economyConfig.rewardedCurrencyTime);
            }
        }

        public CurrencyShopItem GetSpecialItem()
        {
            return economyConfig.SpecialItems[UnityEngine.Random.Range(0, economyConfig.SpecialItems.Count)];
        }

        public bool TryUseHint()
        {
            // The price is read for the count before it is incremented, so the first hint costs
            // hintPrices[0], and a failed payment leaves the count unchanged.
            if (TryUseCurrency(economyConfig.GetHintPrice(numHintsUsed)))
            {
                numHintsUsed.Value += 1;
                return true;
            }
            return false;
        }

        public int GetHintPrice()
        {
            return economyConfig.GetHintPrice(numHintsUsed);
        }

        public void AddCurrency(int amount)
        {
            currency.Value += amount;
            OnCurrencyRefresh.Dispatch(amount);
        }

        public bool TryUseCurrency(int amount)
        {
            // When the balance is short, nothing changes and no event is dispatched.
            if ((int)currency >= amount)
            {
                currency.Value -= amount;
                OnCurrencyRefresh.Dispatch(-amount);
                return true;
            }
            return false;
        }

        public int CurrencyAmount
        {
            get
            {
                return currency;
            }
        }

        private long GetCurrentTimestamp()
        {
            return DateTime.Now.ToFileTimeUtc();
        }

        /// <summary>
        /// Converts file-time ticks of 100 ns to seconds.
        /// </summary>
        private const float ToSeconds = 0.0000001f;
    }
}
