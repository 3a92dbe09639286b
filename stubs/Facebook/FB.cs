// Stand-in for the Facebook SDK for Unity (Facebook.Unity): a sign-in service with no network. Init succeeds; login
// succeeds as a stand-in user and logout ends it; calls that need the SDK fail before Init as the real one does; an
// app request calls back with the recipients the stand-in's friend picker holds (filled by a test or the host); a feed
// share calls back as posted.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<in T>(T result) where T : IResult;

    /// <summary>The SDK's calls.</summary>
    public static class FB
    {
        const string StandInUserId = "100000000000001";

        static bool s_initialized;

        /// <summary>
        /// Not a Facebook member: the friend ids the stand-in's friend picker offers; an app request sends to all of them
        /// (minus excluded ids, up to the maximum). The host gives the stand-in user a few friends at start; empty means
        /// the player closed the picker.
        /// </summary>
        public static readonly List<string> StandInFriendPicker = new List<string>();

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>Loads the SDK.</summary>
        public static void Init()
        {
            s_initialized = true;
        }

        /// <summary>Logs the stand-in user in and calls back.</summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            RequireInit();
            AccessToken.CurrentAccessToken = new AccessToken(StandInUserId);
            if (callback != null) callback(new StandInResult(new Dictionary<string, object>()));
        }

        public static void LogOut()
        {
            RequireInit();
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>Sends an app request to the given ids, or to the friends picked in the friend picker.</summary>
        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds,
            int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            RequireInit();
            StandInResult result;
            if (!IsLoggedIn) result = StandInResult.Failed("The user is not logged in.");
            else
            {
                IEnumerable<string> picked = to != null ? to : StandInFriendPicker.Except(excludeIds ?? new string[0]);
                List<string> recipients = picked.Take(maxRecipients ?? int.MaxValue).ToList();
                if (recipients.Count == 0) result = StandInResult.Closed();
                else result = new StandInResult(new Dictionary<string, object>()) { To = recipients };
            }
            if (callback != null) callback(result);
        }

        /// <summary>Posts a link to the logged-in user's feed and calls back.</summary>
        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture,
            string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties,
            FacebookDelegate<IShareResult> callback)
        {
            RequireInit();
            StandInResult result;
            if (!IsLoggedIn) result = StandInResult.Failed("The user is not logged in.");
            else result = new StandInResult(new Dictionary<string, object>());
            if (callback != null) callback(result);
        }

        static void RequireInit()
        {
            if (!s_initialized) throw new NullReferenceException("Facebook object is not yet loaded. Did you call FB.Init()?");
        }

        /// <summary>Back to a never-initialised SDK with no user and an empty friend picker (the engine reset calls it).</summary>
        internal static void Reset()
        {
            s_initialized = false;
            AccessToken.CurrentAccessToken = null;
            StandInFriendPicker.Clear();
        }
    }

    /// <summary>The logged-in user's session.</summary>
    public class AccessToken
    {
        internal AccessToken(string userId)
        {
            UserId = userId;
        }

        /// <summary>The session of the logged-in user; null when logged out.</summary>
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }
    }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
        IEnumerable<string> To { get; }
    }

    public interface IShareResult : IResult
    {
    }

    /// <summary>What a call hands its callback.</summary>
    class StandInResult : ILoginResult, IAppRequestResult, IShareResult
    {
        public StandInResult(IDictionary<string, object> values) { ResultDictionary = values; }

        /// <summary>A call that did not go through.</summary>
        public static StandInResult Failed(string error) { return new StandInResult(null) { Error = error }; }

        /// <summary>A dialog the player closed without choosing.</summary>
        public static StandInResult Closed()
        {
            return new StandInResult(new Dictionary<string, object> { { "cancelled", true } });
        }

        public string Error { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public IEnumerable<string> To { get; set; }
    }
}
