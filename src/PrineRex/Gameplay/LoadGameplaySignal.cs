/*
 * Requests a level load with an int pair; runs LoadGameplayCommand.
 */
using UnityEngine;
using PrineRex.Strange;
using PrineRex.Utils.Structures;

namespace PrineRex.Gameplay
{
    public class LoadGameplaySignal : TapSignal<Tuple<int, int>> { }
}
