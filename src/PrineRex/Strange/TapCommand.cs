using strange.extensions.command.impl;

namespace PrineRex.Strange
{
    /// <summary>
    /// Base of the framework's commands; the signal's payload is injected by type.
    /// </summary>
    public class TapCommand : Command
    {
    }
}
