using Firebase;

namespace PrineRex.Utils.Tools
{
    /// <summary>
    /// Whether the Firebase services can run on this device; decides which services are bound.
    /// Checked once and kept.
    /// </summary>
    public static class FirebaseDependencies
    {
        private static bool? available;

        public static bool Check()
        {
            if (!available.HasValue)
            {
                available = FirebaseApp.CheckDependencies() == DependencyStatus.Available;
            }
            return available.Value;
        }
    }
}
