/*
 * Share button for the Result scene. Start loads this game's floor and time, and OnPushShare puts
 * them into a message with the app name, then passes it with the store URL to
 * SocialConnector.Share.
 */
using UnityEngine;
using System;

public class SocialShare : MonoBehaviour {

	private int stage;
	private float timer;


	// Use this for initialization
	void Start () {
		//外部ストレージからステージと時間の保存
		stage = ScorePlayerPrefs.LoadThisScoreFloor();
		timer = ScorePlayerPrefs.LoadThisScoreTime();
	}

	public void OnPushShare() {
		// Only whole seconds are kept: 83.9 becomes 83, which TimeSpan formats as "00:01:23".
		string timerString = new TimeSpan (0, 0, (int)timer).ToString ();

		//PlayStoreのURLをシェアする
		string sendText = "GooglePlayで配信中の大人気フル3Dアクションゲーム「"
			+ GameManager.appName
				+ "」をやってみたよ！スコアは" + stage + "階で" + timerString + "だったよ(*^_^*)今すぐDLして一緒にやろうよ(^O^)／";
		string sendURLText = GameManager.storeURL;

		//共有機能のメソッド　第１引数に表示するメッセージ，第２引数にURL。
		SocialConnector.Share (sendText, sendURLText);
	}
}
