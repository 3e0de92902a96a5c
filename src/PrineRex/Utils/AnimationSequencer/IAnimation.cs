using UnityEngine;

namespace PrineRex.Utils.AnimationSequencer
{
    /// <summary>
    /// One step of an AnimationSequence: starts on the target and returns how many seconds the
    /// sequencer waits before the next step.
    /// </summary>
    public interface IAnimation
    {
        float Execute(MonoBehaviour target);
    }
}
