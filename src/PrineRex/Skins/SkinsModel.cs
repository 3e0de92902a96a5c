/*
 * Runtime skin ownership and selection, saved as JSON under Skins.Save. Purchases check the config
 * price, the currency and ownership, then spend currency, store the unlock, save and dispatch
 * SkinUnlockedSignal. Changing the active skin saves and dispatches ActiveSkinChangedSignal only
 * when the value really changes. SkinsSave holds the unlocked IDs and one active ID per category,
 * and fills missing categories with "default".
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using PrineRex.Economy;
using PrineRex.Utils.Structures;
using UnityEngine;

namespace PrineRex.Skins
{
    [UsedImplicitly]
    public class SkinsModel : JSONSave<SkinsSave>
    {
        [Inject]
        private ActiveSkinChangedSignal activeSkinChanged;
        [Inject]
        private SkinUnlockedSignal skinUnlocked;

        [Inject]
        private SkinsConfig skinsConfig;
        [Inject]
        private EconomyModel economyModel;

        public SkinsModel() : base("Skins.Save")
        {
        }

        public bool TryUnlockSkin(int categoryIndex, string itemID)
        {
            // Looks the item up by ID across all categories; categoryIndex is used only for the
            // dispatched signal.
            var skinItem = skinsConfig.GetSkinItem(itemID);
            if (skinItem == null)
            {
                Debug.LogErrorFormat("[Economy] Skin item: '{0}' not found in EconomyConfig.", itemID);
                return false;
            }

            // A price equal to the balance is enough, for example 300 against 300.
            if (economyModel.CurrencyAmount < skinItem.price)
            {
                Debug.LogFormat("[Economy] Not enough currency to buy: '{0}'. Has: {1}, required: {2}.",
                    itemID,
                    economyModel.CurrencyAmount,
                    skinItem.price);

                return false;
            }

            if (IsSkinUnlocked(itemID))
            {
                Debug.LogFormat("[Economy] Skin '{0}' already unlocked.", itemID);
                return false;
            }

            // Currency is spent first, and the unlock is stored only if that succeeds, thanks to
            // the short-circuit.
            if (economyModel.TryUseCurrency(skinItem.price) && save.UnlockSkin(itemID))
            {
                // Saves before dispatching, so listeners see state that is already saved.
                Save();
                skinUnlocked.Dispatch(categoryIndex, itemID);
                return true;
            }

            return false;
        }

        public void SetActiveSkin(int categoryIndex, string itemID)
        {
            // Locked skins are ignored without a signal.
            if (!IsSkinUnlocked(itemID)) return;

            if (save.GetActiveSkin(categoryIndex) != itemID)
            {
                save.SetActiveSkin(categoryIndex, itemID);
                Save();
                activeSkinChanged.Dispatch(categoryIndex, itemID);
            }
        }

        public string GetActiveSkin(int categoryIndex)
        {
            return save.GetActiveSkin(categoryIndex);
        }

        public List<string> GetActiveSkins()
        {
            return save.GetActiveSkins(skinsConfig.SkinCategories.Count);
        }

        public bool IsSkinUnlocked(string itemID)
        {
            // The default skin counts as owned without ever being stored in the save.
            if (itemID == "default") return true;
            return save.IsSkinUnlocked(itemID);
        }
    }

    [System.Serializable, UsedImplicitly]
    public class SkinsSave
    {
        [SerializeField]
        private List<string> unlockedSkins = new List<string>();
        [SerializeField]
        private List<string> activeSkins = new List<string>();

        public bool IsSkinUnlocked(string skinID)
        {
            foreach (var s in unlockedSkins)
                if (s == skinID)
                    return true;

            return false;
        }

        public bool UnlockSkin(string skinID)
        {
            if (IsSkinUnlocked(skinID)) return false;
            unlockedSkins.Add(skinID);
            return true;
        }

        public string GetActiveSkin(int categoryIndex)
        {
            // Pads with "default" up to the index, so with 1 entry, index 3 adds three and leaves
            // 4; a negative index throws.
            while (activeSkins.Count <= categoryIndex)
                activeSkins.Add("default");

            return activeSkins[categoryIndex];
        }

        public List<string> GetActiveSkins(int expectedSize)
        {
            // Fills only an empty list; a shorter list that is not empty comes back as it is. The
            // live list is returned, so changes made by callers reach the save.
            if (activeSkins.Count == 0)
                for (int i = 0; i < expectedSize; i++)
                    activeSkins.Add("default");

            return activeSkins;
        }

        public void SetActiveSkin(int categoryIndex, string skinID)
        {
            // Called for its padding, so the index is valid before the assignment.
            GetActiveSkin(categoryIndex);

            activeSkins[categoryIndex] = skinID;
        }
    }
}
