using UnityEngine;

/// <summary>
/// The board that asks the user to update the app.
/// </summary>
public class AppVerUpdateBoardButton : MonoBehaviour {

	public void AppVerUpdateBoardOpen(){
		gameObject.SetActive(true);
	}
}
