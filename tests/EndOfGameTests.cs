/*
 * Checks the end-of-game scenes by setting GameState directly instead of playing: the transition
 * panel, the win or lose screen, the final score and the stats. Setup starts from the main menu
 * and fills in names, scores and game type. Load opens a scene and waits 0.1 seconds so
 * GUI.lastFrame holds its drawn controls, which the cases search by text, kind and rect.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndOfGameTests
{
	static void Setup(GameType type, int playerOne, int playerTwo)
	{
		Game.Start("02_MainMenu_scene");
		GameState.instance.setGameType(type);
		GameState.instance.setPlayerOneName("Ann");
		GameState.instance.setPlayerTwoName("Ben");
		GameState.instance.setPlayerOneScore(playerOne);
		GameState.instance.setPlayerTwoScore(playerTwo);
	}

	static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Host.Wait(0.1f);
	}

	[Fact]
	public void TheTransitionPanelShowsTheQuarterNamesScoresAndTheLastDrive()
	{
		// Against the computer in the third quarter with two down results, the panel names the
		// quarter and both sides with their scores and lists the plays. The FIRE power-up is shown
		// by its powerupFire image, and two rows are left as --. In the pass-and-play case no
		// results are added, and four -- rows are drawn.
		Setup(GameType.GameTypeVsComp, 7, 3);
		GameState.instance.setCurrentQuarter(3);
		GameState.instance.setIsComputerOnOffense(true);
		GameState.instance.addDownResult(new Hashtable { { "result", "+12 Yards" }, { "powerups", "FIRE" } });
		GameState.instance.addDownResult(new Hashtable { { "result", "OUT OF BOUNDS" }, { "powerups", "NONE" } });
		Load("Transition_scene");
		foreach (string text in new[] { "1 PLAYER", "LOADING....", "3RD QUARTER", "YOU", "7", "COMPUTER", "3", "YOUR LAST PLAY", "+12 Yards", "OUT OF BOUNDS", "powerupFire" })
			Assert.True(Game.Shows(text), text);
		Assert.Equal(2, GUI.lastFrame.Count(c => c.text == "--"));

		Setup(GameType.GameTypePassAndPlay, 0, 6);
		GameState.instance.setCurrentQuarter(4);
		GameState.instance.setPlayer(Player.PlayerTwo);
		Load("Transition_scene");
		foreach (string text in new[] { "PASS AND PLAY", "4TH QUARTER", "Ann", "Ben", "BEN'S LAST PLAY" })
			Assert.True(Game.Shows(text), text);
		Assert.Equal(4, GUI.lastFrame.Count(c => c.text == "--"));

		// Rects count y downward, so the INSTRUCTIONS button's bottom edge must not go past the
		// menu background's.
		Game.Find<Transition_GUI>().isMenuOpen = true;
		Host.Wait(0.1f);
		Drawn menu = GUI.lastFrame.First(c => c.text == "menuBG"), last = GUI.lastFrame.First(c => c.text == "INSTRUCTIONS");
		Assert.True(last.rect.y + last.rect.height <= menu.rect.y + menu.rect.height);
	}

	[Fact]
	public void WinLoseNamesTheWinnerAndOpensTheScore()
	{
		// A 3-3 score is a tie even with the CPU winner flag set, and only a win shows the
		// sunburst. Against a friend, player two winning 10 to 3 sees YOU WON!.
		Setup(GameType.GameTypeVsComp, 10, 3);
		Load("WinLose_scene");
		Assert.True(Game.Shows("YOU WON!"));
		Assert.True(Game.Shows("sunburst"));

		Setup(GameType.GameTypeVsComp, 3, 3);
		GameState.instance.setIsCPUWinner(true);
		Load("WinLose_scene");
		Assert.True(Game.Shows("TIE GAME!"));
		Assert.False(Game.Shows("sunburst"));

		Setup(GameType.GameTypeVsComp, 0, 3);
		GameState.instance.setIsCPUWinner(true);
		Load("WinLose_scene");
		Assert.True(Game.Shows("YOU LOSE!"));

		Setup(GameType.GameTypeVsFriend, 3, 10);
		GameState.instance.setPlayer(Player.PlayerTwo);
		Load("WinLose_scene");
		Assert.True(Game.Shows("YOU WON!"));

		Setup(GameType.GameTypePassAndPlay, 0, 3);
		Load("WinLose_scene");
		Assert.True(Game.Shows("Ben WON!"));
		Setup(GameType.GameTypePassAndPlay, 6, 6);
		Load("WinLose_scene");
		Assert.True(Game.Shows("TIE GAME!"));
		Host.Tap("VIEW SCORE");
		Assert.Equal("Score_scene", Game.Scene);
	}

	[Fact]
	public void TheFinalScoreCountsTheGameAndReturnsToTheMainMenu()
	{
		// Labels are read from COMPUTER onward, so the computer's 10 comes before your 3. The
		// second score is loaded without Setup, and the games-played count goes to 2. Against a
		// friend, player two sees YOU with 10 first, then the opponent's display name.
		Setup(GameType.GameTypeVsComp, 3, 10);
		GameState.instance.addDownResult(new Hashtable { { "result", "FIELD GOAL!" }, { "powerups", "NONE" } });
		Load("Score_scene");
		Assert.True(Game.Shows("FINAL SCORE"));
		var labels = GUI.lastFrame.Where(c => c.kind == "Label").Select(c => c.text).ToList();
		Assert.Equal(new[] { "COMPUTER", "10", "YOU", "3" }, labels.Skip(labels.IndexOf("COMPUTER")).Take(4));
		Assert.Equal(1, GameState.instance.getGamesPlayed());
		Host.Tap("MAIN MENU");
		Assert.Equal("02_MainMenu_scene", Game.Scene);
		Assert.Empty(GameState.instance.getDownResults());

		GameState.instance.setGameType(GameType.GameTypePassAndPlay);
		GameState.instance.setPlayerOneName("Ann");
		GameState.instance.setPlayerTwoName("Ben");
		GameState.instance.setPlayerOneScore(14);
		GameState.instance.setPlayerTwoScore(7);
		Load("Score_scene");
		labels = GUI.lastFrame.Where(c => c.kind == "Label").Select(c => c.text).ToList();
		Assert.Equal(new[] { "Ann", "14", "Ben", "7" }, labels.Skip(labels.IndexOf("Ann")).Take(4));
		Assert.Equal(2, GameState.instance.getGamesPlayed());

		Setup(GameType.GameTypeVsFriend, 3, 10);
		GameState.instance.setPlayer(Player.PlayerTwo);
		Load("Score_scene");
		labels = GUI.lastFrame.Where(c => c.kind == "Label").Select(c => c.text).ToList();
		Assert.Equal(new[] { "YOU", "10", MultiPlayerManager.instance.getOpponentPlayerDisplayName(), "3" }, labels.Skip(labels.IndexOf("YOU")).Take(4));
	}

	[Fact]
	public void StatsToggleBetweenTheGameAndAllGamesAndShowGamesPlayed()
	{
		// Counts are drawn before their captions, so the label just before GAMES PLAYED is 1 after
		// one scored game. The tabs swap between the all-games and current-game rows; the
		// leaderboard button stays on Stats, and back returns to Score.
		Setup(GameType.GameTypeVsComp, 3, 10);
		Load("Score_scene");
		Load("Stats_scene");
		Assert.True(Game.Shows("MY STATS"));
		var labels = GUI.lastFrame.Where(c => c.kind == "Label").Select(c => c.text).ToList();
		Assert.Equal("1", labels[labels.IndexOf("GAMES PLAYED") - 1]);
		Host.Tap("CURRENT GAME");
		Assert.True(Game.Shows("POINTS SCORED"));
		Assert.False(Game.Shows("GAMES PLAYED"));
		Host.Tap("ALL GAMES");
		Assert.True(Game.Shows("GAMES PLAYED"));
		Host.Tap("leaderboard_btn");
		Assert.Equal("Stats_scene", Game.Scene);
		Host.Tap("back_btn");
		Assert.Equal("Score_scene", Game.Scene);
	}
}
