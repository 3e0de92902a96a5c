/*
 * Signal types for level packs: an int for showing a pack, the pack ID on unlock, no payload for
 * hiding, and a bool for pausing info refresh.
 */
using PrineRex.Strange;

namespace PrineRex.LevelPacks
{
    public class ShowLevelPackSignal : TapSignal<int> { }

    public class HideLevelPackSignal : TapSignal { }

    public class SetLevelPackInfoRefreshPauseSignal : TapSignal<bool> { }

    public class LevelPackUnlockedSignal : TapSignal<int> { }
}
