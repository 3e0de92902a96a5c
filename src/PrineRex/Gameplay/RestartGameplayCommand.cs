/*
 * Runs on RestartGameplaySignal and delegates entirely to GameplayModel.RestartLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using PrineRex.Strange;

namespace PrineRex.Gameplay
{
    public class RestartGameplayCommand : TapCommand
    {
        [Inject] private GameplayModel gameplayModel;
        
        public RestartGameplayCommand() { }

        public override void Execute()
        {
            gameplayModel.RestartLevel();
        }
    }
}
