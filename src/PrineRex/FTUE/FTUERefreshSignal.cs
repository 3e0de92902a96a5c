/*
 * Carries the new tutorial flag; FTUEModel dispatches it only with false.
 */
using UnityEngine;
using PrineRex.Strange;

namespace PrineRex.FTUE
{
    public class FTUERefreshSignal : TapSignal<bool> { }
}
