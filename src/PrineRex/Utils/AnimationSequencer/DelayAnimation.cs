/*
 * Does nothing but return its delay, so a serial sequence pauses that many seconds and a parallel
 * one waits at least that long.
 */
using UnityEngine;

namespace PrineRex.Utils.AnimationSequencer
{
    public class DelayAnimation : IAnimation
    {
        private readonly float delay;
        public DelayAnimation(float delay)
        {
            this.delay = delay;
        }
        public float Execute(MonoBehaviour target)
        {
            return delay;
        }
    }
}
