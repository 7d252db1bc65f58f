/*
 * Drives the console example end to end. The constructor resets the shared static state, points
 * PlayerPrefs at a fresh temporary file and the version check at a local port, captures Console
 * output and loads Title through Program.Start. Each test then feeds typed lines through
 * Program.Command and checks either captured log lines, counted with Count, or live state read
 * from Engine, GameManager and ScorePlayerPrefs. With the example's camera, a tap at pixel (x, y)
 * lands at world x = 1 + (x - 240) / 40 and z = -5 + (y - 400) / 40. Parallel runs are switched
 * off because the engine, Console and these statics are process-wide.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example at the title, as a user does, and drives it with its commands.
public class JobTests {
	readonly StringWriter output = new StringWriter();

	public JobTests(){
		Console.SetOut(output);
		// GetTempFileName creates an empty file, which PlayerPrefs reads as no saved values, so
		// scores from an earlier test never leak in.
		PlayerPrefs.path = Path.GetTempFileName();
		SpecialBoardUtility.SpecialCodeOnFlag = false;
		UnityAdsManager.IsShowRewardAds = false;
		AndroidVersionCheck.VersionName = "1.0.0";
		Time.timeScale = 1;
		// Nothing is expected to answer on this port, so the version fetch fails and is only
		// logged; Program.Start on the next line still replaces this URL if CHECK_VERSION_URL is
		// set.
		GameManager.checkVersionURL = "http://localhost:9/";
		Program.Start();
	}

	void Run(params string[] commands){ foreach (string c in commands) Program.Command(c); }
	/// <summary>
	/// Five frames let the queued switch to Main happen at a frame's end and its scripts start.
	/// </summary>
	void Play(){ Run("press GameTitleManager GameModeSelect Nomal", "wait 0.1"); }
	/// <summary>
	/// Counts lines that contain the text, so two hits on one line count once.
	/// </summary>
	int Count(string text){ return output.ToString().Split('\n').Count(l => l.Contains(text)); }
	/// <summary>
	/// Looked up by tag on each use, so it follows scene reloads; outside Main, the lookup gives
	/// null and this throws NullReferenceException.
	/// </summary>
	static GameManager Game { get { return GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>(); } }
	/// <summary>
	/// Prefabs are out of the scene list, so this finds only the spawned copy.
	/// </summary>
	static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
	static bool Shown(string name){ return Engine.Active().Any(o => o.name == name); }
	static string Text(string name){
		// Engine.Objects includes hidden objects, so a canvas that has already switched off still
		// gives its last text.
		GameObject o = Engine.Objects.First(x => x.name == name);
		return o.GetComponent<UnityEngine.UI.Text>()?.text ?? o.GetComponent<UnityEngine.UI.InputField>().text;
	}
	/// <summary>
	/// 240, 680 is world x 1, z 2: the first floor's trap square when that floor starts at (1, 0,
	/// -1), as the respawn test expects. Three seconds cover the walk, the down and the respawn.
	/// </summary>
	void Trap(){ Run("tap 240 680", "wait 3"); }

	[Fact]
	public void TitlePlaysMusicShowsBannerSignsInAndReadsVersion(){
		Assert.Equal(1, Count("[Sound] TitleSound_"));
		Assert.Equal(1, Count("[Ads] SomeAction(True) on GameTitleManager"));
		Assert.Equal(1, Count("[PlayGames] Authenticate"));
		AndroidVersionCheck.VersionName = "2.3.4";
		// Reloading Title reads the version again, now with the changed value.
		Engine.Load("Title");
		Assert.Equal("2.3.4", GameTitleManager.version);
	}

	[Fact]
	public void HigherStoreVersionOpensUpdateBoard(){
		var listener = new HttpListener();
		listener.Prefixes.Add("http://localhost:8769/");
		listener.Start();
		// Only one request is answered, with the quoted "1.0.1", one step above the stubbed 1.0.0.
		listener.BeginGetContext(r => {
			HttpListenerResponse response = listener.EndGetContext(r).Response;
			response.OutputStream.Write(Encoding.UTF8.GetBytes("\"1.0.1\""));
			response.Close();
		}, null);
		GameManager.checkVersionURL = "http://localhost:8769/";
		Engine.Load("Title");
		// The stub WWW finishes its request inside its constructor, so five frames are plenty for
		// the check to read the answer.
		Run("wait 0.1");
		listener.Stop();
		Assert.True(Shown("AppVerUpdateBoardGroup"));
	}

	[Fact]
	public void FailedVersionFetchIsOnlyLogged(){
		Run("wait 0.1");
		Assert.Equal(1, Count("アプリのバージョンチェック中にエラーが発生しました"));
		Assert.False(Shown("AppVerUpdateBoardGroup"));
	}

	[Fact]
	public void VersionCompareWantsStrictlyHigher(){
		var check = new BundleVersionCheck();
		Assert.True(check.CheckLatestVersion("\"1.1.0\""));
		Assert.False(check.CheckLatestVersion("\"1.0.0\""));
		AndroidVersionCheck.VersionName = "2.0.0";
		// The installed 2.0.0 is already ahead of 1.10.0, even though 10 is the larger middle
		// part.
		Assert.False(check.CheckLatestVersion("\"1.10.0\""));
	}

	[Fact]
	public void ModeMenuStartsMainInThatMode(){
		Run("press GameTitleManager GameModeMenuBoardOpen");
		Assert.True(Shown("GameModeMenuBoardGroup"));
		Run("press GameTitleManager GameModeSelect Hard", "wait 0.1");
		Assert.Equal("Main", Engine.Scene);
		Assert.Equal(1, Count("[GameMode]Hard"));
	}

	[Fact]
	public void SpecialCodeGivesOneMoreLifeNextGame(){
		Run("press SpecialBoard SpecialBoardOpen", "type SpecialBoardText DemonsTower", "press SpecialBoard OnGetButton");
		Assert.Equal("Success!! Life+1", Text("SpecialBoardText"));
		Run("press SpecialBoard SpecialBoardClose");
		Assert.False(Shown("SpecialBoard"));
		Play();
		Assert.Equal(4, Game.getPlayerLife());
	}

	[Fact]
	public void WrongOrEmptySpecialCodeAsksAgain(){
		// The second line types nothing, so the field is cleared to an empty string before the
		// button is pressed.
		foreach (string typed in new[] { "type SpecialBoardText demonstower", "type SpecialBoardText" }) {
			Run("press SpecialBoard SpecialBoardOpen", typed, "press SpecialBoard OnGetButton");
			Assert.Equal("Please try again code", Text("SpecialBoardText"));
		}
		Play();
		Assert.Equal(3, Game.getPlayerLife());
	}

	[Fact]
	public void PlayGamesButtonsSignInThenShowUIs(){
		Run("press GameTitleManager ShowAchievementsUI", "press GameTitleManager ShowLeaderboardUI");
		// Three sign-ins: one at title load and one per button press, since the stub's
		// Authenticate always reports failure.
		Assert.Equal(3, Count("[PlayGames] Authenticate"));
		Assert.Equal(1, Count("[PlayGames] ShowAchievementsUI"));
		Assert.Equal(1, Count("[PlayGames] ShowLeaderboardUI YOUR_LEADERBOARD_TIME_ATTACK_ID"));
	}

	[Fact]
	public void TapWalksToGroundPointWithMarkerForOneSecond(){
		Play();
		// 200, 520 is world x 0, z -2, where the player should stand a second later.
		Run("tap 200 520");
		Assert.True(Shown("TargetCursor(Clone)"));
		Run("wait 1");
		Assert.Equal("(0.0, 0.0, -2.0)", Player.transform.position.ToString());
		Assert.False(Shown("TargetCursor(Clone)"));
	}

	[Fact]
	public void TapsIgnoredWhileDownPausedOrOver(){
		Play();
		// The first tap hits the trap; the tap one second later comes while the player is down.
		Run("tap 240 680", "wait 1", "tap 200 520", "wait 0.5");
		Assert.False(Shown("TargetCursor(Clone)"));
		Run("wait 2", "press PauseBoard PauseOpen", "tap 200 520", "wait 0.5");
		Assert.False(Shown("TargetCursor(Clone)"));
		Run("press PauseBoard PauseClose", "wait 0.5");
		// The trap above took one life, so these two use up the other two and end the game before
		// the last tap.
		Trap(); Trap();
		Run("tap 200 520");
		Assert.False(Shown("TargetCursor(Clone)"));
	}

	[Fact]
	public void CoinsCountOnceAndEveryFifthGivesLife(){
		Play();
		// 440, 560 is world x 6, z -1, the far end of the coin row that runs from local x 1 to 5
		// off the start at (1, 0, -1).
		Run("tap 440 560", "wait 2");
		Assert.Equal(5, Game.getPlayerCoin());
		Assert.Equal(5, Count("[Sound] CoinSE_"));
		Assert.Equal(5, Count("INCREMENTAL_ACHIEVEMENT_10_ID 1"));
		Assert.Equal(4, Game.getPlayerLife());
		Assert.Equal("LIFE +1", Text("TextDisplayCanvasText"));
		Game.RecoverPlayerLife(7);
		Assert.Equal(4, Game.getPlayerLife());
	}

	[Fact]
	public void TrapDownsLosesLifeAndRespawns(){
		Play();
		Run("tap 240 680", "wait 1");
		Assert.Equal(1, Count("[Sound] DownSE_"));
		Assert.Equal(1, Count("[Animator Player(Clone)] Down"));
		Assert.Equal(2, Game.getPlayerLife());
		Assert.Equal("FAILED...", Text("TextDisplayCanvasText"));
		Run("wait 2");
		Assert.Equal("(1.0, 0.0, -1.0)", Player.transform.position.ToString());
		Assert.False(Player.GetComponent<PlayerCtrl>().isDown);
	}

	[Fact]
	public void GameOverSavesScoreOffersContinueAndGiveUpEndsGame(){
		Play();
		// Three traps from a full three lives end the game on the first floor, which is saved as 1
		// floor even though none was cleared.
		Trap(); Trap(); Trap();
		Assert.True(Shown("GameContiueBoardGroup"));
		Assert.Equal(1, Count("[Ads] continue ad"));
		Assert.Equal(1, ScorePlayerPrefs.LoadThisScoreFloor());
		Run("press GameManager GameContiuneExec", "wait 0.1");
		Assert.Equal(3, Game.getPlayerLife());
		Assert.False(Shown("GameContiueBoardGroup"));
		Trap(); Trap(); Trap();
		Run("press GameManager GameOverForGiveUpExec");
		Assert.Equal("GAME OVER", Text("TextDisplayCanvasText"));
		Run("wait 2");
		Assert.Equal("Result", Engine.Scene);
	}

	[Fact]
	public void GameOverSavesLastClearedFloorAtLeastOne(){
		Play();
		// Stage 4 saves 3, the floors below it; Stage 1 would save 0, which is raised to 1.
		Game.Stage = 4;
		Game.GameOverExec();
		Assert.Equal(3, ScorePlayerPrefs.LoadThisScoreFloor());
		Game.Stage = 1;
		Game.GameOverExec();
		Assert.Equal(1, ScorePlayerPrefs.LoadThisScoreFloor());
	}

	[Fact]
	public void GoalBuildsNextFloorWithNewPlayer(){
		Play();
		// 240, 400 is world x 1, z -5, the first floor's goal (its start plus local z -4); the
		// second floor is then built there.
		Run("tap 240 400", "wait 2");
		Assert.Equal(1, Count("[Sound] GoalSE_"));
		Assert.Equal(1, Count("[Sound] SwitchSE_"));
		Assert.Equal("2F", Text("SwitchStageCanvasText"));
		Assert.Equal(2, Game.getStage());
		Assert.False(Shown("Floor1(Clone)"));
		Assert.True(Shown("Floor2(Clone)"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Trap"));
		Assert.Equal("(1.0, 0.0, -5.0)", Player.transform.position.ToString());
		// 240, 240 is z -9, the second floor's goal.
		Run("tap 240 240", "wait 2");
		Assert.Equal(1, Count("[PlayGames] ReportProgress YOUR_GP_ACHIEVEMENT_3_ID 100"));
	}

	[Fact]
	public void LastFloorClearsSavesAndReportsTime(){
		Play();
		Run("tap 240 400", "wait 2");
		Assert.False(Game.checkGameClear());
		// 240, 80 is z -13, the goal of the third and last floor.
		Run("tap 240 240", "wait 2", "tap 240 80", "wait 1");
		Assert.Equal("CONGRATULATIONS", Text("TextDisplayCanvasText"));
		Assert.Equal(1, ScorePlayerPrefs.LoadThisGameClear());
		Assert.Equal(3, ScorePlayerPrefs.LoadThisScoreFloor());
		Assert.Equal(3, ScorePlayerPrefs.LoadHighScoreFloor());
		// The time goes out as whole milliseconds, with the fraction cut off by the cast.
		Assert.Equal(1, Count("[PlayGames] ReportScore " + (long)(ScorePlayerPrefs.LoadThisScoreTime() * 1000) + " "));
		Run("wait 2.5");
		Assert.Equal("Result", Engine.Scene);
		Assert.Equal(1, Count("[Sound] GameClearSound_"));
		Assert.Equal(1, Count("[Animator Enemy] Die = True"));
	}

	[Fact]
	public void LeaderboardTimeIsTruncatedMilliseconds(){
		// 12.3456 seconds is 12345.6 ms, cut to 12345.
		GooglePlayGamesUtility.ReportScoreForTimeAttack(12.3456f);
		Assert.Equal(1, Count("[PlayGames] ReportScore 12345 "));
	}

	[Fact]
	public void PauseStopsTimeAndGiveUpEndsGame(){
		Play();
		Run("press PauseBoard PauseOpen", "wait 1");
		Assert.True(Shown("PauseBoard"));
		float timer = Game.getTimer();
		Run("wait 1");
		Assert.Equal(timer, Game.getTimer());
		Run("press PauseBoard PauseClose", "wait 1");
		Assert.True(Game.getTimer() > timer);
		Run("press PauseBoard PauseOpen", "press PauseBoard GiveUpExec", "wait 2");
		Assert.Equal("Result", Engine.Scene);
	}

	[Fact]
	public void HighScoreNeedsMoreFloorsOrEqualFloorsInNoMoreTime(){
		// With equal floors, 80 is kept over the slower 90, and the four-floor 10 is passed over;
		// 75 is faster and replaces 80; 200 wins on more floors despite its time, and this-game
		// time is the last one saved.
		ScorePlayerPrefs.SaveScore(80, 5, false);
		ScorePlayerPrefs.SaveScore(90, 5, false);
		ScorePlayerPrefs.SaveScore(10, 4, false);
		Assert.Equal(80, ScorePlayerPrefs.LoadHighScoreTime());
		ScorePlayerPrefs.SaveScore(75, 5, false);
		Assert.Equal(75, ScorePlayerPrefs.LoadHighScoreTime());
		ScorePlayerPrefs.SaveScore(200, 6, false);
		Assert.Equal(6, ScorePlayerPrefs.LoadHighScoreFloor());
		Assert.Equal(200, ScorePlayerPrefs.LoadThisScoreTime());
	}

	[Fact]
	public void LossResultBowsOnceAndShowsCloseAd(){
		Play();
		// The first wait reaches Result; the second gives its scripts time for the bow and the ad.
		Run("press PauseBoard PauseOpen", "press PauseBoard GiveUpExec", "wait 2", "wait 1");
		Assert.Equal(1, Count("[Sound] GameOverSound_"));
		Assert.Equal(1, Count("[Animator Player] Down"));
		Assert.Equal(1, Count("[Animator Enemy] Take Damge = True"));
		Assert.Equal(1, Count("[Ads] SomeAction(True) on GameResultManager"));
	}

	[Fact]
	public void ShareSendsFloorTimeAndStoreUrl(){
		// 3725.9 seconds is 1 h 2 min 5.9 s, shown as 01:02:05 with the fraction dropped.
		ScorePlayerPrefs.SaveScore(3725.9f, 7, false);
		Engine.Load("Result");
		Run("press SocialShare OnPushShare");
		Assert.Equal(1, Count("スコアは7階で01:02:05だったよ"));
		Assert.Equal(1, Count(" " + GameManager.storeURL));
	}

	[Fact]
	public void BackKeyShowsContinueAd(){
		Play();
		// The key is down for that single frame only.
		Run("key Escape");
		Assert.Equal(1, Count("[Ads] continue ad"));
	}

	[Fact]
	public void WatchedRewardAdAddsLives(){
		// Set before Play, so it is already in place when Main starts.
		UnityAdsManager.IsShowRewardAds = true;
		Play();
		Assert.Equal(3 + UnityAdsManager.ShowRewardAdsAddLife, Game.getPlayerLife());
	}
}
