/*
 * Controls the pause panel. Start finds the GameManager by tag and hides the panel. Opening it
 * pauses the game and shows it. Closing it restores time, hides it and lets PauseCloseExec clear
 * the timer stop after a delay. Giving up hands the run to GameOverForPauseExec.
 */
using UnityEngine;

public class PauseUtility : MonoBehaviour {

	private GameObject GameManagerObj;
	private GameManager gameManager;

	void Start () {
		GameManagerObj = GameObject.FindGameObjectWithTag("GameManager");
		gameManager = GameManagerObj.gameObject.GetComponent<GameManager>();
		//Startで非表示にする
		gameObject.SetActive (false);
	}

	//ポーズを開く
	public void PauseOpen(){
		//サウンド
		SoundManager.PlayPauseButtonSound ();
		gameManager.onPauseFlag ();
		gameObject.SetActive (true);
	}
	//ポーズを閉じる
	public void PauseClose(){
		SoundManager.PlayBackButtonSound ();
		gameManager.offPauseFlag ();
		gameObject.SetActive (false);
		//ポーズを閉じた時に処理
		gameManager.PauseCloseExec ();
	}
	//ゲームを中断する時
	public void GiveUpExec(){
		//サウンド
		SoundManager.PlaySystemButtonSound ();
		gameObject.SetActive (false);
		gameManager.GameOverForPauseExec ();
		// Time is restored after the give-up so the scaled-time Invoke of SceneLoadExecForResult
		// can fire; with timeScale left at 0 it would never run.
		gameManager.offPauseFlag ();
	}


}
