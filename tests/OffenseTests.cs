/*
 * Plays the offense scene through simulated tosses and kicks, and checks the down results, scores,
 * powerups and scene changes that GameState records. Drive is the shared setup: it stores the game
 * type, who is on offense and the defenders, loads the scene, then zeroes the wind, places the
 * ball, taps Ready and waits past the countdown. Toss and Kick drag from the ball's screen point,
 * so wherever a test moves the ball decides where input lands. Tests that need a powerup put one
 * pad back on the ball's path after Drive has moved the pads aside.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class OffenseTests
{
	// Vs the computer, your drive against the defense given, at the HIKE.
	public static Offense_toss ToOffense(params Hashtable[] defense) { return Drive(false, 40, defense); }

	/// <summary>
	/// The computer's drive gets no defenders, and its ball spot can be moved, for example to 172
	/// for a touchdown.
	/// </summary>
	static Offense_toss ToComputerOffense(float ballZ = 40) { return Drive(true, ballZ, new Hashtable[0]); }

	// A drive vs the computer against the defense given, from the ball's spot, at the HIKE; the pads moved aside.
	static Offense_toss Drive(bool computerOnOffense, float ballZ, Hashtable[] defense)
	{
		Game.Start("02_MainMenu_scene");
		GameState.instance.setGameType(GameType.GameTypeVsComp);
		GameState.instance.setIsComputerOnOffense(computerOnOffense);
		// Defenders go into GameState before the scene loads; the wind, ball spot and pads are set
		// only after the scene shows who is up.
		GameState.instance.setDefensivePositions(defense.ToList());
		Application.LoadLevel("Offense_scene");
		Host.Wait(0.1f);
		Assert.True(Game.Shows(computerOnOffense ? "It's the computer's turn!" : "You're up!"));
		// Zero wind keeps each toss's result tied to the drag alone, so the yardage, out-of-bounds
		// and touchdown checks repeat.
		GameState.instance.setWindDirection(0);
		SetBallZ(ballZ);
		Host.Tap("Ready!");
		// Ready starts a countdown from "5" to "HIKE!", and 6.2 s is past its end.
		Host.Wait(6.2f);
		foreach (string pad in new[] { "FlameDisc", "WallDisc", "WingDisc" })
			MovePad(pad, 55, 100);
		return Game.Find<Offense_toss>();
	}

	public static Vector2 BallOnScreen()
	{
		// WorldToScreenPoint measures y upward from the bottom, while GUI and Host coordinates
		// measure it downward from the top, so y is flipped against Screen.height.
		Vector3 p = Camera.main.WorldToScreenPoint(Game.Find<Offense_toss>().ball.position);
		return new Vector2(p.x, Screen.height - p.y);
	}

	public static void Toss(float dx, float dy)
	{
		Vector2 b = BallOnScreen();
		// A positive dy drags downward; in these tests 100 pixels from z 40 gains 19 yards, and
		// 150 pixels from z 140 scores a touchdown.
		Host.Drag(b.x, b.y, b.x + dx, b.y + dy, 0.4f);
	}

	static Offense_GUI Gui { get { return Camera.main.GetComponent<Offense_GUI>(); } }

	static void SetBallZ(float z)
	{
		Transform ball = Game.Find<Offense_toss>().ball;
		ball.position = new Vector3(ball.position.x, ball.position.y, z);
		// The short wait lets the scene take in the moved ball before the next drag or check.
		Host.Wait(0.1f);
	}

	/// <summary>
	/// Each down becomes "result/powerups", such as "+19 Yards/NONE", so a whole drive can be
	/// compared in one assert.
	/// </summary>
	static List<string> Results() { return GameState.instance.getDownResults().Select(h => h["result"] + "/" + h["powerups"]).ToList(); }

	static bool ShowsWithin(string text, float seconds)
	{
		// Checking after every frame catches a message that is shown only briefly.
		for (float t = 0; t < seconds; t += Engine.FrameTime) { Engine.Frame(); if (Game.Shows(text)) return true; }
		return false;
	}

	[Fact]
	public void WhosUpThenReadyCountsDownToTheHike()
	{
		Game.Start("02_MainMenu_scene");
		Application.LoadLevel("Offense_scene");
		Host.Wait(0.1f);
		Assert.True(Game.Shows("You're up!"));
		Host.Tap("Ready!");
		// "5" shows right after Ready, "1" within 4.5 s and "HIKE!" within 1.2 s after that.
		Assert.True(Game.Shows("5"));
		Assert.True(ShowsWithin("1", 4.5f));
		Assert.True(ShowsWithin("HIKE!", 1.2f));
	}

	[Fact]
	public void ATossThatStopsOnTheTableGainsYardsAndStartsTheNextDown()
	{
		var toss = ToOffense();
		Toss(0, 100);
		Assert.True(ShowsWithin("Yards Gained:", 6));
		// A 100-pixel toss from z 40 records 19 yards and no powerup.
		Assert.Equal(new[] { "+19 Yards/NONE" }, Results());
		Assert.True(Game.Shows("18"));
		Host.Wait(3.1f);
		Assert.Equal(2, GameState.instance.getCurrentDown());
		Assert.Equal(5, toss.ball.position.y);
		// After 3.1 s the second down begins with the ball reset to height 5 at its new spot, z 73
		// to 74.5.
		Assert.InRange(toss.ball.position.z, 73, 74.5f);
	}

	[Fact]
	public void ABallOffTheTableIsOutOfBoundsAndTheDownIsReplayedFromTheSameSpot()
	{
		var toss = ToOffense();
		// From z 160 a 190-pixel toss carries the ball past the end of the table.
		SetBallZ(160);
		Toss(0, 190);
		Assert.True(ShowsWithin("Out of Bounds!", 6));
		Assert.Equal(new[] { "OUT OF BOUNDS/NONE" }, Results());
		Host.Wait(3.1f);
		Assert.Equal(2, GameState.instance.getCurrentDown());
		// The down counter still moves to 2, but the ball returns to z 160 instead of taking a new
		// spot.
		Assert.Equal(160, toss.ball.position.z);
	}

	[Fact]
	public void ATouchdownScoresSixThenTheExtraPointKickScoresOne()
	{
		var toss = ToOffense();
		SetBallZ(140);
		Toss(0, 150);
		Assert.True(ShowsWithin("TOUCHDOWN!", 6));
		Assert.Equal(6, GameState.instance.getPlayerOneScore());
		Host.Wait(3.1f);
		// After a touchdown the ball is set at z 160 for the extra point, which is kicked with the
		// field-goal camera.
		Assert.Equal(160, toss.ball.position.z);
		Assert.True(Gui.isExtraPoint || Game.Find<Offense_kick>().enabled);
		Assert.True(Gui.fieldGoalCam.enabled);
		Vector2 b = BallOnScreen();
		// The kick is a 100-pixel upward drag over 0.2 s; a success adds one point for a total of
		// 7.
		Host.Drag(b.x, b.y, b.x, b.y - 100, 0.2f);
		Assert.True(ShowsWithin("It's Good!", 6));
		Assert.Equal(7, GameState.instance.getPlayerOneScore());
		// OffenseMusic lasts into Loading_scene and is gone once the defense scene has loaded.
		Game.WaitFor("Loading_scene", 4);
		Assert.Equal(new[] { "TOUCHDOWN, +1 PA/NONE" }, Results());
		Assert.True(Game.Find<OffenseMusic>());
		Game.WaitFor("Defense_scene", 4);
		Host.Wait(0.1f);
		Assert.Null(Game.Find<OffenseMusic>());
		// The score ends the player's turn: the computer goes on offense and the turn count
		// becomes 1.
		Assert.True(GameState.instance.getIsComputerOnOffense());
		Assert.Equal(1, GameState.instance.getCurrentTurn());
	}

	[Fact]
	public void AFourthDownThatDoesNotScoreTurnsTheBallOver()
	{
		ToOffense();
		// Setting the down to 4 after the hike makes this toss the fourth down.
		GameState.instance.setCurrentDown(4);
		Toss(0, 50);
		Assert.True(ShowsWithin("Turnover!", 6));
		Assert.Equal(new[] { "TURNOVER!/NONE" }, Results());
		Game.WaitFor("Loading_scene", 4);
		Assert.Equal(1, GameState.instance.getCurrentTurn());
		// A turnover passes the turn and queues Defense_scene to load after Loading_scene.
		Assert.Equal("Defense_scene", GameState.instance.getSceneToLoad());
	}

	[Fact]
	public void NoTossForTenSecondsLosesTheDown()
	{
		ToOffense();
		// With no toss, "TIMES UP" appears within 11 s, the down is recorded as timed out, and the
		// next down begins.
		Assert.True(ShowsWithin("TIMES UP", 11));
		Host.Wait(3);
		Assert.Equal(new[] { "TIMED OUT/NONE" }, Results());
		Assert.Equal(2, GameState.instance.getCurrentDown());
	}
	static Hashtable Defender(string type, float x, float z)
	{
		// Builds one entry of the list setDefensivePositions takes: type, start point at height 3,
		// and a two-point route 4 units along x.
		return new Hashtable { { "playerType", type }, { "position", new Vector3(x, 3, z) }, { "path", new[] { new Vector3(x, 3, z), new Vector3(x + 4, 3, z) } } };
	}

	static Offense_player[] Defenders() { return GameObject.FindGameObjectsWithTag("Defender").Select(d => d.GetComponent<Offense_player>()).ToArray(); }

	[Fact]
	public void DefendersWalkTheirRoutesAndFreezeWhenTheBallHitsThem()
	{
		ToOffense(Defender("originaltackle", -2, 52), Defender("baconback", 30, 120));
		// The baconback at z 120 is out of reach of the 60-pixel toss, so it shows whether
		// defenders move on their own.
		Offense_player far = Defenders().Single(d => d.playerType == "baconback");
		Vector3 before = far.transform.position;
		Host.Wait(0.5f);
		Assert.NotEqual(before, far.transform.position);
		Toss(0, 60);
		// Runs frames until the ball lands, for at most 100 frames.
		for (int i = 0; i < 100 && Game.Find<Offense_toss>().isInAir; i++) Engine.Frame();
		before = far.transform.position;
		Host.Wait(0.5f);
		// Defenders stay frozen while the result shows, and move again once the next down begins.
		Assert.Equal(before, far.transform.position);
		// The tackle at z 52 lies on the toss's path, and the hit starts its sound.
		Assert.True(GameObject.FindGameObjectsWithTag("OD_Player").First(g => g.name == "originaltackle").audio.isPlaying);
		Assert.True(ShowsWithin("Yards Gained:", 6));
		Host.Wait(3.1f);
		Host.Wait(0.5f);
		Assert.NotEqual(before, far.transform.position);
	}

	[Fact]
	public void AFizzyFlyerHitInTheAirInterceptsTheBall()
	{
		ToOffense(Defender("fizzyflyer", -2, 52));
		Toss(0, 60);
		Host.Wait(1);
		// Hitting a fizzyflyer in the air records an interception, which ends the turn as a
		// turnover does.
		Assert.Contains("FIZZY INTERCEPTED/NONE", Results());
		Game.WaitFor("Loading_scene", 6);
		Assert.Equal(1, GameState.instance.getCurrentTurn());
	}

	static void Kick(float seconds)
	{
		Vector2 b = BallOnScreen();
		Host.Drag(b.x, b.y, b.x, b.y - 100, seconds);
	}

	[Fact]
	public void ThirdDownOffersAFieldGoalWhoseKickScoresThreeOrMisses()
	{
		ToOffense();
		// With the down set to 2, this toss ends the second down, so the prompt appears as the
		// third begins.
		GameState.instance.setCurrentDown(2);
		Toss(0, 50);
		Assert.True(ShowsWithin("3RD DOWN FIELD GOAL", 10));
		Assert.True(GameState.instance.isGamePaused());
		// The prompt pauses the game and is drawn without the popup background; Play Down resumes
		// it and closes the prompt.
		Assert.False(Game.Shows("popupBG"));
		Host.Tap("Play Down");
		Assert.False(GameState.instance.isGamePaused());
		Assert.False(Game.Shows("3RD DOWN FIELD GOAL"));

		ToOffense(Defender("originaltackle", 30, 120));
		GameState.instance.setCurrentDown(2);
		SetBallZ(100);
		Toss(0, 50);
		Assert.True(ShowsWithin("3RD DOWN FIELD GOAL", 10));
		// Choosing the kick removes every OD_Player, swaps toss control for kick control, and
		// turns on the field-goal camera.
		Host.Tap("Kick Field Goal");
		Assert.True(Game.Find<Offense_kick>().enabled);
		Assert.False(Game.Find<Offense_toss>().enabled);
		Assert.True(Gui.fieldGoalCam.enabled);
		Assert.Empty(GameObject.FindGameObjectsWithTag("OD_Player"));
		// From z 100 a 0.1 s straight kick scores three.
		Kick(0.1f);
		Assert.True(ShowsWithin("It's Good!", 6));
		Assert.Equal(3, GameState.instance.getPlayerOneScore());
		Game.WaitFor("Loading_scene", 4);
		Assert.Contains("FIELD GOAL!/NONE", Results());

		ToOffense();
		GameState.instance.setCurrentDown(3);
		// changeToFieldGoal switches straight to the kick, with no prompt shown.
		Gui.changeToFieldGoal();
		Host.Wait(0.1f);
		Vector2 b = BallOnScreen();
		// A kick dragged 100 pixels sideways misses and scores nothing.
		Host.Drag(b.x, b.y, b.x + 100, b.y - 20, 0.3f);
		Assert.True(ShowsWithin("Miss!", 8));
		Assert.Equal(0, GameState.instance.getPlayerOneScore());
	}

	[Fact]
	public void TheTurnPassesAndTheGameEndsAfterTheFourthQuarter()
	{
		ToOffense();
		// Quarter 4, turn 1 is the last turn, and the computer has 3 points; after the good kick
		// the quarter moves to 5, WinLose loads and the CPU is marked the winner.
		GameState.instance.setCurrentQuarter(4);
		GameState.instance.setCurrentTurn(1);
		GameState.instance.setPlayerTwoScore(3);
		SetBallZ(160);
		Gui.changeToFieldGoal();
		Kick(0.2f);
		Assert.True(ShowsWithin("It's Good!", 6));
		Game.WaitFor("WinLose_scene", 4);
		Assert.Equal(5, GameState.instance.getCurrentQuarter());
		Assert.True(GameState.instance.getIsCPUWinner());
	}

	/// <summary>
	/// Moves only the first object with the tag; the tests never use a second pad of one kind.
	/// </summary>
	static void MovePad(string tag, float x, float z) { GameObject.FindGameObjectsWithTag(tag)[0].transform.position = new Vector3(x, 1, z); }

	static bool HasPads() { return new[] { "FlameDisc", "WallDisc", "WingDisc" }.Any(t => GameObject.FindGameObjectsWithTag(t).Length > 0); }

	[Fact]
	public void TheFirePadSetsTheBallOnFireToBurnDefendersUntilTwoDownsLater()
	{
		ToOffense(Defender("originaltackle", 0, 95));
		Assert.True(HasPads());
		// The flame pad at z 58, just ahead of the ball at z 40, lies under a short 50-pixel toss.
		MovePad("FlameDisc", 0, 58);
		Toss(0, 50);
		Assert.True(ShowsWithin("Yards Gained:", 6));
		var powerup = Game.Find<Offense_powerup>();
		Assert.True(powerup.isOnFire);
		Assert.True(powerup.fire.activeSelf);
		Assert.Equal("football_texture_sauce", GameObject.Find("Football_New").renderer.material.mainTexture.name);
		// Using any pad removes all three, so only one powerup is won per toss.
		Assert.False(HasPads());
		Assert.Equal("FIRE", GameState.instance.getDownResults()[0]["powerups"]);
		Host.Wait(3.1f);

		GameState.instance.setWindDirection(0);
		// The burning ball's next toss reaches the tackle at z 95 and gives it the burn texture.
		Toss(0, 150);
		Assert.True(ShowsWithin("Yards Gained:", 6));
		GameObject body = GameObject.FindGameObjectsWithTag("OD_Player")[0];
		Assert.Equal("OriginalTackle_Mat-Alt_Burn", body.renderer.material.mainTexture.name);
		Host.Wait(3.1f);
		// By the third down the tackle's normal texture is back, so the fire lasts only until two
		// downs after it was won.
		Assert.Equal(3, GameState.instance.getCurrentDown());
		Assert.Equal("OriginalTackle_Mat-Alt", body.renderer.material.mainTexture.name);
	}

	[Fact]
	public void WingsHoldTheBallsHeightAndSwipesSteerItWhileWallsRaiseSidelinesAndABumper()
	{
		ToOffense();
		MovePad("WingDisc", 0, 58);
		Toss(0, 50);
		Assert.True(ShowsWithin("Yards Gained:", 6));
		var powerup = Game.Find<Offense_powerup>();
		Assert.True(powerup.hasWings);
		Assert.True(powerup.wingedFootball.gameObject.activeSelf);
		Assert.Equal("WING", GameState.instance.getDownResults()[0]["powerups"]);
		Host.Wait(3.1f);

		var toss = Game.Find<Offense_toss>();
		Toss(0, 50);
		Host.Wait(0.2f);
		Assert.True(toss.isInAir);
		// With wings the ball keeps whatever height it has while in the air: raised to 25, y stays
		// the same over the next 0.3 s.
		toss.ball.position = new Vector3(toss.ball.position.x, 25, toss.ball.position.z);
		Host.Wait(0.1f);
		float held = toss.ball.position.y;
		Host.Wait(0.3f);
		Assert.Equal(held, toss.ball.position.y);
		float x = toss.ball.position.x;
		// A sideways swipe while the ball is in the air pushes it more than 1 unit toward +x.
		Host.Drag(60, 100, 200, 100, 0.1f);
		Host.Wait(0.2f);
		Assert.True(toss.ball.position.x > x + 1);

		ToOffense();
		MovePad("WallDisc", 0, 58);
		Toss(0, 50);
		Assert.True(ShowsWithin("Yards Gained:", 6));
		// The wall pad adds three WallBumper objects and records "WALL".
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("WallBumper").Length);
		Assert.Equal("WALL", GameState.instance.getDownResults()[0]["powerups"]);
		Assert.False(HasPads());
	}

	[Fact]
	public void TheComputerTossesKicksAndDecidesTheFieldGoalByItself()
	{
		var toss = ToComputerOffense();
		Assert.False(GameState.instance.currentPlayerIsPlayerOne());
		Toss(0, 100);
		// On the computer's turn the player's drag is ignored: isThrowing stays false, yet the
		// down still ends with exactly one result.
		Assert.False(toss.isThrowing);
		Assert.True(ShowsWithin("Yards Gained:", 10));
		Assert.Single(GameState.instance.getDownResults());

		// From z 172 the computer's toss scores six for player two, and it then takes the extra
		// point kick itself.
		toss = ToComputerOffense(172);
		Assert.True(ShowsWithin("TOUCHDOWN!", 10));
		Assert.Equal(6, GameState.instance.getPlayerTwoScore());
		Assert.Equal(0, GameState.instance.getPlayerOneScore());
		Host.Wait(3.1f);
		Assert.True(Game.Find<Offense_kick>().enabled);
		Assert.True(ShowsWithin("It's Good!", 8) || Game.Shows("Miss!"));
		Game.WaitFor("Loading_scene", 4);
		Assert.False(GameState.instance.getIsComputerOnOffense());
		// After the computer's drive, the player goes on offense next, against an AI defense that
		// must be loaded.
		Assert.True(GameState.instance.getNeedsToLoadAIDefense());
		Assert.Equal("Offense_scene", GameState.instance.getSceneToLoad());

		// the wind blows on the computer's second down as on its first
		var drift = new float[2];
		for (int i = 0; i < 2; i++)
		{
			// Both passes use the same seed, so they differ only in wind, -1 then +1, set before
			// the second down; +1 must move the ball more than 1 unit farther along x.
			UnityEngine.Random.InitState(7);
			toss = ToComputerOffense();
			Assert.True(ShowsWithin("Yards Gained:", 10));
			Host.Wait(3.2f);
			GameState.instance.setWindDirection(i * 2 - 1);
			for (float t = 0; t < 10 && !toss.isInAir; t += Engine.FrameTime) Engine.Frame();
			Host.Wait(0.5f);
			drift[i] = toss.ball.position.x;
		}
		Assert.True(drift[1] > drift[0] + 1, drift[0] + " " + drift[1]);

		foreach (int seed in new[] { 1, 2, 3, 4 })
		{
			// Tries seeds 1 to 4; on the third down the computer decides with no prompt and no
			// pause, and one of these seeds must make it kick.
			UnityEngine.Random.InitState(seed);
			toss = ToComputerOffense();
			GameState.instance.setCurrentDown(2);
			Assert.True(ShowsWithin("Yards Gained:", 10));
			Host.Wait(3.2f);
			Assert.Equal(3, GameState.instance.getCurrentDown());
			Assert.False(Game.Shows("3RD DOWN FIELD GOAL"));
			Assert.False(GameState.instance.isGamePaused());
			if (Game.Find<Offense_kick>().enabled) return;
		}
		Assert.Fail("the computer never chose the field goal");
	}

	[Fact]
	public void TheMenuPausesAndOpensTheQuitPopupSoundOptionsAndInstructions()
	{
		ToOffense();
		Host.Tap("topMenuBtn");
		Assert.True(GameState.instance.isGamePaused());
		Host.Tap("SOUND OPTIONS");
		Assert.True(Game.Shows("BACKGROUND MUSIC"));
		Host.Tap("back_btn");
		Assert.True(Gui.enabled);
		Host.Tap("INSTRUCTIONS");
		Host.Tap("OK GOT IT");
		Assert.True(Gui.enabled);
		Assert.True(Camera.main);
		Host.Tap("MAIN MENU");
		Assert.True(Game.Shows("GIVING UP?"));
		Host.Tap("Cancel");
		Assert.False(Gui.isMenuOpen || Gui.isQuitPopupOpen);
		Assert.False(GameState.instance.isGamePaused());
		Host.Tap("topMenuBtn");
		Host.Tap("RESUME GAME");
		Assert.False(GameState.instance.isGamePaused());
		Host.Tap("topMenuBtn");
		Host.Tap("MAIN MENU");
		Host.Tap("QUIT");
		Assert.Equal("02_MainMenu_scene", Game.Scene);
	}

	[Fact]
	public void ScoresGoToThePlayerOnOffenseAndTwoTurnsMakeAQuarter()
	{
		Game.Start("02_MainMenu_scene");
		GameState g = GameState.instance;
		// Points go to the current player: 6 and 1 to player one, then, after switchPlayer, 3 to
		// player two.
		g.scoreTouchdown();
		g.scoreExtraPoint();
		g.switchPlayer();
		g.scoreFieldGoal();
		Assert.Equal(7, g.getPlayerOneScore());
		Assert.Equal(3, g.getPlayerTwoScore());
		g.incrementCurrentDown();
		Assert.Equal(2, g.getCurrentDown());
		Assert.InRange(g.getWindDirection(), -1, 1);
		// Two turns make a quarter: from quarter 1, turn 0, seven increments reach quarter 4, turn
		// 1, and the eighth goes past the last quarter.
		for (int turn = 0; turn < 7; turn++) g.incrementCurrentTurn();
		Assert.Equal(4, g.getCurrentQuarter());
		Assert.Equal(1, g.getCurrentTurn());
		g.incrementCurrentTurn();
		Assert.True(g.getCurrentQuarter() > g.getMaxQuarters());
		g.incrementCurrentTurn();
		g.resetGame();
		Assert.Equal(0, g.getPlayerOneScore() + g.getPlayerTwoScore());
		Assert.Equal(1, g.getCurrentQuarter());
		Assert.Equal(0, g.getCurrentTurn());

		// allPowerupsUsed is true only when flame, wings and wall are all set.
		g.setPowerupEnabled("flame", true);
		g.setPowerupEnabled("wings", true);
		g.setPowerupEnabled("wall", false);
		Assert.False(g.allPowerupsUsed());
		g.setPowerupEnabled("wall", true);
		Assert.True(g.allPowerupsUsed());
	}

	[Fact]
	public void DefendersWalkOutAndBackAndAreCutBackToTheLineOfScrimmage()
	{
		ToOffense(new Hashtable { { "playerType", "baconback" }, { "position", new Vector3(0, 3, 100) }, { "path", new[] { new Vector3(0, 3, 100), new Vector3(0, 3, 104), new Vector3(0, 3, 120) } } });
		Offense_player walker = Defenders().Single();
		// The walker counts as done right after the hike, starts walking only after
		// resetPlayerTurningCount, and is done again within 3.5 s.
		Assert.True(walker.hasCompletedPath());
		walker.resetPlayerTurningCount();
		for (int i = 0; i < 100; i++)
		{
			Engine.Frame();
			// Along the route 100, 104, 120, z stays between 100 and 120 on every frame.
			Assert.InRange(walker.transform.position.z, 100, 120);
		}
		Assert.False(walker.hasCompletedPath());
		Host.Wait(3.5f);
		Assert.True(walker.hasCompletedPath());

		// A scrimmage of 185 cuts the route to two points and moves the walker to its z 104 point;
		// at 200 the defender is removed.
		walker.updateStepsForScrimmagePosition(185);
		Assert.Equal(new Vector3(0, 3, 104), walker.transform.position);
		Assert.Equal(2, walker.path.Length);
		walker.updateStepsForScrimmagePosition(200);
		Host.Wait(0.1f);
		Assert.Empty(Defenders());
	}
}
