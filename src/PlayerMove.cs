using UnityEngine;

/// <summary>
/// Receives PlayerCtrl's SetDestination message and walks the player straight to that point.
/// </summary>
public class PlayerMove : MonoBehaviour {

	//歩く速さ(秒速)
	public float Speed = 3.0f;
	private Vector3 destination;
	private PlayerCtrl playerCtrl;

	void Start () {
		destination = transform.position;
		playerCtrl = GetComponent<PlayerCtrl>();
	}

	void Update () {
		//ダウン中は動かない
		if (playerCtrl.isDown) {
			return;
		}
		transform.position = Vector3.MoveTowards(transform.position, destination, Speed * Time.deltaTime);
	}

	//目的地の設定 高さはそのまま
	public void SetDestination(Vector3 point){
		destination = new Vector3(point.x, transform.position.y, point.z);
	}
}
