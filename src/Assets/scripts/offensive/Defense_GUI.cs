using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Hash = Boo.Lang.Hash;

[System.Serializable]
public class Defense_GUI : MonoBehaviour {
	private int defensivePlayerPoints;
	
	
	//if we are counting, we need to count
	bool isCounting;	

	//these are the variables for color changing the timer when close to 0
	float flashTime = 15.0f;
	float initialCountdown;
	float countdown;
	float yellowR = 231f;
	float yellowG = 233f;
	float yellowB = 34f;
	
	float redR = 255f;
	float redG;
	float redB;

	float currentR;
	float currentG;
	float currentB;
	
	float colorChangeRate = 0.03f;
	int colorChangeDir = 1;
	
	public bool isDoneEnabled = true;
	public float dpi;
	
	public GameObject safetyObject;
	public GameObject originalTackleObject;
	public GameObject baconBackObject;
	public GameObject wingmanObject;
	public GameObject fizzyFlyerObject;
	
	public AudioSource music;
	
	private GameObject[] prefabs;
	//gui styles
	public GUIStyle buttonPlayerPointValueStyle;
	public GUIStyle buttonPlayerNameStyle;
	public GUIStyle drawerPlayerPointValueStyle;
	public GUIStyle drawerPlayerNameStyle;
	public GUIStyle drawerPlayerDescriptionStyle;
	public GUIStyle playerProfilesButtonStyle;
	
	float buttonWidth;
	float buttonHeight;
	float buttonPadding;
	
	bool showPlayerMenu = false;
	
	public AudioClip chalkHit;
	public AudioClip chalkDrag;
	public AudioClip buzzer;
	public AudioClip ding;
	public AudioClip playConfirm;
	
	public bool isQuitPopupOpen = false;
	public bool isShowingWhosUp = true;
	
	bool isShowingTimesUp = false;
	
	public bool isMenuOpen = false;
	
	GUIStyle whiteBG;
	GUIStyle greyBG;
	GUIStyle blackBG;
	
	Texture2D blackTexture;
	Texture2D greyTexture;
	Texture2D whiteTexture;
	Texture2D yellowTexture;
	Texture2D countdownTexture;
	
	
	public GUIStyle btnStyle;
	//top bar vars
	int topBarHeight = 45;
	public Texture topBar;
	public Texture topMenuBtn;
	public Texture topDivider;
	public Texture previewBtn;
	public GUIStyle previewBtnStyle;
	public GUIStyle centerLabelStyle;
	public GUIStyle centerPointsLabelStyle;
	public GUIStyle doneBtnStyle;
	
	//main menu stuff
	public GUIStyle menuBtnStyle;
	public Texture menuBG;
	public Texture menuBackdrop;

	//popup vars
	public GUIStyle popupStyle;
	public GUIStyle popupBtnStyle;
	
	public Texture popupBG;
	public Texture popupBackdrop;
	
	float popupWidth = 0.8f;
	float popupRatio = 0.73f;
	float popupBtnRatio = 0.19f;

	bool buzzerPlayed;
	bool dingPlayed;
	// Use this for initialization
	public virtual void  Start (){
		dpi = Screen.dpi;
		showPlayerMenu = false;
		//This determines whether or not to load their saved custom defense or default defense
		if (GameState.instance.getDefensivePositions() != null && GameState.instance.getDefensivePositions().Count > 0)
			{
			defensivePlayerPoints = GameState.instance.getCurrentDefensivePurchasePoints();
			restorePlayersFromPreview();
			}
		else
		{
			defensivePlayerPoints = GameState.instance.getDefaultDefensivePurchasePoints();
		}
		
		//reset it each time they come in
		isShowingWhosUp = true;
		
		prefabs = new GameObject[] {safetyObject, originalTackleObject, baconBackObject, wingmanObject, fizzyFlyerObject};
		
		
		initialCountdown = GameState.instance.getDefenseTimeLimit();
		countdown = GameState.instance.getDefenseTimeRemaining();
		// Screen.dpi / 160 equals 2 only at exactly 320 dpi; that or exactly 260 dpi loads the
		// higher-resolution menu button.
		if ((Screen.dpi / 160)==2 || Screen.dpi == 260)
		{
			topMenuBtn = Resources.Load("offense_menu_btn_retina") as Texture;
		}	
	}

	//restores players they previewed previously
	public virtual void restorePlayersFromPreview(){
		
		
		// Each entry needs "playerType" (one of the five strings below) and a Vector3 "position";
		// the whole Hashtable is also handed to initalizeFromPosition.
		List<Hashtable> positions = GameState.instance.getDefensivePositions();
		
		for(int i = 0;i < positions.Count; i++)
		{
			Hashtable current = positions[i];
			Transform p = null;
			switch(current["playerType"] as string)
			{
				case "sausagesafety":
					p = safetyObject.transform;
					break;
				case "baconback":
					p = baconBackObject.transform;
					break;
				case "originaltackle":
					p = originalTackleObject.transform;
					break;
				case "wingman":
					p = wingmanObject.transform;
					break;
				case "fizzyflyer":
					p = fizzyFlyerObject.transform;
					break;
				default:
					Debug.LogError("Player Type passed: "+current["playerType"]);
					break;
			}
			
			// An unknown type leaves p null and the loop breaks, so that entry and every later one
			// are not restored.
			if (p == null)
			{
				Debug.Log("Prefab is null");
				break;
			}
			
			((Defense_player)p.GetComponent(typeof(Defense_player))).setPlayerColors((int)GameState.currentPlayer);
			p = (Transform)Instantiate(p, (Vector3)current["position"], new Quaternion(0,-.70f,.70f,0));
			((Defense_player)p.GetComponent(typeof(Defense_player))).initalizeFromPosition(current);
			
		}

		
	}
	
	//  update to show countdown
	public virtual void Update (){

			// Recomputed every frame, which replaces the initial 45; e.g. a 768 px tall screen
			// gives 76.
			topBarHeight = (int)(0.1f * Screen.height);

		
		//if we are counting, count down
		//then if we have 0 seconds or less, time is up
		if (countdown > 0 && isCounting){
			countdown -= Time.deltaTime;
		}
		
		// Once time runs out the counter stops and isDoneEnabled is no longer updated; the
		// times-up popup becomes the only way forward.
		if (countdown <= 0)
		{
			isCounting = false;
			isShowingTimesUp = true;
			
		}
		else
		{

			GameObject[] activePlayers = GameObject.FindGameObjectsWithTag("D_Active");

			//decide if we can suggest moving on
			if (activePlayers.Length > 0)
				{
				isDoneEnabled = false;
				} 
				else {
				isDoneEnabled = true;
				}
		}
		

		
	}

	//overall GUI layout
	public virtual void OnGUI() {
	GUI.depth = 2;
	GUISetup();
	
	// Immediate-mode GUI draws later calls on top; with the menu open the footer goes first and
	// the header last, so the header stays above the menu backdrop.
	if (isMenuOpen){
		showGUIFooter();
		showGUIMenu ();
		showGUIHeader ();
	} else {
		showGUIHeader ();
		showTimer();
	
		
		if (showPlayerMenu && !isShowingTimesUp)
		{
			showPlayerProfiles ();

		}
		else 
		{
			showGUIFooter();
		}
	}
	
	// Popups are drawn after everything else so they cover the whole screen.
	if (isShowingTimesUp)
	{
		showTimesUp();
	}
	
	if(isShowingWhosUp)
	{
		showWhosUp();
	}
								
	}
	
	
	//because lulz javascript, we redo this here
	public virtual void GUISetup()
	{

		// GUI.skin can only be read inside OnGUI, so the styles are built here on first use rather
		// than in Start.
		if (whiteBG == null || greyBG == null || blackBG == null || blackTexture == null || greyTexture == null)
		{
			
			
			whiteBG = new GUIStyle(GUI.skin.box);
			whiteTexture= new Texture2D(1,1);
			whiteBG.normal.background = whiteTexture;
			whiteTexture.SetPixel(1,1,Color.white);
			whiteTexture.Apply();
			
			
			greyBG = new GUIStyle(GUI.skin.box);
			Texture2D greyBGTexture = new Texture2D(1,1);
			greyBG.normal.background = greyBGTexture;
			// 159/255 is about 0.62.
			float greyRGB = 159.0f/255.0f;
			greyBGTexture.SetPixel(1,1,new Color(greyRGB,greyRGB,greyRGB,1));
			greyBGTexture.Apply();
		
			
			blackBG = new GUIStyle(GUI.skin.box);
			blackTexture= new Texture2D(1,1);
			blackBG.normal.background = blackTexture;
			float blackRGB = 42.0f/255.0f;
			blackTexture.SetPixel(1,1,Color.black);
			blackTexture.Apply();
			
			greyTexture = new Texture2D(1,1);
			float grey2RGB = 49.0f/255.0f;
			greyTexture.SetPixel(1,1,new Color(grey2RGB,grey2RGB,grey2RGB,1));
			greyTexture.Apply();
			
			yellowTexture = new Texture2D(1,1);
			yellowTexture.SetPixel(1,1,new Color(231.0f/255.0f,233.0f/255.0f,34.0f/255.0f,1));
			yellowTexture.Apply();
			
		}
	}
	
	//this is the logic and drawing of the header section for the defense
	public virtual void showGUIHeader () {
		
		
		//draw the bg bar
		
		Rect pos = new Rect(0,0,Screen.width,topBarHeight);
		GUI.DrawTexture(pos,topBar,ScaleMode.StretchToFill,true,0.0f);
		

		
		//centering the divider stuff
		int btnWidth = Screen.width/6;
		
		
		//draw the menu button, uses title screen button
		Rect btnRect = new Rect(0,0,btnWidth,pos.height);
		// Padding is a quarter of the bar height on every side; e.g. a 76 px bar gives 19.
		btnStyle.padding.top = btnStyle.padding.bottom = btnStyle.padding.left = btnStyle.padding.right = (int)(pos.height/4.0f);
		// GUI.Button is evaluated first, so the button is always drawn; clicks are ignored while
		// either popup is showing.
		if (GUI.Button(btnRect,topMenuBtn,btnStyle) && !isShowingTimesUp && !isQuitPopupOpen)
		{

				if (!isMenuOpen){
					isMenuOpen = true;
					showPlayerMenu = false;
					GameState.instance.pauseGame();
				} else {
					isMenuOpen = false;
					GameState.instance.unpauseGame();
				}
			
		}

		
		
		//draw the divider stuff

		pos = new Rect(btnWidth-2.0f,0,4,topBarHeight);
		GUI.DrawTexture(pos,topDivider,ScaleMode.StretchToFill,true,0.0f);
		
		// topBarHeight/8 is already integer division; e.g. 76 gives 9.
		float dividerBuffer = Mathf.Floor(topBarHeight/8);
		
		
		//draw the preview button
		//draw the thing
		pos = new Rect(btnWidth + 2,topBarHeight/6,btnWidth,(topBarHeight/2.0f) - dividerBuffer);
		GUI.DrawTexture(pos,previewBtn,ScaleMode.ScaleToFit,true,0.0f);
		
		//draw the button
		pos.height = (topBarHeight/2.0f) - dividerBuffer;
		previewBtnStyle.fontSize = (int)(pos.height/2.0f);
		previewBtnStyle.padding.top = (topBarHeight *2)/3;

		pos = new Rect(btnWidth,0,btnWidth,pos.height);
		GUI.Label(pos,"Preview",previewBtnStyle);
		
		//draw the button
		pos = new Rect(btnWidth,0,btnWidth,topBarHeight);
		// This empty-text button spans the full bar height and is the click area over the icon and
		// label above.
		if (GUI.Button(pos,"",previewBtnStyle) && !isShowingTimesUp && !isQuitPopupOpen)
		{
			// The scene is about to change, so the pause is released and the placed players and
			// remaining time are saved for the preview scene and for Start on return.
			if (isMenuOpen)
			GameState.instance.unpauseGame();
			
			getAddedDefensivePlayers();
			GameState.instance.setDefenseTimeRemaining(countdown);
			Application.LoadLevel("DefensePreview_scene");
		}
		
		
		//draw the divider stuff
		pos = new Rect(btnWidth * 2.0f - 2,0,4,topBarHeight);
		GUI.DrawTexture(pos,topDivider,ScaleMode.StretchToFill,true,0.0f);
		
		//draw the last buttom
		float btnWidth2 = Mathf.Floor(Screen.width * 0.25f);
		doneBtnStyle.padding.top = (int)(topBarHeight*0.4f);
		doneBtnStyle.fontSize = (int)(topBarHeight * 0.5f);
		if (isDoneEnabled)
		doneBtnStyle.normal.textColor = Color.white;
		else doneBtnStyle.normal.textColor = Color.gray;
		
		if (GUI.Button(new Rect(Screen.width - btnWidth2,0,btnWidth2,topBarHeight),"DONE",doneBtnStyle) && isDoneEnabled && !isShowingTimesUp && !isQuitPopupOpen)
		{
			for (int i = 0; i < prefabs.Length; i++)
			{
				prefabs[i] = null;
				Destroy(prefabs[i]);
				
				prefabs[i] = new GameObject();
			}	
			
			
			//move onto the next player - make sure to save
			callPlayConfirm();
			goToOffense();
		}
		
		//draw label
		float centerLabelWidth = Screen.width - btnWidth2 - (2*btnWidth) - 2;
		
		centerLabelStyle.padding.top = (int)(0.17f * topBarHeight);
		centerLabelStyle.fontSize = (int)(0.28f * topBarHeight);
		GUI.Label(new Rect(btnWidth*2 + 2,0,centerLabelWidth,topBarHeight/2),"PLAN YOUR DEFENSE",centerLabelStyle);
		
		//draw points label
		defensivePlayerPoints = GameState.instance.getCurrentDefensivePurchasePoints();
		centerPointsLabelStyle.padding.top = (int)(0.05f * topBarHeight);
		centerPointsLabelStyle.fontSize = (int)(0.31f * topBarHeight);
		GUI.Label(new Rect(btnWidth*2 + 2,topBarHeight/2,centerLabelWidth,topBarHeight/2),defensivePlayerPoints+" pts",centerPointsLabelStyle);
		
	}


	/// <summary>
	/// Unpause and save positions before the delayed scene load in LetSoundPlay; the time limit is
	/// reset so the next defense starts full.
	/// </summary>
	public virtual void goToOffense()
	{
		GameState.instance.unpauseGame();
		getAddedDefensivePlayers();
		GameState.instance.resetDefenseTimeRemaining();
		StartCoroutine(LetSoundPlay());
		GameState.instance.resetDowns();
	}
	
	//show the menu, which has the same design as offense, but slightly different functions.
	public virtual void showGUIMenu(){
		//draw the back drop, making a nice popup effect
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),menuBackdrop,ScaleMode.StretchToFill,true,0.0f);
		
		//calculate the height, width should be the width of the image on iPad
		//defensive menu has an extra button, so we need to figure this in
		int btnExtraPx = 66; 
		
		// 198 + 66 = 264 px at 160 dpi, scaled by dpi/160; e.g. 320 dpi gives 528. A dpi of 0
		// means unknown and keeps the unscaled value.
		int menuHeight = 198 + btnExtraPx;
		if (dpi != 0)
		{
		menuHeight  = (int)((198 + btnExtraPx)*dpi/160.0f);
		
		}
		
		//define the menu space 
		
		
		Rect pos = new Rect(0,topBarHeight,Screen.width,menuHeight);
		GUI.DrawTexture(pos,menuBG,ScaleMode.StretchToFill,true,0.0f);
			

		
		//draw buttons 
		
		float btnHeight = menuHeight * 0.97f;
		float btnPadding = 0.05f * menuHeight;
		// Four buttons, but the divisor is 4.5 to leave spare space; e.g. menuHeight 264 gives
		// padding 13.2 and buttons about 45 px tall.
		float individualBtnHeight = (btnHeight - (btnPadding * 4))/4.5f;
		
		Rect btnRect = new Rect(btnPadding,btnPadding + topBarHeight, pos.width - (btnPadding*2),individualBtnHeight);
		menuBtnStyle.fontSize = (int)(individualBtnHeight/2);
		menuBtnStyle.padding.top = (int)(individualBtnHeight/6);
		if (GUI.Button(btnRect,"MAIN MENU",menuBtnStyle)){
			
			isMenuOpen = false;
			isQuitPopupOpen = true;
			((QuitPopup)Camera.main.GetComponent(typeof(QuitPopup))).enabled = true;

		}		
		
		btnRect.y += btnPadding + individualBtnHeight;
		
		
		if (GUI.Button(btnRect,"SOUND OPTIONS",menuBtnStyle)){
			((SoundOptions_GUI)this.gameObject.GetComponent(typeof(SoundOptions_GUI))).enabled = true;
			// This component hands over to SoundOptions_GUI; isMenuOpen stays true, so the menu is
			// still open when this is re-enabled.
			this.enabled = false;
			
		}

		
		
		btnRect.y += btnPadding + individualBtnHeight;

		
		

		if (GUI.Button(btnRect,"INSTRUCTIONS",menuBtnStyle)){
			((Instructions_GUI)this.gameObject.GetComponent(typeof(Instructions_GUI))).enabled = true;
			// The camera is turned off as well while the instructions show.
			this.camera.enabled = false;
			this.enabled = false;
			
		}
		
		btnRect.y += btnPadding + individualBtnHeight;

					
		if (GUI.Button(btnRect,"RESUME GAME",menuBtnStyle)){
			isMenuOpen = false;
			GameState.instance.unpauseGame();
		}
		
		
	}
	
	//totes plagerized offense timer, but it's a bit different
	//depending on the countdown. This calculates it out.
	public virtual void showTimer(){
		

		//draw the total timer bar
		float height = Screen.height * 0.025f;
		Rect pos = new Rect(0,topBarHeight,Screen.width,height);
		
		GUI.DrawTexture(pos,whiteTexture,ScaleMode.StretchToFill,true,0.0f);
		
		//calculate the timer bar colors:
		if (countdownTexture == null)
		countdownTexture = new Texture2D(1,1);

		// Under 15 seconds the ding plays once and the bar colour swings between yellow and red.
		if (countdown < flashTime)
		{
		callCountDownDing();
			
			//this does the flickering getting darker and lighter thing
			currentR += (redR-yellowR) * colorChangeRate * colorChangeDir;
			currentG += (redG-yellowG) * colorChangeRate * colorChangeDir;
			currentB += (redB-yellowB) * colorChangeRate * colorChangeDir;
		

			
			if (currentR >= redR)
				colorChangeDir = -1;
			else if (currentR <= yellowR)
				colorChangeDir = 1;

		} else {
			currentR = yellowR;
			currentG = yellowG;
			currentB = yellowB;
		}
		
		countdownTexture.SetPixel(1,1,new Color(currentR/255.0f,currentG/255.0f,currentB/255.0f,1));
		countdownTexture.Apply();
		
		//draw the countdown bar
		float countdownWidth = (Screen.width * countdown)/initialCountdown;
		
		pos = new Rect(Screen.width-countdownWidth,topBarHeight,countdownWidth,height);
		GUI.DrawTexture(pos,countdownTexture,ScaleMode.StretchToFill,true,0.0f);
	}
	
	//hash-ify players - defense should have its own list
	public virtual Hash[] players(){
		// The footer and drawer read indices 0 to 4. "points" must stay integer text for
		// int.Parse, and "icon" is the base of a Resources name with "_red" appended.
		Hash[] list = new Hash[5];
		
		

		list[0] = new Hash();
		list[0].Add("name","Sausage Safety");
		list[0].Add("points","1");
		list[0].Add("description","He moves quickly on the field, but isn't as tall or wide as the other players.");
		list[0].Add("icon","sausagesafety");
		
		list[1] = new Hash();
		list[1].Add("name","Original Tackle");
		list[1].Add("points","1");
		list[1].Add("description","He's the largest player on defense, but also the slowest.");
		list[1].Add("icon","originaltackle");
		

		list[2] = new Hash();
		list[2].Add("name","Bacon Back");
		list[2].Add("points","2");
		list[2].Add("description","He's moderately fast and slightly smaller than the Original Tackle.");
		list[2].Add("icon","baconback");

		
		list[3] = new Hash();
		list[3].Add("name","Wing Man");
		list[3].Add("points","2");
		list[3].Add("description","His special diving move gives him extraordinary blocking height.");
		list[3].Add("icon","wingman");
		
		list[4] = new Hash();
		list[4].Add("name","Fizzy Flyer");
		list[4].Add("points","3");
		list[4].Add("description","He has the ability to intercept the ball if it touches him.");
		list[4].Add("icon","fizzyflyer");


		return list;
		
	}


	//show the footer - buttons to show the defense player options, which are summoned from below
	public virtual void showGUIFooter()
	{
		// These sizes are also read by showPlayerProfiles, which relies on this having run at
		// least once; it does on the first frame because showPlayerMenu starts false.
		buttonWidth = 0.4375f * Screen.width;
		buttonHeight = 0.25f * buttonWidth;
		buttonPadding = 0.03f * Screen.width;
		
		playerProfilesButtonStyle.fontSize = (int)(0.085f * buttonWidth);
		
		//fix the text
		float vertCenterOffset = 0.17f * buttonHeight;
		playerProfilesButtonStyle.contentOffset = new Vector2(playerProfilesButtonStyle.contentOffset.x,vertCenterOffset);
		
		//draw opener for the player options
		
		float footerHeight = (0.17f * Screen.height);
		
		//draw the footer itself

		float buttonX = Screen.width - buttonWidth - buttonPadding;
		// The profiles button sits directly above the footer.
		float buttonY = Screen.height - footerHeight - buttonHeight;
		
		buttonPlayerNameStyle.fontSize = (int)(footerHeight * 0.12f);
		if (GUI.Button(new Rect(buttonX,buttonY,buttonWidth,buttonHeight),"PLAYER PROFILES",playerProfilesButtonStyle) && !isMenuOpen && !isQuitPopupOpen){
			//if it was true, set it to false
			if (showPlayerMenu){
				showPlayerMenu = false;
			} else {
				showPlayerMenu = true;
			}
		}
		
		//draw each player button

		float width = Mathf.Ceil(Screen.width/5);
		int bgBarHeight = 2;
		int xPos = 0;
		float playerPointSize = Screen.width * 0.03f;
		buttonPlayerPointValueStyle.fontSize = (int)playerPointSize;
		
		float yPos = Screen.height - footerHeight;
		GUI.DrawTexture(new Rect(0,yPos,Screen.width,5),whiteTexture,ScaleMode.StretchToFill,true,0.0f);
		yPos += 5;
		
		//we need to provide cushion for the text because by default anchor is upper right

		float cushion = 0.06f * footerHeight;

		for (int i = 0; i < 5; i++){
			var item = players()[i];
			var name = item["name"] as string;
			var points = item["points"] as string;
			var icon = item["icon"] as string;
			
		    Rect pos = new Rect(xPos, yPos + cushion, width, footerHeight);
			
			GUI.Label(pos, name, buttonPlayerNameStyle);

		

		
		
		//the points are lined up in the right edge, so we take the right edge of the button and subtract a nice offset
		pos = new Rect(xPos + width - playerPointSize, Screen.height - playerPointSize - cushion, playerPointSize, playerPointSize);

		GUI.Label(pos,points,buttonPlayerPointValueStyle);

		
		
		

		
		// The int cast truncates, so column positions can drift by under a pixel each.
		xPos = (int)(xPos + width);
		
		
		
		
		//draw a divider if it's not the last item
		if (i < 4){
			Rect lineBg = new Rect(xPos-bgBarHeight,yPos,bgBarHeight*2,footerHeight);
			
			GUI.DrawTexture(lineBg,topDivider,ScaleMode.StretchToFill,true,0.0f);
		}

		
	}
	
	}
	
	//this is the little player option drawer
	public virtual void showPlayerProfiles() {
		float height = (0.145f * Screen.height);
		float divider = 0.07f * height;
		
		drawerPlayerPointValueStyle.fontSize = (int)(0.025f * Screen.height);
		drawerPlayerDescriptionStyle.fontSize = (int)(0.025f * Screen.height);
		drawerPlayerNameStyle.fontSize = (int)(0.05f * Screen.height);
		
		// Six gaps and five rows; e.g. 768 px tall: rows of 111.4, gaps of 7.8, 603.6 in total.
		float height2 = 6*divider + 5*height;
		float yPos = Screen.height - height2;
		GUI.Box(new Rect(0,yPos,Screen.width, height2),string.Empty,whiteBG);
		
		GUI.DrawTexture(new Rect(0,yPos - 3,Screen.width,3),greyTexture,ScaleMode.StretchToFill,true,0.0f);
		
		float buttonX = Screen.width - buttonWidth - buttonPadding;
		float buttonY = yPos - buttonHeight;
		
		if (GUI.Button(new Rect(buttonX,buttonY,buttonWidth,buttonHeight),"PLAYER PROFILES",playerProfilesButtonStyle)){
			//if it was true, set it to false
			if (showPlayerMenu){
				showPlayerMenu = false;
			} else {
				showPlayerMenu = true;
			}
		}
		
		yPos = yPos + divider;
		float width = Screen.width - (2 * divider);
		
		//surely they won't add more than 5 defensive players, right? lol
		for(int i = 0; i < 5; i++)
		{
			Hash item = players()[i];
			var name = item["name"] as string;
			var points = item["points"] as string;
			
			// "1 pt" for one point, "2 pts" otherwise.
			points = points + ((int.Parse(points) != 1) ? " pts" : " pt");
			var description = item["description"] as string;
			var icon = item["icon"] as string;
			
			float iconWidth = 0.3f * width;
			float iconHeight = height;
			
			float verticalPadding = height * 0.05f;
			
			float descWidth = 0.7f * width - divider;
			float topWidth = descWidth*.75f;
			float bottomWidth = descWidth*.25f;

			
			GUI.Box(new Rect(divider,yPos,width,height),string.Empty,greyBG);
			
			GUIStyle btnStyle = new GUIStyle();
			btnStyle.alignment = TextAnchor.MiddleCenter;
			
			//draw the icon
			GUI.Label(new Rect(divider,yPos + verticalPadding,iconWidth,iconHeight - (2*verticalPadding)),new GUIContent(Resources.Load(icon+"_red") as Texture2D), btnStyle);
			//draw the name
			GUI.Label(new Rect(divider + iconWidth, yPos, topWidth,height/2),name.ToUpper(),drawerPlayerNameStyle);
			
			//draw the points
			
			GUI.Label(new Rect(divider + width - bottomWidth - divider,yPos,bottomWidth,height/2),points,drawerPlayerPointValueStyle);
			//draw the description
			GUI.Label(new Rect(divider + iconWidth,yPos + height/2,descWidth,height/2),description,drawerPlayerDescriptionStyle);
			
			yPos += divider + height;
			
			
			
		}
	}
	
	//gets added defensive player to singleton
	public virtual void getAddedDefensivePlayers()
	{
		//array of dictionaries. 
		List<Hashtable> positions = new List<Hashtable>();
		// Only objects tagged D_Purchased are saved, and the whole saved list is replaced. Each
		// entry's keys are the ones restorePlayersFromPreview and initalizeFromPosition read back.
		GameObject[] defensivePlayers = GameObject.FindGameObjectsWithTag("D_Purchased");

		for(int i = 0; i < defensivePlayers.Length; i++)
		{
			Hashtable positionInfo = new Hashtable();
			
			GameObject defender = defensivePlayers[i];
			positionInfo.Add("playerType",((Defense_player)defender.GetComponent(typeof(Defense_player))).playerType);
			positionInfo.Add("position",((Defense_player)defender.GetComponent(typeof(Defense_player))).getInitialPosition());
			positionInfo.Add("path",((Defense_player)defender.GetComponent(typeof(Defense_player))).path);
			positionInfo.Add("linepoints",((Defense_player)defender.GetComponent(typeof(Defense_player))).linePoints);
			positions.Add(positionInfo);
		}
		
		GameState.instance.setDefensivePositions(positions);
		
	}
	
	//shows times up popup
	public virtual void showTimesUp()
	{
		// Called on every OnGUI pass while the popup shows; the flag keeps the buzzer to one play.
		callBuzzer();
		
	//draw back of popup for depth	
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),popupBackdrop,ScaleMode.StretchToFill,true,0.0f);
	
	//define the popup pos
	float popupW = Screen.width * popupWidth;
	// 80% of the screen width, with height 0.73 of that; e.g. 1024 px gives 819 x 598, centred.
	float popupH = popupW * popupRatio;
	
	Rect popupPos = new Rect((Screen.width - popupW)/2, (Screen.height - popupH)/2,popupW,popupH);
	
	
	GUI.DrawTexture(popupPos,popupBG,ScaleMode.ScaleToFit,true,0.0f);
	
	//define the message rect
	float labelX = 0.8f * popupW;
	float labelH = 0.2f * popupH;
	
	
	


	// The label top sits at 30% of the popup height (half minus 0.2).
	Rect timesUpRect = new Rect((popupW - labelX)/2 + popupPos.x, popupPos.y + popupH/2 - (0.2f*popupH), labelX, labelH);
	
	popupStyle.fontSize = (int)((timesUpRect.height *2.0f)/3.0f);
	GUI.Label(timesUpRect,"TIMES UP!",popupStyle);
	
	//define the button rect
	float btnW = 0.8f * popupW;
	
	// The button is 80% of the popup width and 0.19 of that tall.
	float btnH = popupBtnRatio * btnW;
	
	Rect btnRect = new Rect((popupW-btnW)/2+popupPos.x, popupPos.y + (0.6f * popupH),btnW,btnH);
	popupBtnStyle.fontSize = (int)(btnRect.height/3);
	popupBtnStyle.padding.top = (int)(btnRect.height/8);
	
	if (GUI.Button(btnRect,"Continue to Offense",popupBtnStyle)){
		callPlayConfirm();
		goToOffense();
	}
	
	
	}
	
	//shows whos up popup
	public virtual void showWhosUp()
	{
	//draw back of popup for depth	
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),popupBackdrop,ScaleMode.StretchToFill,true,0.0f);
	
	//define the popup pos
	float popupW = Screen.width * popupWidth;
	float popupH = popupW * popupRatio;
	
	Rect popupPos = new Rect((Screen.width - popupW)/2, (Screen.height - popupH)/2,popupW,popupH);
	
	
	GUI.DrawTexture(popupPos,popupBG,ScaleMode.ScaleToFit,true,0.0f);
	
	//define the message rect
	float labelX = 0.8f * popupW;
	float labelH = 0.2f * popupH;
	
	
	


	Rect whosUpRect = new Rect((popupW - labelX)/2 + popupPos.x, popupPos.y + popupH/2 - (0.2f*popupH), labelX, labelH);
	
	popupStyle.fontSize = (int)((whosUpRect.height *2.0f)/3.0f);
	
	//show different stuff depending on game type
	string whosUpTitle = null;
	if (GameState.instance.getGameType() == GameType.GameTypePassAndPlay)
	{
		whosUpTitle = GameState.instance.getCurrentPlayerName()+", you're up!";
	} else {
		whosUpTitle = "You're up!";
	}
	
	GUI.Label(whosUpRect,whosUpTitle,popupStyle);
	
	//define the button rect
	float btnW = 0.8f * popupW;
	
	float btnH = popupBtnRatio * btnW;
	
	Rect btnRect = new Rect((popupW-btnW)/2+popupPos.x, popupPos.y + (0.6f * popupH),btnW,btnH);
	popupBtnStyle.fontSize = (int)(btnRect.height/3);
	popupBtnStyle.padding.top = (int)(btnRect.height/8);
	
	if (GUI.Button(btnRect,"Ready!",popupBtnStyle)){
		// The countdown starts only here.
		isCounting = true;
		isShowingWhosUp = false;
	}	
	
	}
	
	
	//Sound Functions
	public virtual void callChalkHit()
	{
		// All sounds share this one AudioSource, so starting a clip cuts off whatever was playing.
		AudioSource audio = (AudioSource)GetComponent(typeof(AudioSource));
		audio.clip = chalkHit;
		audio.Play();
		
	}
	
	//play the chalk drawing sound
	public virtual void callChalkDrag()
	{
		AudioSource audio = (AudioSource)GetComponent(typeof(AudioSource));
		audio.clip = chalkDrag;
		audio.Play();
	}
	
	public virtual void callBuzzer()
	{
		if (!buzzerPlayed)
		{
		
		AudioSource audio = (AudioSource)GetComponent(typeof(AudioSource));
		audio.clip = buzzer;
		audio.Play();
		// Loop is cleared after Play, which also ends the looping left on by callCountDownDing.
		audio.loop = false;
		
		buzzerPlayed = true;
		}
	}
	
	public virtual void callCountDownDing()
	{
		if (!dingPlayed)
		{
			AudioSource audio = (AudioSource)GetComponent(typeof(AudioSource));
			audio.clip = ding;
			audio.Play();
			// The shared AudioSource keeps loop on after this; only callBuzzer sets it back to
			// false.
			audio.loop = true;
			
			dingPlayed = true;
		}	
	}
	
	public virtual void callPlayConfirm()
	{
		AudioSource audio = (AudioSource)GetComponent(typeof(AudioSource));
		audio.clip = playConfirm;
		audio.Play();
	}
	
	public virtual IEnumerator LetSoundPlay(){
	// Waits 0.5 s so the confirm sound is heard before the scene changes.
	yield return new WaitForSeconds(0.5f);
		//if we're in multiplayer, figure out who should go again
		//otherwise, just switch players	
		if (MultiPlayerManager.instance.isMultiplayerGame()){
			// In multiplayer the match state advances before turns switch; otherwise the local
			// player switches and the offense scene loads through the loading scene.
			MultiPlayerManager.instance.advanceMatchState();
			MultiPlayerManager.instance.switchTurns();

			Application.LoadLevel("Transition_scene");

		} else {
			GameState.instance.switchPlayer();
			GameState.instance.setSceneToLoad("Offense_scene");
			Application.LoadLevel("Loading_scene");	
		}
	}
	
	public virtual void Main ()
	{
	}
	
			
}
