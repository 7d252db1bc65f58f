using UnityEngine;

/// <summary>
/// Spins one full turn per second about Y, so Time.time 2.25 gives 90 degrees. godFlag marks a coin
/// already counted.
/// </summary>
public class Coin : MonoBehaviour {
	public bool godFlag;

	// Use this for initialization
	void Start () {
		godFlag = false;
	}
	
	// Update is called once per frame
	void Update () {
		//time 経過時間を返す。返す値の0~1の範囲に丸める。それに360度を掛ける。
		float angle = Mathf.Repeat(Time.time, 1) * 360;
		//transform.eulerAnglesで回転族を掛けている。その
		//オブジェクトが持つ回転（Y軸）に、引数angleを代入して
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, angle, transform.eulerAngles.z);
	}


	public bool GetGodFlag(){
		return godFlag;
	}

	public void SetGodFlag(){
		godFlag = true;
	}
}
