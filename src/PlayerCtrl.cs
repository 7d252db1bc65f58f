/*
 * Controls the player. Each click, while the player is up and the game timer runs, casts a ray
 * from the cursor onto the Ground layer, sends the hit point to SetDestination through SendMessage
 * and places a short-lived marker. Trigger contacts handle the goal, traps and coins. PlayerPos is
 * the position where this instance started, and it is passed to GameManager.RespawnExec when a
 * trap downs the player.
 */
using UnityEngine;

public class PlayerCtrl : MonoBehaviour {

	const float RayCastMaxDistance = 100.0f;

	//ターゲットマーカー
	public GameObject TarGetCursor;
	//自機の復活位置
	private Vector3 PlayerPos;
	//インプットマネージャー
	private InputManager inputManager;
	//ゲームマネージャー
	private GameManager gameManager;
	//自機状態 isDownFlag
	public bool isDown;
	private CharaAnimation charaAnimation;

	//インスタンス生成して、変数に格納しとく
	private GameObject Cursor;
	//GameManager
	private GameObject GameManagerObj;

	void Start () {
		//PlayerPos取得
		PlayerPos = transform.position;
		//playerのスクリプトが登録されたインターフェイスを変数に格納する
		inputManager = GetComponent<InputManager>();
		charaAnimation = GetComponent<CharaAnimation>();

		//GameManagerオブジェクトを変数に格納する
		GameManagerObj = GameObject.FindGameObjectWithTag("GameManager");
		gameManager = GameManagerObj.gameObject.GetComponent<GameManager>();
	}

	void Update () {
		if (checkPlayerMove ()) {
			//見えないレイを作る
			Ray ray = Camera.main.ScreenPointToRay(inputManager.GetCursorPosition());
			
			//見えないレイは当たり判定を返すので、変数に格納しておく
			RaycastHit hit;
			
			//ここでは100先までレイを飛ばす
			if (Physics.Raycast (ray, out hit, RayCastMaxDistance, 1 << LayerMask.NameToLayer("Ground"))) {
				if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Ground")) {
					//SendMessageで目的地をhit.pointとしてエージェントに知らせる
					SendMessage ("SetDestination", hit.point);
					//タップしたらターゲットマークを生成する
					if (Cursor != null) {
						// Only one marker exists at a time. A marker already removed by its timed
						// Destroy compares equal to null under Unity's overloaded ==, so it is
						// skipped.
						Destroy (Cursor.gameObject);
					}
					//ターゲットマーカーのポジションをY軸 -0.35fにしてもう一回格納する。
					Vector3 CursorPosition = hit.point;
					// The marker is pinned at a fixed height of -0.35, whatever the height of the
					// hit surface.
					CursorPosition.y = -0.35f;
					//タップしたカーソルをCursorに格納して Destroy で 1.0秒後に消す
					Cursor = Instantiate (TarGetCursor, CursorPosition, Quaternion.identity) as GameObject;
					Destroy (Cursor.gameObject, 1.0f);
				}
			}
		}
	}

	//衝突判定用のメソッド
	private void OnTriggerEnter(Collider col){
		switch(col.gameObject.tag){
			//Goalのメソッド
			case "Goal":
				// A downed player cannot finish the stage.
				if(getIsDown()){
					return;
				}
				//オブジェクト削除
				Destroy(gameObject);
				//Goalクラスに処理を依頼する
				col.gameObject.GetComponent<Goal>().GoalExec();
				break;
			//Trapのメソッド
			case "Trap" :
				//ダウン中は処理スルー
				if(!getIsDown()){
					//ダウンフラグを立てる
					onIsDown();
					//効果音
					SoundManager.PlayDownSound();
					// Fires the Down trigger on CharaAnimation.
					charaAnimation.SetAnimDown();
					//ゲームマネージャにダウンを報告＆次の動作を指示
					gameManager.RespawnExec(PlayerPos);
				}
				break;
			//Coinのメソッド
			case "Coin" :
				//オブジェクト削除
				Destroy(col.gameObject);
				// Destroy takes effect at the end of the frame, so a second trigger contact in the
				// same frame is possible. The flag makes sure the coin is counted only once.
				if(!col.gameObject.GetComponent<Coin>().GetGodFlag()){
					//神フラグをオンに
					col.gameObject.GetComponent<Coin>().SetGodFlag();
					//GameManagerのメソッドを参照して、コインを足す。
					gameManager.addPlayerCoin();
				}
				break;
			default :
				break;
			}
	}

	//ユーザタッチか他のフラグがオンの時はプレイヤーを動かさないスクリプト
	private bool checkPlayerMove(){
		// Movement needs a click, a player that is not downed, and a running timer; pause, game
		// over and clear all stop the timer.
		if(inputManager.Clicked() && !getIsDown () && !gameManager.getTimerStopFlag()){
			return true;
		}
		return false;
	}

	private bool getIsDown(){
		return isDown;
	}

	private void onIsDown(){
		isDown = true;
	}

	private void offIsDown(){
		isDown = false;
	}

}
