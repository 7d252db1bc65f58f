using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


/// <summary>
/// Requests Play Games sign-in as soon as its scene starts.
/// </summary>
public class GooglePlayGamesSignIn : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//Strat時にサインイン実行
		GooglePlayGamesUtility.Auth();
	}
}
