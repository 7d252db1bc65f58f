// Stand-ins for the outside services that the scripts call, which cannot be had here:
// - GooglePlayGames.PlayGamesPlatform: the Play Games sign-in service; prints each call, no account signs in.
// - SocialConnector: the phone's share sheet; prints the text and the URL.
// - iMobileAdsManager and UnityAdsManager: the ad networks; print which ad shows, no reward unless a test sets it.
// - AndroidVersionCheck: the phone's package manager; returns the installed version name.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

		public static PlayGamesPlatform Activate(){
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }

		static void Sent(string call, Action<bool> callback){
			Debug.Log("[PlayGames] " + call);
			if (callback != null) callback(false);
		}

		public void Authenticate(Action<bool> callback){ Sent("Authenticate", callback); }
		public void ReportProgress(string id, double progress, Action<bool> callback){ Sent("ReportProgress " + id + " " + progress, callback); }
		public void ReportScore(long score, string board, Action<bool> callback){ Sent("ReportScore " + score + " " + board, callback); }
		public void IncrementAchievement(string id, int steps, Action<bool> callback){ Sent("IncrementAchievement " + id + " " + steps, callback); }
		public void ShowAchievementsUI(){ Sent("ShowAchievementsUI", null); }
		public void ShowLeaderboardUI(string board){ Sent("ShowLeaderboardUI " + board, null); }
	}
}

namespace GooglePlayGames.BasicApi {
	public class PlayGamesClientConfiguration { }
}

public static class SocialConnector {
	public static void Share(string text, string url){ Debug.Log("[Share] " + text + " " + url); }
}

public class iMobileAdsManager : MonoBehaviour {
	public void SomeAction(bool show){ Debug.Log("[Ads] SomeAction(" + show + ") on " + gameObject.name); }
	public void ShowContiuneAds(){ Debug.Log("[Ads] continue ad"); }
}

public static class UnityAdsManager {
	public static bool IsShowRewardAds;
	public static int ShowRewardAdsAddLife = 1;
}

public class AndroidVersionCheck {
	public static string VersionName = "1.0.0";
	public string GetAppVersionName_Android(){ return VersionName; }
}
