/*
 * Command that receives by injection the window being shown or hidden.
 */
using PrineRex.Strange;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.Audio
{
    public class PlayWindowSfxCommand : PlaySfxCommand
    {
        [Inject] private Window window;

        public override void Execute()
        {
        }
    }
}
