using System.Collections.Generic;

namespace PrineRex.Utils.Math
{
    /// <summary>
    /// Weighted draw over items. Each item has a priority (its weight), a cap on how often it can
    /// be drawn, and a drop that lowers its priority after each draw. Muted items are skipped until
    /// unmuted. Draws use UnityEngine.Random only, so a seeded state gives the same sequence.
    /// </summary>
    public class ModularRandomizer<T>
    {
        private class Entry
        {
            public T item;
            public int maxCount;
            public int count;
            public float priority;
            public float currentPriority;
            public float probabilityDrop;
            public bool dropOnDraw;
            public bool unlimited;
            public bool muted;
        }

        private readonly List<Entry> entries = new List<Entry>();

        /// <summary>
        /// dropOnDraw: the priority falls by probabilityDrop after each draw of the item.
        /// unlimited: maxCount is ignored.
        /// </summary>
        public void Add(T item, int maxCount, float priority, float probabilityDrop = 0f, bool dropOnDraw = true, bool unlimited = false)
        {
            entries.Add(new Entry { item = item, maxCount = maxCount, priority = priority, probabilityDrop = probabilityDrop, dropOnDraw = dropOnDraw, unlimited = unlimited });
        }

        /// <summary>
        /// Starts over: counts, priorities and mutes go back to their added state.
        /// </summary>
        public void Initialize()
        {
            foreach (var entry in entries)
            {
                entry.count = 0;
                entry.currentPriority = ClampPriority(entry.priority);
                entry.muted = false;
            }
        }

        public void Mute(T item)
        {
            SetMuted(item, true);
        }

        public void Unmute(T item)
        {
            SetMuted(item, false);
        }

        /// <summary>
        /// False once the item has used up its cap or its priority, or when it was never added.
        /// Muting does not count.
        /// </summary>
        public bool CanBeRandomized(T item)
        {
            var entry = Find(item);
            return entry != null && Available(entry, false);
        }

        /// <summary>
        /// True when some unmuted item can still be drawn.
        /// </summary>
        public bool CanRandomize()
        {
            return entries.Exists(e => Available(e, true));
        }

        /// <summary>
        /// Draws one available item with chance proportional to its current priority; default(T)
        /// when none is available.
        /// </summary>
        public T GetRandom()
        {
            float total = 0f;
            foreach (var entry in entries)
                if (Available(entry, true))
                    total += entry.currentPriority;

            if (total <= 0f)
                return default(T);

            float roll = UnityEngine.Random.Range(0f, total);
            Entry chosen = null;
            foreach (var entry in entries)
            {
                if (!Available(entry, true))
                    continue;
                chosen = entry;
                roll -= entry.currentPriority;
                if (roll < 0f)
                    break;
            }

            chosen.count++;
            if (chosen.dropOnDraw)
                chosen.currentPriority = ClampPriority(chosen.currentPriority - chosen.probabilityDrop);
            return chosen.item;
        }

        private static float ClampPriority(float priority)
        {
            return priority < 0f ? 0f : priority;
        }

        private bool Available(Entry entry, bool checkMute)
        {
            return (entry.unlimited || entry.count < entry.maxCount) && entry.currentPriority > 0f && !(checkMute && entry.muted);
        }

        private Entry Find(T item)
        {
            return entries.Find(e => EqualityComparer<T>.Default.Equals(e.item, item));
        }

        private void SetMuted(T item, bool muted)
        {
            var entry = Find(item);
            if (entry != null)
                entry.muted = muted;
        }
    }
}
