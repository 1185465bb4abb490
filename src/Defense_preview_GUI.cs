/*
 * Builds the defensive preview: Start asks GameState for the defensive positions, spawns one
 * prefab per entry and gives it a team material. Update watches the spawned players until each one
 * reports a completed path, then pauses the game and sets pathsCompleted, which makes OnGUI draw a
 * popup over the header. The popup either replays the preview by resetting each player's turning
 * count and unpausing, reloads Defense_scene, or moves on to offense through the multiplayer
 * manager or GameState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Defense_preview_GUI : MonoBehaviour {
    public Transform safetyObject;
	public Transform originalTackleObject;
	public Transform baconBackObject;
	public Transform wingmanObject;
	public Transform fizzyFlyerObject;
	public Renderer prefabRenderer;
	public Transform prefab;
	public Material newMat;
	public string matName;
	/// <summary>
	/// One Hashtable per defensive player; its playerType and position keys are read here, and the
	/// whole table is handed to the player's init.
	/// </summary>
	private List<Hashtable> players;
	/// <summary>
	/// The spawned instances in spawn order; unknown player types add nothing here.
	/// </summary>
	private List<Transform> prefabs;
	public bool pathsCompleted;
	public Texture header;
	public GUIStyle headerLblStyle;
	public Texture popupBG;
	public GUIStyle popupYellowBtnStyle;
	public GUIStyle popupBlueBtnStyle;
	public GUIStyle popupGreenBtnStyle;
	public Texture popupBackdrop;
	/// <summary>
	/// The popup is this fraction of the screen width wide, its height is that width times
	/// popupRatio, and button height is button width times popupBtnRatio.
	/// </summary>
	private float popupWidth=0.8f;
	private float popupRatio=0.73f;
	private float popupBtnRatio=0.19f;

	public virtual void Start (){
		this.players = GameState.instance.getDefensivePositions();
		this.prefabs = new List<Transform>();
		for (int i = 0; i < this.players.Count; i++)
		{
			Hashtable playerInfo = this.players[i];
			string playerType = playerInfo["playerType"] as string;
			if(playerType == "sausagesafety") {
				this.prefab = this.safetyObject;
				this.matName = "SausageSafety_Mat";
				// The clone replaces the template in this.prefab before setPlayerMaterial runs,
				// because that method recolours whatever this.prefab holds; swapping the order
				// would recolour the template instead of the spawned player.
				this.prefab = (Transform)Instantiate(this.prefab, (Vector3)playerInfo["position"], Quaternion.identity);
				Offense_player player = (Offense_player) this.prefab.GetComponent(typeof(Offense_player));
				player.init(playerInfo);
				this.setPlayerMaterial(matName);
				this.prefabs.Add(this.prefab);
			}
			else if(playerType == "baconback") {
				this.prefab = this.baconBackObject;
				this.matName = "BaconBack_Mat";
				this.prefab = (Transform)Instantiate(this.prefab, (Vector3)playerInfo["position"], Quaternion.identity);
				Offense_player player = (Offense_player) this.prefab.GetComponent(typeof(Offense_player));
				player.init(playerInfo);
				this.setPlayerMaterial(matName);
				this.prefabs.Add(this.prefab);
			}
			else if(playerType == "originaltackle") {
				this.matName = "OriginalTackle_Mat";
				this.prefab = this.originalTackleObject;
				this.prefab = (Transform)Instantiate(this.prefab, (Vector3)playerInfo["position"], Quaternion.identity);
				Offense_player player = (Offense_player) this.prefab.GetComponent(typeof(Offense_player));
				player.init(playerInfo);
				this.setPlayerMaterial(matName);
				this.prefabs.Add(this.prefab);
			}
			else if(playerType == "wingman") {
				this.matName = "Wingman_Mat";
				this.prefab = this.wingmanObject;
				this.prefab = (Transform)Instantiate(this.prefab, (Vector3)playerInfo["position"], Quaternion.identity);
				Offense_player player = (Offense_player) this.prefab.GetComponent(typeof(Offense_player));
				player.init(playerInfo);
				this.setPlayerMaterial(matName);
				this.prefabs.Add(this.prefab);
			}
			else if(playerType == "fizzyflyer") {
				this.matName = "FizzyFlyer_Mat";
				this.prefab = this.fizzyFlyerObject;
				this.prefab = (Transform)Instantiate(this.prefab, (Vector3)playerInfo["position"], Quaternion.identity);
				Offense_player player = (Offense_player) this.prefab.GetComponent(typeof(Offense_player));
				player.init(playerInfo);
				this.setPlayerMaterial(matName);
				this.prefabs.Add(this.prefab);
			}
			else {
				// Unrecognised types are only logged; nothing is spawned and the loop carries on.
				Debug.LogError("Player Type passed: " + playerInfo["playerType"]);
			}
		}
	}

	public virtual void Update (){
		// The flag guard makes the pause happen once per completion; Replay Preview clears it,
		// which arms this check again.
		if(!this.pathsCompleted && this.hasCompletedPath()) {
			this.pathsCompleted = true;
			GameState.instance.pauseGame();
		}
	}

	public virtual void OnGUI (){
		showGUIHeader();		
		if(this.pathsCompleted) {
			this.showPopup();
		}
	}

	/// <summary>
	/// Stops at the first player still on its path; with no spawned players the result is true, so
	/// the popup would show on the first frame.
	/// </summary>
	public virtual bool hasCompletedPath (){
		bool result = true;
		for (int i = 0; i < this.prefabs.Count; i++)
		{
			var player = (Offense_player)this.prefabs[i].GetComponent(typeof(Offense_player));
			if(!player.hasCompletedPath()) {
				result = false;
				break;
			}
		}
		return result;
	}

	public virtual void resetPathCounter (){
		for (int i = 0; i < this.prefabs.Count; i++)
		{
			var player = (Offense_player)this.prefabs[i].GetComponent(typeof(Offense_player));
			player.resetPlayerTurningCount();
			
		}
	}
	public virtual void showGUIHeader (){
		//set placement for the header background image
		Rect headerBackgroundRect = new Rect(0, 0, Screen.width, Screen.height * 0.1f);
		
		//draw header background image
		GUI.DrawTexture(headerBackgroundRect, this.header);
		
		// The font is half the header height and the label is pushed down a quarter of it; on an
		// 800 pixel tall screen the header is 80 high, the text 40 and the label top 20.
		this.headerLblStyle.fontSize = (int)(headerBackgroundRect.height * 0.5f);
		//place label on top of background
		headerBackgroundRect.y = headerBackgroundRect.height / 4;
		GUI.Label(headerBackgroundRect, "DEFENSE PREVIEW", this.headerLblStyle);
	}

	public virtual void showPopup (){
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.popupBackdrop);
		float popupViewWidth = Screen.width * this.popupWidth;
		float popupViewHeight = popupViewWidth* this.popupRatio;
		// Centres the popup; on a 1000 by 800 screen it is 800 by 584 at (100, 108).
		Rect box = new Rect((Screen.width - popupViewWidth) / 2, (Screen.height - popupViewHeight) / 2, popupViewWidth, popupViewHeight);
		GUI.DrawTexture(box, this.popupBG,ScaleMode.ScaleToFit);
		float btnWidth = 0.8f * popupViewWidth;
		float btnHeight = this.popupBtnRatio * btnWidth;
		float spacePadding = 0.05f * popupViewHeight;
	
		float popupTextSize = 0.4f;
		float popupBtnPaddingRatio = 0.15f;
		// Buttons take 80% of the popup width and are centred in it; with the 800 wide popup that
		// gives 640 by 121.6 at x 180, font size 48 and top padding 18.
		Rect btnRect = new Rect((popupViewWidth - btnWidth) / 2 + box.x, 0, btnWidth, btnHeight);
		this.popupYellowBtnStyle.fontSize = (int)(btnRect.height * popupTextSize);
		this.popupYellowBtnStyle.padding.top =(int)(btnRect.height * popupBtnPaddingRatio);
		this.popupBlueBtnStyle.fontSize = (int)(btnRect.height * popupTextSize);
		this.popupBlueBtnStyle.padding.top =(int)(btnRect.height * popupBtnPaddingRatio);
		this.popupGreenBtnStyle.fontSize = (int)(btnRect.height * popupTextSize);
		this.popupGreenBtnStyle.padding.top =(int)(btnRect.height * popupBtnPaddingRatio);
		// The three buttons stack around the popup's vertical centre, with spacePadding between
		// them; in the example above their tops are at 188.4, 339.2 and 490.
		btnRect.y = box.y + popupViewHeight / 2 - btnHeight / 2 - spacePadding - btnHeight;
		if(GUI.Button(btnRect, "Replay Preview",this.popupYellowBtnStyle)) {
			this.pathsCompleted = false;
			resetPathCounter();
			GameState.instance.unpauseGame();
		
		}
		btnRect.y = box.y + popupViewHeight / 2 - btnHeight / 2;
		if(GUI.Button(btnRect, "Back to Defensive Plan", this.popupBlueBtnStyle)) {
			GameState.instance.unpauseGame();
		
			Application.LoadLevel("Defense_scene");
		
		}
		btnRect.y = box.y + popupViewHeight / 2 + btnHeight / 2 + spacePadding;
		if(GUI.Button(btnRect, "Continue to Offense", this.popupGreenBtnStyle)) {
			GameState.instance.unpauseGame();
			// In multiplayer the match state advances and turns switch before Transition_scene
			// loads; otherwise GameState switches player, records Offense_scene as the scene to
			// load and opens Loading_scene.
			if(MultiPlayerManager.instance.isMultiplayerGame()) {
				MultiPlayerManager.instance.advanceMatchState();
				MultiPlayerManager.instance.switchTurns();
				Application.LoadLevel("Transition_scene");
			}
			else {
				GameState.instance.switchPlayer();
				GameState.instance.setSceneToLoad("Offense_scene");
				Application.LoadLevel("Loading_scene");
			
			}
		
		
		}
	
	}

	/// <summary>
	/// Player one gets the named material from Resources, and any other current player gets the
	/// same name with -Alt appended, such as BaconBack_Mat-Alt. The material goes on the first
	/// Renderer found on this.prefab or its children.
	/// </summary>
	public virtual void setPlayerMaterial (string playerMat){
		if(GameState.currentPlayer == Player.PlayerOne) {
			this.prefabRenderer = (Renderer) this.prefab.GetComponentInChildren(typeof(Renderer));
			this.newMat = Resources.Load(playerMat, typeof(Material)) as Material;
			this.prefabRenderer.material = this.newMat;
			
		}
		else {
			this.prefabRenderer = (Renderer) this.prefab.GetComponentInChildren(typeof(Renderer));
			this.newMat = Resources.Load(playerMat+"-Alt", typeof(Material)) as Material;
			this.prefabRenderer.material = this.newMat;
			
		}
	}

}
