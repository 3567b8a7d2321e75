// Stand-in for the Unity 4 engine (UnityEngine.dll): WWW and WWWForm over HttpClient (which honours
// the http_proxy setting), and Social, which forwards to the active platform.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW : IDisposable
    {
        /// <summary>
        /// Here a request fails with an error after 20 seconds. Unity's WWW sets no such timeout.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        readonly Task<Tuple<string, string>> request;

        /// <summary>A GET request.</summary>
        public WWW(string url) { request = Send(url, null); }

        /// <summary>A POST request with the form's fields.</summary>
        public WWW(string url, WWWForm form) { request = Send(url, form); }

        static async Task<Tuple<string, string>> Send(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage r = form == null ? await client.GetAsync(url)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                string body = await r.Content.ReadAsStringAsync();
                return Tuple.Create(body, r.IsSuccessStatusCode ? null : ((int)r.StatusCode) + " " + r.ReasonPhrase);
            }
            catch (Exception e)
            {
                return Tuple.Create("", e.Message);
            }
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return isDone ? request.Result.Item1 : ""; } }
        public string error { get { return isDone ? request.Result.Item2 : null; } }

        /// <summary>
        /// Does nothing here, so a pending request runs on to its end, whereas Unity's Dispose
        /// aborts it.
        /// </summary>
        public void Dispose() { }
    }

    public static class Social
    {
        public static ISocialPlatform Active;

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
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
