namespace PrineRex.Utils.UI
{
    /// <summary>
    /// Global input lock: while Enabled is false, TapButtons ignore clicks.
    /// </summary>
    public static class TapInput
    {
        public static bool Enabled = true;
    }
}
