/*
 * Draws the screen shown between plays: the top bar, a banner, quarter and score rows, a continue
 * button and a leave button, the last down results, and an optional drop-down menu. Update runs
 * first in each frame and sets topBarHeight and opponentName, which every draw method in OnGUI
 * reads. OnGUI builds the flat-colour textures lazily through GUISetup, then picks a banner
 * message and button state from the multiplayer play state or the game type. It passes them to
 * transitionTo, which calls the section drawers in a fixed order. Scores, names, quarter and down
 * results are read from GameState and MultiPlayerManager each frame.
 */
using System;

using UnityEngine;

[Serializable]
public class Transition_GUI : MonoBehaviour
{
	/// The style for the white background of the "details" section
	private GUIStyle whiteBG;
	/// The white texture for the background for the "details" section
	private Texture2D whiteTexture;
	
	/// The style for the grey background of the "details" section
	private GUIStyle lightGreyBG;
	/// The grey texture for the background for the "details" section
	private Texture2D lightGreyTexture;
	
	/// The style for the grey background of the area above the 
	private GUIStyle darkGreyBG;
	/// The grey texture for the background of the area above the 
	private Texture2D darkGreyTexture;
	
	/// The style for the grey background of the area above the 
	private GUIStyle midDarkGreyBG;
	/// The grey texture for the background of the area above the 
	private Texture2D midDarkGreyTexture;
	
	/// The style for the background of the active play button
	private GUIStyle buttonActiveBG;
	/// The green texture for the background of the active play button
	private Texture2D buttonActiveTexture;
	
	/// <summary>
	/// The style for the background of the play button while it can't be pressed.
	/// </summary>
	private GUIStyle buttonInactiveBG;
	/// The faded green texture for the background of the inactive play button
	private Texture2D buttonInactiveTexture;
	
	/// the dark blue color for the text
	private Color darkBlue;
	
	/// Background texture for the top half of the screen
	public Texture backgroundImage;
    
    /// The player's opponents name
    private string opponentName;
    
    /// <summary>
    /// Height of the top bar in pixels, recomputed in Update each frame; most heights in the layout
    /// are multiples of it.
    /// </summary>
    private int topBarHeight;

    //--------------------------
    // EDITABLE IN INSPECTOR
    //--------------------------

    public GUIStyle btnStyle;

    /// <summary>
    /// Textures for the top bar, its menu button, the divider after that button, and a banner bar.
    /// </summary>
    public Texture topBar;
    public Texture topMenuBtn;
    public Texture topDivider;
    public Texture bannerBar;
    
    /// <summary>
    /// Label styles for centred text and for the top bar title; the title style's size and padding
    /// are reset each frame in showTopBar.
    /// </summary>
    public GUIStyle centerLabelStyle;
    public GUIStyle headerLabelStyle;
    
    /// Keeps track of whether the generic GUI menu is open or closed
    public bool isMenuOpen;
    /// <summary>
    /// Style and textures for the drop-down menu opened from the top bar button.
    /// </summary>
    public GUIStyle menuBtnStyle;
    public Texture menuBG;
    public Texture menuBackdrop;
    
    // Banner Styles for the "You are Playing Offense/Defense"..
    public GUIStyle bannerStyle;
    /// <summary>
    /// Style for the right half of the banner, used when the message names offense or defense.
    /// </summary>
    public GUIStyle bannerRightStyle;
    
    /// Title and score styles on the logjam, brown area below the top bar
    public GUIStyle titleTextStyle;
    /// <summary>
    /// Styles for the player names and the score numbers.
    /// </summary>
    public GUIStyle playerTextStyle;
    public GUIStyle scoreTextStyle;
    
    
    /// The style for playing/defending button
    public GUIStyle playButtonStyle;
    /// The style for the leave game button on the bottom
    public GUIStyle leaveButtonStyle;
    
    /// Details about the most recent play, go here
    public Texture detailsBGSwatch;
    
    /// The styles for text in the Last Play panel
    public GUIStyle whiteTextStyle;
    /// <summary>
    /// Styles for the last-play header, the "DOWN" caption and the down numbers; showBottom sets
    /// their font sizes each frame.
    /// </summary>
    public GUIStyle bottomHeaderStyle;
    public GUIStyle downHeaderStyle;
    public GUIStyle downStyle;
    
    /// Powerup Imaes / Sprites that can be used on the last details panel
    public Texture powerupWings;
    /// <summary>
    /// Icons drawn on a down row when its powerup string contains WING, WALL or FIRE.
    /// </summary>
    public Texture powerupWall;
    public Texture powerupFire;
    
    /// called by unity before 'Update' is called the first time
    public virtual void Start()
    {
        // The menu starts closed on each scene load, so the screen first shows without the
        // overlay.
        isMenuOpen = false;
    }
    
    ///  setup the GUI style and textures above in Unity Objects Land
    public virtual void GUISetup()
    {
        // All of the styles and textures below are created together, so testing one of them shows
        // whether setup has already run. It must be called from OnGUI, because GUI.skin can only
        // be read during a GUI call.
        if (lightGreyBG == null)
        {
            whiteBG = new GUIStyle(GUI.skin.box);
            whiteTexture = new Texture2D(1, 1);
            whiteBG.normal.background = whiteTexture;
            whiteTexture.SetPixel(1, 1, Color.white);
            whiteTexture.Apply();
            
            // Starting from white keeps alpha at 1 while the three colour channels are replaced.
            darkBlue = Color.white;
            darkBlue.r = 0.23137254901960783f;
            darkBlue.g = 0.34901960784313724f;
            darkBlue.b = 0.596078431f;
            
            lightGreyBG = new GUIStyle(GUI.skin.box);
            lightGreyTexture = new Texture2D(1, 1);
            lightGreyBG.normal.background = lightGreyTexture;
            
            var rgbVal = 0.886275f;
            lightGreyTexture.SetPixel(1, 1, new Color(rgbVal, rgbVal, rgbVal));
            lightGreyTexture.Apply();
            
            
            buttonActiveBG = new GUIStyle(GUI.skin.box);
            buttonActiveTexture = new Texture2D(1, 1);
            buttonActiveBG.normal.background = buttonActiveTexture;
            buttonActiveTexture.SetPixel(1, 1, new Color(0.0039215686f, 0.68235294f, 0.2627451f));
            buttonActiveTexture.Apply();
            
            
            buttonInactiveBG = new GUIStyle(GUI.skin.box);
            buttonInactiveTexture = new Texture2D(1, 1);
            buttonInactiveBG.normal.background = buttonInactiveTexture;
            // Same green as the active button but with alpha 0.3, so the button looks faded while
            // it waits.
            buttonInactiveTexture.SetPixel(1, 1, new Color(0.0039215686f, 0.68235294f, 0.2627451f, .3f));
            buttonInactiveTexture.Apply();
            
            darkGreyBG = new GUIStyle(GUI.skin.box);
            darkGreyTexture = new Texture2D(1, 1);
            darkGreyBG.normal.background = darkGreyTexture;
            rgbVal = 0.164705882f;
            darkGreyTexture.SetPixel(1, 1, new Color(rgbVal, rgbVal, rgbVal));
            darkGreyTexture.Apply();
            
            midDarkGreyBG = new GUIStyle(GUI.skin.box);
            midDarkGreyTexture = new Texture2D(1, 1);
            midDarkGreyBG.normal.background = midDarkGreyTexture;
            rgbVal = 0.250980392f;
            midDarkGreyTexture.SetPixel(1, 1, new Color(rgbVal, rgbVal, rgbVal));
            midDarkGreyTexture.Apply();
        }
    }
    
    /// called by unity frequently and is required
    public virtual void Update()
    {
        // Recomputed every frame so the layout follows screen size and rotation; on a 1920 pixel
        // tall screen this gives 192.
        topBarHeight = (int)(0.1f * Screen.height);
        if (MultiPlayerManager.instance.isMultiplayerGame())
        {
            // In multiplayer the opponent's display name is upper-cased, and a null or empty name
            // shows as UNKNOWN.
            if (!System.String.IsNullOrEmpty(MultiPlayerManager.instance.getOpponentPlayerDisplayName()))
                this.opponentName = MultiPlayerManager.instance.getOpponentPlayerDisplayName().ToUpper();
            else
                this.opponentName = "UNKNOWN";
        }
        else if (GameState.instance.getGameType() == GameType.GameTypePassAndPlay)
        {
            this.opponentName = GameState.instance.getPlayerTwoName();
        }
        else if (GameState.instance.getGameType() == GameType.GameTypeVsComp)
        {
            this.opponentName = "COMPUTER";
        }
        else
        {
            // Fallback name for a game type that is neither vs computer nor pass and play while no
            // multiplayer game is running.
            this.opponentName = "Alex".ToUpper();
        }
    }
    
    public virtual void OnGUI()
    {
        GUISetup();
        if (MultiPlayerManager.instance.isMultiplayerGame())
        {
            // The play state comes back as a number and is cast to PlayStates. ENDED and any value
            // outside the enum fall through every branch, so nothing is drawn in those states.
            var playState = (PlayStates)MultiPlayerManager.instance.getPlayState();
            if (playState == PlayStates.COINFLIP)
            {
                showCoinFlipMP();
            }
            else if (playState == PlayStates.OFFENSE)
            {
                showOffenseMP();
            }
            else if (playState == PlayStates.DEFENSE)
            {
                showDefenseMP();
            }
            else if (playState == PlayStates.QUIT)
            {
                // On QUIT the main menu scene is loaded from inside OnGUI.
                Application.LoadLevel("02_MainMenu_scene");
            }
        }
        else if ((GameState.instance.getGameType() != GameType.GameTypeVsFriend))
        {
            // Offline games against the computer or in pass and play only show a loading screen
            // here, with the button inactive.
            transitionTo(PlayStates.COINFLIP, "Loading....", false);
        }
        else
        {
            // Vs friend while no multiplayer game is active yet: the screen waits for the
            // opponent.
            transitionTo(PlayStates.COINFLIP, "Waiting for opponent to join", false);
        }
    }

	/// <summary>
	/// Handles the coin flip state. Only two cases draw anything: the opponent has quit, or no
	/// opponent has joined yet. In any other case the frame stays blank here.
	/// </summary>
	public virtual void showCoinFlipMP()
	{
		// This local shadows the opponentName field and uses getOpponentPlayerName, not the
		// display name read in Update.
		var opponentName = MultiPlayerManager.instance.getOpponentPlayerName();
		// A Game Center participant status of Done is taken to mean the opponent left, so the
		// local player is told they won.
		if (MultiPlayerManager.instance.getOpponentStatus() == GKTurnBasedParticipantStatus.Done)
		{
			// The value -1 matches none of transitionTo's cases, so the button has no destination.
			// With buttonActive false it shows "Waiting..." and can't load a scene.
			transitionTo((PlayStates)(-1), "Opponent Quit, You Won!", false);
		}
		else if (string.IsNullOrEmpty(opponentName) || opponentName.Length == 0)
		{
			transitionTo((PlayStates)(-1), "Waiting for opponent to join", false);
		}
	}
	
	/// <summary>
	/// Empty, so the offense and defense multiplayer states draw nothing in this class.
	/// </summary>
	public virtual void showOffenseMP() { }
	
	public virtual void showDefenseMP() { }

    /// called by game manager to transition between offense/defense/coinflip
    public virtual void transitionTo(PlayStates playState, string bannerMessage, bool buttonActive)
    {
        // Sections are drawn back to front: banner, score area, bottom panel, then the menu over
        // them, and the top bar last so it stays above the menu's full-screen backdrop.
        showBanner(bannerMessage);
        string buttonText = null;
        string buttonDestination = null;
        // Each known state maps to button text and a scene name. For any other value both stay
        // null.
        if (playState == PlayStates.COINFLIP)
        {
            buttonText = "Coin Toss";
            buttonDestination = "05_CoinToss_scene";
        }
        else if (playState == PlayStates.OFFENSE)
        {
            buttonText = "Play Offense";
            buttonDestination = "Offense_scene";
        }
        else if (playState == PlayStates.DEFENSE)
        {
            buttonText = "Play Defense";
            buttonDestination = "Defense_scene";
        }
        
        // An inactive button always reads "Waiting...", whatever the state.
        if (!buttonActive)
            buttonText = "Waiting...";
        showScore(buttonText, buttonDestination, buttonActive);
        showBottom();
        if (isMenuOpen)
            showMenu();
        showTopBar();
    }
    
    /// Shows the small black bar at the top of the play area.
    public virtual void showTopBar()
    {
        var image = new Rect(0, 0, Screen.width, topBarHeight);
        GUI.DrawTexture(image, topBar);
        
        // The menu button and the gap on the right side each take a sixth of the width; on a 1080
        // pixel wide screen that is 180.
        var barWidth = Screen.width / 6;
        
        // if the multiplayer app has started
        if (GameState.instance.getGameType() == GameType.GameTypeVsFriend)
        {
            //	Hamburger or Menu Button
            var btnBounds = new Rect(0, 0, barWidth, image.height);
            // Padding of a quarter of the bar height on every side shrinks the icon inside the
            // button; a 192 pixel bar gives 48.
            btnStyle.padding.top = btnStyle.padding.bottom = btnStyle.padding.left = btnStyle.padding.right = (int)(image.height / 4);
            if (GUI.Button(btnBounds, topMenuBtn, btnStyle)) {
				// Each click toggles the menu. transitionTo reads the flag on the next call.
				isMenuOpen = !isMenuOpen;
			}
            
            //	Divider between "visual Menu" and center area
            image = new Rect(barWidth - 2, 0, 4, topBarHeight);
            // A 4 pixel wide divider centred on the right edge of the menu button.
            GUI.DrawTexture(image, topDivider);
        }
        
        //	Practice or Vs Friend
        image = new Rect(barWidth, 0, Screen.width - (2 * barWidth), topBarHeight);
        // The title font is half the bar height, with 15% top padding, on a 192 pixel bar that is
        // 96 and 28.
        headerLabelStyle.fontSize = (int)(image.height / 2);
        headerLabelStyle.padding.top = (int)(image.height * 0.15f);
        if (GameState.instance.getGameType() == GameType.GameTypeVsComp)
        {
            GUI.Label(image, "1 PLAYER", headerLabelStyle);
        }
        else if (GameState.instance.getGameType() == GameType.GameTypePassAndPlay)
        {
            GUI.Label(image, "PASS AND PLAY", headerLabelStyle);
        }
        else
        {
            // Vs friend shows the name that Update stored for this frame.
            GUI.Label(image, "vs. " + opponentName, headerLabelStyle);
        }
    }
    
    /// shows the menu that is activated when the 3-line icon is pressed
    public virtual void showMenu()
    {
        // A backdrop over the whole screen sits behind the three menu buttons.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), menuBackdrop);
        // Screen.dpi is 0 when the device does not report it, so the scale falls back to 1.
        // Otherwise sizes are scaled from a 160 dpi baseline, so 320 dpi gives 2.
        var dpi = (Screen.dpi == 0 ? 1 : (Screen.dpi / 160));
        var menuHeight = 110f * dpi;
        
        var topMenuImage = new Rect(0, topBarHeight, Screen.width, menuHeight);
        GUI.DrawTexture(topMenuImage, menuBG);
        var newMenuHeight = menuHeight * 0.97f;
        var space = 0.05f * menuHeight;
        // Three buttons and four gaps fill 97% of the menu height. At scale 2: menu 220, space 11,
        // usable 213.4, each button (213.4 − 44) / 3 ≈ 56.5 pixels.
        var buttonHeight = (newMenuHeight - (space * 4)) / 3;
        var newMenuRect = new Rect(space, space + topBarHeight, topMenuImage.width - (space * 2), buttonHeight);
        menuBtnStyle.fontSize = (int)(buttonHeight / 2);
        menuBtnStyle.padding.top = (int)(buttonHeight / 6);
        if (GUI.Button(newMenuRect, "MAIN MENU", menuBtnStyle))
        {
            // Before leaving for the main menu, the game is unpaused and the defence timer, placed
            // defenders and defence purchase points are reset.
            GameState.instance.unpauseGame();

            // Reset the computer's defense positioning
			GameState.instance.resetDefenseTimeRemaining();
			GameState.instance.clearSetDefensivePositions();
			GameState.instance.resetDefensivePurchasePoints();

			Application.LoadLevel("02_MainMenu_scene");
        }
        // The space between the menu buttons
        newMenuRect.y += space + buttonHeight;
        // The Sound Options Pop-up
        if (GUI.Button(newMenuRect, "SOUND OPTIONS", menuBtnStyle))
        {
            ((SoundOptions_GUI)this.gameObject.GetComponent(typeof(SoundOptions_GUI))).enabled = true;
            // Turning this component off stops its OnGUI, so only the sound options component
            // draws until it turns this one back on.
            this.enabled = false;
        }
        // The space between the menu buttons
        newMenuRect.y += space + buttonHeight;
        // Instructions for the game
        if (GUI.Button(newMenuRect, "INSTRUCTIONS", menuBtnStyle))
        {
            ((Instructions_GUI)this.gameObject.GetComponent(typeof(Instructions_GUI))).enabled = true;
            // Same hand-off as for sound options, but to the instructions component on the same
            // object.
            this.enabled = false;
        }
    }
    
    ///  Shows the banner with the message, such as a touchdown announcement
    public virtual void showBanner(string bannerMessage)
    {
        // The banner sits right under the top bar and is three quarters of its height. It uses
        // lightGreyTexture, so GUISetup must have run earlier in the frame.
        var imgHeight = this.topBarHeight * 0.75f;
        var image = new Rect(0, topBarHeight, Screen.width, imgHeight);
        GUI.DrawTexture(image, lightGreyTexture);
        
        bannerStyle.fontSize = (int)(topBarHeight * 0.3f);
        bannerStyle.padding.top = (int)(topBarHeight * 0.15f);
        
        bannerRightStyle.fontSize = (int)(topBarHeight * 0.55f);
        bannerRightStyle.padding.top = (int)(topBarHeight * 0.2f);
        
        // The check is case-sensitive, so only messages that contain DEFENSE or OFFENSE in
        // capitals get the two-part layout.
        if (bannerMessage.Contains("DEFENSE") || bannerMessage.Contains("OFFENSE"))
        {
            var leftWidth = image.width * 0.6f;
            
            var rightWidth = (image.width * 0.38f);
            
            image.width = leftWidth;
            bannerStyle.alignment = TextAnchor.MiddleRight;
            GUI.Label(image, "YOU ARE NOW PLAYING", bannerStyle);
            
            // The right part is anchored to the right edge. On a 1080 pixel screen the left part
            // is 648 wide and the right part starts at 669.6, which leaves a 2% gap.
            image.x = Screen.width - rightWidth;
            
            image.width = rightWidth;
            GUI.Label(image, bannerMessage.ToUpper(), bannerRightStyle);
        }
        else
        {
            bannerStyle.alignment = TextAnchor.MiddleCenter;
            GUI.Label(image, bannerMessage.ToUpper(), bannerStyle);
        }
    }
    
    ///  shows the score below the image on the transition screens
    public virtual void showScore(string buttonText, string buttonDestination, bool buttonActive)
    {
        // The background image starts at 1.75 top bar heights, the bottom of the banner, and
        // covers 80% of the screen height.
        var bgHeight = (0.8f * Screen.height);
        var bgImage = new Rect(0, topBarHeight * 1.75f, Screen.width, bgHeight);
        GUI.DrawTexture(bgImage, backgroundImage);
        
        
        var quarterHeaderY = topBarHeight * 2;
        
        // Only 1, 2 and 3 have their own text; any other value, including 0, shows as the 4th
        // quarter.
        var quarter = GameState.instance.getCurrentQuarter();///1, 2, 3, 4
        var quarterAsString = System.String.Empty;
        if (quarter == 1)
        {
            quarterAsString = "1ST QUARTER";
        }
        else if (quarter == 2)
        {
            quarterAsString = "2ND QUARTER";
        }
        else if (quarter == 3)
        {
            quarterAsString = "3RD QUARTER";
        }
        else
        {
            quarterAsString = "4TH QUARTER";
        }
        
        // Every row in this panel is 7% of the screen height tall.
        var labelHeight = (Screen.height * 0.07f);
        
        var leftMarginBuffer = 0.05f * Screen.width;
        
        var quarterHeader = new Rect(leftMarginBuffer, quarterHeaderY, Screen.width * 0.5f, labelHeight);
        titleTextStyle.fontSize = (int)(quarterHeader.height * 0.5f);
        titleTextStyle.alignment = TextAnchor.MiddleLeft;
        GUI.Label(quarterHeader, quarterAsString, titleTextStyle);
        
        // Right column: starts two margins past the middle and ends one margin before the edge. At
        // 1080 wide: margin 54, x 648, width 378.
        var rightX = leftMarginBuffer * 2 + (Screen.width * 0.5f);
        var rightMarginBuffer = Screen.width - rightX - leftMarginBuffer;
        var scoreHeader = new Rect(rightX, quarterHeaderY, rightMarginBuffer, labelHeight);
        titleTextStyle.alignment = TextAnchor.MiddleRight;
        GUI.Label(scoreHeader, "SCORE", titleTextStyle);
        
        // Each row moves down by one label height; the cast to int drops fractions, so rows can
        // shift by up to a pixel.
        quarterHeaderY = (int)(quarterHeaderY + labelHeight);
        
        var playerBufferX = 0.1f * Screen.width;
        
        var playerOneHeader = new Rect(playerBufferX, quarterHeaderY, Screen.width * 0.5f, labelHeight);
        playerTextStyle.fontSize = (int)(playerOneHeader.height * 0.75f);
        playerTextStyle.alignment = TextAnchor.MiddleLeft;
        playerTextStyle.normal.textColor = Color.black;
			
		// The first row is always the local player, shown as YOU, except in pass and play, where
		// player one's name is used.
		if (GameState.instance.getGameType() == GameType.GameTypeVsComp)
		{
			GUI.Label(playerOneHeader, "YOU", playerTextStyle);
		}
		else if (GameState.instance.getGameType() == GameType.GameTypePassAndPlay)
        {
            GUI.Label(playerOneHeader, GameState.instance.getPlayerOneName(), playerTextStyle);
        }
        else
        {
            GUI.Label(playerOneHeader, "YOU", playerTextStyle);
        }

		// The score column uses twice the 10% indent: at 1080 wide, x is 756 and width 216.
		var rightX2 = playerBufferX * 2 + (Screen.width * 0.5f);
		var rightMarginBuffer2 = Screen.width - rightX2 - playerBufferX;
		var playerOneScore = new Rect(rightX2, quarterHeaderY, rightMarginBuffer2, labelHeight);
		playerTextStyle.alignment = TextAnchor.MiddleRight;
		playerTextStyle.normal.textColor = this.darkBlue;
        
        int playerOneScoreInt = 0;  //Initialize to 0, however, a code path should always be hit that
                                    //sets the value
		if (MultiPlayerManager.instance.isMultiplayerGame())
        {
            // In multiplayer the first row shows the local player's own score, so when the local
            // player is player two the scores are swapped.
            if ((GameState.instance.currentPlayerIsPlayerOne()))
            {
                playerOneScoreInt = GameState.instance.getPlayerOneScore();
            }
            else
            {
                playerOneScoreInt = GameState.instance.getPlayerTwoScore();
            }
        }
        else
        {
            playerOneScoreInt = GameState.instance.getPlayerOneScore();
        }
        GUI.Label(playerOneScore, playerOneScoreInt.ToString(), playerTextStyle);

		quarterHeaderY = (int)(quarterHeaderY + labelHeight);
        
        playerBufferX = 0.1f * Screen.width;
        
        var playerTwoHeader = new Rect(playerBufferX, quarterHeaderY, Screen.width * 0.5f, labelHeight);
        playerTextStyle.fontSize = (int)(playerTwoHeader.height * 0.75f);
        playerTextStyle.alignment = TextAnchor.MiddleLeft;
        playerTextStyle.normal.textColor = Color.black;
        // The second row uses the opponent name set in Update, which is "COMPUTER" in vs computer
        // games.
        GUI.Label(playerTwoHeader, opponentName, playerTextStyle);
        
        rightX2 = playerBufferX * 2 + (Screen.width * 0.5f);
        rightMarginBuffer2 = Screen.width - rightX2 - playerBufferX;
        var playerTwoScore = new Rect(rightX2, quarterHeaderY, rightMarginBuffer2, labelHeight);
        playerTextStyle.alignment = TextAnchor.MiddleRight;
        playerTextStyle.normal.textColor = this.darkBlue;
        
        int playerTwoScoreInt = 0;
        
        // Mirror of the first row: in multiplayer this shows the other side's score.
        if (MultiPlayerManager.instance.isMultiplayerGame())
        {
            if ((GameState.instance.currentPlayerIsPlayerOne()))
            {
                playerTwoScoreInt = GameState.instance.getPlayerTwoScore();
            }
            else
            {
                playerTwoScoreInt = GameState.instance.getPlayerOneScore();
            }
        }
        else
        {
            playerTwoScoreInt = GameState.instance.getPlayerTwoScore();
        }
        GUI.Label(playerTwoScore, playerTwoScoreInt.ToString(), playerTextStyle);
        
        
        quarterHeaderY = (int)(quarterHeaderY + (labelHeight));
        
        
        var buttonStartX = playerBufferX;
        
        var playButtonRect = new Rect(buttonStartX, quarterHeaderY, Screen.width - (2 * buttonStartX), labelHeight);
        playButtonStyle.fontSize = (int)(playButtonRect.height * 0.40f);
        playButtonStyle.padding.top = (int)(playButtonRect.height * 0.15f);
        
        // Continuing is blocked only in a multiplayer game whose data has not finished
        // marshalling. Offline games are always allowed.
        var allowedToContinue = !(MultiPlayerManager.instance.isMultiplayerGame() && !(MultiPlayerManager.instance.isFinishedMarshalling()));
        // The shared style's background is set again every frame, so the faded or solid look
        // always matches the current state.
        if (buttonActive && allowedToContinue)
            playButtonStyle.normal.background = buttonActiveTexture;
        else
            playButtonStyle.normal.background = buttonInactiveTexture;

        // Because of the short-circuit, the button is only created in vs friend games. A click
        // loads the scene only if the button is active and continuing is allowed.
        if ((GameState.instance.getGameType() == GameType.GameTypeVsFriend && GUI.Button(playButtonRect, buttonText, playButtonStyle)))
        {
            if (buttonActive)
            {
                if (allowedToContinue)
                {
                    Application.LoadLevel(buttonDestination);
                }
            }
        }

		//	Quit Button for the Multiplayer
        quarterHeaderY = (int)(quarterHeaderY + (labelHeight + (labelHeight / 4)));

		// The leave button sits a further quarter label height lower than the play button and has
		// the same width.
		playButtonRect = new Rect(buttonStartX, quarterHeaderY, Screen.width - (2 * buttonStartX), labelHeight);
		leaveButtonStyle.fontSize = (int)(playButtonRect.height * 0.40f);
		leaveButtonStyle.padding.top = (int)(playButtonRect.height * 0.15f);
		
        if ((GameState.instance.getGameType() == GameType.GameTypeVsFriend && GUI.Button(playButtonRect, "Leave Game", leaveButtonStyle)))
        {
			// Leaving is passed to MultiPlayerManager; once it reports the QUIT state, OnGUI loads
			// the main menu.
			MultiPlayerManager.instance.quit();
        }
    }
    
    /// the area of the screen below the "Play Offense" button
    public virtual void showBottom()
    {
        // The dark panel fills the bottom 40% of the screen.
        var bottomBgHeight = (0.4f * Screen.height);
        
        var backgroundY = (Screen.height - bottomBgHeight);
        var backgroundImage = new Rect(0, backgroundY, Screen.width, bottomBgHeight);
        GUI.DrawTexture(backgroundImage, darkGreyTexture);
        
        var line2Height = 10;
        // A 10 pixel white line sits right above the dark panel.
        var line2Image = new Rect(0, Screen.height - bottomBgHeight - line2Height, Screen.width, line2Height);
        GUI.DrawTexture(line2Image, whiteTexture);
        
        var bottomDetailsHeader1Y = Screen.height * 0.08f;
        var labelHeight = bottomDetailsHeader1Y;
        bottomHeaderStyle.fontSize = (int)(labelHeight * 0.5f);
        
        // In pass and play the header uses the current player's name plus "'S LAST PLAY". In vs
        // computer the header depends on whether the computer is on offense. Vs friend shows no
        // header.
        if (opponentName != null && GameState.instance.getGameType() == GameType.GameTypePassAndPlay)
        {
            var otherPlayerLastPlayHeader = new Rect(0, backgroundY + (labelHeight * 0.1f), Screen.width, labelHeight);
            var currentPlayerName = GameState.instance.getCurrentPlayerName().ToUpper();
            var headerTextPostFix = "'S LAST PLAY";
            GUI.Label(otherPlayerLastPlayHeader, currentPlayerName + headerTextPostFix, bottomHeaderStyle);
        }
        else if (GameState.instance.getIsComputerOnOffense() && GameState.instance.getGameType() == GameType.GameTypeVsComp)
        {
            var otherPlayerLastPlayHeader = new Rect(0, backgroundY + (labelHeight * 0.1f), Screen.width, labelHeight);
            GUI.Label(otherPlayerLastPlayHeader, "YOUR LAST PLAY", bottomHeaderStyle);
        }
        else if (!GameState.instance.getIsComputerOnOffense() && GameState.instance.getGameType() == GameType.GameTypeVsComp)
        {
            var otherPlayerLastPlayHeader = new Rect(0, backgroundY + (labelHeight * 0.1f), Screen.width, labelHeight);
            GUI.Label(otherPlayerLastPlayHeader, "COMPUTER'S LAST PLAY", bottomHeaderStyle);
        }
        
        // Down rows start 8% of the screen height below the top of the panel, leaving room for the
        // header.
        backgroundY = backgroundY + (Screen.height * 0.08f);
        var barWidth = Screen.width * 0.7f;
        var barRectHeight = Screen.height * 0.06f;
        var marginBuffer = (Screen.width - barWidth) / 2;
        var leftLabelOffset = Screen.width * 0.05f;
        var barOffsetHeight = Screen.height * 0.07f;
        var leftOffset = marginBuffer + leftLabelOffset;
        var textEditWidth = barWidth * 0.7f;
        var textEditHeight = barRectHeight * 0.25f;
        downStyle.fontSize = (int)(barRectHeight * 0.9f);
        whiteTextStyle.fontSize = (int)(barRectHeight * 0.6f);
        
        var powerupHeaderHeight = Screen.height * 0.04f;
        downHeaderStyle.fontSize = (int)(powerupHeaderHeight * 0.5f);
        GUI.Label(new Rect(0, backgroundY - powerupHeaderHeight, marginBuffer, powerupHeaderHeight), "DOWN", downHeaderStyle);
        var imageSize = barRectHeight * 0.75f;
        var imageOffset = (barRectHeight - imageSize) / 2;
        // Powerup icons are square, 75% of the row height, and centred vertically in a square at
        // the right end of the bar. On a 1920 pixel tall screen: row 115.2, icon 86.4, inset 14.4.
        var imageX = marginBuffer + barWidth - barRectHeight;
        
        // Each result is read by the keys "result" and "powerups", and their values are used as
        // strings. Rows are 7% of the height apart but only 6% tall, which leaves gaps.
        var opponentResults = GameState.instance.getDownResults();
        for (var i = 0; i < opponentResults.Count; i++)/// opponent down things
        {
            var result = opponentResults[i];
            // The row number is i + 1, so downs are numbered from 1.
            GUI.Label(new Rect(0, backgroundY + textEditHeight, marginBuffer, barRectHeight), i + 1 + string.Empty, downStyle);
            GUI.DrawTexture(new Rect(marginBuffer, backgroundY, barWidth, barRectHeight), detailsBGSwatch);
            GUI.Label(new Rect(leftOffset, backgroundY + textEditHeight, textEditWidth, barRectHeight), result["result"] as string, whiteTextStyle);
            
            
            var powerupsRect = new Rect(imageX, backgroundY + imageOffset, imageSize, imageSize);
            var powerupsAsStringForNextPlay = result["powerups"] as string;
            
            // The powerup string is checked for substrings, so one row can match more than one
            // powerup.
            var hasFire = powerupsAsStringForNextPlay.Contains("FIRE");
            var hasWall = powerupsAsStringForNextPlay.Contains("WALL");
            var hasWing = powerupsAsStringForNextPlay.Contains("WING");
            
            // Every matching icon is drawn into the same square, so later ones (wall, then wings)
            // cover earlier ones.
            if (hasFire)
                GUI.DrawTexture(powerupsRect, powerupFire, ScaleMode.ScaleToFit);
            if (hasWall)
                GUI.DrawTexture(powerupsRect, powerupWall, ScaleMode.ScaleToFit);
            if (hasWing)
                GUI.DrawTexture(powerupsRect, powerupWings, ScaleMode.ScaleToFit);
            
            backgroundY = backgroundY + barOffsetHeight;
        }
        // Empty rows marked "--" fill the list up to four downs. With four or more results this
        // loop draws nothing, and every result row has already been drawn.
        for (var i = opponentResults.Count; i < 4; i++)
        {
            
            GUI.Label(new Rect(0, backgroundY + textEditHeight, marginBuffer, barRectHeight), i + 1 + string.Empty, downStyle);
            GUI.DrawTexture(new Rect(marginBuffer, backgroundY, barWidth, barRectHeight), detailsBGSwatch);
            
            GUI.Label(new Rect(leftOffset, backgroundY + textEditHeight, textEditWidth, barRectHeight), "--", whiteTextStyle);
            backgroundY = backgroundY + barOffsetHeight;
        }
    }
    
    
    /// <summary>
    /// Empty.
    /// </summary>
    public virtual void Main() { }
}
