/*
 * Loads the level pair sent with LoadGameplaySignal into GameplayModel, passing false as
 * LoadLevel's second argument.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using PrineRex.Strange;
using PrineRex.Utils.Structures;

namespace PrineRex.Gameplay
{
    public class LoadGameplayCommand : TapCommand
    {
        [Inject] private GameplayModel gameplayModel;
        /// <summary>
        /// Injected from the signal's payload.
        /// </summary>
        [Inject] private Tuple<int, int> level;

        public LoadGameplayCommand() { }

        public override void Execute()
        {
            gameplayModel.LoadLevel(level, false);
        }
    }
}
