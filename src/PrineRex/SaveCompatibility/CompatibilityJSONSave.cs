using JetBrains.Annotations;
using PrineRex.PlayerPrefs;
using UnityEngine;

namespace PrineRex.SaveCompatibility
{
    /// <summary>
    /// Reads a JSON object from a player-prefs string at construction. Fields missing from the
    /// stored JSON keep the defaults of new T().
    /// </summary>
    public abstract class CompatibilityJSONSave<T> where T : new()
    {
        protected readonly T save;

        readonly StringPP saveString;

        protected CompatibilityJSONSave(string key)
        {
            saveString = new StringPP(key);
            save = new T();
            // FromJsonOverwrite fills the existing instance, so the field initialisers of T
            // survive for keys that are absent.
            JsonUtility.FromJsonOverwrite(saveString.Value, save);
        }

        // should be called only when the objects state has changed, otherwise it'll cause unnecessary disk write
        public void Flush()
        {
            // Writes the whole object back under the same key.
            saveString.Value = JsonUtility.ToJson(save);
        }
    }
}
