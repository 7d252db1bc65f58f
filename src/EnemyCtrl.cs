using UnityEngine;

public class EnemyCtrl : MonoBehaviour {

	Animator animator;
	Vector3 prePosition;
	public string animName = "Move";
	// Use this for initialization
	void Start () {

		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// The flag is set every frame and never cleared here.
		if(animName != null){
			//アニメーションのフラグをONにする
			animator.SetBool(animName, true);
		}


	}
}
