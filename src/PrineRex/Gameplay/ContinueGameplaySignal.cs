/*
 * Parameterless trigger that GameplayModule maps to ContinueGameplayCommand.
 */
using UnityEngine;
using PrineRex.Strange;

namespace PrineRex.Gameplay
{
    public class ContinueGameplaySignal : TapSignal { }
}
