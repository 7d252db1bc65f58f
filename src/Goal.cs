/*
 * Moves play on to the next stage when the goal is reached. Start records this object's position,
 * spawns a marker effect at its x and z but at the prefab's own height, and caches the
 * GameManager. GoalExec removes the marker. Unless the game is cleared, it advances the stage
 * count, shows the switch screen, destroys the current stage and every trap, and has the stage
 * generator build the next stage at the recorded position.
 */
using UnityEngine;

public class Goal : MonoBehaviour {

	public  GameObject GoalPointEffect;
	private Instantiation instantiation;
	private GameObject stageGenerator;
	private GameObject PlayingStage;
	private Vector3 GoalPos;
	private int StageNum;
	private GameObject GameManagerObj;
	private GameObject goalPointEffect;
	private GameManager gameManager;
	private SwitchStage switchStage;

	// Use this for initialization
	void Start () {

		//自分の場所記録
		GoalPos = this.transform.position;

		//ゴールする場所エフェクト生成
		Vector3 GoalPointEffectPosition =  new Vector3 (this.transform.position.x, GoalPointEffect.gameObject.transform.position.y, this.transform.position.z);
		goalPointEffect = Instantiate (GoalPointEffect, GoalPointEffectPosition, Quaternion.identity)as GameObject;

		//ゲームマネージャーオブジェクト取得
		GameManagerObj = GameObject.FindGameObjectWithTag ("GameManager");

		//GameManagerコンポーネント取得
		gameManager = GameManagerObj.gameObject.GetComponent<GameManager> ();

		}


	//ゴールする
	public void GoalExec(){
		//まだ次のステージを生成していない場合のみ行う処理。
		if (stageGenerator == null) {

			//ゴールする場所エフェクト削除
			Destroy (goalPointEffect.gameObject);

			// The outer check works because stageGenerator is only assigned at the end of this
			// branch, so later calls skip the whole body.
			if (gameManager.checkGameClear () == false) {//ゲームクリアしていない場合
				//プレイ中のみ現在ステージのあるオブジェクトを削除する。

				//表示テキストを非表示
				gameManager.hideDisplayText ();

				//効果音
				SoundManager.PlayGoalSound ();

				//ステージ数加算
				gameManager.addStage ();

				//ステージ数を進捗報告に送る
				StageNum = gameManager.getStage ();//ステージ数が変更されたので取得する
				// StageNum is read after addStage, so the progress report and the switch canvas
				// both get the new stage number.
				GooglePlayGamesUtility.ReportProgressForStage (StageNum);

				//スイッチステージオブジェクト取得
				switchStage = gameManager.SwitchStageGroup.gameObject.GetComponent<SwitchStage> ();
				switchStage.displaySwitchStageCanvas (StageNum);

				//プレイ中のステージ削除
				PlayingStage = GameObject.FindGameObjectWithTag ("Stage");
				Destroy (PlayingStage);

				//トラップ削除
				GameObject[] Traps = GameObject.FindGameObjectsWithTag ("Trap");
				foreach (GameObject Trap in Traps) {
					Destroy (Trap);
				}

				//ステージジェネレーターオブジェクト取得
				stageGenerator = GameObject.FindGameObjectWithTag ("StageGenerator");

				//ステージジェネレータからインスタンスコンポーネント取得
				instantiation = stageGenerator.gameObject.GetComponent<Instantiation> ();

				//次のステージを生成する
				instantiation.MakeStage (StageNum, GoalPos);

			}
		}


	}


}
