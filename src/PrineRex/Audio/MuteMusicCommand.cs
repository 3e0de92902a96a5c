/*
 * Command that mutes music and remembers the setting it had before.
 */
using PrineRex.Ads;
using PrineRex.Strange;

namespace PrineRex.Audio
{
    public class MuteMusicCommand : OnAdAudioCommand
    {
        public override void Execute()
        {
            MuteMusic();
        }
    }
}
