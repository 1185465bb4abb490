/*
 * Draws a two-step name entry screen with Unity's immediate-mode GUI, using one text field first
 * for player 1 and then for player 2, tracked by currentPlayer. Each OnGUI pass lays out every
 * control as a fraction of the current screen size. Pressing Next rejects a blank name or the
 * prompt text. Otherwise it stores at most seven characters through GameState.instance and plays a
 * click sound; after the second name, LetSoundPlay waits briefly and then loads the coin toss
 * scene. The back button returns to the main menu at either step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

[Serializable]
public class EnterName_GUI : MonoBehaviour
{
	
	public Texture bg;
	
	public Texture logo;
	public Texture header;
	public Texture infoBG;
	public GUIStyle backBtnStyle;
	public GUIStyle playerLabelStyle;
	public GUIStyle nameStyle;
	public GUIStyle btnStyle;
	public GUIContent backBtnContent;
	public GUIStyle nameButtonStyle;
	
	public GUIStyle warningLabelStyle;
	
	public AudioClip hapticSound;
	public AudioSource playerClickSource;
	
	/// <summary>
	/// Fraction of the screen height used for the bottom panel drawn at the end of OnGUI, whose top
	/// sits at 80% of the height.
	/// </summary>
	private float bgHeight = 0.7f;
	private float logoWidth = 0.4f;
	/// <summary>
	/// Logo height as a multiple of its width, e.g. a 256 px wide logo is 273.92 px tall.
	/// </summary>
	private float logoRatio = 1.07f;
	/// <summary>
	/// Fraction of the logo's height raised above the panel top, so the logo overlaps the panel's
	/// upper edge; 273.92 px × 0.64 ≈ 175.3 px.
	/// </summary>
	private float logoOffset = 0.64f;
	
	/// <summary>
	/// Shown in the field while it is unfocused and empty, and treated as no name when Next is
	/// pressed.
	/// </summary>
	private string namePlaceholder = "Enter Name";
	private string playerName = string.Empty;
	/// <summary>
	/// 1 while the first name is entered, and 2 once it is accepted; nothing here sets it back to
	/// 1.
	/// </summary>
	private int currentPlayer = 1;
	/// <summary>
	/// Set when Next rejects a name and cleared when one is accepted; while it is true, OnGUI draws
	/// the warning label.
	/// </summary>
	public bool invalidName;
	
	public virtual void Start()
	{
		// The larger warning font applies only on devices reporting more than 300 MB of memory and
		// a known DPI, since Screen.dpi is 0 when it cannot be determined.
		if (SystemInfo.systemMemorySize > 300 && Screen.dpi != 0)
		{
			warningLabelStyle.fontSize = 40;
		}
	}
	
	public virtual void Update()
	{
	}	
	
	public virtual void OnGUI()
	{	
		Rect bgPosition = new Rect(0,0, Screen.width, Screen.height);
		GUI.DrawTexture(bgPosition, bg, ScaleMode.ScaleAndCrop, true, 0);
		
		//Header
		Rect headerPos = new Rect(0,0,Screen.width,Screen.height * 0.1f);
		GUI.DrawTexture(headerPos, header);
		//Back Button
		if (GUI.Button(new Rect(10, Screen.height * 0.025f, Screen.width - 10,Screen.height * 0.05f), backBtnContent, backBtnStyle))
		{
			Application.LoadLevel("02_MainMenu_scene");
		}
		
		Rect playerLabelPosition = new Rect(Screen.width * .1f,Screen.height * .15f, Screen.width * .8f,Screen.height * .1f) ;
		// Font size follows the label height, e.g. a 1000 px tall screen gives a 100 px rect and
		// an 80 px font.
		playerLabelStyle.fontSize = (int)(playerLabelPosition.height * 0.8f);
		if (currentPlayer == 1)
		{
			GUI.Label(playerLabelPosition,"PLAYER 1",playerLabelStyle);
		}
		else {
			GUI.Label(playerLabelPosition,"PLAYER 2",playerLabelStyle );
		}

		
		// SetNextControlName names the next control created, so the text field can be recognised
		// by GetNameOfFocusedControl below.
		GUI.SetNextControlName ("playername");
		Rect namePosition = new Rect(Screen.width * .1f,Screen.height * .25f, Screen.width * .8f,Screen.height * .1f);
		nameStyle.fontSize = (int)(namePosition.height * 0.5f);
		nameStyle.padding.top = (int)(namePosition.height * 0.1f);
		nameStyle.padding.left = (int)(namePosition.width * .05f);
		
		playerName = GUI.TextField(namePosition,playerName, nameStyle);
		
		// On the Repaint event, the prompt text is cleared when the field gains focus so typing
		// starts empty. An empty field that has lost focus gets the prompt back.
		if (Event.current.type == EventType.Repaint)
		{
			if (GUI.GetNameOfFocusedControl () == "playername")
			{
				if (playerName == namePlaceholder)
				{
					playerName = string.Empty;
				}
			}
			else if (playerName == string.Empty)
			{
				playerName = namePlaceholder;
			} 
		}

		
		float warningLabelWidth = .8f * Screen.width;
		Rect warningLabelPosition = new Rect(Screen.width * .1f,Screen.height * .5f, Screen.width * .8f,Screen.height * .2f); 
		if (invalidName)
		{
			GUI.Label(warningLabelPosition,"*Enter a valid name*",warningLabelStyle);
		}
		
		float btnWidth = .8f * Screen.width;
		// Button height is 19% of its width, e.g. an 800 px wide screen gives a 640 × 121.6 px
		// button centered horizontally at 37.5% of the height.
		float btnHeight = 0.19f * btnWidth;
		float btnFontSize = 0.4f;
		float btnPaddingTop = 0.15f;
		Rect btnPosition = new Rect((Screen.width - btnWidth)/2,Screen.height * .375f, btnWidth, btnHeight);
		btnStyle.fontSize = (int)(btnPosition.height * btnFontSize);
		btnStyle.padding.top = (int)(btnPosition.height * btnPaddingTop);
		//Center
		if (GUI.Button(btnPosition,"Next",btnStyle))
		{
			// A name counts as empty when removing every run of space characters leaves nothing,
			// e.g. "   ". The stripped copy is used only for this check, and the stored name keeps
			// its spaces.
			if (currentPlayer == 1 && (string.IsNullOrEmpty(Regex.Replace(playerName,"( )+",string.Empty))||playerName == namePlaceholder))
			{
				invalidName = true;
				Debug.Log("Please enter a valid name");
			}
			else 
			{			
				// Reached only when player 1's name passed the check above. Any other case falls
				// through to the player-2 branch.
				if (currentPlayer == 1 && !string.IsNullOrEmpty(Regex.Replace(playerName,"( )+",string.Empty)))
				{
					invalidName = false;
					// The click plays on this GameObject's own AudioSource, which replaces
					// whatever was assigned to the field in the inspector.
					playerClickSource = GetComponent(typeof(AudioSource)) as AudioSource;
					playerClickSource.clip = hapticSound;
					playerClickSource.audio.Play();
					currentPlayer = 2;
					// Names of seven or more characters are cut to the first seven, e.g.
					// "Alexander" becomes "Alexand"; shorter names are stored as typed.
					if (playerName.Length >= 7)
					{
						GameState.instance.setPlayerOneName(playerName.Substring(0,7));
					}
					else {
						GameState.instance.setPlayerOneName(playerName);
					}
					
					// Resetting to the prompt gives player 2 a fresh field instead of player 1's
					// text.
					playerName = namePlaceholder;
				}
				else
				{
					// Same emptiness and prompt check as for player 1, applied while currentPlayer
					// is 2.
					if (currentPlayer == 2 && (string.IsNullOrEmpty(Regex.Replace(playerName,"( )+",string.Empty))||playerName == namePlaceholder))
					{
						invalidName = true;
						GUI.Label(warningLabelPosition, "*Please enter a valid name",warningLabelStyle);
					}
					else
					{
						invalidName = false;
						playerClickSource = GetComponent(typeof(AudioSource)) as AudioSource;
						playerClickSource.clip = hapticSound;
						playerClickSource.audio.Play();
						if (playerName.Length >= 7)
						{
							GameState.instance.setPlayerTwoName(playerName.Substring(0,7));
						}
						else {
							GameState.instance.setPlayerTwoName(playerName);	
						}
						// The scene change is delayed so the click sound can play before the coin
						// toss scene replaces this one.
						StartCoroutine(LetSoundPlay());
					}
				}
			}
		}
		
		//Bottom Part
		float infoBGHeight = Screen.height * bgHeight;
		Rect infoBGPos = new Rect(0, Screen.height * .8f, Screen.width, infoBGHeight);
		GUI.DrawTexture(infoBGPos, infoBG);
		//Logo
		float logoFullWidth = Screen.width * logoWidth;
		float logoFullHeight = logoFullWidth * logoRatio;
		
		float logoX = (Screen.width - logoFullWidth) / 2;
		// The logo is placed above the panel's top by logoOffset of its own height, so part of it
		// covers the panel.
		float logoY = infoBGPos.y - (logoFullHeight * logoOffset);

		Rect logoPos = new Rect(logoX, logoY, logoFullWidth, logoFullHeight);
		GUI.DrawTexture(logoPos, logo, ScaleMode.ScaleToFit, true, 0);
		
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so while Time.timeScale is 0 (as after
	/// GameState.pauseGame) the 0.3 s wait does not finish and the scene is not loaded.
	/// </summary>
	public virtual IEnumerator LetSoundPlay()
	{
		yield return new WaitForSeconds(.3f);
		Application.LoadLevel("05_CoinToss_scene");
	}	
}
