/*
 * Signal types for the pack economy. Each int payload is a pack ID, while the claim signal carries
 * nothing and relies on gameplay state.
 */
using PrineRex.Strange;

namespace PrineRex.LevelPackEconomy
{
    public class ShowLevelPackLockedSignal : TapSignal<int> {} //-1 for current pack

    public class TryUnlockLevelPackCurrencySignal : TapSignal<int> {}

    public class TryUnlockLevelPackAdSignal : TapSignal<int> {}

    public class ShowLevelPackRewardSignal : TapSignal<int> {}

    public class ClaimLevelPackRewardSignal : TapSignal {}
}
