// Stand-in for the Facebook SDK for Unity (Facebook.Unity), a sign-in service that can't be had
// here: Init completes at once, a login succeeds, and a share prints what it was given.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    public interface IAccessTokenRefreshResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public class AccessToken
    {
        public DateTime ExpirationTime { get; internal set; }
    }

    class Result : ILoginResult, IShareResult, IAccessTokenRefreshResult
    {
        public bool Cancelled { get { return false; } }
        public AccessToken AccessToken { get; internal set; }
    }

    public static class FB
    {
        static AccessToken token;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return token != null; } }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Console.WriteLine("FB.LogInWithReadPermissions: " + string.Join(", ", permissions));
            // No dialog is shown and nothing can fail: each call replaces the token with one
            // expiring sixty days from now, and the result is never cancelled.
            token = new AccessToken { ExpirationTime = DateTime.Now.AddDays(60) };
            callback(new Result { AccessToken = token });
        }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", FacebookDelegate<IShareResult> callback = null)
        {
            Console.WriteLine("FB.ShareLink: " + contentTitle + " " + contentURL);
            if (callback != null)
            {
                callback(new Result());
            }
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback)
            {
                callback(new Result { AccessToken = token });
            }
        }
    }
}
