/*
 * Static helpers for Google Play Games. Auth activates PlayGamesPlatform and authenticates the
 * local user. The report methods unlock stage achievements, increment coin achievements and post
 * time-attack scores through Unity's Social API. Every result callback has empty branches, so
 * success and failure are handled the same way.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GooglePlayGamesUtility : MonoBehaviour {

	//リーダーボードID
	//LEADERBOARD_TIME_ATTACK
	private const string LEADER_BOARD_TIME_ATTACK_ID = "YOUR_LEADERBOARD_TIME_ATTACK_ID";

	public static string getLeaderBoardTimeAttackID(){
		return LEADER_BOARD_TIME_ATTACK_ID;
	}

	//サインイン関数 処理が終わるとコールバックで成功か失敗を返してくれる
	public static void Auth()
	{
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) => {
			if(success){
			} else{
			}
		});
	}

	//実績の進捗報告
	public static void ReportProgressForStage(int stage){
		// Indexed directly by stage number. Only stages 1, 3, 5, 10, 15, 20, 25 and 30 have IDs,
		// and the other slots stay null and are skipped. A negative stage or one of 50 or more
		// throws IndexOutOfRangeException.
		string[] achievementIdList = new string[50];
		//GP_ACHIEVEMENT_1
		achievementIdList[1] = "YOUR_GP_ACHIEVEMENT_1_ID";
		//GP_ACHIEVEMENT_3
		achievementIdList[3] = "YOUR_GP_ACHIEVEMENT_3_ID";
		//GP_ACHIEVEMENT_5
		achievementIdList[5] = "YOUR_GP_ACHIEVEMENT_5_ID";
		//GP_ACHIEVEMENT_10
		achievementIdList[10] = "YOUR_GP_ACHIEVEMENT_10_ID";
		//GP_ACHIEVEMENT_15
		achievementIdList[15] = "YOUR_GP_ACHIEVEMENT_15_ID";
		//GP_ACHIEVEMENT_20
		achievementIdList[20] = "YOUR_GP_ACHIEVEMENT_20_ID";
		//GP_ACHIEVEMENT_25
		achievementIdList[25] = "YOUR_GP_ACHIEVEMENT_25_ID";
		//GP_ACHIEVEMENT_30
		achievementIdList[30] = "YOUR_GP_ACHIEVEMENT_30_ID";

		string id = achievementIdList[stage];
		if(id != null){
			// A progress of 100 unlocks the achievement in full.
			Social.ReportProgress (id, 100.0f, (bool success) => {
				if(success) {
				} else {
				}
			});
		}
	}

	//実績のインクリメント
	public static void IncrementAchievementForCoin(){
		string[] achievementIdList = new string[4];
		//GP_INCREMENTAL_ACHIEVEMENT_10
		achievementIdList[0] = "YOUR_GP_INCREMENTAL_ACHIEVEMENT_10_ID";
		//GP_INCREMENTAL_ACHIEVEMENT_100
		achievementIdList[1] = "YOUR_GP_INCREMENTAL_ACHIEVEMENT_100_ID";
		//GP_INCREMENTAL_ACHIEVEMENT_300
		achievementIdList[2] = "YOUR_GP_INCREMENTAL_ACHIEVEMENT_300_ID";
		//GP_INCREMENTAL_ACHIEVEMENT_500
		achievementIdList[3] = "YOUR_GP_INCREMENTAL_ACHIEVEMENT_500_ID";

		// Every coin adds one step to all four incremental achievements, so each one reaches its
		// own threshold on its own.
		foreach (string id in achievementIdList) {
			(Social.Active as PlayGamesPlatform).IncrementAchievement (id, 1, (bool success) => {
				if(success) {
				} else {
				}
			});
		}
	}

	//リーダーボード
	public static void ReportScoreForTimeAttack(float time){
		string id = getLeaderBoardTimeAttackID ();
		//1000以下は切り捨てなので1000掛ける
		long score = (long)(time*1000);
		Social.ReportScore (score, id, (bool success) => {
			if(success) {
			} else {
			}
		});
	}

	//実績一覧の表示
	public static void ShowAchievementsUI(){
		Social.ShowAchievementsUI();
	}

	//リーダーボード一覧の表示
	public static void ShowLeaderboardUI(){
		(Social.Active as PlayGamesPlatform).ShowLeaderboardUI(getLeaderBoardTimeAttackID());
	}
}
