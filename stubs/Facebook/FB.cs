// Stand-in for the Facebook SDK: a sign-in stand-in with no network. Login signs in the local user;
// API and Feed answer with an error when nobody is signed in, else with a result. As with the real
// SDK, every callback comes on a later frame, from a MonoBehaviour kept through level loads.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod { GET, POST }

    public class FBResult
    {
        public FBResult(string error, string text)
        {
            Error = error;
            Text = text;
        }

        public string Error { get; }

        public string Text { get; }
    }

    public static class FB
    {
        static FBCallbacks callbacks;

        public static bool IsLoggedIn { get; private set; }

        public static string UserId { get; private set; }

        // A session starts signed out.
        public static void Init(Action onInitComplete, Action<bool> onHideUnity)
        {
            Logout();
            Later(onInitComplete);
        }

        public static void Login(string scope, Action<FBResult> callback)
        {
            IsLoggedIn = true;
            UserId = Environment.UserName;
            Later(() => callback(new FBResult(null, "{\"id\":\"" + UserId + "\"}")));
        }

        public static void Logout()
        {
            IsLoggedIn = false;
            UserId = null;
        }

        public static void API(string query, HttpMethod method, Action<FBResult> callback, WWWForm formData = null)
        {
            if (IsLoggedIn && method == HttpMethod.POST && query == "/me/photos")
            {
                Console.WriteLine("Facebook: photo of " + formData.data.Length + " bytes posted for " + UserId);
            }
            Answer(method + " " + query, callback);
        }

        public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
            string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, Action<FBResult> callback)
        {
            if (IsLoggedIn)
            {
                Console.WriteLine("Facebook: feed post \"" + linkName + "\" saying \"" + linkDescription + "\" for " + UserId);
            }
            Answer("feed post \"" + linkName + "\"", callback);
        }

        static void Answer(string request, Action<FBResult> callback)
        {
            FBResult result = IsLoggedIn ? new FBResult(null, request + " done for " + UserId) : new FBResult("Not signed in: " + request, null);
            Later(() => callback(result));
        }

        static void Later(Action callback)
        {
            if (callbacks == null)
            {
                GameObject holder = new GameObject("Facebook Callbacks");
                UnityEngine.Object.DontDestroyOnLoad(holder);
                callbacks = holder.AddComponent<FBCallbacks>();
            }
            callbacks.waiting.Add((Time.frameCount, callback));
        }
    }

    // Runs each callback on a frame after the one it was queued in.
    public class FBCallbacks : MonoBehaviour
    {
        internal List<(int frame, Action callback)> waiting = new List<(int, Action)>();

        void Update()
        {
            List<(int frame, Action callback)> due = waiting.FindAll(w => w.frame < Time.frameCount);
            waiting.RemoveAll(due.Contains);
            due.ForEach(d => d.callback());
        }
    }
}
