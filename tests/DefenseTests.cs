/*
 * Plays the defense phase against the computer through simulated taps and drags in GUI
 * coordinates: buying defenders within the point budget, drawing capped routes, the timer, the
 * pause menu panels, player profiles, the route preview and the move to offense. ToDefense and
 * Place are the shared steps, and OnScreen turns a world object's position into the coordinates
 * Host.Drag takes. The last case calls Defense_player's curve and route methods directly.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DefenseTests
{
	// Vs the computer, the computer wins the toss: you plan the defense.
	public static void ToDefense()
	{
		Game.Start("02_MainMenu_scene");
		Host.Tap("1 PLAYER");
		Game.Find<CoinToss_GUI>().playerOneWon = false;
		Host.Tap("Continue");
		Game.WaitFor("Defense_scene", 4);
		Host.Wait(0.1f);
	}

	/// <summary>
	/// WorldToScreenPoint counts y up from the bottom while GUI y counts down from the top, so on a
	/// screen 480 high a point at 100 becomes 380.
	/// </summary>
	static Vector2 OnScreen(string name)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
		return new Vector2(p.x, Screen.height - p.y);
	}

	static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

	// Drags an icon to a point, then draws its route from beside it.
	public static void Place(string icon, float x, float y, float routeX, float routeY)
	{
		Vector2 from = OnScreen(icon);
		Host.Drag(from.x, from.y, x, y);
		Host.Drag(x + 10, y, routeX, routeY, 0.4f);
	}

	[Fact]
	public void ReadyStartsTheSixtySecondTimer()
	{
		ToDefense();
		Assert.True(Game.Shows("You're up!"));
		Host.Wait(1);
		Assert.Equal(60, GameState.instance.getDefenseTimeRemaining());
		Host.Tap("Ready!");
		Assert.False(Game.Shows("You're up!"));
		Host.Tap("");
		Assert.Equal("DefensePreview_scene", Game.Scene);
		Assert.InRange(GameState.instance.getDefenseTimeRemaining(), 59, 59.95f);
	}

	[Fact]
	public void BuyingPlacesADefenderOnTheTableForItsPriceAndRefundsOneDroppedOff()
	{
		// Prices come out of 4 points: the flyer costs 3, leaving 1 pts, so the bacon back at 2 is
		// greyed and its drag adds nothing, while the safety at 1 stays white. After the safety is
		// dropped near the left edge at x 5, no active defender remains and all 4 points show
		// again.
		ToDefense();
		Host.Tap("Ready!");
		Vector2 flyer = OnScreen("Defense_Flyer_prefab");
		Host.Drag(flyer.x, flyer.y, 200, 250);
		GameObject placed = Tagged("D_Active").Single();
		Assert.Equal(3, placed.transform.position.y);
		Assert.True(Game.Shows("1 pts"));
		Assert.Equal(Color.gray, GameObject.Find("Defense_BaconBack_prefab").renderer.material.color);
		Assert.Equal(Color.white, GameObject.Find("Defense_Safety_prefab").renderer.material.color);

		Vector2 bacon = OnScreen("Defense_BaconBack_prefab");
		Host.Drag(bacon.x, bacon.y, 100, 250);
		Assert.True(Game.Shows("1 pts"));
		Assert.Single(Tagged("D_Active"));

		Vector2 safety = OnScreen("Defense_Safety_prefab");
		Host.Drag(safety.x, safety.y, 5, 250);
		Assert.Empty(Tagged("D_Active"));
		Assert.True(Game.Shows("4 pts"));
	}

	[Fact]
	public void ADragBesideThePlacedDefenderDrawsItsCappedRouteAndDoneWaitsForIt()
	{
		// DONE does nothing while the placed safety has no route. The route drag starts 10 pixels
		// right of it and turns it from D_Active into D_Purchased, and its drawn line is held to
		// between 36 and 45 units.
		ToDefense();
		Host.Tap("Ready!");
		Vector2 safety = OnScreen("Defense_Safety_prefab");
		Host.Drag(safety.x, safety.y, 100, 250);
		Host.Wait(0.1f);
		Assert.True(GameObject.Find("Range").renderer.enabled);
		Host.Tap("DONE");
		Assert.Equal("Defense_scene", Game.Scene);

		Host.Drag(110, 250, 110, 50, 0.5f);
		GameObject placed = Tagged("D_Purchased").Single();
		var player = placed.GetComponent<Defense_player>();
		Assert.True(player.path.Length > 3);
		float length = 0;
		for (int i = 1; i < player.linePoints.Count; i++) length += Vector3.Distance(player.linePoints[i - 1], player.linePoints[i]);
		Assert.InRange(length, 36, 45);
		Assert.False(GameObject.Find("Range").renderer.enabled);
	}

	[Fact]
	public void DoneSavesTheDefenseAndTheOffenseFacesIt()
	{
		// Two defenders are saved with their paths kept as Vector3 arrays, and the turn passes
		// from player one. In the offense, each Defender starts at its own path's first point and
		// moves within a second of Ready.
		ToDefense();
		Host.Tap("Ready!");
		Place("Defense_Safety_prefab", 100, 250, 110, 150);
		Place("Defense_Flyer_prefab", 220, 250, 230, 300);
		Host.Tap("DONE");
		Host.Wait(0.5f);
		var positions = GameState.instance.getDefensivePositions();
		Assert.Equal(new[] { "fizzyflyer", "sausagesafety" }, positions.Select(p => (string)p["playerType"]).OrderBy(t => t));
		Assert.All(positions, p => Assert.True(((Vector3[])p["path"]).Length > 3));
		Assert.False(GameState.instance.currentPlayerIsPlayerOne());
		Game.WaitFor("Offense_scene", 4);
		Host.Wait(0.1f);
		var defenders = Tagged("Defender").Select(d => d.GetComponent<Offense_player>()).ToList();
		Assert.Equal(2, defenders.Count);
		Vector3 start = defenders[0].transform.position;
		Assert.Equal(((Vector3[])positions.First(p => (string)p["playerType"] == defenders[0].playerType)["path"])[0], start);
		Assert.True(Game.Shows("It's the computer's turn!"));
		Host.Tap("Ready!");
		Host.Wait(1);
		Assert.NotEqual(start, defenders[0].transform.position);
	}

	[Fact]
	public void TheTimerFlickersUnderFifteenSecondsAndTimesUpLeadsToOffense()
	{
		// Two paused seconds do not count, so after 44 more the warning has not started. One more
		// second starts the looping ding, and the timer bar drawn at y 48 is 70 to 80 wide;
		// fifteen seconds later the time is up.
		ToDefense();
		Host.Tap("Ready!");
		Host.Tap("topMenuBtn");
		Assert.True(GameState.instance.isGamePaused());
		Host.Wait(2);
		Host.Tap("RESUME GAME");
		Assert.False(GameState.instance.isGamePaused());
		Host.Wait(44);
		var audio = Camera.main.audio;
		Assert.Null(audio.clip);
		Host.Wait(1);
		Assert.Equal("ding", audio.clip.name);
		Assert.True(audio.loop);
		Drawn bar = GUI.lastFrame.Last(c => c.kind == "Texture" && c.rect.y == 48 && c.rect.width < 320);
		Assert.InRange(bar.rect.width, 70, 80);
		Host.Wait(15);
		Assert.True(Game.Shows("TIMES UP!"));
		Host.Tap("Continue to Offense");
		Game.WaitFor("Offense_scene", 4);
		Assert.False(GameState.instance.currentPlayerIsPlayerOne());
	}

	[Fact]
	public void TheMenuOpensTheQuitPopupSoundOptionsAndInstructions()
	{
		// Back from sound options returns to the still-enabled defense GUI with the menu open.
		// While the instructions show, Camera.main finds no camera and reads as false.
		ToDefense();
		Host.Tap("Ready!");
		Host.Tap("topMenuBtn");
		Host.Tap("SOUND OPTIONS");
		Assert.True(Game.Shows("BACKGROUND MUSIC"));
		Host.Tap("back_btn");
		Assert.True(Game.Find<Defense_GUI>().enabled);
		Assert.True(Game.Shows("INSTRUCTIONS"));
		Host.Tap("INSTRUCTIONS");
		Assert.False(Camera.main);
		Host.Tap("OK GOT IT");
		Assert.True(Game.Find<Defense_GUI>().enabled);
		Assert.Equal("Defense_scene", Game.Scene);

		Host.Tap("MAIN MENU");
		Assert.True(Game.Shows("GIVING UP?"));
		Host.Tap("Cancel");
		Assert.False(Game.Shows("GIVING UP?"));
		Assert.False(Game.Find<Defense_GUI>().isMenuOpen || Game.Find<Defense_GUI>().isQuitPopupOpen);
		Assert.False(GameState.instance.isGamePaused());

		// A stored down result lets the check show that QUIT clears the down results and unpauses
		// the game.
		GameState.instance.addDownResult(new Hashtable { { "result", "TIMED OUT" }, { "powerups", "NONE" } });
		Host.Tap("topMenuBtn");
		Host.Tap("MAIN MENU");
		Host.Tap("QUIT");
		Assert.Equal("02_MainMenu_scene", Game.Scene);
		Assert.Empty(GameState.instance.getDownResults());
		Assert.False(GameState.instance.isGamePaused());
	}

	[Fact]
	public void PlayerProfilesOpenAndCloseTheDrawer()
	{
		// Profiles show prices in both the plural 3 pts and singular 1 pt forms, and the same
		// button closes the drawer.
		ToDefense();
		Host.Tap("Ready!");
		Host.Tap("PLAYER PROFILES");
		Assert.True(Game.Shows("FIZZY FLYER"));
		Assert.True(Game.Shows("3 pts"));
		Assert.True(Game.Shows("1 pt"));
		Assert.True(Game.Shows("He has the ability to intercept the ball if it touches him."));
		Host.Tap("PLAYER PROFILES");
		Assert.False(Game.Shows("FIZZY FLYER"));
	}

	[Fact]
	public void ThePreviewWalksTheRoutesAndReturnsToThePlanOrGoesOn()
	{
		// The preview moves the first Defender within a second and offers a replay after 10
		// seconds. Going back keeps both purchases, with 2 pts left of 4.
		ToDefense();
		Host.Tap("Ready!");
		Place("Defense_Safety_prefab", 100, 250, 110, 150);
		Place("Defense_Tackle_prefab", 220, 250, 230, 300);
		Host.Tap("");
		Assert.Equal("DefensePreview_scene", Game.Scene);
		Host.Wait(0.5f);
		var walker = Tagged("Defender")[0];
		Vector3 start = walker.transform.position;
		Host.Wait(0.5f);
		Assert.NotEqual(start, walker.transform.position);
		Host.Wait(10);
		Assert.True(Game.Shows("Replay Preview"));
		Host.Tap("Replay Preview");
		Assert.False(Game.Shows("Replay Preview"));
		Host.Wait(10);
		Host.Tap("Back to Defensive Plan");
		Assert.Equal("Defense_scene", Game.Scene);
		Host.Wait(0.1f);
		Assert.Equal(2, Tagged("D_Purchased").Length);
		Assert.True(Game.Shows("2 pts"));
		Host.Tap("Ready!");
		Host.Tap("");
		Host.Wait(10);
		Host.Tap("Continue to Offense");
		Assert.False(GameState.instance.currentPlayerIsPlayerOne());
		Game.WaitFor("Offense_scene", 4);
	}

	[Fact]
	public void RoutesAreSmoothedThreePointsADrawnPointAndCappedInLength()
	{
		// Three points with both counts 3 give nine, keeping the first and last, and a zero count
		// gives none. With maxPathLength 4, the fourth drawn point at z 130 is left out: the route
		// ends at z 120 with nine points, as three smoothed points would give.
		ToDefense();
		var player = GameObject.Find("Defense_Safety_prefab").GetComponent<Defense_player>();
		var points = new List<Vector3> { new Vector3(0, 3, 100), new Vector3(0, 3, 110), new Vector3(10, 3, 110) };
		Vector3[] curve = player.MakeSmoothCurve(points, 3, 3);
		Assert.Equal(9, curve.Length);
		Assert.Equal(points[0], curve[0]);
		Assert.Equal(points[2], curve[8]);
		Assert.Empty(player.MakeSmoothCurve(points, 0, 3));

		player.maxPathLength = 4;
		player.linePoints = new List<Vector3> { new Vector3(0, 3, 100), new Vector3(0, 3, 110), new Vector3(0, 3, 120), new Vector3(0, 3, 130) };
		player.drawRouteLine();
		Assert.Equal(9, player.path.Length);
		Assert.Equal(120, player.path[8].z);
	}
}
