/*
 * Runs the offense-side heads-up display and popup flow for a play with Unity's immediate-mode
 * GUI. Start resets per-play GameState data, spawns and tints the defenders listed in GameState,
 * and picks the current player. Update advances the countdown and the toss clock. OnGUI draws one
 * popup, chosen from a priority chain of public isShowing flags, or else the top bar with wind,
 * quarter and down markers and scores. The field-goal path swaps the toss script and camera for
 * the kick script, and the sound helpers pick AudioSources by their index on this GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Offense_GUI : MonoBehaviour
{
	/// <summary>
	/// Must carry Offense_toss, Offense_kick and Offense_powerup components, since Start and the
	/// power-up helpers fetch them from it with GetComponent.
	/// </summary>
	public Transform ball;
	
	/// <summary>
	/// Scratch fields overwritten for each defender in getDefense; setPlayerMaterial reads prefab,
	/// so prefab must already hold the new instance when it is called.
	/// </summary>
	public Renderer prefabRenderer;
	public Material newMat;
	public Transform prefab;
	public string matName;
	/// <summary>
	/// Copied from Screen.dpi in Start; Unity reports 0 when the density is unknown, which
	/// showGUIMenu checks before scaling.
	/// </summary>
	public float dpi;
	public float endTime;
	public int roundTimeSeconds = 15;
	/// <summary>
	/// Set by the MAIN MENU button; while true OnGUI stops drawing the menu, and nothing in this
	/// class sets it back to false.
	/// </summary>
	public bool isQuitPopupOpen=false;
	
	/// <summary>
	/// Starts true so the first frames show the who's-up screen, and its Ready button is what
	/// starts the countdown.
	/// </summary>
	public bool isShowingWhosUp = true;
	
	public GameObject wallObject;
	private Offense_toss tossScript;
	private Offense_kick kickScript;
	
	public Transform safetyObject;
	public Transform originalTackleObject;
	public Transform baconBackObject;
	public Transform wingmanObject;
	public Transform fizzyFlyerObject;
	
	#region countdown
	/// <summary>
	/// Set by the Ready button; Update keeps decrementing countdown while this is true and clears
	/// it once countdown drops below -1.
	/// </summary>
	public bool isCounting;
	/// <summary>
	/// Counts down from 5; between 0 and -1 the countdown popup shows "HIKE!", so that word stays
	/// up for about one second.
	/// </summary>
	public float countdown = 5.0f;
	public float counter;
	
	public int timeLeft;
	/// <summary>
	/// Despite its name this accumulates idle seconds after the countdown ends, and
	/// showGUITossCountdown shows ten minus it.
	/// </summary>
	public float startTime;
	public int stopTime;
	
	#endregion countdown
	
	#region main GUI
	
	#region header
	
	/// <summary>
	/// Recomputed in every Update as 10% of the screen height; every top-bar and small-popup layout
	/// is sized from it, so it is 0 until the first Update.
	/// </summary>
	private float topBarHeight;
	/// <summary>
	/// Toggled by the top-bar button and always paired with pausing or unpausing the game.
	/// </summary>
	public bool isMenuOpen;
	#endregion header
	
	#region yards popup
	public bool isShowingYards;
	#endregion yards popup
	
	#region out of bounds popup
	public bool isShowingOOB;
	#endregion out of bounds popup
	
	#region field goal popup
	public bool isShowingFieldGoal;
	#endregion field goal popup
	
	#region field goal prompt popup
	public bool isShowingFieldGoalPrompt;
	#endregion field goal prompt popup
	
	#region turnover popup
	public bool isShowingTurnover;
	#endregion turnover popup
	
	#region touchdown popup
	public bool isShowingTouchdown;
	#endregion touchdown popup
	
	#region powerup popup
	public bool isShowingPowerupPopup;
	#endregion powerup popup
	
	public bool isShowingTimeOut;
	#region PopupStyles
	public Texture popupBG;
	public GUIStyle popupStyle;
	/// <summary>
	/// Popup width as a fraction of screen width; popupRatio turns that width into a height, e.g.
	/// 1000 px wide gives an 800 x 584 popup.
	/// </summary>
	private float popupWidth = .8f;
	private float popupRatio = .73f;
	
	public GUIStyle smallPopupStyle;
	public int yardsGained;
	public bool isFieldGoalGood;
	#endregion PopupStyles
	
	#region popupButton
	public GUIStyle popupBtnStyle;
	public Texture popupBackdrop;
	/// <summary>
	/// Button height as a fraction of button width in the who's-up popup.
	/// </summary>
	private float popupBtnRatio = .19f;	
	#endregion popupButton
	
	public GUIStyle btnStyle;
	
	#region topBar below
	public Texture topBar;
	public Texture topMenuBtn;
	#endregion topBar above
	
	#region menu below
	public GUIStyle menuBtnStyle;
	public Texture menuBG;
	public Texture menuBackdrop;
	#endregion menu above
	
	
	#region wind below
	public GUIStyle windStyle;
	public Texture topDivider;
	public Texture topWindLeft;
	public Texture topWindRight;
	#endregion wind above
	
	#region downquarter below
	public GUIStyle textStyle;
	public Texture topMarkerOn;
	public Texture topMarkerOff;
	
	public GameObject firePowerup;
	public GameObject wallPowerup;
	public GameObject wingPowerup;
	/// <summary>
	/// Keeps showPowerUpPads to a single spawn; clearPowerups, set by changeToFieldGoal, blocks any
	/// spawn after a switch to the kick.
	/// </summary>
	private bool powerPadShown;
	private bool clearPowerups=false;
	private GameObject footballChild;
	
	#endregion downquarter above
	
	#region score below
	 public GUIStyle playerStyle;
	 public GUIStyle scoreStyle;
	 public Texture topScoreBox;
	#endregion
	
	#region field goal popup below
	public GUIStyle fgpTitleStyle;
	public GUIStyle fgpSubtitleStyle;
	public GUIStyle fgpBlueBtnStyle;
	public GUIStyle fgpGreenBtnStyle;
	public Texture fgpBGBox;
	
	private float fgpWidth = .8f;
	private float fgpContentWidth = .8f;
	private float fgpBGRatio = .95f;
	private float fgpBtnRatio = .19f;
	
	#endregion
	public Transform players;
	public Camera fieldGoalCam; 
	public bool isExtraPoint;
	
	#endregion main GUI
	
	/// <summary>
	/// Makes callGo play its sound only once in this component's lifetime, since nothing here
	/// resets it.
	/// </summary>
	private bool goPlayed;
	public virtual void Start (  )
	{
		dpi=Screen.dpi;
		endTime = Time.time+15;
		// Per-play GameState data is reset before the defenders are spawned from GameState's
		// stored positions.
		GameState.instance.resetDefensivePurchasePoints();
		GameState.instance.clearDownResults();
		tossScript = (Offense_toss)ball.GetComponent(typeof(Offense_toss));
		kickScript = (Offense_kick)ball.GetComponent(typeof(Offense_kick));
		getDefense();
		
		// Against the computer the current player follows who is on offense: computer on offense
		// selects PlayerTwo, otherwise PlayerOne.
		if(GameState.isComputerOnOffense && GameState.instance.getGameType()==GameType.GameTypeVsComp)
		{
			GameState.instance.setPlayer(Player.PlayerTwo);
		}
		else if(!GameState.isComputerOnOffense && GameState.instance.getGameType()==GameType.GameTypeVsComp)
		{
			GameState.instance.setPlayer(Player.PlayerOne);
		}
		// In friend games, when GameState's current player name differs from the local display
		// name, switchPlayer is called.
		if(GameState.instance.getCurrentPlayerName()!=MultiPlayerManager.instance.getMyPlayerDisplayName())
		{
			if(GameState.instance.getGameType()==GameType.GameTypeVsFriend)
			{
				GameState.instance.switchPlayer();
			}
		}
		// dpi/160 equal to 2 means exactly 320 dpi; that or exactly 260 swaps in the
		// higher-resolution menu button texture. Both are exact float comparisons.
		if(dpi/160 ==2 || dpi==260)
		{
			topMenuBtn = Resources.Load("offense_menu_btn_retina") as Texture;
		}
		// Unity reports systemMemorySize in megabytes, so devices with more than 200 MB get the
		// higher-resolution skybox.
		if(SystemInfo.systemMemorySize > 200)
		{
			RenderSettings.skybox = Resources.Load("skybox_retina") as Material;
		}
	}
	
	/// <summary>
	/// Each Hashtable needs a "playerType" string and a "position" Vector3; the type picks the
	/// prefab and material name, and any other type is logged and skipped. An empty list spawns
	/// nothing. Every branch clones the prefab at the position, passes the table to init, locks Y
	/// movement and applies the material.
	/// </summary>
	public virtual void  getDefense (  )
	{
		List<Hashtable> defensivePositions = GameState.instance.getDefensivePositions();
		for(int i=0;i<defensivePositions.Count;i++)
		{
			Hashtable current =defensivePositions[i];
			object defenderType = current["playerType"];
			// object.Equals on the boxed string compares by value, so a type read from the
			// Hashtable matches the literal.
			if(object.Equals(defenderType, "sausagesafety"))
			{

				prefab = safetyObject;
				matName = "SausageSafety_Mat";
				// Reassigning prefab to the clone makes setPlayerMaterial tint this instance
				// rather than the template; afterwards prefab points at the last spawned defender.
				prefab = (Transform)Instantiate(prefab, ((Vector3)current["position"]), Quaternion.identity);
				((Offense_player)prefab.GetComponent(typeof(Offense_player))).init(current);
				((Offense_player)prefab.GetComponent(typeof(Offense_player))).lockYMovement();
				setPlayerMaterial(matName);
			}
			else if(object.Equals(defenderType, "baconback"))
			{
				matName = "BaconBack_Mat";
				prefab = baconBackObject;
				prefab = (Transform)Instantiate(prefab, ((Vector3)current["position"]), Quaternion.identity);
				((Offense_player)prefab.GetComponent(typeof(Offense_player))).init(current);
				((Offense_player)prefab.GetComponent(typeof(Offense_player))).lockYMovement();
				setPlayerMaterial(matName);
			}
			else if(object.Equals(defenderType, "originaltackle"))
			{
				matName = "OriginalTackle_Mat";
				prefab = originalTackleObject;

				prefab = (Transform)Instantiate(prefab, ((Vector3)current["position"]), Quaternion.identity);
				((Offense_player)prefab.GetComponent(typeof(Offense_player))).init(current);
				((Offense_player)prefab.GetComponent(typeof(Offense_player))).lockYMovement();
				setPlayerMaterial(matName);
			}
			else if(object.Equals(defenderType, "wingman"))
			{
				prefab = wingmanObject;
				matName = "Wingman_Mat";
				prefab = (Transform)Instantiate(prefab, ((Vector3)current["position"]), Quaternion.identity);
				((Offense_player)prefab.GetComponent(typeof(Offense_player))).init(current);
				((Offense_player)prefab.GetComponent(typeof(Offense_player))).lockYMovement();
				setPlayerMaterial(matName);
			}
			else if(object.Equals(defenderType, "fizzyflyer"))
			{
				prefab = fizzyFlyerObject;
				matName = "FizzyFlyer_Mat";
				prefab = (Transform)Instantiate(prefab, ((Vector3)current["position"]), Quaternion.identity);
				((Offense_player)prefab.GetComponent(typeof(Offense_player))).init(current);
				((Offense_player)prefab.GetComponent(typeof(Offense_player))).lockYMovement();
				setPlayerMaterial(matName);
			}
			else
			{
				Debug.LogError("Player Type passed: "+current["playerType"]);
			}
		}
	}
	
	/// <summary>
	/// Only the layout height and the toss clock are updated before the pause check; the countdown
	/// and counter freeze while the game is paused.
	/// </summary>
	public virtual void  Update (  )
	{
		topBarHeight = .1f*Screen.height;
		// The toss clock only advances once the countdown is at or below zero and the ball is
		// neither in the air nor rolling.
		if(!tossScript.isInAir && !(countdown>0) && !tossScript.isRolling)
		{
			startTime+=Time.deltaTime;
		}
		if(GameState.instance.isGamePaused())
		{
			return;
		}
		// Same as countdown >= -1, so counting runs until the value passes -1.
		if(!(countdown< - 1) && isCounting)
		{
			countdown-=Time.deltaTime;
			// True only while countdown is between 2.5 and 2.7, so the looping ding starts about
			// 2.7 seconds before the hike; callDing skips Play if it is already sounding.
			if(!(countdown <= 2.5f) && !(countdown>=2.7f))
			{
				callDing(true);
			}
		}
		// Ending the count makes OnGUI fall through to the next popup flag or to the header.
		if(!(countdown>=-1))
		{
			isCounting=false;
		}
		// Decrements until negative, so it settles just below zero.
		if(!(counter<0))
		{
			counter-=Time.deltaTime;
		}
	}

	
	
	/// <summary>
	/// The menu overlays whatever else is drawn. The small toss clock shows only when the countdown
	/// is done, the ball is at rest above ground, no field goal, turnover or touchdown popup is up
	/// and the kick script is off. In the else-if chain only the first true flag is drawn, so that
	/// order is the popup priority, with the header as the fallback.
	/// </summary>
	public virtual void  OnGUI (  )
	{
		if(isMenuOpen && !isQuitPopupOpen)
		{
			showGUIMenu();
		}
		if(!(countdown > 0) && !tossScript.isInAir && !tossScript.isCompletion && !tossScript.isRolling && !tossScript.isPlayFinished)
		{
			if(!(ball.position.y<=0))
			{
				if(!isShowingFieldGoal && !isShowingFieldGoalPrompt)
				{
					if(!isShowingTurnover && !isShowingTouchdown && !kickScript.enabled)
					{
						showGUITossCountdown();
					}
				}
			}
		}
		if(isCounting)
		{
			showGUICountdown();
		}
		else if(isShowingWhosUp)
		{
			showWhosUp();
		}
		else if(isShowingYards)
		{
			showGUIYards();
		}
		else if(isShowingOOB)
		{
			showGUIOOB();
		}
		else if(isShowingFieldGoal)
		{
			showGUIFieldGoal();
		}
		else if(isShowingFieldGoalPrompt)
		{
			showFieldGoalPrompt();
		}
		else if(isShowingTurnover)
		{
			showTurnover();
		}
		else if(isShowingTouchdown)
		{
			showGUITouchdown();
		}
		else if(isShowingPowerupPopup)
		{
			showPowerupPopup();
		}
		else
		{
			showGUIHeader();
		}
	}
	
	/// <summary>
	/// The popup is centred and sized like the others: 80% of screen width and 73% of that as
	/// height. The label starts 5% down with a font a sixth of the height, e.g. 1000 px wide gives
	/// 800 x 584 with font size 97.
	/// </summary>
	public virtual void  showGenericPopupWithText ( String text  )
	{
		float popupWidthFull = Screen.width*popupWidth;
		float popupWidthHalf = popupWidthFull*popupRatio;
		Rect popupRect = new Rect ((Screen.width-popupWidthFull)/2,
										(Screen.height-popupWidthHalf)/2,
										popupWidthFull,
										popupWidthHalf); 
		GUI.DrawTexture(popupRect,popupBG, ScaleMode.ScaleToFit, true, 0 );
		
		Rect paddingOrigin = new Rect (popupRect.x,
										 popupRect.y+(popupWidthHalf*.05f),
										 popupWidthFull,
										 popupWidthHalf);
		popupStyle.fontSize = (int)(popupWidthHalf/6);
		GUI.Label(paddingOrigin,text,popupStyle);
	}
	
	
	/// <summary>
	/// While positive it shows the ceiling, so 4.2 shows "5", and keeps the ball frozen on all
	/// axes. At zero or below it stops the ding loop, plays "go" once, shows HIKE! and releases the
	/// constraints. It runs on every OnGUI call, so the constraints are reapplied each time.
	/// </summary>
	public virtual void  showGUICountdown (  )
	{
		if(!(countdown <=0))
		{
			showGenericPopupWithText(""+Mathf.Ceil(countdown));
			ball.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
		}
		else
		{
			callDing(false);
			callGo();
			showGenericPopupWithText("HIKE!");
			ball.rigidbody.constraints = RigidbodyConstraints.None;
		}
	}
	
	/// <summary>
	/// The popup height is topBarHeight and its width is that divided by 0.8. It sits centred, half
	/// a height above the bottom edge, e.g. on a 1000 px tall screen it is 100 x 125 at y = 850.
	/// Font and top padding are 75% and 35% of the height.
	/// </summary>
	public virtual void  showSmallPopupWithText ( String text  )
	{
		float popupHeight = topBarHeight;
		float popupWidthHalf = topBarHeight*(1/popupWidth);
		Rect popupRect = new Rect ((Screen.width-popupWidthHalf)/2,
										(Screen.height-popupHeight-
										popupHeight/2),
										popupWidthHalf,
										popupHeight); 
		GUI.DrawTexture(popupRect,popupBG, ScaleMode.ScaleToFit, true, 0 );
		
		Rect paddingOrigin = new Rect (popupRect.x,
										 popupRect.y,
										 popupWidthHalf,
										 popupHeight);
		smallPopupStyle.fontSize = (int)(popupHeight*.75f);
		smallPopupStyle.padding.top = (int)(popupHeight*.35f);
		GUI.Label(paddingOrigin,text,smallPopupStyle);
	}
	
	/// <summary>
	/// Up to ten idle seconds it shows the remaining whole seconds: startTime 3.4 gives
	/// |floor(-6.6)| = 7, and 0 shows 10. Past ten it shows TIMES UP, sounds the whistle if not
	/// already playing and raises isShowingTimeOut; startTime is not reset here.
	/// </summary>
	public virtual void  showGUITossCountdown (  )
	{
		if(!(startTime>10))
		{
			isShowingTimeOut=false;
			showSmallPopupWithText(Mathf.Abs(Mathf.Floor(startTime-10))+"");

		}
		else
		{
			showGenericPopupWithText("TIMES UP");
			callBlowWhistle();
            isShowingTimeOut=true;
		}
	}

	/// <summary>
	/// The title fills the top two-thirds below a 5% offset. The number rect then starts at that
	/// rect's bottom with a fifth of its height, using a larger white font. popupStyle is a shared
	/// GUIStyle object, so its colour is cached and restored to keep other popups unaffected.
	/// </summary>
	public virtual void  showGUIYards (  )
	{
		float popupWidthFull = Screen.width*popupWidth;
		float popupWidthHalf = popupWidthFull*popupRatio;
		Rect popupRect = new Rect ((Screen.width-popupWidthFull)/2,
										(Screen.height-popupWidthHalf)/2,
										popupWidthFull,
										popupWidthHalf); 
		GUI.DrawTexture(popupRect,popupBG, ScaleMode.ScaleToFit, true, 0 );
		
		Rect paddingOrigin = new Rect (popupRect.x,
										 popupRect.y+(popupWidthHalf*.05f),
										 popupWidthFull,
										 (popupWidthHalf*(2f/3)));
		popupStyle.fontSize = (int)(popupWidthHalf/6);
		GUI.Label(paddingOrigin,"Yards Gained:",popupStyle);
		
		Color cachedColor=popupStyle.normal.textColor;

		
		paddingOrigin.y= (paddingOrigin.y+paddingOrigin.height);
		paddingOrigin.height=paddingOrigin.height/5;
		popupStyle.fontSize = (int)(popupWidthHalf/4);
		popupStyle.normal.textColor = Color.white;
		GUI.Label(paddingOrigin,""+yardsGained,popupStyle);
		
		popupStyle.normal.textColor = cachedColor;
	}
	public virtual void  showGUIOOB (  ) {
		showGenericPopupWithText("Out of Bounds!");
	}
	/// <summary>
	/// Walls and fire are reset on every OnGUI call while the touchdown popup is up, not just once.
	/// </summary>
	public virtual void showGUITouchdown()
	{
		turnOffWalls();
		turnOffFire();
		showGenericPopupWithText("TOUCHDOWN!");
	}
	
	public virtual void showGUIFieldGoal()
	{
		if(isFieldGoalGood)
		{
			showGenericPopupWithText("It's Good!");
		}
		else
		{
			showGenericPopupWithText("Miss!");
		}
		
	}
	public virtual void  showTurnover (  ) {
		showGenericPopupWithText("Turnover!");
	}
	/// <summary>
	/// Covers the whole screen with the backdrop, then draws the popup. The title is sized by game
	/// type: pass-and-play names the current player, otherwise it depends on whether the computer
	/// is on offense. Ready starts the countdown and clears this flag, so the next OnGUI shows the
	/// countdown.
	/// </summary>
	public virtual void showWhosUp()
	{
		GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height), popupBackdrop, ScaleMode.StretchToFill, true, 0 );
		
		
		float popupWidthFull = Screen.width*popupWidth;
		float popupWidthHalf = popupWidthFull*popupRatio;
		Rect popupRect = new Rect ((Screen.width-popupWidthFull)/2,
										(Screen.height-popupWidthHalf)/2,
										popupWidthFull,
										popupWidthHalf); 
		GUI.DrawTexture(popupRect,popupBG, ScaleMode.ScaleToFit, true, 0 );
		
		float whosUpWidth = popupWidthFull*.8f;
		// An 80%-wide title band whose bottom edge sits at the popup's vertical middle, with
		// height 20% of the popup.
		Rect whosUpRect = new Rect ((popupWidthFull-whosUpWidth)/2+popupRect.x,
										popupRect.y+(popupWidthHalf/2)-(popupWidthHalf*.2f),
										whosUpWidth,
										popupWidthHalf*.2f);
		
		popupStyle.fontSize = (int)(whosUpRect.height*2/3);
		
		String whosUpTitle = null;
		if(GameState.instance.getGameType()==GameType.GameTypePassAndPlay)
		{
			whosUpTitle = GameState.instance.getCurrentPlayerName()+", you're up!";
		}
		else if(GameState.instance.getIsComputerOnOffense())
		{
			whosUpTitle = "It's the computer's turn!";
		}
		else
		{
			whosUpTitle = "You're up!";
		}
		GUI.Label(whosUpRect,whosUpTitle,popupStyle);
		
		float buttonWidth = .8f*popupWidthFull;
		float buttonHeight = popupBtnRatio*buttonWidth;
		// The button starts 60% down the popup; its height is popupBtnRatio times its 80%-of-popup
		// width.
		Rect btnRect = new Rect ((popupWidthFull-buttonWidth)/2+popupRect.x,
									popupRect.y+(popupWidthHalf*.6f),
									buttonWidth,
									buttonHeight);

		popupBtnStyle.fontSize = (int)(btnRect.height/3);
		popupBtnStyle.padding.top = (int)(btnRect.height/8);
		if(GUI.Button(btnRect,"Ready!",popupBtnStyle))
		{
			isCounting=true;
			isShowingWhosUp=false;
		}
	}
    /// <summary>
    /// The bar is split into sixths: the menu button in the first, wind in the second, labels in
    /// the third, markers in the fourth and scores in the last two. Integer division truncates,
    /// e.g. 1000 px gives 166 px sixths.
    /// </summary>
    public virtual void  showGUIHeader (  )
	{
		Rect topBarRect = new Rect(0,0,Screen.width,topBarHeight);
		GUI.DrawTexture (topBarRect,topBar,ScaleMode.StretchToFill,true,0);
		float barPadding = 0;
		int sixthWidth = Screen.width/6;
		Rect btnRect = new Rect (barPadding,barPadding,sixthWidth,topBarRect.height);
		btnStyle.padding.top=btnStyle.padding.bottom=btnStyle.padding.left=btnStyle.padding.right = (int)(topBarRect.height/4);
		if(GUI.Button(btnRect,topMenuBtn,btnStyle))
		{
			if(!isMenuOpen)
			{
				isMenuOpen=true;
				GameState.instance.pauseGame();
			}
			else
			{
				isMenuOpen=false;
                GameState.instance.unpauseGame();
			}
		}
		
		showGUIWind(barPadding,sixthWidth);
		
		showGUIDownQuarter(barPadding,sixthWidth);
		
		showGUIScore(barPadding,sixthWidth);
		
	}
	
	/// <summary>
	/// The panel is 264 units tall, scaled by dpi/160 when dpi is known (320 dpi gives 528) and
	/// used as raw pixels otherwise. Four buttons stack below the top bar: padding is 5% of the
	/// panel height and button height is (97% of height minus four paddings)/4.5, so 264 gives
	/// about 45 px buttons 13 px apart.
	/// </summary>
	public virtual void showGUIMenu()
	{
		Debug.Log("IN MENU");
		GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height), menuBackdrop, ScaleMode.StretchToFill, true, 0 );
		
		#region menu below
		int menuBtnHeight = 66;
		
		int menuHeight = 198+menuBtnHeight;
		if(dpi!=0)
		{
			  menuHeight = (int)((198+menuBtnHeight)*dpi/160);
		}
		
		Rect menuRect = new Rect (0,topBarHeight,Screen.width,menuHeight);
		GUI.DrawTexture(menuRect,menuBG, ScaleMode.StretchToFill, true, 0 );
		
		
		float innerPadding = .05f*menuHeight;
		float innerBody = menuHeight*.97f;
		float innerBtnRatio = 4.5f;
		float btnHeight = (innerBody-(innerPadding*4))/innerBtnRatio;
		Rect menuBtnRect = new Rect (innerPadding,innerPadding+topBarHeight,menuRect.width-(innerPadding*2),btnHeight);
		menuBtnStyle.fontSize = (int)(btnHeight/2);
		menuBtnStyle.padding.top = (int)(btnHeight/6);
		// Opens the QuitPopup on the main camera and hides this menu through isQuitPopupOpen; the
		// game stays paused.
		if(GUI.Button(menuBtnRect,"MAIN MENU",menuBtnStyle))
		{
			isQuitPopupOpen=true;
			((QuitPopup)Camera.main.GetComponent(typeof(QuitPopup))).enabled = true;
		}
		menuBtnRect.y=menuBtnRect.y+(innerPadding+btnHeight);
		
		// Hands control to the SoundOptions_GUI component on this GameObject; disabling this
		// component stops its Update and OnGUI until something re-enables it.
		if(GUI.Button(menuBtnRect,"SOUND OPTIONS",menuBtnStyle))
		{
		((SoundOptions_GUI)(gameObject.GetComponent(typeof(SoundOptions_GUI)))).enabled = true;
		this.enabled=false;

		}
		menuBtnRect.y=menuBtnRect.y+(innerPadding+btnHeight);
		// Does the same for Instructions_GUI and also turns off the Camera component on this
		// GameObject.
		if(GUI.Button(menuBtnRect,"INSTRUCTIONS",menuBtnStyle))
		{
			((Instructions_GUI)(gameObject.GetComponent(typeof(Instructions_GUI)))).enabled = true;
			this.enabled=false;
			camera.enabled=false;
		}
		menuBtnRect.y=menuBtnRect.y+(innerPadding+btnHeight);
		// Closes the menu and unpauses, mirroring the header button.
		if(GUI.Button(menuBtnRect,"RESUME GAME",menuBtnStyle))
		{
			isMenuOpen=false;
            GameState.instance.unpauseGame();
		}
		
		#endregion menu above

	}
	
	/// <summary>
	/// A 4 px divider is centred on the first sixth's right edge. "WIND" goes in the top half of
	/// the second sixth and an arrow in the bottom half: 1 draws right, -1 draws left, and any
	/// other value draws no arrow.
	/// </summary>
	public virtual void showGUIWind(float padding,float width)
	{
		int wind = GameState.instance.getWindDirection();
		String windLabel = "WIND";
		
		Rect lineOneRect = new Rect (width-2, 0,4,topBarHeight);
		GUI.DrawTexture (lineOneRect,topDivider,ScaleMode.StretchToFill,true,0);
		

		float verBarPadding = topBarHeight/6;
		
		lineOneRect = new Rect (verBarPadding+width,
						verBarPadding,
						width-(verBarPadding*2),
						(lineOneRect.height/2)-(verBarPadding));
		windStyle.fontSize = (int)(topBarHeight/3.5f);
		GUI.Label(lineOneRect,windLabel,windStyle);

        lineOneRect = new Rect(verBarPadding+width,
                        (topBarHeight/2)+(verBarPadding/2),
                        width-(verBarPadding*2),
                        (topBarHeight/2)-verBarPadding);
        if(wind==1)
		{
			GUI.DrawTexture (lineOneRect,topWindRight,ScaleMode.ScaleToFit,true,0);
		}
		else if(wind==-1)
		{
			GUI.DrawTexture (lineOneRect,topWindLeft,ScaleMode.ScaleToFit,true,0);
		}
	}
	
	/// <summary>
	/// The divider sits on the second sixth's edge, the QUARTER and DOWN labels go in the third
	/// sixth and the markers in the fourth. The font is a fifth of the bar height, and the second
	/// row starts one padding and one font size below the first.
	/// </summary>
	public virtual void showGUIDownQuarter(float padding,float width)
	{
		float horBarPadding = 0;
		float verBarPadding = topBarHeight/6;
		
		Rect lineOneRect = new Rect (width*2-2, 0,4,topBarHeight);
		GUI.DrawTexture (lineOneRect,topDivider,ScaleMode.StretchToFill,true,0);
		

		horBarPadding =lineOneRect.height/6;
		float lineSpacing = 2;
		textStyle.fontSize = (int)(lineOneRect.height/5);
		float lineOneStart = verBarPadding+lineSpacing;
		float lineTwoStart = (verBarPadding*2)+textStyle.fontSize+lineSpacing;
		
		lineOneRect = new Rect (horBarPadding+width*2, 
						lineOneStart,
						width-horBarPadding,
						(lineOneRect.height/3));
		GUI.Label(lineOneRect,"QUARTER",textStyle);

        lineOneRect = new Rect(lineOneRect.x,
                        lineTwoStart,
                        lineOneRect.width,
                        lineOneRect.height);
        GUI.Label(lineOneRect,"DOWN",textStyle);
		
		int currentQuarter = GameState.instance.getCurrentQuarter();
		int currentDown = GameState.instance.getCurrentDown();
		
		// Power-up pads are spawned from this drawing path, so they appear the first time the
		// header is drawn on first down.
		showPowerUpPads(currentDown);
		
		// Each marker is a seventh of a sixth wide, with half-width gaps: offsets 0, 1.5, 3 and
		// 4.5 marker widths from the sixth's start. Markers whose index is below the current value
		// are lit, so quarter 2 lights the first two.
		float indicatorWidth = width/7;
		for(int i=0;i<4;i++)
		{
			float finalPosition = width*3 +indicatorWidth*i+i*indicatorWidth/2;
			
			lineOneRect = new Rect (finalPosition,
							lineOneStart,
							indicatorWidth,
							(topBarHeight/2)-(verBarPadding*2));
			if(i<currentQuarter)
			{
				GUI.DrawTexture (lineOneRect,topMarkerOn,ScaleMode.ScaleToFit,true,0);

			}
			else
			{
				GUI.DrawTexture (lineOneRect,topMarkerOff,ScaleMode.ScaleToFit,true,0);
			}
		}
		
		for(int i=0;i<4;i++)
		{
			float finalPosition = width*3 +indicatorWidth*i+i*indicatorWidth/2;
			
			lineOneRect = new Rect (finalPosition,
							lineTwoStart,
							indicatorWidth,
							(topBarHeight/2)-(verBarPadding*2));
			if(i<currentDown)
			{
				GUI.DrawTexture (lineOneRect,topMarkerOn,ScaleMode.ScaleToFit,true,0);

			}
			else
			{
				GUI.DrawTexture (lineOneRect,topMarkerOff,ScaleMode.ScaleToFit,true,0);
			}
		}
	}
	
	/// <summary>
	/// Spawns the fire, wall and wing pads once on first down unless a field goal cleared
	/// power-ups. Random.Range with int arguments excludes its maximum, so x falls in -40..39 and z
	/// in 45..159 at height 1. The fields are overwritten with the clones, which is what
	/// destroyPowerupPads later destroys.
	/// </summary>
	public virtual void showPowerUpPads(int currentDown)
	{

			if(currentDown==1&&!powerPadShown&&!clearPowerups)
			{
					Vector3 firePadPosition = new Vector3(UnityEngine.Random.Range(-40,40),1,UnityEngine.Random.Range(45,160));
					Vector3 wallPadPosition = new Vector3(UnityEngine.Random.Range(-40,40),1,UnityEngine.Random.Range(45,160));
					Vector3 wingPadPosition = new Vector3(UnityEngine.Random.Range(-40,40),1,UnityEngine.Random.Range(45,160));
					firePowerup = (GameObject)Instantiate(firePowerup,firePadPosition,Quaternion.identity);
					wallPowerup = (GameObject)Instantiate(wallPowerup,wallPadPosition,Quaternion.identity);
					wingPowerup =(GameObject)Instantiate(wingPowerup,wingPadPosition,Quaternion.identity);
 
					powerPadShown=true;

			}
	}
	
	public virtual void destroyPowerupPads()
	{
			Destroy(firePowerup);
			Destroy(wallPowerup);
			Destroy(wingPowerup);
	}
	
	/// <summary>
	/// GameObject.Find only sees active objects, so an active object named Football_New must exist.
	/// Its texture is restored, and the ball's fire state and effect are cleared.
	/// </summary>
	public virtual void turnOffFire()
	{
		footballChild = GameObject.Find("Football_New");
		footballChild.renderer.material.mainTexture = Resources.Load("football_texture") as Texture; 
		((Offense_powerup)ball.GetComponent(typeof(Offense_powerup))).isOnFire=false;
		((Offense_powerup)ball.GetComponent(typeof(Offense_powerup))).fire.SetActive(false);
	}
	
	public virtual void turnOffWings()
	{
			((Offense_powerup)ball.GetComponent(typeof(Offense_powerup))).turnOffWings();
	}
	
	/// <summary>
	/// Scores fill the area right of the fourth divider. Padding is 2% of that width, and each
	/// shape is (width minus six paddings)/4 wide and 80% of the bar tall, centred. Example: 1000
	/// px screen gives a 334 px area, 6.68 px padding and 73.5 px shapes laid out as padding, P1,
	/// box, padding, P2, box.
	/// </summary>
	public virtual void showGUIScore(float padding,float width)
	{
		Rect lineOneRect = new Rect (width*4-2, 0,4,topBarHeight);
		GUI.DrawTexture (lineOneRect,topDivider,ScaleMode.StretchToFill,true,0);
		
		float scoreBGStart = (width*4)+2;
		
		//Subtract to account for divider
		float containerWidth = Screen.width-scoreBGStart;
		
		//space in between shapes
		float shapesPadding = containerWidth*.02f;
		
		//shapeWidth
		float shapeWidth = (containerWidth-(shapesPadding*6))/4;
		
		float shapeHeight = (topBarHeight*.8f);
		float shapeVertPadding = (topBarHeight-shapeHeight)/2; 
		float lineOnePadding = shapeHeight*.1f;
		
		#region playerOne

		scoreBGStart=scoreBGStart+shapesPadding;

		Rect playerOneRect = new Rect(scoreBGStart,
										shapeVertPadding,
										shapeWidth,
										shapeHeight);
		// Labels are shifted down by 10% of the shape height after the rect is built.
		playerOneRect.y= playerOneRect.y+lineOnePadding;
		playerStyle.fontSize=(int)(playerOneRect.height*.5);
		GUI.Label(playerOneRect,"P1",playerStyle);
		
		scoreBGStart=scoreBGStart+shapeWidth;
		
		playerOneRect = new Rect(scoreBGStart,
										shapeVertPadding,
										shapeWidth,
										shapeHeight);
		GUI.DrawTexture (playerOneRect,topScoreBox,ScaleMode.ScaleToFit,true,0);
		playerOneRect.y= playerOneRect.y+lineOnePadding;
		scoreStyle.fontSize=(int)(playerOneRect.height*.5);
		GUI.Label(playerOneRect,""+GameState.instance.getPlayerOneScore(),scoreStyle);
		
		scoreBGStart=scoreBGStart+shapeWidth;
		#endregion playerOne
		
		#region playerTwo
		scoreBGStart=scoreBGStart+shapesPadding;
		
		Rect playerTwoRect = new Rect(scoreBGStart,
										shapeVertPadding,
										shapeWidth,
										shapeHeight);
		playerTwoRect.y= playerTwoRect.y+lineOnePadding;
		playerStyle.fontSize=(int)(playerTwoRect.height*.5);
		GUI.Label(playerTwoRect,"P2",playerStyle);
		
		scoreBGStart=scoreBGStart+shapeWidth;
		
		playerTwoRect = new Rect(scoreBGStart,
										shapeVertPadding,
										shapeWidth,
										shapeHeight);
		GUI.DrawTexture (playerTwoRect,topScoreBox,ScaleMode.ScaleToFit,true,0);
		playerTwoRect.y= playerTwoRect.y+lineOnePadding;
		
		scoreStyle.fontSize=(int)(playerTwoRect.height*.5);
		GUI.Label(playerTwoRect,""+GameState.instance.getPlayerTwoScore(),scoreStyle);
		#endregion playerTwo
	}
	
	/// <summary>
	/// The popup is 80% of screen width and 95% of that tall. The title starts 5% down and takes
	/// 20%, with the subtitle 25% below it. Both buttons are 80% of the popup wide and 0.19 of that
	/// tall. The first sits half a button below the subtitle and the second a quarter button below
	/// the first.
	/// </summary>
	public virtual void showFieldGoalPrompt()
	{
		float popupWidthFull = Screen.width*fgpWidth;
		float popupWidthHalf = popupWidthFull*fgpBGRatio;
		Rect popupRect = new Rect ((Screen.width-popupWidthFull)/2,
										(Screen.height-popupWidthHalf)/2,
										popupWidthFull,
										popupWidthHalf); 
		GUI.DrawTexture(popupRect,fgpBGBox, ScaleMode.ScaleToFit, true, 0 );
		
		float fgpTitleWidth = popupWidthFull*fgpContentWidth;
		Rect fgpTitleRect = new Rect ((popupWidthFull-fgpTitleWidth)/2+popupRect.x,
										popupRect.y+(popupWidthHalf*.05f),
										fgpTitleWidth,
										popupWidthHalf*.2f);
		
		fgpTitleStyle.fontSize = (int)((popupWidthHalf)*.075f);
		
		GUI.Label(fgpTitleRect,"3RD DOWN FIELD GOAL",fgpTitleStyle);
		
		
		Rect fgpSubtitleRect = new Rect (fgpTitleRect.x,
										fgpTitleRect.y+fgpTitleRect.height,
										fgpTitleRect.width,
										(popupWidthHalf*.25f));
		
		fgpSubtitleStyle.fontSize = (int)(fgpSubtitleRect.height/4);
		
		GUI.Label(fgpSubtitleRect,"Instead of playing your 3rd down, you may attempt a field goal for the opportunity to earn an extra point.",fgpSubtitleStyle);
		
	
		float buttonWidth = fgpContentWidth*popupWidthFull;
		float buttonHeight = fgpBtnRatio*buttonWidth;
		
		Rect btnRect = new Rect ((popupWidthFull-buttonWidth)/2+popupRect.x,
									fgpSubtitleRect.y+fgpSubtitleRect.height+buttonHeight/2,
									buttonWidth,
									buttonHeight);

		fgpBlueBtnStyle.fontSize = (int)(btnRect.height/2);
		fgpBlueBtnStyle.padding.top = (int)(btnRect.height/6);
		if(GUI.Button(btnRect,"Kick Field Goal",fgpBlueBtnStyle))
		{
			changeToFieldGoal();
		}
		
		btnRect = new Rect ((popupWidthFull-buttonWidth)/2+popupRect.x,
									btnRect.y+btnRect.height+buttonHeight/4,
									buttonWidth,
									buttonHeight);

		fgpGreenBtnStyle.fontSize = (int)(btnRect.height/2);
		fgpGreenBtnStyle.padding.top = (int)(btnRect.height/6);
		// Playing the down only closes the prompt and unpauses; the toss setup stays as it was.
		if(GUI.Button(btnRect,"Play Down",fgpGreenBtnStyle))
		{
			isShowingFieldGoalPrompt = false;
			GameState.instance.unpauseGame();
		}
	}
	
	/// <summary>
	/// Order matters: the kick view is enabled and stored defensive positions cleared, then
	/// clearPowerups is set before the pads are destroyed so showPowerUpPads cannot spawn them
	/// again. Defenders are removed through the toss script, fire, wings and walls are reset, and
	/// only then is the game unpaused.
	/// </summary>
	public virtual void changeToFieldGoal()
	{
	
		isShowingFieldGoalPrompt = false;
		toggleFieldGoalView(true);
		GameState.instance.clearSetDefensivePositions();
		clearPowerups=true;
		tossScript.destroyDefenders();
		destroyPowerupPads();
		turnOffFire();
		turnOffWings();
		turnOffWalls();
        GameState.instance.unpauseGame();
	}
	
	/// <summary>
	/// Same geometry as the generic popup; Next Play only clears the flag and does not touch the
	/// pause state.
	/// </summary>
	public virtual void showPowerupPopup()
	{
		float popupWidthFull = Screen.width*popupWidth;
		float popupWidthHalf = popupWidthFull*popupRatio;
		Rect popupRect = new Rect ((Screen.width-popupWidthFull)/2,
										(Screen.height-popupWidthHalf)/2,
										popupWidthFull,
										popupWidthHalf); 
		GUI.DrawTexture(popupRect,popupBG, ScaleMode.ScaleToFit, true, 0 );
		
		float powerupTitleWidth = popupWidthFull*.8f;
		Rect powerupTitleRect = new Rect ((popupWidthFull-powerupTitleWidth)/2+popupRect.x,
										popupRect.y+(popupWidthHalf*.1f),
										powerupTitleWidth,
										popupWidthHalf*.2f);
		
		popupStyle.fontSize = (int)((powerupTitleRect.height)*2/3);
		
		GUI.Label(powerupTitleRect,"POWER UP!",popupStyle);
		
		
		Rect powerupSubtitleRect = new Rect (powerupTitleRect.x,
										powerupTitleRect.y+powerupTitleRect.height,
										powerupTitleRect.width,
										(popupWidthHalf*.4f));

		fgpSubtitleStyle.fontSize = (int)(powerupSubtitleRect.height/5);
		
		GUI.Label(powerupSubtitleRect,"This is the powerup description.  It spans more than one line.",fgpSubtitleStyle);
		
	
		float buttonWidth = .8f*popupWidthFull;
		float buttonHeight = fgpBtnRatio*buttonWidth;
		
		Rect btnRect = new Rect ((popupWidthFull-buttonWidth)/2+popupRect.x,
									powerupSubtitleRect.y+powerupSubtitleRect.height,
									buttonWidth,
									buttonHeight);
		fgpBlueBtnStyle.fontSize = (int)(btnRect.height/2);
		fgpBlueBtnStyle.padding.top = (int)(btnRect.height/6);
		if(GUI.Button(btnRect,"Next Play",fgpBlueBtnStyle))
		{
			isShowingPowerupPopup=false;
		}
	}
	/// <summary>
	/// Exactly one of the toss and kick scripts is enabled, and the field-goal camera follows the
	/// kick script; isExtraPoint is cleared in either direction.
	/// </summary>
	public virtual void toggleFieldGoalView(bool on)
	{
		isExtraPoint = false;
		tossScript.enabled=!on;
		kickScript.enabled=on;
		fieldGoalCam.enabled=on;
	}
	
	/// <summary>
	/// The sound helpers pick AudioSources by index in the order GetComponents returns them: 0 goal
	/// post, 1 kick, 2 crowd, 3 ding, 4 go, 5 whistle. Fewer than six sources throws an index
	/// error.
	/// </summary>
	public virtual void callGoalPostHit()
	{
	    AudioSource[] sounds = gameObject.GetComponents<AudioSource>();
		AudioSource hitSound = sounds[0];
		hitSound.Play();
	}
	public virtual void callKickSound()
	{
		AudioSource[] sounds = gameObject.GetComponents<AudioSource>();
		AudioSource kickSound = sounds[1];
		kickSound.Play();
	}
	public virtual void callCrowdCheer()
	{
		AudioSource[] sounds = gameObject.GetComponents<AudioSource>();
		AudioSource crowdSound = sounds[2];
		crowdSound.Play();
	}
	
	/// <summary>
	/// Loop is set on every call; with true it starts the ding only if it is silent, and with false
	/// it lets the current ding finish without repeating.
	/// </summary>
	public virtual void callDing(bool isLooping)
	{
		AudioSource[] sounds = gameObject.GetComponents<AudioSource>();
		AudioSource dingSound= sounds[3];
		dingSound.loop=isLooping;
		if(isLooping && !dingSound.isPlaying)
		{
			dingSound.Play();
		}
	}
	
	public virtual void callGo()
	{
		if(!goPlayed){
			AudioSource[] sounds = gameObject.GetComponents<AudioSource>();
			AudioSource goSound = sounds[4];
			goSound.Play();
			goPlayed=true;
		}
	}
	
	/// <summary>
	/// Skips Play while the whistle sounds, since the time-out popup calls this on every OnGUI
	/// pass.
	/// </summary>
	public virtual void callBlowWhistle()
	{
		AudioSource[] sounds = gameObject.GetComponents<AudioSource>();
		AudioSource whistleSound = sounds[5];
		if(!whistleSound.isPlaying)
			whistleSound.Play();
	}
	
	/// <summary>
	/// Loads the material named playerMat from Resources when PlayerTwo is current, otherwise the
	/// "-Alt" variant, e.g. "Wingman_Mat-Alt". It is applied to the first Renderer found on prefab
	/// or its children.
	/// </summary>
	public virtual void setPlayerMaterial(string playerMat)
	{
		if(GameState.currentPlayer==Player.PlayerTwo)
		{
            
			prefabRenderer = ((Renderer)prefab.GetComponentInChildren(typeof(Renderer)));
			newMat = Resources.Load(playerMat,typeof(Material)) as Material;
			prefabRenderer.material = newMat;
		}
		else
		{
			prefabRenderer = ((Renderer)prefab.GetComponentInChildren(typeof(Renderer)));
			newMat = Resources.Load(playerMat+"-Alt",typeof(Material)) as Material;
			prefabRenderer.material = newMat;
		}
	}
	
	/// <summary>
	/// FindGameObjectsWithTag returns only active objects, so bumpers already switched off are not
	/// found again.
	/// </summary>
	public virtual void turnOffWalls()
	{	
		GameObject[] wallBumpers = GameObject.FindGameObjectsWithTag("WallBumper");
		foreach(GameObject wallBumper in wallBumpers)
		{
			 wallBumper.SetActive(false);
		}
	}
	
} //class
