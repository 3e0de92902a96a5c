namespace PrineRex.Haptic
{
    /// <summary>
    /// Trigger vibrates the device once.
    /// </summary>
    public static class HapticFeedback
    {
        public static void Trigger()
        {
            UnityEngine.Handheld.Vibrate();
        }
    }
}
