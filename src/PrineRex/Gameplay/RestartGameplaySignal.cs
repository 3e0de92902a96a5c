/*
 * Parameterless trigger mapped to RestartGameplayCommand in GameplayModule.
 */
using UnityEngine;
using PrineRex.Strange;

namespace PrineRex.Gameplay
{
    public class RestartGameplaySignal : TapSignal { }
}
