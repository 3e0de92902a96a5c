/*
 * Command that puts music back to the setting it had before muting.
 */
using PrineRex.Ads;
using PrineRex.Strange;

namespace PrineRex.Audio
{
    public class RestoreMusicCommand : OnAdAudioCommand
    {
        public override void Execute()
        {
            RestoreMusic();
        }
    }
}
