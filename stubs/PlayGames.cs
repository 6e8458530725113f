// Stand-in for the Google Play Games plug-in (not the real sign-in service): it logs what it is asked;
// sign-in succeeds and, like the leaderboard load, answers on a later frame step.
using System;
using SA.Android.GMS.Games;
using SA.Android.GMS.Games.Leaderboard;
using SA.Services;
using UnityEngine;

namespace SA.Android.GMS.Games
{
    public class ConnectionResult
    {
        public bool IsSucceeded;
    }
}

namespace SA.Android.GMS.Games.Leaderboard
{
    public class LeaderboardsLoadResult
    {
        public bool IsSucceeded;
    }
}

namespace SA.Android.GMS.Games.Achievements
{
    public class GooglePlayManager : SA_Singleton<GooglePlayManager>
    {
        public void Connect(Action<ConnectionResult> onResult)
        {
            Debug.Log("PlayGames Connect");
            Engine.Later(() => onResult(new ConnectionResult { IsSucceeded = true }));
        }

        public void LoadLeaderboards(Action<LeaderboardsLoadResult> onResult)
        {
            Debug.Log("PlayGames LoadLeaderboards");
            Engine.Later(() => onResult(new LeaderboardsLoadResult { IsSucceeded = true }));
        }

        public void UnlockAchievementById(string id) => Debug.Log("PlayGames UnlockAchievementById " + id);
        public void IncrementAchievementById(string id, int steps) => Debug.Log("PlayGames IncrementAchievementById " + id + " " + steps);
    }
}
