/*
 * Draws an info screen with Unity's immediate-mode GUI: a full-screen background, a back button to
 * the main menu, and a bottom panel with a centered logo overlapping its top edge. A scrollable
 * text block comes last. Each OnGUI pass, showGUIScrollView sets and lays out the text and moves
 * the scroll position when a mouse or touch drag happens below a given height.
 */
using System;
using UnityEngine;

[Serializable]
public class Info_GUI : MonoBehaviour
{
	public Texture bg;
	public Texture logo;
	public Texture infoBG;
	public GUIStyle backBtnStyle;
	public GUIContent backBtnContent;

	private float bgHeight = 0.7f;
	/// <summary>
	/// Fraction of a fixed 320 px width used for the logo, not of the screen width.
	/// </summary>
	private float logoWidth = 0.6f;
	private float logoRatio = 1.07f;
	private float logoOffset = 0.64f;
	
	/// <summary>
	/// The back button is a fixed 100 × 20 px at (10, 10) whatever the screen size.
	/// </summary>
	private Vector2 backBtnSize = new Vector2(100, 20);
	

	private bool isScrolling;
	public GUIStyle svTextStyle;
	public Vector2 scrollPosition = Vector2.zero;
	public string copy;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}	
	
	public virtual void OnGUI()
	{
		Rect bgPosition = new Rect(0,0, Screen.width, Screen.height);
		GUI.DrawTexture(bgPosition, bg, ScaleMode.ScaleAndCrop, true, 0);
		
		if (GUI.Button(new Rect(10,10, backBtnSize.x,backBtnSize.y), backBtnContent, backBtnStyle))
		{
			Application.LoadLevel("02_MainMenu_scene");
		}
		
		float infoBGHeight = Screen.height * bgHeight;
		// The panel is anchored to the bottom edge and covers 70% of the height, e.g. on a 1000 px
		// tall screen its top is at y = 300.
		Rect infoBGPos = new Rect(0, Screen.height - infoBGHeight, Screen.width, infoBGHeight);
		GUI.DrawTexture(infoBGPos, infoBG);
		
		// Logo width is 320 × 0.6 = 192 px and its height 192 × 1.07 ≈ 205.4 px; about 131.5 px of
		// that sits above the panel top.
		float logoFullWidth = 320 * logoWidth;
		float logoFullHeight = logoFullWidth * logoRatio;
		
		float logoX = (Screen.width - logoFullWidth) / 2;
		float logoY = infoBGPos.y - (logoFullHeight * logoOffset);

		Rect logoPos = new Rect(logoX, logoY, logoFullWidth, logoFullHeight);
		GUI.DrawTexture(logoPos, logo, ScaleMode.ScaleToFit, true, 0);
		
		
		// Half the screen height is where the scroll view starts and the line below which drags
		// move it.
		showGUIScrollView(Screen.height * .5f);

	}

	public virtual void showGUIScrollView(float startY)
	{
		// The text is assigned on every call, so anything set on the public field from elsewhere
		// is replaced each frame.
		copy = "Oh, just some legal stuff and some copyright info. Lorem ipsum dolor sit amet, consectetur adipisicing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua.\n\nUt enim ad minim veniam, quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur. Excepteur sint occaecat cupidatat non proident, sunt in culpa qui officia deserunt mollit anim id est laborum. Sed ut perspiciatis unde omnis iste natus error sit voluptatem accusantium doloremque laudantium, totam rem aperiam, eaque ipsa quae ab illo inventore veritatis et quasi architecto beatae vitae dicta sunt explicabo. Nemo enim ipsam voluptatem quia voluptas sit aspernatur aut odit aut fugit, sed quia consequuntur magni dolores eos qui ratione voluptatem sequi nesciunt. Neque porro quisquam est, qui dolorem ipsum quia dolor sit amet, consectetur, adipisci velit, sed quia non numquam eius modi tempora incidunt ut labore et dolore magnam aliquam quaerat voluptatem.";
		svTextStyle.fontSize = (int)(Screen.height * .03f);
		
		GUILayout.BeginVertical ();
		// Pushes the scroll view down by half the screen height, the same value OnGUI passes as
		// startY.
		GUILayout.Space (Screen.height * .5f);
		
		    GUILayout.BeginHorizontal();
		    	GUILayout.Space (Screen.width * .05f);
			  	// A 5% left margin plus 90% width centers the view; its 45% height ends it 5%
			  	// above the bottom edge.
			  	scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUILayout.Width (Screen.width * .9f), GUILayout.Height (Screen.height * .45f));
				
				GUILayout.Label (copy, svTextStyle);
				
			  	GUILayout.EndScrollView ();
		        
		    GUILayout.EndHorizontal();

	 	 GUILayout.EndVertical ();
	 
		  if (Input.GetMouseButtonDown (0)) {
		      isScrolling = true; 
		      
		  }
		  
		    Event e = Event.current;
	        // A mouse event below startY moves the view against the drag: dragging down 10 px
	        // lowers scrollPosition.y by 10 and shows earlier text. The new position is used by
	        // BeginScrollView on the next pass.
	        if (e.isMouse)  {
	          if (e.mousePosition.y > startY) {
	         
				  if (e.delta.y != 0)  {
				      scrollPosition.y = scrollPosition.y - e.delta.y;
				  } 

	          } 
	    
	        }
	  
		  if (Input.GetMouseButtonUp (0)){
		     isScrolling = false; 
		  }
	}
}
