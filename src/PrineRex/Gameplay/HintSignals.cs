/*
 * Hint signals: activate and deactivate announcements, a toggle request, and a bool-carrying
 * HintsCTA refresh.
 */
using UnityEngine;
using PrineRex.Strange;

namespace PrineRex.Gameplay
{
    public class HintActivatedSignal : TapSignal { }
    public class HintDeactivatedSignal : TapSignal { }
    public class ToggleHintSignal : TapSignal { }
    public class HintsCTARefreshSignal : TapSignal<bool> { }
}
