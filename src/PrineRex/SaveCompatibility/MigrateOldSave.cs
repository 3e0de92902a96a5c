/*
 * Converts a save in the old layout to the current keys once, when this component wakes. It reads
 * the old economy, skins and level-pack saves from PlayerPrefs and copies each unlocked skin under
 * its new ID. It sets the active skin, turns hints into currency and unlocks every pack whose
 * first level is done. Only then does it write the skins and level-pack saves back. Any exception
 * aborts the migration before the old key is deleted.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using PrineRex.LevelPacks;
using PrineRex.PlayerPrefs;
using PrineRex.Skins;
using UnityEngine;

namespace PrineRex.SaveCompatibility
{
    public class MigrateOldSave : MonoBehaviour
    {
        void Awake()
        {
            Migrate();
        }

        static void Migrate()
        {
            // The old key is deleted at the end of a migration that succeeds, so it never runs twice.
            if (!UnityEngine.PlayerPrefs.HasKey("Economy.Save"))
                return;

            try
            {
                var oldEconomyModel = new OldEconomyModel();
                var newSkinsModel = new NewSkinsModel();
                var oldLevelPacksModel = new OldLevelPacksModel();

                foreach (var oldSkinName in oldEconomyModel.Save.skinItems)
                {
                    Debug.LogFormat("[SaveCompatibility] Unlocked skinID: '{0}' copying as '{1}'.",
                        oldSkinName,
                        GetNewSkinID(oldSkinName));

                    newSkinsModel.Save.UnlockSkin(GetNewSkinID(oldSkinName));
                }

                Debug.LogFormat("[SaveCompatibility] SkinID: '{0}' set as active.",
                    GetNewSkinID(oldEconomyModel.Save.activeSkin));

                // The old save had a single active skin, so it goes into the Other category only.
                newSkinsModel.Save.SetActiveSkin((int) SkinCategories.Other, GetNewSkinID(oldEconomyModel.Save.activeSkin));

                Debug.LogFormat("[SaveCompatibility] Granting: '{0}' currency for '{1}' hints.",
                    oldEconomyModel.Save.hints * 150,
                    oldEconomyModel.Save.hints);

                var newCurrency = new IntPP("Economy.Currency");
                // Each hint is worth 150 currency, so 4 hints give 600; this replaces any currency
                // already stored.
                newCurrency.Value = oldEconomyModel.Save.hints * 150;

                for (int packIndex = 0; packIndex < oldLevelPacksModel.Save.NumPacks; packIndex++)
                {
                    LevelPackSaveData oldPack = oldLevelPacksModel.Save.GetPack(packIndex);
                    // A completed first level marks the pack as played, so the pack is unlocked in
                    // the level-pack save.
                    if (oldPack.GetLevel(0).IsCompleted)
                    {
                        Debug.LogFormat("[SaveCompatibility] Unlocking pack: '{0}'.", packIndex);
                        oldPack.isUnlocked = true;
                    }
                }

                // do the actual write
                newSkinsModel.Flush();
                oldLevelPacksModel.Flush();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                // The old save is kept, so the next start tries again.
                return;
            }

            // cleanup
            UnityEngine.PlayerPrefs.DeleteKey("Economy.Save");
        }

        // these skins have changed their IDs
        // in savefile, 'Skins.Save' class key
        [NotNull]
        private static string GetNewSkinID([NotNull] string oldSkinID)
        {
            // IDs are compared exactly, so any other spelling falls through to the default case.
            switch (oldSkinID)
            {
                // these had to be magic strings because they don't really exist now
                case "com.rendatix.connect.skin1":
                    return "skin6";
                case "com.rendatix.connect.skin2":
                    return "skin8";
                case "com.rendatix.connect.skin3":
                    return "skin7";

                default:
                    // Keeps the text after the last dot, so "a.b.skin4" gives "skin4", and an ID
                    // without dots such as "default" comes back unchanged.
                    return oldSkinID.Split('.').Last();
            }
        }
    }
}
