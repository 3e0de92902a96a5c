/*
 * Carries an int pair for the loaded level; FTUEModel listens to it.
 */
using UnityEngine;
using PrineRex.Strange;
using PrineRex.Utils.Structures;

namespace PrineRex.Gameplay
{
    public class GameplayLoadedSignal : TapSignal<Tuple<int, int>> { }
}
