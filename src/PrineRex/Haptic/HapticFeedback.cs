namespace PrineRex.Haptic
{
    /// <summary>
    /// Trigger has an empty body, so calls to it have no effect.
    /// </summary>
    public static class HapticFeedback
    {
        public static void Trigger()
        {
        }
    }
}
