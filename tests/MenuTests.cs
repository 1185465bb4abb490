/*
 * Drives the front-end scenes with simulated taps, drags and typing, and checks which scene loads
 * and what GameState records. The cases cover splash timing, the main and game menus, name entry,
 * sound levels stored in PlayerPrefs, and the scrolling instructions and info screens. Every case
 * begins with Game.Start, so each runs against a fresh prefs file.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashFliesTheBlimpInThenOpensTheMainMenuAfterFiveSecondsOrATap()
	{
		Game.Start("00_Splash_scene");
		// The blimp is drawn as a GUI item labelled "blimp"; a smaller x one second later shows it
		// moving left across the screen.
		float x = GUI.lastFrame.First(c => c.text == "blimp").rect.x;
		Host.Wait(1);
		Assert.True(GUI.lastFrame.First(c => c.text == "blimp").rect.x < x);
		// At 4.5 s the splash is still up, and by 5.1 s the main menu has loaded, so the switch
		// happens between those two points.
		Host.Wait(3.5f);
		Assert.Equal("00_Splash_scene", Game.Scene);
		Host.Wait(0.6f);
		Assert.Equal("02_MainMenu_scene", Game.Scene);
		Assert.True(GameState.instance != null && MultiPlayerManager.instance != null);

		Game.Start("00_Splash_scene");
		// A tap anywhere skips the rest of the wait and loads the main menu within the same call.
		Host.TapAt(160, 240);
		Assert.Equal("02_MainMenu_scene", Game.Scene);
	}

	[Fact]
	public void MainMenuStartsAGameOrOpensTheSettingsScreens()
	{
		Game.Start("02_MainMenu_scene");
		Host.Tap("1 PLAYER");
		Assert.Equal("05_CoinToss_scene", Game.Scene);
		// Starting a game destroys the menu music, but opening sound options further down keeps
		// the very same MainMenuMusic object.
		Assert.Null(Game.Find<MainMenuMusic>());
		Assert.Equal(GameType.GameTypeVsComp, GameState.instance.getGameType());

		Game.Start("02_MainMenu_scene");
		Host.Tap("PASS AND PLAY");
		Assert.Equal(GameType.GameTypePassAndPlay, GameState.instance.getGameType());
		Assert.Equal("02_MainMenu_scene", Game.Scene);
		// Pass and play records the game type at once but stays on the menu; the name entry scene
		// must follow within 0.3 s.
		Game.WaitFor("EnterName_scene", 0.3f);

		Game.Start("02_MainMenu_scene");
		Host.Tap("PLAY A FRIEND");
		Assert.Equal("02_MainMenu_scene", Game.Scene);
		MainMenuMusic music = Game.Find<MainMenuMusic>();
		Host.Tap("settingsOff");
		Host.Tap("SOUND OPTIONS");
		Assert.Equal("08_SoundOptions_scene", Game.Scene);
		Assert.Same(music, Game.Find<MainMenuMusic>());
		// The menu is stored as the previous scene so sound options knows where its back button
		// returns.
		Assert.Equal("02_MainMenu_scene", GameState.instance.getPreviousScene());

		Game.Start("02_MainMenu_scene");
		Host.Tap("settingsOff");
		Host.Tap("INSTRUCTIONS");
		Assert.Equal("04_Instructions_scene", Game.Scene);
	}

	[Fact]
	public void GameMenuLoadsTheCoinTossByIndex()
	{
		Game.Start("03_GameMenu_scene");
		Host.Tap("1 Player");
		// 1 Player is checked by build index 5 and Pass And Play by the scene name.
		Assert.Equal(5, Application.loadedLevel);
		Game.Start("03_GameMenu_scene");
		Host.Tap("Pass And Play");
		Assert.Equal("05_CoinToss_scene", Game.Scene);
	}

	[Fact]
	public void NameEntryRefusesBlankAndPlaceholderNamesAndKeepsSevenLetters()
	{
		Game.Start("EnterName_scene");
		Host.Tap("Next");
		Assert.True(Game.Shows("*Enter a valid name*"));
		Host.Tap("Enter Name");
		Host.Type("Alexandra");
		Host.Tap("Next");
		// "Alexandra" is cut to its first seven letters, and the screen moves on to player 2 with
		// the error cleared.
		Assert.Equal("Alexand", GameState.instance.getPlayerOneName());
		Assert.True(Game.Shows("PLAYER 2"));
		Assert.False(Game.Shows("*Enter a valid name*"));
		Host.Tap("Next");
		Assert.True(Game.Shows("*Enter a valid name*"));
		Host.Tap("Enter Name");
		Host.Type("Bo");
		Host.Tap("Next");
		Assert.Equal("Bo", GameState.instance.getPlayerTwoName());
		// After the second name the scene stays briefly, then the coin toss loads within 0.3 s.
		Assert.Equal("EnterName_scene", Game.Scene);
		Game.WaitFor("05_CoinToss_scene", 0.3f);

		Game.Start("EnterName_scene");
		Host.Tap("Enter Name");
		// Spaces alone count as a blank name: the error shows and the screen stays on player 1.
		Host.Type("   ");
		Host.Tap("Next");
		Assert.True(Game.Shows("*Enter a valid name*"));
		Assert.True(Game.Shows("PLAYER 1"));
		Host.Tap("back_btn");
		Assert.Equal("02_MainMenu_scene", Game.Scene);
	}

	[Fact]
	public void SoundLevelsAreSavedAppliedAndKeptAcrossARestart()
	{
		Game.Start("02_MainMenu_scene");
		Host.Tap("settingsOff");
		Host.Tap("SOUND OPTIONS");
		var sliders = GUI.lastFrame.Where(c => c.kind == "Slider").ToList();
		// Dragging from the slider's left edge to 80% of its width gives music level 8; the full
		// button for effects gives level 10.
		Host.Drag(sliders[0].rect.x + 1, sliders[0].rect.y + 7, sliders[0].rect.x + sliders[0].rect.width * 0.8f, sliders[0].rect.y + 7);
		Assert.Equal(8, GameState.instance.getCurrentMusicLevel());
		Host.TapAt(sliders[1].rect.x + sliders[1].rect.width / 2, sliders[1].rect.y + 7);
		// Touching the effects slider plays the sample sound so the new level can be heard.
		Assert.True(Game.Find<SoundOptions_GUI>().fxSample.audio.isPlaying);
		var buttons = GUI.lastFrame.Where(c => c.text == "soundFull").ToList();
		Host.TapAt(buttons[1].rect.x + 5, buttons[1].rect.y + 5);
		Assert.Equal(10, GameState.instance.getCurrentSoundLevel());
		// Mute takes effect at once: music level 0 and the Music object at volume 0, while the
		// effects sample stays at volume 1.
		Host.TapAt(GUI.lastFrame.First(c => c.text == "soundMute").rect.x + 5, GUI.lastFrame.First(c => c.text == "soundMute").rect.y + 5);
		Assert.Equal(0, GameState.instance.getCurrentMusicLevel());
		Assert.Equal(0, GameObject.Find("Music").audio.volume);
		Assert.Equal(1, Game.Find<SoundOptions_GUI>().fxSample.audio.volume);
		Host.Tap("back_btn");
		Assert.Equal("02_MainMenu_scene", Game.Scene);

		// Restarting through Scenes.Start rather than Game.Start keeps the same prefs path, so the
		// levels 10 and 0 must be read back from that saved file.
		string prefs = PlayerPrefs.path;
		Scenes.Start("02_MainMenu_scene");
		Host.Wait(0.1f);
		Assert.Equal(prefs, PlayerPrefs.path);
		Assert.Equal(10, GameState.instance.getCurrentSoundLevel());
		Assert.Equal(0, GameState.instance.getCurrentMusicLevel());
	}

	[Fact]
	public void InstructionsScrollBySwipingAndReturnToTheMainMenu()
	{
		Game.Start("04_Instructions_scene");
		Host.Drag(160, 450, 160, 50);
		Host.Drag(160, 450, 160, 50);
		Host.Drag(160, 450, 160, 50);
		// Three 400-pixel swipes would add up to 1200, but the offset stops at 1032, and the OK
		// button then lies within the 480-pixel-high screen.
		Assert.Equal(1032, Game.Find<Instructions_GUI>().scrollPosition.y);
		Drawn ok = GUI.lastFrame.First(c => c.text == "OK GOT IT");
		Assert.True(ok.rect.y < 480);
		Host.Tap("OK GOT IT");
		Assert.Equal("02_MainMenu_scene", Game.Scene);
	}

	[Fact]
	public void InfoScrollsByDraggingAndGoesBack()
	{
		Game.Start("01_Info_scene");
		Host.Drag(160, 400, 160, 300);
		// A single 100-pixel upward drag scrolls the info text by exactly 100.
		Assert.Equal(100, Game.Find<Info_GUI>().scrollPosition.y);
		Host.Tap("back_btn");
		Assert.Equal("02_MainMenu_scene", Game.Scene);
	}
}
