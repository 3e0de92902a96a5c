// Stand-in for the Firebase Unity SDK (Firebase.App dependency check, Firebase.Analytics, Firebase.RemoteConfig,
// Firebase.DynamicLinks): events and user properties are printed, remote config fetches nothing new,
// no dynamic link ever arrives, and the dependency check answers Available.
using System;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public sealed class FirebaseApp
    {
        public static DependencyStatus CheckDependencies() => DependencyStatus.Available;
        /// <summary>
        /// Always resolves at once with Available and fixes nothing, unlike the SDK, which checks
        /// the device and on Android may try to update Google Play services.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(CheckDependencies());
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string name;
        internal readonly object value;
        public Parameter(string parameterName, string parameterValue) { name = parameterName; value = parameterValue; }
        public Parameter(string parameterName, long parameterValue) { name = parameterName; value = parameterValue; }
        public Parameter(string parameterName, double parameterValue) { name = parameterName; value = parameterValue; }
    }

    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            var list = string.Join(", ", (parameters ?? new Parameter[0]).Where(p => p != null).Select(p => $"{p.name}={p.value}"));
            Debug.Log($"[firebase] event {name} {{{list}}}");
        }

        public static void SetUserProperty(string name, string property) => Debug.Log($"[firebase] user property {name}={property}");
    }
}

namespace Firebase.RemoteConfig
{
    public enum ValueSource { StaticValue, RemoteValue, DefaultValue }

    public struct ConfigValue
    {
        public ValueSource Source { get; internal set; }
        public string StringValue { get; internal set; }
    }

    public class ConfigSettings
    {
        public bool IsDeveloperMode { get; set; }
    }

    /// <summary>Nothing is ever fetched, so every key answers its static (empty) value.</summary>
    public static class FirebaseRemoteConfig
    {
        public static ConfigSettings Settings { get; set; } = new ConfigSettings();

        public static ConfigValue GetValue(string key) => new ConfigValue { Source = ValueSource.StaticValue, StringValue = string.Empty };

        /// <summary>
        /// cacheExpiration is ignored here, while the SDK uses it to decide whether cached values
        /// are still fresh enough to skip a server fetch.
        /// </summary>
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            Debug.Log("[firebase] remote config fetch: nothing new");
            return Task.CompletedTask;
        }

        public static bool ActivateFetched() => false;
    }
}

namespace Firebase.DynamicLinks
{
    public sealed class ReceivedDynamicLink
    {
        public Uri Url { get; internal set; }
    }

    public sealed class ReceivedDynamicLinkEventArgs : EventArgs
    {
        public ReceivedDynamicLink ReceivedDynamicLink { get; internal set; }
    }

    /// <summary>No link is ever received, so the event is never raised.</summary>
    public static class DynamicLinks
    {
        public static event EventHandler<ReceivedDynamicLinkEventArgs> DynamicLinkReceived;
    }
}
