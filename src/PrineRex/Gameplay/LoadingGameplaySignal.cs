/*
 * Carries an int pair; GameplayModule maps it to SetTApiCurrentSkinCommand.
 */
using UnityEngine;
using PrineRex.Strange;
using PrineRex.Utils.Structures;

namespace PrineRex.Gameplay
{
    public class LoadingGameplaySignal : TapSignal<Tuple<int, int>>
    {
    }
}
