/*
 * Runs whenever a window is shown but acts only for result windows. It marks the win's stars as
 * claimed, then pays after a one-second delay.
 */
using System.Collections;
using PrineRex.Economy;
using PrineRex.Gameplay;
using PrineRex.LevelPacks;
using PrineRex.Result;
using PrineRex.Strange;
using PrineRex.Utils.Behaviours;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.LevelPackEconomy
{
	public class TryClaimLevelRewardCommand : TapCommand
	{
		[Inject] Window window;
		[Inject] EconomyModel economyModel;
		[Inject] LevelPacksModel levelPacksModel;
		[Inject] LevelPackEconomyConfig levelPackEconomyConfig;
		[Inject] GameplayModel gameplayModel;

		public override void Execute()
		{
			if (window is ResultWindow)
				CoroutineManager.StartCoroutine(Claim());
		}

		IEnumerator Claim()
		{
			// Retain keeps the command alive across the yield, and Release lets it finish.
			Retain();

			var packID = gameplayModel.winData.packID;
			var levelID = gameplayModel.winData.levelID;
			var stars = gameplayModel.winData.stars;
			var newlyClaimedStars = levelPacksModel.SetLevelRewardClaimed(packID, levelID, stars);
			// Multiplies the count returned by SetLevelRewardClaimed by the per-star amount; e.g.
			// 2 at 10 each pays 20, and 0 pays nothing.
			var reward = newlyClaimedStars * levelPackEconomyConfig.starRewardAmount;

			yield return new WaitForSeconds(1f);

			if (reward > 0)
				economyModel.AddCurrency(reward);

			Release();
		}
	}
}
