/*
 * Builds the level buttons for a pack from LevelPacksConfig. Each instance comes from the base
 * TapFactory and is filled with its pack ID, level ID and configured star total.
 */
using PrineRex.Strange;

namespace PrineRex.LevelPacks
{
    public class LevelButtonFactory : TapFactory<LevelButton>
    {
        [Inject]
        private LevelPacksConfig levelPacksConfig { get; set; }
        

        public LevelButton[] GetButtons(int packID)
        {
            int numLevels = levelPacksConfig.GetPack(packID).NumLevels;

            LevelButton[] buttons = new LevelButton[numLevels];

            // Level IDs are the array indices, 0 to NumLevels - 1. A pack with 12 levels yields
            // buttons for levels 0 to 11, labelled 1 to 12.
            for(int i=0; i<numLevels; i++)
            {
                buttons[i] = GetInstance(packID, i);
            }

            return buttons;
        }

        public LevelButton GetInstance(int packID, int levelID)
        {
            LevelButton instance = GetInstance();

            // The star total comes from the level's config entry and also decides where the button
            // places its number label.
            int totalStars = levelPacksConfig.GetLevel(packID, levelID).stars;

            instance.SetData(packID, levelID, totalStars);

            return instance;
        }
    }
}
