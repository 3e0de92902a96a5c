/*
 * Loads gameplay levels and reports results from them. LoadLevel checks and stores the requested
 * level, then a coroutine reloads the Gameplay scene, dispatching signals before and after the
 * load and showing an async loader around it. The current level is kept in TApi rather than in a
 * field, so it is shared with any other code that reads TApi. Win and star-count reports are
 * passed on as signals, and the win data is also kept for later reads.
 */
using System.Collections;
using PrineRex.Api;
using PrineRex.AsyncLoader;
using PrineRex.LevelPacks;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Structures;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PrineRex.Gameplay
{
    [JetBrains.Annotations.UsedImplicitly]
    public class GameplayModel
    {
        [Inject] private LoadingGameplaySignal loadingGameplay;
        [Inject] private GameplayLoadedSignal gameplayLoaded;
        [Inject] private StarsChangedSignal starsChangedSignal;
		[Inject] private GameplayWonSignal gameplayWon;
        [Inject] private LevelPacksModel levelPacksModel;
        [Inject] private ShowAsyncLoaderSignal showAsyncLoader;
        [Inject] private HideAsyncLoaderSignal hideAsyncLoader;

        /// <summary>
        /// Backed by TApi.currentLevel, so each access reads or writes that shared value.
        /// </summary>
        public Tuple<int, int> currentLevel
        {
            get { return TApi.currentLevel; }
            private set { TApi.currentLevel = value; }
        }

        public GameplayWinData winData { get; private set; }



        public bool LoadLevel(Tuple<int, int> level, bool force = false)
        {
            if (!ValidateLevel(level))
            {
                return false;
            }

            // A request for the level already loaded, e.g. (1, 3) while (1, 3) is current, is
            // skipped unless force is set; RestartLevel relies on force to reload it.
            if (!force && level.first == currentLevel.first && level.second == currentLevel.second)
            {
                return false;
            }

            // Set before the coroutine starts, because the coroutine's signals read currentLevel.
            currentLevel = level;

            CoroutineManager.StartCoroutine(LoadGameplayCor());
            return true;
        }

        //In force mode too
        public void RestartLevel()
        {
            LoadLevel(currentLevel, true);
        }

        public bool LoadNextLevel()
        {
            var nextLevel = levelPacksModel.NextLevel(currentLevel);
            if (nextLevel != null)
            {
                LoadLevel(nextLevel);
                return true;
            }

            return false;
        }

		public void GameplayWon(int stars, int totalStars)
		{
			// Stored before the dispatch so listeners can also read winData from the model.
			this.winData = new GameplayWinData(currentLevel.first, currentLevel.second, stars, totalStars);
			gameplayWon.Dispatch(winData);
		}
		
		public void StarsChanged(int stars, int totalStars)
		{
			starsChangedSignal.Dispatch(stars, totalStars);
		}


        private IEnumerator LoadGameplayCor()
        {
            loadingGameplay.Dispatch(currentLevel);
            showAsyncLoader.Dispatch();
            yield return new WaitForSeconds(0.3f);

            yield return SceneManager.LoadSceneAsync("Gameplay");
            yield return new WaitForEndOfFrame();
            gameplayLoaded.Dispatch(currentLevel);
            hideAsyncLoader.Dispatch();
        }

        private static bool ValidateLevel(Tuple<int, int> level)
        {
            // Only negative indices are rejected; upper bounds are not checked here.
            if (level.first < 0 || level.second < 0)
                return false;

            return true;
        }
    }
}
