/*
 * Runs the title screen. Awake stores the tagged version-update and mode-menu boards and hides
 * them. Start shows a banner, plays the title sound, runs the version check and stores the
 * reported version in the static version field. Choosing a mode saves it in the static GameMode,
 * which GameManager logs, and loads the "Main" scene.
 */
using UnityEngine;

public class GameTitleManager : MonoBehaviour {

	private BundleVersionCheck bundleVersionCheck;

	//アプリバージョン情報 vector表示で使っているStringのため
	public static string version = "1.0.0";
	//アプリゲームモードの情報
	public static string GameMode = "Nomal";
	//Ver更新のボードリファレンス
	public static GameObject AppVerUpdateBoard;
	//モードメニューのボードリファレンス
	public GameObject GameModeMenuBoardGroup;


	void Awake(){
		//Ver更新ボード
		AppVerUpdateBoard = GameObject.FindGameObjectWithTag("AppVerUpdateBoardGroup");
		AppVerUpdateBoard.gameObject.SetActive(false);
		
		//GameModeMenuBoardGroup
		GameModeMenuBoardGroup = GameObject.FindGameObjectWithTag("GameModeMenuBoardGroup");
		GameModeMenuBoardGroup.gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start () {
		//バナー広告の表示
		gameObject.GetComponent<iMobileAdsManager> ().SomeAction (true);
		//サウンド処理
		SoundManager.PlayTitleSound();
		//バージョンチェックのインスタンスをつくる。
		bundleVersionCheck = gameObject.GetComponent<BundleVersionCheck> ();
		//バージョンチェックのメソッドを呼ぶ
		bundleVersionCheck.CheckAppVersionExec();
		//ゲームで使うバージョン番号を格納
		version = bundleVersionCheck.GetAppVersion();
	}

	//アプリのシステム情報をユーザに表示する
	public static void AppVerUpdateBoardOpen(){
		AppVerUpdateBoard.GetComponent<AppVerUpdateBoardButton>().AppVerUpdateBoardOpen();
	}

	//ゲームモード選択をオープンするメソッド
	public void GameModeMenuBoardOpen(){
		GameModeMenuBoardGroup.gameObject.SetActive(true);
	}

	//ゲームモードを選んでゲーム開始
	public void GameModeSelect(string mode){
		GameMode = mode;
		Application.LoadLevel("Main");
	}
}
