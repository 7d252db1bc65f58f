using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the number of the floor just reached on the SwitchStageCanvas, then hides the canvas.
/// </summary>
public class SwitchStage : MonoBehaviour {

	public Text stageText;
	//表示時間(秒)
	public float DisplayTime = 1.5f;

	public void displaySwitchStageCanvas(int stage){
		gameObject.SetActive(true);
		stageText.text = stage + "F";
		//効果音
		SoundManager.PlaySwitchSound();
		Invoke("offSwitchStageCanvas", DisplayTime);
	}

	private void offSwitchStageCanvas(){
		gameObject.SetActive(false);
	}
}
