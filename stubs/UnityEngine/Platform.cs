// Stand-in for the Unity engine (not Unity's code): the Social API, which forwards to the active
// platform, and AndroidJavaClass/AndroidJavaObject, which stand in for the Android device: they keep
// the calls made on them, and startActivity prints the intent it is handed.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// This stays null until a host sets it, so every call below throws until then. Unity
        /// supplies a default platform when none has been set.
        /// </summary>
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }

    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, string> constants = new Dictionary<string, string>
        {
            { "ACTION_SEND", "android.intent.action.SEND" },
            { "EXTRA_SUBJECT", "android.intent.extra.SUBJECT" },
            { "EXTRA_TEXT", "android.intent.extra.TEXT" },
        };

        public readonly string className;
        public readonly List<string> calls = new List<string>();
        public readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        public string action, type, title;
        public AndroidJavaObject wrapped;

        /// <summary>
        /// The arguments are ignored here; Unity passes them to the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity") return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
            return (T)(object)(constants.TryGetValue(fieldName, out string value) ? value : fieldName);
        }

        /// <summary>The intent's builder calls keep what they set and return the intent.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add(methodName);
            if (methodName == "setAction") action = (string)args[0];
            if (methodName == "setType") type = (string)args[0];
            if (methodName == "putExtra") extras[(string)args[0]] = args[1];
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName);
            if (methodName == "startActivity") Console.WriteLine("startActivity: " + args[0]);
        }

        /// <summary>createChooser wraps the intent it is handed.</summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            calls.Add(methodName);
            return (T)(object)new AndroidJavaObject(className) { wrapped = (AndroidJavaObject)args[0], title = (string)args[1] };
        }

        public override string ToString()
        {
            if (wrapped != null) return "chooser \"" + title + "\" for " + wrapped;
            string text = "intent action=" + action + " type=" + type;
            foreach (KeyValuePair<string, object> extra in extras) text += " " + extra.Key + "=\"" + extra.Value + "\"";
            return text;
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
