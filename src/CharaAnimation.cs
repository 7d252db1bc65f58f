using UnityEngine;

public class CharaAnimation : MonoBehaviour {

	private Animator animator;
	private Vector3 prePosition;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		prePosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 direction = transform.position - prePosition;
		// Speed is in units per second, so 0.05 units moved in a 0.02 s frame gives 2.5.
		animator.SetFloat("Speed", direction.magnitude / Time.deltaTime);
		//次のフレームに移るときに，現在位置を格納しておく
		prePosition = transform.position;
	}

	public void SetAnimDown(){
		animator.SetTrigger("Down");
	}
}
