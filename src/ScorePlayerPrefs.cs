/*
 * Stores results in PlayerPrefs. SaveScore always records the latest time and floor. It replaces
 * the high score on a higher floor, or on an equal floor with a time no greater than the saved
 * one. It then stores the clear flag as 1 or 0. The loaders return 0 when a key is missing. Each
 * saver calls PlayerPrefs.Save right away.
 */
using UnityEngine;

public class ScorePlayerPrefs : MonoBehaviour {

	//ハイスコアのクリア時間の登録キー
	private const string HIGH_SCORE_TIME_KEY = "highScoreTime";
	//ハイスコアのフロア登録キー
	private const string HIGH_SCORE_FLOOR_KEY = "highScoreFloor";
	//このゲームのクリア時間の登録キー
	private const string THIS_SCORE_TIME_KEY = "thisScoreTime";
	//このゲームのフロア登録キー
	private const string THIS_SCORE_FLOOR_KEY = "thisScoreFloor";
	//現在のゲーム結果のクリアフラグの登録キー
	private const string THIS_GAME_CLEAR_KEY = "thisGameClear";

	public static void SaveScore(float time, int Floor, bool gameClear){
		//スコア保存
		SaveThisScore(time, Floor);

		//ハイスコア判定
		int highScoreFloor = LoadHighScoreFloor();
		// Example: the high score is floor 5 in 120 seconds. Floor 6 in 300 seconds replaces it,
		// floor 5 in 110 seconds replaces it, and floor 4 leaves it unchanged.
		if(Floor > highScoreFloor){
			SaveHighScore(time, Floor);
		} else if(Floor == highScoreFloor){
			//タイムを比較し、UPを保存
			float highScoreTime = LoadHighScoreTime();
			// Ties count as improvements, so an equal time rewrites the same values.
			if(time <= highScoreTime){
				SaveHighScore(time, Floor);
			}
		}

		//リザルト判定
		// Read by the Result scene to choose the clear or game-over presentation.
		SaveThisGameClear(gameClear ? 1 : 0);
	}

	private static void SaveHighScore(float time, int Floor){
		PlayerPrefs.SetFloat (HIGH_SCORE_TIME_KEY, time);
		PlayerPrefs.SetInt (HIGH_SCORE_FLOOR_KEY, Floor);
		PlayerPrefs.Save();
	}

	private static void SaveThisScore(float time, int Floor){
		PlayerPrefs.SetFloat (THIS_SCORE_TIME_KEY, time);
		PlayerPrefs.SetInt (THIS_SCORE_FLOOR_KEY, Floor);
		PlayerPrefs.Save();
	}

	private static void SaveThisGameClear(int flag){
		PlayerPrefs.SetInt (THIS_GAME_CLEAR_KEY, flag);
		PlayerPrefs.Save();
	}

	public static float LoadHighScoreTime(){
		// Returns 0.0 when no high score has been saved.
		return PlayerPrefs.GetFloat(HIGH_SCORE_TIME_KEY);
	}

	public static int LoadHighScoreFloor(){
		return PlayerPrefs.GetInt(HIGH_SCORE_FLOOR_KEY, 0);
	}
	
	public static float LoadThisScoreTime(){
		return PlayerPrefs.GetFloat(THIS_SCORE_TIME_KEY);
	}
	
	public static int LoadThisScoreFloor(){
		return PlayerPrefs.GetInt(THIS_SCORE_FLOOR_KEY, 0);
	}

	public static int LoadThisGameClear(){
		return PlayerPrefs.GetInt(THIS_GAME_CLEAR_KEY, 0);
	}


}
