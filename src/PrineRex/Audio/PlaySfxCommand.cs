/*
 * Base command that gives subclasses the audio player and the clips config.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace PrineRex.Audio
{
    public class PlaySfxCommand : Strange.TapCommand
    {
        [Inject] protected AudioPlayerModel audioPlayerModel;
        [Inject] protected AudioClipsConfig audioClipsConfig;
    }	
}
