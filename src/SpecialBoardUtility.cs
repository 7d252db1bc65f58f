/*
 * Runs a hidden board where the player types a code: Start hides it, the open and close methods
 * toggle it with a sound, and OnGetButton sets the static flag on an exact match.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialBoardUtility : MonoBehaviour {

	private const string SPECIAL_CODE = "DemonsTower";

	public InputField inputField;

	// Use this for initialization
	void Start () {
		//特別ボード非表示
		this.gameObject.SetActive (false);
	}

	public static bool SpecialCodeOnFlag;
	public static int SpecialCodeAddLife = 1;

	public void SpecialBoardOpen(){  //特別ボードOpen
		SoundManager.PlaySystemButtonSound();
		this.gameObject.SetActive (true);
	}

	public void SpecialBoardClose(){ //特別ボードClose
		SoundManager.PlayBackButtonSound();
		this.gameObject.SetActive (false);
	}

	public void OnGetButton(){
		SoundManager.PlaySystemButtonSound ();

		//特別コード判定
		if(SPECIAL_CODE == inputField.text){
			//成功
			SpecialCodeOnFlag = true;
			// The result message overwrites the typed text, so the entered code is not kept in the
			// field.
			inputField.text = "Success!! Life+" + SpecialCodeAddLife;
		}else{
			//失敗。
			inputField.text = "Please try again code";
		}
	}
}
