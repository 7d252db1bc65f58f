/*
 * Runs the Result scene. Start reads the saved clear flag, plays the clear or game-over sound, and
 * sets the enemy's animName to "Die" on a clear or "Take Damge" otherwise. On a non-clear result,
 * Update fires the player's Down trigger once, and PlayFlag keeps it from firing again every
 * frame.
 */
using UnityEngine;

public class GameResultManager : MonoBehaviour {

	public GameObject Player;
	public GameObject Enemy;

	//リザルトの進捗判定
	//0が始まりでまだ前の画面
	//1がリザルトシーンに移動した時
	private int gameClearFlag;

	//アニメーションの再生フラグ
	private bool PlayFlag;

	private GameObject GameManagerObj;
	//自機のアニメーション
	private CharaAnimation charaAnimation;

	void Start () {
		//クローズ広告の表示をここで呼ばないと後々表示されないので。。
		//※終了するときで表示のタイミングが悪いから、前倒ししました。
		gameObject.GetComponent<iMobileAdsManager> ().SomeAction(true);

		//0が始まりで１が表示、０クリアできなかった、１クリアできた
		gameClearFlag = ScorePlayerPrefs.LoadThisGameClear();
		charaAnimation = Player.gameObject.GetComponent<CharaAnimation>();

		if(gameClearFlag == 1){
			//効果音
			SoundManager.PlayGameClearSound();
			Enemy.GetComponent<EnemyCtrl>().animName = "Die";
		} else {
			//効果音
			SoundManager.PlayGameOverSound();
			Enemy.GetComponent<EnemyCtrl>().animName = "Take Damge";
		}
	}

	void Update () {
		//ゲームクリアしている場合は特に何もしない
		if(gameClearFlag == 1){

		} else {
			//ゲームクリアしていない場合はお辞儀するポーズをとる
			if(!PlayFlag){
				charaAnimation.SetAnimDown();
				PlayFlag = true;
			}
		}
	}



	void StopRecording(){
	}


}
