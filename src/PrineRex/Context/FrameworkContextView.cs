/*
 * Scene view that hosts FrameworkContext; it adds no members to TapContextView.
 */
using PrineRex.Strange;

namespace PrineRex.Context
{
    public class FrameworkContextView : TapContextView<FrameworkContext>
    {
        
    }
}
