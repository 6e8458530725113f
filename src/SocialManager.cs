using UnityEngine;
using SA.Android.GMS.Games;
using SA.Android.GMS.Games.Achievements;
using SA.Android.GMS.Games.Leaderboard;

/// <summary>
/// Play Games 로그인/리더보드. 로그인 결과는 DCAchievementManager.OnSocialIsLoginOK로 넘긴다.
/// </summary>
public class SocialManager : MonoBehaviour {
    public static SocialManager Instance;

    void Awake(){
        Instance=this;
    }
    void Start(){
        GooglePlayManager.instance.Connect(OnConnect);
    }
    void OnConnect(ConnectionResult result){
        DCAchievementManager.Instance.OnSocialIsLoginOK(result.IsSucceeded);
    }

    public void LoadLeaderboard(){
        GooglePlayManager.instance.LoadLeaderboards(OnLeaderboardsLoaded);
    }
    void OnLeaderboardsLoaded(LeaderboardsLoadResult result){
        Debug.Log("LoadLeaderboard : " + result.IsSucceeded);
    }
}
