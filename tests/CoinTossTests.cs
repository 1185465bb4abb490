/*
 * Drives the menus with the host's taps and waits, fixes the coin toss by setting
 * CoinToss_GUI.playerOneWon before the result shows, and checks which scene comes next and what
 * GameState holds in one-player and pass-and-play games. A last case parses all 20 stored
 * defensive setups and checks their cost and routes. It then writes the current defense twice to a
 * temporary file to see that both saves are kept. Each case starts from the main menu through
 * Game.Start.
 */
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CoinTossTests
{
	/// <summary>
	/// The toss result is set right after the menu tap and before the 0.1 second wait, so the drawn
	/// text already reflects it; both outcomes first lead to Loading_scene.
	/// </summary>
	static void Toss(string menuButton, bool playerOneWins)
	{
		Game.Start("02_MainMenu_scene");
		Host.Tap(menuButton);
		Game.Find<CoinToss_GUI>().playerOneWon = playerOneWins;
		Host.Wait(0.1f);
		Assert.True(Game.Shows(playerOneWins ? "YOU WON THE TOSS!" : "COMPUTER WON THE TOSS!"));
		Host.Tap("Continue");
		Assert.Equal("Loading_scene", Game.Scene);
	}

	[Fact]
	public void WinningTheTossVsTheComputerLeadsToOffenseAgainstAStoredDefense()
	{
		Toss("1 PLAYER", true);
		// After 2.5 seconds the game is still loading, and Offense_scene comes within one more
		// second with a defense already taken from the stored setups.
		Host.Wait(2.5f);
		Assert.Equal("Loading_scene", Game.Scene);
		Game.WaitFor("Offense_scene", 1);
		Assert.NotEmpty(GameState.instance.getDefensivePositions());
		Assert.False(GameState.instance.getIsComputerOnOffense());
		Host.Wait(0.1f);
		Assert.True(Game.Shows("You're up!"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void LosingTheTossVsTheComputerLeadsToPlanningTheDefense()
	{
		Toss("1 PLAYER", false);
		// Up to 4 seconds are allowed for Defense_scene; with the computer on offense, player one
		// plans and no positions exist yet.
		Game.WaitFor("Defense_scene", 4);
		Assert.True(GameState.instance.getIsComputerOnOffense());
		Assert.True(GameState.instance.currentPlayerIsPlayerOne());
		Assert.Empty(GameState.instance.getDefensivePositions());
	}

	// PASS AND PLAY with Ann and Ben, the toss fixed, through to the first defense.
	public static void PassAndPlay(bool annWins)
	{
		Game.Start("02_MainMenu_scene");
		Host.Tap("PASS AND PLAY");
		Game.WaitFor("EnterName_scene", 1);
		Host.Wait(0.1f);
		Host.Tap("Enter Name");
		Host.Type("Ann");
		Host.Tap("Next");
		Host.Tap("Enter Name");
		Host.Type("Ben");
		Host.Tap("Next");
		Game.WaitFor("05_CoinToss_scene", 1);
		Host.Wait(0.1f);
		Game.Find<CoinToss_GUI>().playerOneWon = annWins;
		Host.Wait(0.1f);
		Assert.True(Game.Shows(annWins ? "Ann WON THE TOSS!" : "Ben WON THE TOSS!"));
		Host.Tap("Continue");
		Game.WaitFor("Defense_scene", 4);
	}

	[Fact]
	public void PassAndPlayTossLeavesTheLoserToPlanTheDefense()
	{
		// With Ann winning, Ben, as player two, is the one shown planning the defense.
		PassAndPlay(true);
		Assert.False(GameState.instance.currentPlayerIsPlayerOne());
		Host.Wait(0.1f);
		Assert.True(Game.Shows("Ben, you're up!"));
	}

	[Fact]
	public void EveryStoredDefenseIsAffordableWithKnownPlayersAndRoutes()
	{
		Game.Start("02_MainMenu_scene");
		// These are the same prices as the defender table the scenes use, and each setup must cost
		// at most 4.
		var prices = new Hashtable { { "sausagesafety", 1 }, { "originaltackle", 1 }, { "baconback", 2 }, { "wingman", 2 }, { "fizzyflyer", 3 } };
		for (int i = 1; i <= 20; i++)
		{
			Hashtable setup = JSONUtils.ParseJSON(MultiPlayerManager.instance.readDefensiveSetup(i));
			// The cast holds because the JSON parser returns a non-empty array of objects as
			// Hashtable[]. Each route must start at the defender's position and lie inside x -60
			// to 60 and z 40 to 180.
			var players = (Hashtable[])setup["defensive_positions"];
			Assert.NotEmpty(players);
			Assert.True(players.Sum(p => (int)prices[(string)p["playerType"]]) <= 4);
			foreach (Hashtable p in players)
			{
				Vector3[] path = MultiPlayerManager.instance.stringToVector3Array((string)p["path"]);
				Assert.True(path.Length >= 2);
				Assert.Equal(MultiPlayerManager.instance.stringToVector3((string)p["position"]), path[0]);
				Assert.InRange(path[0].x, -60, 60);
				Assert.InRange(path[0].z, 40, 180);
			}
		}
		MultiPlayerManager.instance.read();
		Assert.NotEmpty(GameState.instance.getDefensivePositions());

		// a defense played is saved to the setup file after the ones already there
		MultiPlayerManager.instance.fileName = Path.Combine(Path.GetTempPath(), "tailgate-setups-" + System.Guid.NewGuid() + ".txt");
		MultiPlayerManager.instance.write();
		MultiPlayerManager.instance.write();
		Hashtable saved = JSONUtils.ParseJSON(File.ReadAllText(MultiPlayerManager.instance.fileName));
		File.Delete(MultiPlayerManager.instance.fileName);
		Assert.Equal(new[] { "Setup-1", "Setup-2" }, saved.Keys.Cast<string>().OrderBy(k => k));
		var positions = (Hashtable[])((Hashtable)saved["Setup-2"])["defensive_positions"];
		Assert.Equal(GameState.instance.getDefensivePositions().Select(p => (string)p["playerType"]), positions.Select(p => (string)p["playerType"]));
	}
}
