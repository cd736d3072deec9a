/*
 * Persists across scenes and sets a Remote Config default of 0 for "installedwithlink" before
 * fetching. When the fetch task completes, cancellation or fault is logged, and then the handler
 * branches on the last fetch status. A success activates the fetched values and reads the key in
 * LateStart; a failure logs either an unknown error or the throttle end time; a pending fetch is
 * only logged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Firebase;
using Firebase.RemoteConfig;

public class FirebaseHandler : MonoBehaviour
{
    public static FirebaseHandler Instance;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Instance = this;
    }
    public void Start()
    {
        Dictionary<string, object> Defaults = new Dictionary<string, object>();
        Defaults.Add("installedwithlink", 0);
        FirebaseRemoteConfig.SetDefaults(Defaults);

        Task fetchTask = FirebaseRemoteConfig.FetchAsync();
        // The continuation runs FetchComplete once the fetch ends, possibly off Unity's main
        // thread.
        fetchTask.ContinueWith(FetchComplete);
    }

    private void LateStart()
    {
        ConfigValue FSAvailableValue = FirebaseRemoteConfig.GetValue("installedwithlink");
    }

    void FetchComplete(Task fetchTask)
    {
        if (fetchTask.IsCanceled)
        {
            Debug.LogError("Remote Config: Fetch canceled.");
        }
        else if (fetchTask.IsFaulted)
        {
            Debug.LogError("Remote Config: Fetch encountered an error.");
        }

        // The status switch runs even after a cancel or fault, so those cases also reach the
        // Failure or Pending logs.
        var info = FirebaseRemoteConfig.Info;
        switch (info.LastFetchStatus)
        {
            case LastFetchStatus.Success:
                FirebaseRemoteConfig.ActivateFetched();
                LateStart();
                break;
            case LastFetchStatus.Failure:
                switch (info.LastFetchFailureReason)
                {
                    case FetchFailureReason.Error:
                        Debug.Log("Remote Config: Fetch failed for unknown reason");
                        break;
                    case FetchFailureReason.Throttled:
                        Debug.Log("Remote Config: Fetch throttled until " + info.ThrottledEndTime);
                        break;
                }
                break;
            case LastFetchStatus.Pending:
                Debug.Log("Remote Config: Latest Fetch call still pending.");
                break;
        }
    }
}
