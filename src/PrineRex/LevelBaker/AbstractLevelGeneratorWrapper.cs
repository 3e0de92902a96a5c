/*
 * Static entry point to a singleton generator. GenerateSeed forwards to the subclass instance,
 * which reports results through the static SeedFound callback.
 */
using PrineRex.Utils.Behaviours;
using UnityEngine.Events;

namespace PrineRex.LevelBaker
{
    public abstract class AbstractLevelGeneratorWrapper : Singleton<AbstractLevelGeneratorWrapper>
    {
        public static UnityAction<int, int, int> SeedFound;

        protected abstract void _GenerateSeed(int levelID, int parametersID);

        public static void GenerateSeed(int levelID, int parametersID)
        {
            Instance._GenerateSeed(levelID, parametersID);
        }
    }
}
