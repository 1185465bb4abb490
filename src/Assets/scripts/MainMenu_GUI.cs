/*
 * Draws the main menu: a background, logo, three stacked game-mode buttons with labels, a
 * top-right settings toggle that opens a panel for sound options and instructions, and an optional
 * match list. Start resets GameState, authenticates the player through MultiPlayerManager and
 * loads high-DPI icons. Update rescales the settings icon from the screen DPI, and OnGUI uses that
 * size every frame. Choosing a mode stores the game type in GameState and starts LetSoundPlay,
 * which loads the next scene after a 0.3 s delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class MainMenu_GUI : MonoBehaviour
{
    public Texture bg;
    public Texture logo;
    public GUIStyle btnStyle;
	public GUIStyle lblStyle;
	public GUIContent onePlayer;
	public GUIContent passAndPlay;
	public GUIContent playAFriend;
    public float settingsSize = 42;
    public float dpiTest;
    public bool isSettingsOpen;
    public GUIStyle settingsStyle;
    public GUIStyle settingsBtnStyle;
    public Texture settingsOff;
    public Texture settingsOn;
    public Texture settingsBtn;
    public Texture settingsBG;
    public float dpi;
    public AudioClip hapticAudio;
    public List<GKTurnBasedMatch> matches;
    public List<GameCenterPlayer> opponents;
    public List<string> matchStrings;
    bool doOnce = true;
    float checkForMPGames = 3;
    float checkForMPGamesCount;
    public float distance;
	public float time;
    public bool isScrolling;
    Rect svFrame;
    public GUIStyle inProgressStyle;
	public int rowHeight;
	public Texture whiteSwatch;
    public Vector2 scrollPosition = Vector2.zero;

#region Start

    public virtual void Start()
    {
        GameState.instance.resetGame();
        GameState.instance.resetDefenseTimeRemaining();
        MultiPlayerManager.instance.authPlayer();
        dpi = Screen.dpi;
        // High-resolution icons load for 260 DPI and up except exactly 320; e.g. 326 qualifies,
        // while 320 and 240 do not.
        if(dpi >= 260 && dpi != 320)
        {
            dpiTest = dpi;
            settingsOn = Resources.Load("btn_settings_on_retina") as Texture;
            settingsOff = Resources.Load("btn_settings_off_retina") as Texture;
            onePlayer.image = Resources.Load("icon_helmet_retina") as Texture;
            passAndPlay.image = Resources.Load("icon_phonepass_retina") as Texture;
            playAFriend.image = Resources.Load("icon_gamecenter_retina") as Texture;
        }
        
        GameState.instance.clearMatches();
        MultiPlayerManager.instance.clearMatchOpponents();
        matches = GameState.instance.getMatches();
        opponents = MultiPlayerManager.instance.getMatchOpponents();
    }

#endregion

    public virtual void Update()
    {
        // Scales the 42-point icon by DPI/160, e.g. 326 DPI gives about 85.6 px; with unknown DPI
        // (0) the previous size is kept.
        if(dpi != 0)
            settingsSize = 42 * dpi / 160;
    }

#region OnGUI

    public virtual void OnGUI()
    {
		// new style for centering labels
		GUIStyle centerStyle = new GUIStyle();
		centerStyle.alignment = TextAnchor.MiddleCenter;
		
		// we will reuse these throughout
		float buttonHeight = Screen.height * 0.125f;
        float buttonWidth = buttonHeight * 5.4f;
        // Buttons keep a 5.4:1 ratio. For example, on a 640x1136 portrait screen the height 142
        // gives width 766.8, so width clamps to 640 and height to about 118.5.
        if(buttonWidth > Screen.width)
        {
            buttonWidth = Screen.width;
            buttonHeight = buttonWidth/5.4f;
        }
		
		// percent to shift the text buttons
        float textLeftShift = 0.25f;
        
        Rect bgRect = new Rect(0, 0, Screen.width, Screen.height);
        GUI.DrawTexture(bgRect, bg, ScaleMode.ScaleAndCrop, true, 0);

        Rect logo_rect = new Rect(0, 0, Screen.width, Screen.height * 0.25f);
        GUI.DrawTexture(logo_rect, logo, ScaleMode.ScaleToFit, true, 0);

        var buttonRect_y = Screen.height * 0.25f;
        Rect btn1vsAI_rect = new Rect((Screen.width - buttonWidth)/2,
                        buttonRect_y,
                        buttonWidth,
                        buttonHeight);
        AudioSource audio_1vsAI;
        // Plays the tap clip, records single-player mode, starts LetSoundPlay and requests the
        // coin toss scene in the same frame.
        if(GUI.Button(btn1vsAI_rect, onePlayer, btnStyle))
        {
            audio_1vsAI = (AudioSource)GetComponent(typeof(AudioSource));
            audio_1vsAI.clip = hapticAudio;
            audio_1vsAI.audio.Play();
            GameState.instance.setGameType(GameType.GameTypeVsComp);
            StartCoroutine(LetSoundPlay());
            Application.LoadLevel("05_CoinToss_scene");
        }
		// The label redraws the button content over its right 75%. lblStyle padding and font size
		// are set from this first button and reused for the other two labels, since all three
		// share one height.
		btn1vsAI_rect.x += buttonWidth*textLeftShift;
		btn1vsAI_rect.width -= buttonWidth*textLeftShift;
		lblStyle.padding.top = (int)(btn1vsAI_rect.height/4);
		lblStyle.fontSize = (int)(btn1vsAI_rect.height/2);
		GUI.Label(btn1vsAI_rect, onePlayer, lblStyle);

        buttonRect_y = buttonRect_y + buttonHeight;
        Rect btn1vs1_rect = new Rect((Screen.width - buttonWidth)/2,
                        buttonRect_y,
                        buttonWidth,
                        buttonHeight);
        AudioSource audio_1vs1;
        // Pass-and-play has no direct load; the scene change comes from LetSoundPlay after its
        // delay.
        if(GUI.Button(btn1vs1_rect, passAndPlay, btnStyle))
        {
            audio_1vs1 = (AudioSource)GetComponent(typeof(AudioSource));
            audio_1vs1.clip = hapticAudio;
            audio_1vs1.audio.Play();
            GameState.instance.setGameType(GameType.GameTypePassAndPlay);
            StartCoroutine(LetSoundPlay());
        }
		btn1vs1_rect.x += buttonWidth*textLeftShift;
		btn1vs1_rect.width -= buttonWidth*textLeftShift;
		GUI.Label(btn1vs1_rect, passAndPlay, lblStyle);
		
        buttonRect_y = buttonRect_y + buttonHeight;
        Rect gameCenterRect = new Rect((Screen.width - buttonWidth)/2,
                        buttonRect_y,
                        buttonWidth,
                        buttonHeight);
        GUI.Button(gameCenterRect, playAFriend, btnStyle);
		gameCenterRect.x += buttonWidth*textLeftShift;
		gameCenterRect.width -= buttonWidth*textLeftShift;
		GUI.Label(gameCenterRect, playAFriend, lblStyle);
        
        Rect settingsRect = new Rect(Screen.width - settingsSize, 0, settingsSize, settingsSize);
        // Closed and open states draw their toggle at the same rectangle, so a tap flips
        // isSettingsOpen and the other icon appears on the next GUI pass.
        if(!isSettingsOpen)
            if(GUI.Button(settingsRect, settingsOff, settingsStyle))
                isSettingsOpen = true;
        
        //Draw Settings
        if(isSettingsOpen)
        showGUISettings();
        
        // The match list starts just below the third button, with a gap of 0.5% of the screen
        // height.
        buttonRect_y = buttonRect_y + buttonHeight + (Screen.height * 0.005f);
        if(matchStrings.Count > 0)
        showGUIScrollView(buttonRect_y);
        
    }
    
    public virtual void showGUISettings()
    {
        var DPI = Screen.dpi;
        // Scale is DPI/160, or 1 when DPI is unknown; at 320 DPI the panel is 220 px high.
        if(DPI == 0)
            DPI = 1;
        else
            DPI = (float)Screen.dpi / 160;
        
        float settings_height = 110 * DPI;
        
        //GUI
        Rect settingsBG_rect = new Rect(0, 0, Screen.width, settings_height);
        GUI.DrawTexture(settingsBG_rect, settingsBG, ScaleMode.StretchToFill, true, 0);
        
        Rect settingsRect = new Rect(Screen.width - settingsSize, 0, settingsSize, settingsSize);
        if(GUI.Button(settingsRect, settingsOn, settingsStyle))
            isSettingsOpen = false;
        
        var buffer = 0.05f * settings_height; //scaled buffer
        // Continuing at 320 DPI: buffer is 11, and the 2 buttons share 91% of the height minus
        // three buffers, (200.2 - 33)/2 = 83.6 px each.
        float settingsBtnHeight = (settings_height * 0.91f - buffer*3)/2; //screen height and 2 buttons
        
        Rect settingOptionsRect = new Rect(buffer, buffer, settingsBG_rect.width - settingsRect.width - buffer * 2, settingsBtnHeight); //-2 times buffer for spaces on left and right
        float btnPadding = settingsBtnHeight/3;
        // The cast applies to the height before division, so 83.6 becomes 83 and integer division
        // gives font size 41.
        settingsBtnStyle.fontSize = (int)settingsBtnHeight/2;
        settingsBtnStyle.padding.top = (int)btnPadding;
        if(GUI.Button(settingOptionsRect, "SOUND OPTIONS", settingsBtnStyle))
        {
            GameState.instance.setPreviousScene("02_MainMenu_scene");
            Application.LoadLevel("08_SoundOptions_scene");

        }
        
        // The second button sits one buffer plus one button height lower, e.g. 11 + 11 + 83.6 =
        // 105.6.
        settingOptionsRect.y = settingOptionsRect.y + (buffer + settingsBtnHeight);
        if(GUI.Button(settingOptionsRect, "INSTRUCTIONS", settingsBtnStyle))
        {
            GameState.instance.setPreviousScene("02_MainMenu_scene");
            Application.LoadLevel("04_Instructions_scene");
        }
    }
    
    #endregion
    
    public virtual void showGUIScrollView(float startY)
    {
	}
	
	/// <summary>
	/// Returns 0 for any touch position.
	/// </summary>
	public virtual int TouchToRowIndex(Vector2 touchPos)
	{
		return 0;
	}
	
	public virtual bool IsTouchInsideList(Vector2 touchPos)
	{
		return false;
	}
	
	/// <summary>
	/// Waits 0.3 s of scaled game time, then loads EnterName_scene.
	/// </summary>
	public virtual IEnumerator LetSoundPlay()
	{
		yield return new WaitForSeconds(0.3f);
		Application.LoadLevel("EnterName_scene");
	}



	public virtual void Main()
	{
	}
}
