// Stand-in for the ad network (GameAdvertising): there is none, so no video is ever watched.
using System;

public enum GameAdvertisingResult
{
    Success,
    Fail
}

public static class GameAdvertising
{
    public static void InitAdMob()
    {
        UnityEngine.Debug.Log("[ads] no ad network here");
    }

    public static void Show(Action<GameAdvertisingResult> callback)
    {
        UnityEngine.Debug.Log("[ads] no ad to show: not watched");
        callback(GameAdvertisingResult.Fail);
    }
}
