using UnityEngine;

/// <summary>
/// Builds each floor from its prefab, with a new player at the floor's start.
/// </summary>
public class Instantiation : MonoBehaviour {

	//ステージのプレハブ 1階から順に
	public GameObject[] Stages;
	private GameManager gameManager;

	void Start () {
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		//最初のステージと自機の生成
		MakeStage(gameManager.getStage(), gameManager.getPlayerPos());
	}

	//ステージと自機をposに生成する
	public void MakeStage(int stage, Vector3 pos){
		Instantiate(Stages[stage - 1], pos, Quaternion.identity);
		gameManager.spawnPlayer(pos);
	}
}
