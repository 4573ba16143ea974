/*
 * Forwards gameplay events to analytics services. Track logs the value to Firebase under one
 * generic event and to Crashlytics, then maps the event type onto a matching Answers call. Start
 * logs a login event once when the component starts.
 */
using System.Collections.Generic;
using UnityEngine;
using Firebase.Analytics;
using Fabric.Answers;
using Fabric.Crashlytics;
using Firebase;

public class Analytics : MonoBehaviour {

	// Use this for initialization
	public void Start () {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);        
    }
    public static void Track(AnalyticsEventType type, string trackIdentity, string trackValue)
    {
        // Every type, None included, reaches Firebase and Crashlytics here. Only the four cases in
        // the switch add an Answers event, so None gets no Answers call.
        Parameter param = new Parameter("DefaultEvents", trackValue);
        FirebaseAnalytics.LogEvent("DefaultEvents", param);
        Crashlytics.Log(trackValue);

        switch (type)
        {
            case AnalyticsEventType.LevelStart:
                Answers.LogLevelStart(trackIdentity);
                break;
            case AnalyticsEventType.LevelEnd:
                Answers.LogLevelEnd(trackIdentity);
                break;

            case AnalyticsEventType.ContentView:
                Answers.LogContentView(trackIdentity);
                break;
            case AnalyticsEventType.SaveProgress:
                // Answers is called as a custom event named after the enum, with trackIdentity as
                // the key and trackValue as the value.
                Answers.LogCustom(AnalyticsEventType.SaveProgress.ToString(), new Dictionary<string, object> { { trackIdentity, trackValue } });
                break;
        }
    }
}

public enum AnalyticsEventType {
    None,
    LevelStart,
    LevelEnd,
    ContentView,
    SaveProgress
}
