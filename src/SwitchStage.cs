using UnityEngine;

/// <summary>
/// Shows the number of the floor just reached on the SwitchStageCanvas through its TextDisplay.
/// </summary>
public class SwitchStage : MonoBehaviour {

	public void displaySwitchStageCanvas(int stage){
		GetComponent<TextDisplay>().displayCanvas(stage + "F");
		//効果音
		SoundManager.PlaySwitchSound();
	}
}
