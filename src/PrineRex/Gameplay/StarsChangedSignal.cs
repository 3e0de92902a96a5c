/*
 * Carries two ints; bound as a singleton in GameplayModule.
 */
using UnityEngine;
using PrineRex.Strange;

namespace PrineRex.Gameplay
{
    public class StarsChangedSignal : TapSignal<int, int> { }
}
