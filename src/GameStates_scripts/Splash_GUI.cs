/*
 * Shows a timed splash screen: a background, title and sponsor logo sized as fractions of the
 * screen, and a blimp that slides in from the right edge. Update adds frame time to the shared
 * counter, and OnGUI reads it to place the blimp. Once the counter reaches splashDuration, the
 * main menu scene loads. A mouse press sets the counter to the duration, so the next Update loads
 * the menu.
 */
using UnityEngine;

[System.Serializable]
public class Splash_GUI : MonoBehaviour {
	
	public float counter;
	public float splashDuration = 5f;
	public float flyInDuration = 3f;
	
	// Splash textures
	public Texture bg;
	public Texture blimp;
	public Texture sponsor;
	public Texture title;
	
	
	
	// Use this for initialization
	public void  Start (){ 
		
		// Devices with more memory and a known dpi (0 means unknown) switch to the double-size
		// blimp and title textures.
		if (SystemInfo.systemMemorySize > 300 && Screen.dpi != 0) { 
			// Large devices
			blimp = Resources.Load("blimp2x") as Texture;			
			title = Resources.Load("Tailgate_Logo2x") as Texture;
			
		}
	}
	
	// MonoBehavior : Update
	public void  Update (){ 
		
		counter += Time.deltaTime;
		
		if (counter >= splashDuration) {
			Application.LoadLevel("02_MainMenu_scene");
		}
		
		
	}
	
	// MonoBehavior : OnGUI - display the splash screen
	public void  OnGUI (){ 
			
		GUIStyle textStyle = new GUIStyle();	
		textStyle.alignment = TextAnchor.MiddleCenter;
		
		// BG
		Rect backgroundSource = new Rect(0, 0, Screen.width, Screen.height);		
		GUI.DrawTexture(backgroundSource, bg, ScaleMode.ScaleAndCrop, true);
		
		// splash screen overlay (logo + sponsors)
		GUILayout.BeginVertical();
		GUILayout.Space(Screen.height*0.15f);
		GUILayout.BeginHorizontal();
		GUILayout.Space(Screen.width*0.05f);
		GUILayout.Box(title, textStyle, GUILayout.MaxWidth(Screen.width*0.9f), GUILayout.MaxHeight(Screen.height*0.6f));
		GUILayout.EndHorizontal();
		GUILayout.Space(Screen.height*0.025f);
		GUILayout.BeginHorizontal();
		GUILayout.Space(Screen.width*.325f);
		GUILayout.Box(sponsor, textStyle, GUILayout.MaxWidth(Screen.width*0.35f), GUILayout.MaxHeight(Screen.height*0.2f));
		GUILayout.EndHorizontal();
		GUILayout.Space(Screen.height*0.025f);
		GUILayout.EndVertical();
		
		// Blimp	
		float blimpWidth = Screen.width*0.75f;
		float blimpHeight = blimpWidth*0.26f;
		
		// y = mx + c
		// c = 0 : y = yIntersept
		
		// m = ((Y+H)/duration)      [negative direction] [H = width of img]
		float slideInSpeed = ((Screen.width-blimpWidth)/2 + blimpWidth)/flyInDuration;
		// Clamping stops the blimp at flyInDuration. Example: with width 1000 and flyInDuration 3,
		// blimpWidth is 750 and the speed is about 291.7 px/s, so x ends at 125, centred.
		float timeElapsed=(counter>=flyInDuration)?flyInDuration:counter;
		float blimpX = Screen.width - timeElapsed*slideInSpeed;
		float blimpY = Screen.height*0.05f;
		
		Rect blimpSource = new Rect(blimpX, blimpY, blimpWidth, blimpHeight);
		GUI.DrawTexture(blimpSource, blimp, ScaleMode.StretchToFill, true);
		
		
		if (Input.GetMouseButtonDown(0)) { 
			counter = splashDuration;
		}
		
	
		
	}
	 	
}
