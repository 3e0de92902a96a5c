/*
 * Drives the star row in gameplay. When a level loads, all of that level's configured stars are
 * shown empty. Each StarsChangedSignal then sets how many stars are filled out of how many are
 * shown.
 */
using PrineRex.LevelPacks;
using PrineRex.Strange;
using PrineRex.Utils.Structures;
using UnityEngine;

namespace PrineRex.Gameplay.UI
{
    public class GameplayStarsMediator : TapMediator<GameplayStarsView>
    {
        [Inject]
        private StarsChangedSignal starsChanged;
        [Inject]
        private GameplayLoadedSignal gameplayLoaded;
        [Inject]
        private LevelPacksConfig levelPacksConfig;

        public override void OnRegister()
        {
            starsChanged.AddListener(OnStarsChanged);
            gameplayLoaded.AddListener(OnGameplayLoaded);
        }

        private void OnGameplayLoaded(Tuple<int, int> level)
        {
            // Sets zero filled stars with the level's star count as the maximum. For example, a
            // 3-star level shows three empty stars.
            view.SetStars(0, levelPacksConfig.GetLevel(level).stars);
        }

        public override void OnRemove()
        {
            starsChanged.RemoveListener(OnStarsChanged);
            gameplayLoaded.RemoveListener(OnGameplayLoaded);
        }

        private void OnStarsChanged(int stars, int maxStars)
        {
            view.SetStars(stars, maxStars);
        }
    }
}
