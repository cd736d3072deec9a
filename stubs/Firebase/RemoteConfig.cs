// Stand-in for Firebase Remote Config. There is no config server here: a fetch completes at once
// with no values of its own, and activating it puts the fetched values over the defaults.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus { Success, Failure, Pending }

    public enum FetchFailureReason { Error, Throttled }

    public struct ConfigValue
    {
        public string StringValue { get; internal set; }
    }

    public sealed class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; } = LastFetchStatus.Pending;
        public FetchFailureReason LastFetchFailureReason { get; internal set; }
        public DateTime ThrottledEndTime { get; internal set; }
    }

    public static class FirebaseRemoteConfig
    {
        static readonly Dictionary<string, object> defaults = new Dictionary<string, object>();
        static readonly Dictionary<string, object> active = new Dictionary<string, object>();
        static Dictionary<string, object> fetched;

        public static ConfigInfo Info { get; } = new ConfigInfo();

        public static void SetDefaults(IDictionary<string, object> values)
        {
            foreach (var pair in values) defaults[pair.Key] = pair.Value;
            Debug.Log("Remote config: defaults set for " + string.Join(", ", values.Keys));
        }

        public static Task FetchAsync()
        {
            fetched = new Dictionary<string, object>();
            Info.LastFetchStatus = LastFetchStatus.Success;
            Debug.Log("Remote config: fetch completed");
            return Task.CompletedTask;
        }

        public static bool ActivateFetched()
        {
            if (fetched == null) return false;
            foreach (var pair in fetched) active[pair.Key] = pair.Value;
            fetched = null;
            Debug.Log("Remote config: fetched values activated");
            return true;
        }

        public static ConfigValue GetValue(string key)
        {
            if (!active.TryGetValue(key, out object value)) defaults.TryGetValue(key, out value);
            return new ConfigValue { StringValue = Convert.ToString(value) ?? "" };
        }
    }
}
