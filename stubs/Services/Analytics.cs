// Stand-in for the analytics and crash-report services (Firebase.Analytics, Fabric.Answers, Fabric.Crashlytics): each call prints what it was given.
using System.Collections.Generic;
using System.Linq;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public string name { get; }
        public string value { get; }

        public Parameter(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
    }

    public static class FirebaseAnalytics
    {
        public const string EventLogin = "login";

        /// <summary>
        /// Prints the event to the log instead of sending it to Firebase.
        /// </summary>
        public static void LogEvent(string name)
        {
            UnityEngine.Debug.Log("[firebase] event " + name);
        }

        public static void LogEvent(string name, Parameter parameter)
        {
            UnityEngine.Debug.Log("[firebase] event " + name + " " + parameter.name + "=" + parameter.value);
        }
    }
}

namespace Fabric.Answers
{
    /// <summary>
    /// Each Answers call only prints to the log; nothing reaches Fabric.
    /// </summary>
    public static class Answers
    {
        public static void LogLevelStart(string levelName)
        {
            UnityEngine.Debug.Log("[answers] level start " + levelName);
        }

        public static void LogLevelEnd(string levelName)
        {
            UnityEngine.Debug.Log("[answers] level end " + levelName);
        }

        public static void LogContentView(string contentName)
        {
            UnityEngine.Debug.Log("[answers] content view " + contentName);
        }

        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes)
        {
            string attributes = customAttributes == null ? "" : string.Join(", ", customAttributes.Select(a => a.Key + "=" + a.Value));
            UnityEngine.Debug.Log("[answers] " + eventName + " {" + attributes + "}");
        }
    }
}

namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        public static void Log(string message)
        {
            UnityEngine.Debug.Log("[crashlytics] " + message);
        }
    }
}
