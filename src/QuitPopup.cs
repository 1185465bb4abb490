/// <summary>
/// Each GUI pass draws a full-screen backdrop and a centred quit confirmation box, with every size
/// derived from screen width so the layout scales with resolution. QUIT hands off to the
/// multiplayer manager in a multiplayer game; otherwise it clears results, unpauses and loads the
/// main menu scene. Cancel unpauses, disables this component so the popup stops drawing, and resets
/// the menu flags on the scene's GUI component on the main camera.
/// </summary>
[System.Serializable]
public class QuitPopup : UnityEngine.MonoBehaviour
{
	public UnityEngine.GUIStyle titleStyle;
	
	public UnityEngine.GUIStyle subtitleStyle;
	
	public UnityEngine.GUIStyle blueBtnStyle;
	
	public UnityEngine.GUIStyle greenBtnStyle;
	
	public UnityEngine.Texture bgBox;
	
	public UnityEngine.Texture popupBackdrop;
	
	/// <summary>
	/// Fraction of screen width the popup box takes.
	/// </summary>
	private float popupWidth = 0.8f;
	
	private float contentWidthPortion = 0.8f;
	
	/// <summary>
	/// Box height as a fraction of its width.
	/// </summary>
	private float bgRatio = 0.95f;
	
	/// <summary>
	/// Button height as a fraction of button width.
	/// </summary>
	private float btnRatio = 0.19f;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnGUI()
	{
		// Sets draw order against other OnGUI scripts, where lower depth draws on top.
		UnityEngine.GUI.depth = 1;
		UnityEngine.Rect backdropRect = new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height);
		UnityEngine.GUI.DrawTexture(backdropRect, popupBackdrop, UnityEngine.ScaleMode.StretchToFill, true, 0.0f);
		/*
	Popup box - Contents of this box are a fixed ratio relative to this box
	*/
		float popupWidthActual = (UnityEngine.Screen.width * popupWidth);
		// For example, a 1000 px wide screen gives an 800 px wide, 760 px tall box.
		float popupHeightActual = popupWidthActual * bgRatio;
		UnityEngine.Rect popupRect = new UnityEngine.Rect((UnityEngine.Screen.width - popupWidthActual) / 2, (UnityEngine.Screen.height - popupHeightActual) / 2, popupWidthActual, popupHeightActual);
		UnityEngine.GUI.DrawTexture(popupRect, bgBox, UnityEngine.ScaleMode.ScaleToFit, true, 0.0f);
		/*
	Content
	*/
		float contentWidth = popupWidthActual * contentWidthPortion;
		UnityEngine.Rect titleRect = new UnityEngine.Rect((popupWidthActual - contentWidth) / 2 + popupRect.x, popupRect.y + popupHeightActual * 0.05f, contentWidth, popupHeightActual * .2f);
		// Font sizes are recomputed every frame from the box height, so text scales too: 760 ×
		// 0.075 gives size 57.
		titleStyle.fontSize = (int)(popupHeightActual * 0.075f);
		UnityEngine.GUI.Label(titleRect, "GIVING UP?", titleStyle);
		UnityEngine.Rect subtitleRect = new UnityEngine.Rect(titleRect.x, titleRect.y + titleRect.height, titleRect.width, popupHeightActual * 0.25f);
		subtitleStyle.fontSize = (int)(subtitleRect.height / 4);
		UnityEngine.GUI.Label(subtitleRect, "Are you sure you want to quit?", subtitleStyle);
		float btnWidthActual = contentWidth;
		float btnHeightActual = (btnRatio * btnWidthActual);
		// The button sits half a button height below the subtitle; at 640 px content width it is
		// 121.6 px tall.
		UnityEngine.Rect quitBtnRect = new UnityEngine.Rect(((popupWidthActual - btnWidthActual) / 2) + popupRect.x, subtitleRect.y + subtitleRect.height + btnHeightActual / 2, btnWidthActual, btnHeightActual);
		blueBtnStyle.fontSize = (int)(quitBtnRect.height / 2);
		blueBtnStyle.padding.top = (int)(quitBtnRect.height / 6);
		if (UnityEngine.GUI.Button(quitBtnRect, "QUIT", blueBtnStyle))
		{
			if (MultiPlayerManager.instance.isMultiplayerGame())
			{
				MultiPlayerManager.instance.quit();
			}
			else
			{
				GameState.instance.clearDownResults();
				GameState.instance.unpauseGame();
				UnityEngine.Application.LoadLevel("02_MainMenu_scene");
			}
		}
		// The Cancel button reuses the rect and sits a quarter button height below QUIT.
		quitBtnRect = new UnityEngine.Rect(((popupWidthActual - btnWidthActual) / 2) + popupRect.x, quitBtnRect.y + quitBtnRect.height + (btnHeightActual / 4), btnWidthActual, btnHeightActual);
		greenBtnStyle.fontSize = (int)(quitBtnRect.height / 2);
		greenBtnStyle.padding.top = (int)(quitBtnRect.height / 6);
		if (UnityEngine.GUI.Button(quitBtnRect, "Cancel", greenBtnStyle))
		{
			GameState.instance.unpauseGame();
			// Once disabled, OnGUI is no longer called, so the popup disappears.
			this.enabled = false;
			// Only these two scene names get their flags reset; in any other scene, Cancel just
			// unpauses and hides the popup.
			if (UnityEngine.Application.loadedLevelName == "Defense_scene")
			{
				((Defense_GUI)UnityEngine.Camera.main.GetComponent(typeof(Defense_GUI))).isMenuOpen = false;
				((Defense_GUI)UnityEngine.Camera.main.GetComponent(typeof(Defense_GUI))).isQuitPopupOpen = false;
			}
			else if (UnityEngine.Application.loadedLevelName == "Offense_scene")
			{
				UnityEngine.Debug.Log("IM HERE");
				((Offense_GUI)UnityEngine.Camera.main.GetComponent(typeof(Offense_GUI))).isMenuOpen = false;
				((Offense_GUI)UnityEngine.Camera.main.GetComponent(typeof(Offense_GUI))).isQuitPopupOpen = false;
			}
		}
	}
}
