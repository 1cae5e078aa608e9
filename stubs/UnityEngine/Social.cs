// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms.ILocalUser), the
// front of Game Center / Google Play Games: the sign-in sheet answers as the player does (signs in
// unless a test sets signInAccepted false: "not now"); scores reported by a signed-in player are
// recorded per leaderboard id (Social.reportedScores, for tests).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get { return signedIn; } }

            public void Authenticate(Action<bool> callback)
            {
                signedIn = signInAccepted;
                Debug.Log("Social: local user " + (signedIn ? "signed in" : "declined to sign in"));
                if (callback != null) callback(signedIn);
            }
        }

        // What the player answers on the platform's sign-in sheet; a test sets false ("not now").
        public static bool signInAccepted = true;
        static bool signedIn;

        static readonly LocalUser user = new LocalUser();

        // Every score reported by the signed-in player, in order, by leaderboard id.
        public static readonly Dictionary<string, List<long>> reportedScores = new Dictionary<string, List<long>>();

        public static ILocalUser localUser { get { return user; } }

        // Only a signed-in player's score reaches the leaderboard; otherwise the callback answers false.
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool sent = user.authenticated;
            if (sent)
            {
                List<long> scores;
                if (!reportedScores.TryGetValue(board, out scores)) reportedScores[board] = scores = new List<long>();
                scores.Add(score);
                Debug.Log("Social: reported " + score + " to " + board);
            }
            if (callback != null) callback(sent);
        }
    }
}
