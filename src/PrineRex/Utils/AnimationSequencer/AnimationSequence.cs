using System.Collections.Generic;
using UnityEngine;

namespace PrineRex.Utils.AnimationSequencer
{
    /// <summary>
    /// A queue of animations run either one after another or all at once against one target.
    /// </summary>
    public class AnimationSequence : Queue<IAnimation>, IAnimation
    {
        public readonly MonoBehaviour target;
        public readonly bool parallel;
        /// <summary>
        /// Set by the sequencer when the run ends, and cleared when a parallel parent starts it;
        /// parallel parents poll it.
        /// </summary>
        public bool completed = false;
        public AnimationSequence(MonoBehaviour target = null, bool parallel = false)
        {
            this.target = target;
            this.parallel = parallel;
        }
        
        public AnimationSequence(bool parallel)
        {
            target = null;
            this.parallel = parallel;
        }

        /// <summary>
        /// Nested sequences are run by the sequencer directly, so this returns no delay.
        /// </summary>
        public float Execute(MonoBehaviour target)
        {
            return 0;
        }

        public T GetTarget<T>() where T : MonoBehaviour
        {
            return target as T;
        }

        /// <summary>
        /// Returns the sequence so calls can be chained.
        /// </summary>
        public AnimationSequence Add(IAnimation animation)
        {
            this.Enqueue(animation);
            return this;
        }
    }
}
