/*
 * Tracks whether the player is still in the first-time tutorial stretch, meaning the levels of
 * pack 0 before its first non-tutorial level. Init must be called to subscribe to
 * GameplayLoadedSignal. After each loaded level, the state is recomputed from LevelPacksModel,
 * ignoring the payload. FTUERefreshSignal fires with false only on the change from tutorial to
 * not.
 */
using System;
using UnityEngine;
using JetBrains.Annotations;
using PrineRex.LevelPacks;
using PrineRex.Gameplay;

namespace PrineRex.FTUE
{
    [UsedImplicitly]
    public class FTUEModel
    {
        [Inject] private LevelPacksModel levelPacksModel;
        [Inject] private LevelPacksConfig levelPacksConfig;
        [Inject] private GameplayLoadedSignal gameplayLoaded;
        [Inject] private FTUERefreshSignal ftueRefresh;

        private bool isFTUE;

        public FTUEModel() { }

        public void Init()
        {
            gameplayLoaded.AddListener(OnGameplayLoaded);
            isFTUE = CalculateFTUE();
        }

        private void OnGameplayLoaded(Utils.Structures.Tuple<int, int> level)
        {
            bool wasFTUE = isFTUE;
            isFTUE = CalculateFTUE();

            // Moving back into the tutorial range dispatches nothing.
            if (wasFTUE && !isFTUE)
                ftueRefresh.Dispatch(isFTUE);
        }

        private bool CalculateFTUE()
        {
            if (levelPacksModel.CurrentPack() > 0)
                return false;

            if (levelPacksModel.CurrentLevel().second < NumFTUELevels)
                return true;

            return false;
        }

        public bool IsFTUE { get { return isFTUE; } }

        public int NumFTUELevels
        {
            get
            {
                if (levelPacksConfig.NumPacks == 0)
                    return 0;

                var pack = levelPacksConfig.GetPack(0);
                // Returns the index of the first non-tutorial level: tutorial, tutorial, normal
                // gives 2; no packs, or a pack where every level is a tutorial, gives 0.
                for (int i = 0; i < pack.NumLevels; i++)
                    if (!pack.GetLevel(i).isTutorial)
                        return i;

                return 0;
            }
        }
    }
}
