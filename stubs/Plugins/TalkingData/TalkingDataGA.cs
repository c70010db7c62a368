// Stand-in for the TalkingData Game Analytics SDK: the service is not reached; each call is logged.
using UnityEngine;

/// <summary>
/// Analytics session calls. Nothing is sent anywhere; the calls are written to the log.
/// </summary>
public static class TalkingDataGA
{
    // A made-up device id, the same on every run.
    private const string DeviceId = "local-device-0001";

    public static void OnStart(string appID, string channelId)
    {
        Debug.Log("TalkingData: OnStart app " + appID + ", channel " + channelId);
    }

    public static void OnEnd()
    {
        Debug.Log("TalkingData: OnEnd");
    }

    public static string GetDeviceId()
    {
        return DeviceId;
    }
}
