using UnityEngine;

/// <summary>
/// Every member is static, so one SoundManager must have run Awake before any Play method is
/// called; a later instance overwrites the shared source and clips.
/// </summary>
public class SoundManager : MonoBehaviour {
	private static AudioClip _coin;//コイン取得音
	private static AudioClip _system;//システムボタン用音アセットのAudioClip格納用変数
	private static AudioClip _back;//閉じるボタン用音
	private static AudioClip _pause;//Pauseボタン用音
	private static AudioClip _gameClear;//ゲームクリア用音アセットのAudioClip格納用変数
	private static AudioClip _gameOver;//ゲームオーバー用音アセットのAudioClip格納用変数
	private static AudioClip _main; //Main用音
	private static AudioClip _title; //Title用音
	private static AudioClip _goal; //GoalPoint用音
	private static AudioClip _switch; //Switch用音
	private static AudioClip _down;//ゴールの沈む

	/// <summary>
	/// Effects use PlayOneShot, which overlaps and leaves the clip untouched; the music, clear and
	/// over methods set the clip and call Play on this same source, so each one stops the track
	/// already playing.
	/// </summary>
	private static AudioSource audioSource;//AudioSourceコンポーネント格納用

	// Use this for initialization
	void Awake(){ //コンポーネントを取得
		//AudioSourceコンポーネント取得
		audioSource = gameObject.GetComponent<AudioSource> ();

		//サウンドリソースの取得
		_coin = Resources.Load("Sounds/CoinSE_") as AudioClip;//コインゲット効果音
		// Resources.Load returns null for a missing path and the cast keeps it null, so a renamed
		// file under Resources/Sounds leaves its field null.
		_system = Resources.Load("Sounds/ButtonSE_") as AudioClip;//システムボタン効果音
		_back = Resources.Load("Sounds/CancelSE_") as AudioClip;//閉じるボタン効果音
		_pause = Resources.Load("Sounds/PauseSE_") as AudioClip;//ポーズボタン効果音
		_gameClear = Resources.Load("Sounds/GameClearSound_") as AudioClip;//GameClear効果音
		_gameOver = Resources.Load("Sounds/GameOverSound_") as AudioClip;//GameOver効果音
		_main = Resources.Load ("Sounds/MainSound_") as AudioClip; //Main効果音
		_title = Resources.Load ("Sounds/TitleSound_") as AudioClip; //Title効果音
		_goal = Resources.Load ("Sounds/GoalSE_") as AudioClip; //GoalPoint効果音
		_switch = Resources.Load ("Sounds/SwitchSE_") as AudioClip; //Switch効果音
		_down = Resources.Load ("Sounds/DownSE_") as AudioClip; //ゴール地点沈む効果音
	}

	//コインを取る音
	public static void PlayCoinGetSound(){
		//１度の再生
		audioSource.PlayOneShot (_coin);
	}

	public static void PlaySystemButtonSound(){ //システムボタン押したときの効果音
		//１度の再生
		audioSource.PlayOneShot (_system);
	}

	//BackButtonの効果音
	public static void PlayBackButtonSound(){//BackButtonを押したときの効果音
		//１度の再生
		audioSource.PlayOneShot (_back);
	}


	//Pauseボタン効果音
	public static void PlayPauseButtonSound(){//Pauseボタンを押したときの効果音
		//１度の再生
		audioSource.PlayOneShot (_pause);
	}

	//Goal
	public static void PlayGoalSound(){//ゴールの音
		//１度の再生
		audioSource.PlayOneShot (_goal);
	}

	//Switch
	public static void PlaySwitchSound(){//スイッチの音
		//１度の再生
		audioSource.PlayOneShot (_switch);
	}

	//Down
	public static void PlayDownSound(){//ゴール地点が沈む音
		//１度の再生
		audioSource.PlayOneShot (_down);
	}

	//ゲームクリアの音
	public static void PlayGameClearSound(){//ゲームクリアの音
		//AudioClipの設定
		audioSource.clip=_gameClear;
		//再生
		audioSource.Play ();
	}

	//ゲームオーバーの音
	public static void PlayGameOverSound(){//ゲームオーバーの音
		//AudioClipの設定
		audioSource.clip=_gameOver;
		//再生
		audioSource.Play ();
	}

	//Main
	public static void PlayMainSound(){ //Main
		//AudioClipの設定
		audioSource .clip = _main ;
		//再生
		audioSource.Play ();
	}

	//Title
	public static void PlayTitleSound(){ //Title
		//AudioClipの設定
		audioSource .clip = _title ;
		//再生
		audioSource.Play ();
	}

}
