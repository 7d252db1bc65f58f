using UnityEngine;

/// <summary>
/// Reads the tap (or mouse click) of this frame for PlayerCtrl.
/// </summary>
public class InputManager : MonoBehaviour {

	//このフレームでタップされたか
	public bool Clicked(){
		return Input.GetMouseButtonDown(0);
	}

	//タップされた画面上の位置
	public Vector3 GetCursorPosition(){
		return Input.mousePosition;
	}
}
