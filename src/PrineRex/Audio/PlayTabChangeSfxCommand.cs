/*
 * Plays the tab-change clip when a tab shows.
 */
using PrineRex.Strange;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.Audio
{
    public class PlayTabChangeSfxCommand : PlaySfxCommand
    {
        /// <summary>
        /// Static flag that skips the sound on the first tab showing, so only later tab changes
        /// play it.
        /// </summary>
        private static bool init = false;

        public override void Execute()
        {
            if (init)
            {
                audioPlayerModel.PlaySfx(audioClipsConfig.tabChange);
            }

            init = true;
        }
    }
}
