/*
 * Both handlers call GooglePlayGamesUtility.Auth and then open the achievements or time-attack
 * leaderboard screen right away, without waiting for the sign-in callback.
 */
using UnityEngine;


public class GooglePlayGamesButton : MonoBehaviour {

	//UserIcon タッチされたら実行
	//実績表示
	private void ShowAchievementsUI(){
		GooglePlayGamesUtility.Auth();
		GooglePlayGamesUtility.ShowAchievementsUI();
	}

	//ハイスコアリーダボード表示
	private void ShowLeaderboardUI(){
		GooglePlayGamesUtility.Auth();
		GooglePlayGamesUtility.ShowLeaderboardUI();
	}
}
