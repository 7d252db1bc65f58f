/*
 * Runs one play session: it holds the stage, lives, coins and elapsed time, reacts to player
 * downs, coin pickups and goal checks, and sends the clear and give-up endings through a saved
 * score and a delayed switch to the "Result" scene. Awake hides the three tagged canvases. Start
 * begins loading Result in the background but holds it back until SceneLoadExecForResult sets
 * allowSceneActivation, so each of those endings schedules that method with Invoke. The timer only
 * advances while TimerStopFlag is off, and pausing, game over and clear all set it. Lives drop in
 * RespawnExec and rise from coins, continues and the two start-time incentives.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	private const string FAILED_TEXT = "FAILED...";
	private const string GAME_OVER_TEXT = "GAME OVER";
	private const string GAME_CLEAR_TEXT = "CONGRATULATIONS";
	private const string RECOVER_LIFE_TEXT = "LIFE +1";
	private const string READY_TEXT = "READY...";

	//ストアURL
	public static string storeURL = "https://store.example/app";
	//バージョンチェックURL
	public static string checkVersionURL = "https://version-check.example/api";
	//アプリ名
	public static string appName = "DemonsTower";

	//最大Stage数
	public int MaxStage;
	//現在のStage数
	public int Stage = 1;
	//自機残機
	public int PlayerLife;
	//コンティニュー時の自機残機
	public int PlayerContiuneLife;
	//Stage終了時のシーン遷移時間
	public float SceneLoadTime = 2.0f;
	//リスポーン時間(秒)
	public float RespawnTime = 2.0f;
	//リスポーン時（画面を隠してるところの）対応物
	public float RespawnFadeTime = 1.0f;
	//自機コインカウンタ
	private int PlayerCoin;
	//コインの取得数で回復
	public int RecoverCoinNum = 5;
	//時間計測
	private float Timer;

	//自機ゲームオブジェクト
	public GameObject Player;
	//自機のクローンのゲームオブジェクト
	private GameObject clonePlayer;
	//自機のリスポーン位置
	private Vector3 PlayerPos = new Vector3(1.0f,0,-1.0f);
	public GameObject SwitchStageGroup;
	private GameObject TextDisplayGroup;
	private bool TimerStopFlag;
	/// <summary>
	/// Static, so other classes can read it without a GameManager reference; in this file only
	/// onPauseFlag and offPauseFlag change it.
	/// </summary>
	public static bool PauseFlag;
	/// <summary>
	/// Kept from Start until SceneLoadExecForResult releases the activation.
	/// </summary>
	private AsyncOperation result_AsyncOpe;

	private GameObject GameContinueBoardGroup;
	
	/// <summary>
	/// FindGameObjectWithTag only finds active objects, so each canvas reference has to be stored
	/// before that canvas is deactivated, or later lookups would miss it.
	/// </summary>
	void Awake(){
		//SwitchStageGroup
		SwitchStageGroup = GameObject.FindGameObjectWithTag("SwitchStageCanvas");
		SwitchStageGroup.gameObject.SetActive (false);

		TextDisplayGroup = GameObject.FindGameObjectWithTag("TextDisplayCanvas");
		TextDisplayGroup.gameObject.SetActive (false);

		//コンティニュー
		GameContinueBoardGroup = GameObject.FindGameObjectWithTag("GameContiueBoardGroup");
		GameContinueBoardGroup.gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start () {
		Debug.Log ("[GameMode]" + GameTitleManager.GameMode);

		//サウンド処理
		SoundManager.PlayMainSound();

		//シーン切り替え
		result_AsyncOpe = Application.LoadLevelAsync ("Result");
		result_AsyncOpe.allowSceneActivation = false;

		//GooglePlay API
		GooglePlayGamesUtility.ReportProgressForStage(getStage());

		//インセンティブ
		SpecialCodeSuccessIncentive();
		// Incentive lives are added on top of the PlayerLife value set in the inspector, once per
		// scene start.
		UnityAdsSuccessIncentive();
	}
	
	// Update is called once per frame
	void Update () {
		//タイマーストップフラグがオフの時に動作する
		if (!getTimerStopFlag ()) {
			// Time.deltaTime is 0 while onPauseFlag has timeScale at 0, so a paused game adds no
			// time here.
			countUpTimer ();
		}

		_checkAndroidEscapeButton ();
	}

	public int getStage(){
		return Stage;
	}

	public int addStage(){
		Stage++;
		return Stage;
	}

	public int getMaxStage(){
		return MaxStage;
	}

	public int getPlayerLife(){
		return PlayerLife;
	}

	private void addPlayerLife(){
		PlayerLife++;
	}

	private void addPlayerLife(int num){
		PlayerLife += num;
	}

	/// <summary>
	/// There is no lower bound; checkGameOver treats any value of 0 or below as game over.
	/// </summary>
	public int subPlayerLife(){
		PlayerLife--;
		return PlayerLife;
	}

	public int getPlayerCoin(){
		return PlayerCoin;
	}

	public int addPlayerCoin(){
		PlayerCoin++;
		//効果音
		SoundManager.PlayCoinGetSound();
		//コインの取得条件で自機回復
		// Passes the new total, so a life is gained on every RecoverCoinNum-th coin.
		RecoverPlayerLife(getPlayerCoin());
		//GooglePlayAPI
		GooglePlayGamesUtility.IncrementAchievementForCoin();

		return PlayerCoin;
	}

	public float getTimer(){
		return Timer;
	}

	public void countUpTimer(){
		Timer += Time.deltaTime;
	}

	public Vector3 getPlayerPos(){
		return PlayerPos;
	}

	public bool getTimerStopFlag(){
		return TimerStopFlag;
	}

	public void onTimerStopFlag(){
		TimerStopFlag = true;
	}

	public void offTimerStopFlag(){
		TimerStopFlag = false;
	}

	public void onPauseFlag(){
		// A timeScale of 0 also halts scaled-time Invoke calls, such as the delayed respawn, until
		// offPauseFlag restores it.
		Time.timeScale = 0;
		onTimerStopFlag ();
		PauseFlag = true;
	}

	public void offPauseFlag(){
		Time.timeScale = 1;
		PauseFlag = false;
	}

	public void spawnPlayer(Vector3 pos){
		clonePlayer = Instantiate(Player, pos, Player.transform.rotation) as GameObject;
	}

	/// <summary>
	/// Tests Stage + 1 and does not change Stage. With MaxStage 10, a call on stage 10 gives 11
	/// &gt; 10, which is a clear; on stage 9 it gives 10, which is not.
	/// </summary>
	public bool checkGameClear(){
		int nextStage = Stage + 1;
		//ステージがMaxStageを超えたらゲームクリア！
		if (nextStage > getMaxStage ()) {
			DisplayText(GAME_CLEAR_TEXT);
			onTimerStopFlag ();

			//SharedPreferenceのスコア保存
			ScorePlayerPrefs.SaveScore (getTimer (), getStage (), true);

			//GooglePlayAPI
			GooglePlayGamesUtility.ReportScoreForTimeAttack(getTimer());

			//シーン切り替え
			Invoke("SceneLoadExecForResult", SceneLoadTime);

			return true;
		}

		return false;
	}

	private bool checkGameOver(){
		//自機が残機０ならゲームオーバー！
		if(PlayerLife <= 0){
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// PlayerPos is updated before the life check, so both the normal respawn and a later continue
	/// use this new position.
	/// </summary>
	public void RespawnExec(Vector3 pos){
		//リスポーン位置の決定
		PlayerPos = pos;
		subPlayerLife();
		if(checkGameOver()){
			GameOverExec();
		} else {
			DisplayText(FAILED_TEXT);
			Invoke("RespawnPlayerExec", RespawnTime);
		}
	}

	/// <summary>
	/// Needs a clone already created by spawnPlayer, because it destroys clonePlayer before
	/// spawning the replacement at PlayerPos.
	/// </summary>
	private void RespawnPlayerExec(){

		//プレイヤーを削除
		Destroy(clonePlayer.gameObject);
		//プレイヤーをターゲットポジションに生成
		spawnPlayer(PlayerPos);
	}

	public void GameOverExec(){
		onTimerStopFlag ();
		//SharedPreferenceのスコア保存
		int score_stage = getStage() - 1;
		score_stage = score_stage > 1 ? score_stage : 1;
		ScorePlayerPrefs.SaveScore (getTimer (), score_stage, false);

		//コンティニュー
		GameContinueBoardGroup.SetActive(true);

		//コンティニュー広告表示
		Invoke("ShowContiuneAds", 1.0f);
	}

	//コンティニューで諦めた時
	public void GameOverForGiveUpExec(){
		//コンティニュー
		GameContinueBoardGroup.SetActive(false);
		
		//ゲームオーバー文言表示
		DisplayText(GAME_OVER_TEXT);
		onTimerStopFlag ();
		//SharedPreferenceのスコア保存
		int score_stage = getStage() - 1;
		score_stage = score_stage > 1 ? score_stage : 1;
		ScorePlayerPrefs.SaveScore (getTimer (), score_stage, false);
		//シーン切り替え
		Invoke("SceneLoadExecForResult", SceneLoadTime);
	}

	//Pauseで諦めた時
	public void GameOverForPauseExec(){
		//ゲームオーバー文言表示
		DisplayText(GAME_OVER_TEXT);
		//センサーホットフラグをオンして、動きを止める
		onTimerStopFlag ();
		//SharedPreferenceのスコア保存
		int score_stage = getStage() - 1;
		score_stage = score_stage > 1 ? score_stage : 1;
		ScorePlayerPrefs.SaveScore (getTimer (), score_stage, false);
		//シーン切り替え
		Invoke("SceneLoadExecForResult", SceneLoadTime);
	}

	public void GameContiuneExec(){
		//コンティニューボードを非表示に
		GameContinueBoardGroup.SetActive(false);
		//タイマーストップを解除
		offTimerStopFlag();
		// The continue lives are added to the current count, which is 0 or less at this point.
		addPlayerLife(PlayerContiuneLife);
		// The player returns at the last PlayerPos passed to RespawnExec.
		RespawnPlayerExec();
	}

	public void SceneLoadExecForResult(){
		//コンティニューボードを非表示に
		GameContinueBoardGroup.SetActive(false);
		// Completes the load started in Start, so the Result scene appears now.
		result_AsyncOpe.allowSceneActivation = true;
	}

	/// <summary>
	/// Takes the running coin total. With RecoverCoinNum 5, totals 5, 10 and 15 each give a life. A
	/// RecoverCoinNum of 0 makes the modulo throw DivideByZeroException.
	/// </summary>
	public void RecoverPlayerLife(int num){
		//コインを取得した数に条件がある
		if(num % RecoverCoinNum == 0){
			addPlayerLife();

			//コインの取得条件によって「LIFE+1」の表示
			DisplayText(RECOVER_LIFE_TEXT);
		}
	}

	//特別コード回復ライフ
	private void SpecialCodeSuccessIncentive(){
		//判定
		if (SpecialBoardUtility.SpecialCodeOnFlag) {
			addPlayerLife(SpecialBoardUtility.SpecialCodeAddLife);
		}
	}

	//動画広告ライフ回復
	private void UnityAdsSuccessIncentive(){
		//判定
		if (UnityAdsManager.IsShowRewardAds) {
			addPlayerLife (UnityAdsManager.ShowRewardAdsAddLife);
		}
	}

	//ユーザにアイテム取得を表示
	public void DisplayText(string text){
		// displayCanvas on normal
		TextDisplayGroup.gameObject.GetComponent<TextDisplay>().displayCanvas(text);
	}

	//ユーザにアイテム取得を表示
	public void DisplayText(string text, float time){
		//displayCanvas on specified time
		TextDisplayGroup.gameObject.GetComponent<TextDisplay>().displayCanvas(text, time);
	}

	//表示を削除
	public void hideDisplayText(){
		//displayCanvas on off
		TextDisplayGroup.gameObject.GetComponent<TextDisplay>().offDisplayCanvas();
	}

	public void PauseCloseExec(){
		//ポーズを閉じた時に実行される。
		//ただ閉じるとすぐゲームが動くので、少し待ってから実行される。
		//何もない場合は、"TimerStopFlag"を解除するだけ。
		Invoke("offTimerStopFlag", 0.3f);
	}

	//コンティニューシーン 広告の表示
	public void ShowContiuneAds(){
		//動画広告の表示
		gameObject.GetComponent<iMobileAdsManager> ().ShowContiuneAds ();
	}

	//AndroidのEscキー(戻るキー)が押されたときの処理
	private void _checkAndroidEscapeButton(){
		// On Android the back key shows the continue ad, not a back navigation.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown (KeyCode.Escape)) {
			ShowContiuneAds();
		}
	}

}
