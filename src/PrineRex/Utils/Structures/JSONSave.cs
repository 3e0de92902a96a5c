using PrineRex.PlayerPrefs;
using UnityEngine;

namespace PrineRex.Utils.Structures
{
    /// <summary>
    /// A model whose state T is kept as JSON in one player-prefs string (the format of
    /// CompatibilityJSONSave). Loaded at construction; fields missing from the stored JSON keep
    /// the defaults of new T().
    /// </summary>
    public abstract class JSONSave<T> where T : new()
    {
        protected readonly T save;

        private readonly StringPP saveString;

        protected JSONSave(string key)
        {
            saveString = new StringPP(key);
            save = new T();
            string json = saveString.Value;
            if (!string.IsNullOrEmpty(json))
            {
                JsonUtility.FromJsonOverwrite(json, save);
            }
        }

        /// <summary>
        /// Writes the whole state back under the key.
        /// </summary>
        protected void Save()
        {
            saveString.Value = JsonUtility.ToJson(save);
        }
    }
}
