using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a message on the TextDisplayCanvas, then hides the canvas.
/// </summary>
public class TextDisplay : MonoBehaviour {

	public Text displayText;
	//表示時間(秒)
	public float DisplayTime = 2.0f;

	public void displayCanvas(string text){
		displayCanvas(text, DisplayTime);
	}

	public void displayCanvas(string text, float time){
		gameObject.SetActive(true);
		displayText.text = text;
		//前の表示の非表示予約を取り消す
		CancelInvoke("offDisplayCanvas");
		Invoke("offDisplayCanvas", time);
	}

	public void offDisplayCanvas(){
		gameObject.SetActive(false);
	}
}
