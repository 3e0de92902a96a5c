// Stand-in for UnityEngine.Handheld (Unity engine): a phone vibration is printed, as there is no device to shake.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("[haptic] vibrate");
    }
}
