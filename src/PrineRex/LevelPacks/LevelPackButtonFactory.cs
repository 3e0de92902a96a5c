/*
 * Builds level pack buttons from LevelPacksConfig. Each instance comes from the base factory and
 * has its LevelPackInfoView filled with the pack's title, level count, star total and colour.
 */
using System.Collections.Generic;
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.LevelPacks
{
    public class LevelPackButtonFactory : TapFactory<LevelPackButton>
    {
        [Inject] private LevelPacksConfig levelPacksConfig;

        public List<LevelPackButton> GetButtons()
        {
            // Creates one button per configured pack, using the list index as the pack ID.
            List<LevelPackButton> value = new List<LevelPackButton>(levelPacksConfig.NumPacks);
            for (int i = 0; i < levelPacksConfig.NumPacks; i++)
            {
                value.Add(GetInstance(i));
            }
            return value;
        }

        public LevelPackButton GetInstance(int packID)
        {
            LevelPackButton value = GetInstance();
            LevelPackInfoView infoView = value.GetComponent<LevelPackInfoView>();
            LevelPackData data = levelPacksConfig.GetPack(packID);
            SetData(infoView, data, packID);
            return value;
        }

        public static void SetData(LevelPackInfoView infoView, LevelPackData data, int packID)
        {
            // The title passed on is the configured value as stored, the same value the locked
            // window constructor sends through LocalizationModel.GetString.
            string title = data.title;
            int levels = data.NumLevels;
            int totalStars = data.TotalStars;
            Color color = data.color;
            infoView.SetData(packID, title, levels, totalStars, color);
        }
    }
}
