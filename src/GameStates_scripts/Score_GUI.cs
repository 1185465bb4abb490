/*
 * Shows the end-of-game score screen and records the game's results. Start runs once: it builds
 * the label colours, adds one to the games-played count and reports each achievement whose
 * condition holds for the final scores. OnGUI then redraws every frame. It picks the winner and
 * loser names and points according to the game type, with multiplayer games overriding that
 * choice. It lays the rows out from screen-size ratios and offers a main-menu button that clears
 * the results before loading the menu scene.
 */
using UnityEngine;

[System.Serializable]
public class Score_GUI : MonoBehaviour {
	
	// score GUI GUI Styles
	public GUIStyle mainBtnStyle;
	public GUIStyle mainBtnLblStyle;
	public GUIStyle socialBtnStyle;
	public GUIStyle playerLblStyle;
	public GUIStyle headerLblStyle;
	
	// GUI Content
	public GUIContent mainMenuContent;
	public GUIContent statsContent;
	public GUIContent facebookContent;
	public GUIContent twitterContent;
	public GUIContent gamecenterContent;
	
	// textures
	public Texture bg;	
	public Texture logo; 
	public Texture header;
	public Texture socialBG;
	
	/// <summary>
	/// Logo side length as a fraction of screen height; with a 480 px tall screen the logo is 96 px
	/// square.
	/// </summary>
	private float logoHeight = 0.2f;
	
	/// <summary>
	/// Top of the main-menu button as a fraction of screen height.
	/// </summary>
	private float buttonY = 0.55f;
	
	private int contentWidth = 320;
	private int buttonHeight = 60; 
	
	private float textX = 0.25f;
	
	/// <summary>
	/// These four colours are public, but Start overwrites them, so values set in the inspector are
	/// replaced at runtime.
	/// </summary>
	public Color darkGray;
	public Color lightGray;
	public Color darkBlue;
	public Color lightBlue;
	
	// Use this for initialization
	public void  Start (){
		// Create color variables
		darkGray = Color.white;
		// Dividing by 255f, not 255, keeps the division in floating point; integer division would
		// give 0.
		darkGray.r = 48/255f;
		darkGray.g = 48/255f;
		darkGray.b = 48/255f;
		
		// Colour is a struct, so lightGray gets its own copy and lowering its alpha leaves
		// darkGray opaque.
		lightGray = darkGray;
		lightGray.a = 0.65f;
		
		darkBlue = Color.white;
		darkBlue.r = 59/255f;
		darkBlue.g = 89/255f;
		darkBlue.b = 152/255f;
		
		lightBlue = darkBlue;
		lightBlue.a = 0.65f;
		
		// update the stats
		GameState.instance.incrementGamesPlayed();
		
		// The stats and achievement checks below run once per scene load, because they sit in
		// Start rather than in OnGUI.
		if (GameState.instance.allPowerupsUsed()) { 
			MultiPlayerManager.instance.ReportAchievement("all_pu");
		}
		
		// True when player one scored 0 and player two did not, outside vs-computer games, or when
		// player one scored and player two scored 0, in any game type.
		bool attainedSO = ((GameState.instance.getPlayerOneScore() == 0 && GameState.instance.getPlayerTwoScore() != 0 && GameState.instance.getGameType() != GameType.GameTypeVsComp) || (GameState.instance.getPlayerOneScore() != 0 && GameState.instance.getPlayerTwoScore() == 0));
		if (attainedSO) { 
			MultiPlayerManager.instance.ReportAchievement("SO");
		}
		
		
		// The equality test reports only on the game where the count read after the increment is
		// exactly 25; the 50-game check below works the same way.
		bool played25games = (GameState.instance.getGamesPlayed() == 25);
		if (played25games) { 
			MultiPlayerManager.instance.ReportAchievement("25_GP");
		}
		
		bool played50games = (GameState.instance.getGamesPlayed() == 50);
		if (played50games) { 
			MultiPlayerManager.instance.ReportAchievement("50_GP");
		}
		
		// A tie does not count as a win here, because the comparison is strict.
		bool wonSinglePlayerGame = (GameState.instance.getPlayerOneScore() > GameState.instance.getPlayerTwoScore() && GameState.instance.getGameType() == GameType.GameTypeVsComp);
		if (wonSinglePlayerGame) { 
			MultiPlayerManager.instance.ReportAchievement("1_GW");
		
		}
		
	}
		
	// MonoBehavior : Update
	public void Update (){
		
	}
	
	// MonoBehavior : OnGUI - display the final score screen
	public void OnGUI (){ 
		
		// get width based on HxW ratio
		float buttonHeight = 0.125f*Screen.height;
		// Buttons keep a 5.4:1 width-to-height ratio. On an 800x480 screen the height is 60 and
		// the width is 324. On a 480x800 screen the width of 540 would overflow, so it is clamped
		// to 480 and the height becomes about 88.9.
		float buttonWidth = 5.4f * buttonHeight;
		
		if (buttonWidth > Screen.width) { 
			buttonWidth = Screen.width;
			buttonHeight = buttonWidth/5.4f;
		}
		
		float textPercent = 0.25f;
		
		// background
		Rect backgroundSource = new Rect(0, 0, Screen.width, Screen.height);		
		GUI.DrawTexture(backgroundSource, bg, ScaleMode.ScaleAndCrop, true);
		
		// header
		Rect headerSource = new Rect(0, 0, Screen.width, Screen.height*0.1f);
		GUI.DrawTexture(headerSource, header, ScaleMode.StretchToFill, true);
		// The header font is three quarters of the header bar's height, and the label is moved
		// down a quarter of that height. On a 480 px screen the bar is 48 px, the font 36 and the
		// label y 12.
		headerLblStyle.fontSize = (int)(headerSource.height*3/4);
		headerSource.y = headerSource.height/4;

		MultiPlayerManager multiManger = MultiPlayerManager.instance;
		
		// "OPPONENT FORFEITED" shows only when the multiplayer manager reports the QUIT play
		// state.
		if (multiManger.isMultiplayerGame() && multiManger.getPlayState() == (int)PlayStates.QUIT) { 
			
			GUI.Label(headerSource, "OPPONENT FORFEITED", headerLblStyle);
			
		}
		else { 
			GUI.Label(headerSource, "FINAL SCORE", headerLblStyle);
		}
		
		
		// logo
		float yOffset = 5;
		float logoSide = Screen.height*logoHeight;
		Rect logoSource = new Rect((Screen.width-logoSide)/2, headerSource.height + yOffset, logoSide, logoSide);
		GUI.DrawTexture(logoSource, logo, ScaleMode.ScaleToFit, true);
		 
		
		// scores
		int p1Score = GameState.instance.getPlayerOneScore();
		int p2Score = GameState.instance.getPlayerTwoScore();
		string winnerName = null;
		string loserName = null;
		int winnerPts = 0; 
		int loserPts = 0; 
	 
		
		if (GameState.instance.getGameType() == GameType.GameTypeVsComp) {
			
			// winner - loser - name
			winnerName = (p1Score > p2Score) ? "YOU" : "COMPUTER" ;
			loserName = (winnerName == "YOU") ? "COMPUTER" : "YOU";
			
			// winner - loser - pts		
			winnerPts = (winnerName == "YOU") ? p1Score : p2Score;
			loserPts = (winnerName == "YOU") ? p2Score : p1Score;
			
			
		}
		else if (GameState.instance.getGameType() == GameType.GameTypePassAndPlay) { 
			
			// winner - loser - name
			winnerName = (p1Score > p2Score) ? GameState.instance.getPlayerOneName() : GameState.instance.getPlayerTwoName() ;
			loserName = (winnerName == GameState.instance.getPlayerOneName()) ? GameState.instance.getPlayerTwoName() : GameState.instance.getPlayerOneName();
						
			// winner - loser - pts		
			winnerPts = (winnerName == GameState.instance.getPlayerOneName() ) ? p1Score : p2Score;
			loserPts = (winnerName == GameState.instance.getPlayerOneName() ) ? p2Score : p1Score;
			
			
		}
		else { 
			
			// winner - loser - name
			winnerName = (p1Score > p2Score) ? "PLAYER 1" : "PLAYER 2" ;
			loserName = (winnerName == "PLAYER 1") ? "PLAYER 2" : "PLAYER 1";
			
			// winner - loser - pts		
			winnerPts = (winnerName == "PLAYER 1") ? p1Score : p2Score;
			loserPts = (winnerName == "PLAYER 1") ? p2Score : p1Score;
			
			
		}
		
		// uses game center or game play services
		if (multiManger.isMultiplayerGame()) { 
			
			string youStr = "YOU";
			string oppName = multiManger.getOpponentPlayerDisplayName();
			
			// Ties go to player one's side because of >=. The local player is "YOU" when their
			// side has the higher score, otherwise the opponent's display name is used.
			winnerName = ((p1Score >= p2Score) == GameState.instance.currentPlayerIsPlayerOne()) ? youStr : oppName;
			winnerPts = (p1Score >= p2Score) ? p1Score : p2Score;
			
			
			loserName = (winnerName == youStr) ? oppName : youStr;
			loserPts = (p1Score >= p2Score) ? p2Score : p1Score;
			
		}
		
		// update text  
		float nameLabelw = 0.8f*buttonWidth;
		// Each row is 80% of the button width. The name takes the left 75% and the score the right
		// 25%, and the first row starts 5% of screen height below the logo.
		Rect nameSource = new Rect((Screen.width-nameLabelw)/2, logoSource.y+logoSource.height + Screen.height*0.05f, nameLabelw*0.75f, Screen.height*0.08f);
		// The shared label style is mutated before each label, so the colour and alignment must be
		// set again for every row.
		playerLblStyle.normal.textColor = darkGray;
		playerLblStyle.alignment = TextAnchor.UpperLeft;
		playerLblStyle.fontSize = (int)(nameSource.height*0.75f);
		GUI.Label(nameSource, winnerName, playerLblStyle);
		
		Rect scoreSource = new Rect(nameSource.x+nameSource.width, nameSource.y, nameLabelw*0.25f, nameSource.height);
		playerLblStyle.normal.textColor = darkBlue;
		playerLblStyle.alignment = TextAnchor.UpperRight;
		GUI.Label(scoreSource, ""+winnerPts, playerLblStyle);
		
		// The loser row sits directly under the winner row and is drawn in the translucent
		// colours.
		nameSource = new Rect((Screen.width-nameLabelw)/2, nameSource.y+nameSource.height, nameLabelw*0.75f, Screen.height*0.08f);
		playerLblStyle.normal.textColor = lightGray;
		playerLblStyle.alignment = TextAnchor.UpperLeft;
		GUI.Label(nameSource, loserName, playerLblStyle);
		
		scoreSource = new Rect(nameSource.x+nameSource.width, nameSource.y, nameLabelw*0.25f, nameSource.height);
		playerLblStyle.normal.textColor = lightBlue;
		playerLblStyle.alignment = TextAnchor.UpperRight;
		GUI.Label(scoreSource, ""+loserPts, playerLblStyle);
		
		// Buttons
		float buttonOriginal = Screen.height*buttonY; 
		Rect buttonSource = new Rect((Screen.width-buttonWidth)/2, buttonOriginal, buttonWidth, buttonHeight);
		
		// main menu button
		if (GUI.Button(buttonSource, mainMenuContent, mainBtnStyle)) {
		 
			
			// reset multiplayer
			GameState.instance.clearDownResults();
			
			Application.LoadLevel("02_MainMenu_scene");
		}
		// add text
		buttonSource.x = buttonSource.x + buttonWidth*textPercent;
		buttonSource.width = buttonSource.width- buttonWidth*textPercent;
		mainBtnLblStyle.padding.top = (int)(buttonHeight/4);
		mainBtnLblStyle.fontSize = (int)(buttonHeight/2);
		
		GUI.Label(buttonSource, mainMenuContent, mainBtnLblStyle);
	
		
		buttonOriginal += buttonHeight;
		buttonSource = new Rect((Screen.width-buttonWidth)/2, buttonOriginal, buttonWidth, buttonHeight);
		 
		// bg
		float socBGHeight = Screen.height - ( (buttonSource.y+buttonSource.height) + Screen.height*0.025f);
		float socBGY = Screen.height - socBGHeight; 
		GUI.DrawTexture(new Rect(0, socBGY, Screen.width, socBGHeight), socialBG, ScaleMode.StretchToFill, true);
		
		// sharing
		float sharingSide = socBGHeight/4; // border
		// Inside that background the square is offset by a quarter of the background height and is
		// half that height on each side.
		float gamecenterSide = socBGHeight/2; // normal 
		
		Rect gamecenterSource = new Rect( sharingSide, socBGY + (sharingSide), gamecenterSide, gamecenterSide);
		
	}
		 
}
