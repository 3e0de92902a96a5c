/*
 * Plays trees of AnimationSequence queues as coroutines on a shared singleton. RunSequence counts
 * running trees; when one finishes it fires OnComplete, and it fires OnAllSequencesComplete once
 * the count is back to zero. RunSequenceCor dequeues every item, so a sequence is empty after it
 * runs. Parallel sequences start all their children at once, while serial ones wait for each child
 * in turn. A nested sequence's completed flag tells a parallel parent when that child has
 * finished.
 */
using System.Collections;
using System.Collections.Generic;
using PrineRex.Utils.Behaviours;
using UnityEngine;
using UnityEngine.Events;

namespace PrineRex.Utils.AnimationSequencer
{
    public class AnimationSequencer : Singleton<AnimationSequencer>
    {
        public UnityAction OnComplete;
        public UnityAction OnAllSequencesComplete;

        private int sequenceCount = 0;
        public void RunSequence(AnimationSequence sequence)
        {
            if (sequence == null)
            {
                return;
            }

            sequenceCount++;
            this.StartCoroutine(RunSequenceInternal(sequence));
        }

        IEnumerator RunSequenceInternal(AnimationSequence sequence)
        {
            yield return StartCoroutine(RunSequenceCor(sequence));
            sequenceCount--;
            if (OnComplete != null)
            {
                OnComplete.Invoke();
            }
            if (sequenceCount == 0 && OnAllSequencesComplete != null)
            {
                OnAllSequencesComplete.Invoke();
            }
        }
        
        IEnumerator RunSequenceCor(AnimationSequence sequence)
        {
            // Collects the nested sequences started by a parallel parent; they are checked only
            // after the parent's own animations are done.
            var coroutines = new List<AnimationSequence>();
            if (sequence != null)
            {
                if (sequence.parallel)
                {
                    var animDelay = 0f;
                    while (sequence.Count > 0)
                    {
                        var anim = sequence.Dequeue();
                        var subSequence = anim as AnimationSequence;
                        if (subSequence != null)
                        {
                            // Cleared first, because the flag may still be true from an earlier
                            // run.
                            subSequence.completed = false;
                            StartCoroutine(RunSequenceCor(subSequence));
                            coroutines.Add(subSequence);
                        }
                        else if (anim != null && sequence.target != null &&
                                 sequence.target.gameObject != null)
                        {
                            // Leaf animations run at once and the parent waits for the longest
                            // one; delays of 0.5 and 1.2 give a single wait of 1.2 seconds.
                            animDelay = Mathf.Max(animDelay, anim.Execute(sequence.target));
                        }
                    }

                    if (animDelay > 0)
                    {
                        yield return new WaitForSeconds(animDelay);
                    }
                }
                else
                {
                    while (sequence.Count > 0)
                    {
                        float animDelay = 0;
                        var anim = sequence.Dequeue();
                        var subSequence = anim as AnimationSequence;
                        if (subSequence != null)
                        {
                            // Waits for the whole nested sequence to finish before dequeuing the
                            // next item.
                            yield return StartCoroutine(RunSequenceCor(subSequence));
                        }
                        else if (anim != null && sequence.target != null &&
                                 sequence.target.gameObject != null)
                        {
                            // A leaf runs against the target of the sequence that holds it and is
                            // skipped if that target is null or destroyed; nested sequences use
                            // their own target.
                            animDelay = anim.Execute(sequence.target);
                        }

                        if (animDelay > 0)
                        {
                            yield return new WaitForSeconds(animDelay);
                        }
                    }
                }
            }
            // Polls once a frame until every nested sequence has set completed.
            while (coroutines.Count > 0)
            {
                for (int i = 0; i < coroutines.Count; i++)
                {
                    if (coroutines[i].completed)
                    {
                        coroutines.RemoveAt(i);
                        i--;
                    }
                }
                yield return 0;
            }
            sequence.completed = true;
        }
    }
}
