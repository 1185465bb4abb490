/*
 * Shows the sound options screen, where the music and sound-effect levels are each set on a 0–10
 * slider or with mute and full buttons. GameState holds the levels: Update reads both each frame,
 * and OnGUI edits the local copies and writes them back at the end of every call. Update also
 * plays a sample effect when a click is released over the effects slider area. The back button
 * either re-enables the gameplay GUI component on the same object and disables this one, or loads
 * the previously recorded scene.
 */
using UnityEngine;

[System.Serializable]
public class SoundOptions_GUI : MonoBehaviour {
	
	// Global properties
	public float musicVolume;
	public float fxVolume;
	
	public GameObject fxSample;
	
	// checkers
	public bool buttonPressed = false;
	public bool fxVolumeChanged = false;
	
	// texture
	public Texture bg;
	public Texture logo; 
	public Texture optionsBG;
	public Texture soundMute;
	public Texture soundFull;
	public Texture sliderMusic;
	public Texture sliderMusicCap;
	public Texture sliderFX;
	public Texture sliderFXCap;
	public Texture sliderDefault;
	public Texture sliderDefaultCap;
	/// <summary>
	/// Extra horizontal gap added between each slider and its mute and full buttons. It is set to
	/// 30 on high-dpi screens other than exactly 320 dpi, and otherwise keeps whatever value it
	/// already holds.
	/// </summary>
	public int addPixels;
	
	 
	// GUI Styles
	public GUIStyle textStyle;
	public GUIStyle btnStyle;
	public GUIStyle backBtnStyle;
	
	public GUIStyle thumbSliderStyle;
	
	// GUI Content
	public GUIContent backBtnContent;
	
	/// <summary>
	/// Copied from Screen.dpi in Start, and used to choose the slider hit height and the button
	/// spacing.
	/// </summary>
	public float dpi;
	
	private float bgHeight = 0.7f;
	private float logoWidth = 0.6f;
	private float logoRatio = 1.07f;
	private float logoOffset = 0.64f;
	private float textWidth = 0.85f;
	private float textHeight = 0.1f;
	private float bgMusicY = 0.5f;
	private float fxSoundY = 0.75f; 
	private float btnSize = 48f;
	private Vector2 backBtnSize = new Vector2(100,20f);
	 
	// Use this for initialization
	public void  Start (){ 
		// Setup
		dpi = Screen.dpi;
		
		musicVolume = GameState.instance.getCurrentMusicLevel();
		fxVolume = GameState.instance.getCurrentSoundLevel();
		
		// systemMemorySize is in megabytes, so devices with more than 300 MB load the retina
		// textures and get a 100x100 back button instead of 100x20.
		if (SystemInfo.systemMemorySize > 300) {  
			
			// Large Assets
			soundMute = Resources.Load("sound_mute_retina") as Texture;			
			soundFull = Resources.Load("sound_full_retina") as Texture;	
			backBtnContent.image = Resources.Load("back_btn_retina") as Texture;
			backBtnSize = new Vector2(100, 100);
		}
		
	}	
	
	// MonoBehavior : Update
	public void  Update (){ 
		// Reading the levels back every frame keeps the sliders in step with GameState, which
		// OnGUI updates on each call.
		musicVolume = GameState.instance.getCurrentMusicLevel();
		fxVolume = GameState.instance.getCurrentSoundLevel();
		
		float sliderWidth = (textWidth)*Screen.width;
		float sliderHeight = Screen.height*textHeight;
		
		float sliderW = Screen.width*0.6f;
		int SLIDER_HEIGHT = 6;
		// The hit strip for the effects sample is 6 px tall, or 24 px at 260 dpi and above.
		if (dpi >= 260) { 
			SLIDER_HEIGHT = 24;
		}
		
		
		Rect globalSliderSource = new Rect( (Screen.width-sliderWidth)/2, (fxSoundY)*Screen.height, sliderWidth, sliderHeight);
		
		float sliderX = (Screen.width-sliderW)/2;
		float sliderY = globalSliderSource.y+ (globalSliderSource.height*0.8f) + btnSize/2 - SLIDER_HEIGHT/2;
		Rect sliderFXSource = new Rect(sliderX, sliderY, sliderW, SLIDER_HEIGHT);
		
		// Input.mousePosition has its origin at the bottom-left and GUI rects at the top-left, so
		// y is flipped before the Contains test.
		if (Input.GetMouseButtonUp(0) && sliderFXSource.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) { 
			fxSample.audio.Play();	
		}
		
		
	}
		
	// MonoBehavior : OnGUI - display GUI for sound preferences
	public void  OnGUI (){ 
		 
		float THUMB_SLIDER_PAD = 30f;
		
		// BG
		Rect backgroundSource = new Rect(0, 0, Screen.width, Screen.height);		
		GUI.DrawTexture(backgroundSource, bg, ScaleMode.ScaleAndCrop, true);
		
		// Exit Button
		if (GUI.Button(new Rect(10,10, backBtnSize.x, backBtnSize.y), backBtnContent, backBtnStyle)) { 
			// In these three scenes this screen is an overlay on the same game object, so going
			// back swaps which component is enabled instead of loading a scene.
			if (Application.loadedLevelName == "Defense_scene") { 
				Defense_GUI defGame =  gameObject.GetComponent(typeof(Defense_GUI)) as Defense_GUI;
				defGame.enabled = true;
				enabled = false;
			}
			else if (Application.loadedLevelName == "Offense_scene") { 
				Offense_GUI offGame =  gameObject.GetComponent(typeof(Offense_GUI)) as Offense_GUI;
				offGame.enabled = true;
				enabled = false;
			}
			else if (Application.loadedLevelName == "Transition_scene") { 
				Transition_GUI tranGame =  gameObject.GetComponent(typeof(Transition_GUI)) as Transition_GUI;
				tranGame.enabled = true;
				enabled = false;
			}
			else { 
				Application.LoadLevel(GameState.instance.getPreviousScene());
			}
		}
		
		// Options BG
		float optionsHeight = Screen.height*bgHeight;
		Rect optionsSource = new Rect(0, Screen.height-optionsHeight, Screen.width, optionsHeight);		
		GUI.DrawTexture(optionsSource, optionsBG, ScaleMode.StretchToFill, true);
		
		// logo
		float logoSide = Screen.width*logoWidth;
		float logoH = logoSide*logoRatio;
		float logoX = (Screen.width-logoSide)/2;
		// The logo is raised by 64% of its own height, so it overlaps the top edge of the options
		// panel.
		float logoY = optionsSource.y - (logoH *logoOffset);
		Rect logoSource = new Rect(logoX, logoY, logoSide, logoH);
		GUI.DrawTexture(logoSource, logo, ScaleMode.ScaleToFit, true);
		
		// Bg Slider
		float sliderWidth = (textWidth)*Screen.width;
		float sliderHeight = Screen.height*textHeight;
		textStyle.fontSize = (int)(sliderHeight/2);
		
		Rect bgLabelSource = new Rect( (Screen.width-sliderWidth)/2, (bgMusicY)*Screen.height, sliderWidth, sliderHeight);
		GUI.Label(bgLabelSource, "BACKGROUND MUSIC", textStyle);
		
		// CUSTOM MUSIC SLIDER
		float bgSliderW = Screen.width*0.65f;
		float bgSliderH = Screen.height*0.03f;
		// Padding and overflow on the thumb are half the slider's height, which enlarges the thumb
		// around the thin bar.
		thumbSliderStyle.padding.top = thumbSliderStyle.padding.right = thumbSliderStyle.padding.left = thumbSliderStyle.padding.bottom = (int)( bgSliderH/2 );	
		thumbSliderStyle.overflow.top = thumbSliderStyle.overflow.right = thumbSliderStyle.overflow.left = thumbSliderStyle.overflow.bottom = (int)( bgSliderH/2 );
		
		float bgSliderX = (Screen.width-bgSliderW)/2;
		float bgSliderY = bgLabelSource.y+ (bgLabelSource.height*0.8f) + btnSize/2 - bgSliderH/2;
		Rect bgSliderSource = new Rect(bgSliderX, bgSliderY, bgSliderW, bgSliderH);
		Rect capSource;
		
		// background   
		capSource = bgSliderSource;
		GUI.DrawTexture(capSource, sliderDefault, ScaleMode.StretchToFill, true);	
		// The end cap is a square as wide as the bar is tall, centred on the bar's right end.
		capSource.x = bgSliderSource.x+bgSliderSource.width - bgSliderH/2;
		capSource.width = bgSliderH;
		GUI.DrawTexture(capSource, sliderDefaultCap, ScaleMode.ScaleToFit, true);	
		
		// current Music volume line
		Rect musicLine = bgSliderSource;
		// The fill covers volume/10 of the bar; volume 5 on a 520 px bar fills 260 px, and its cap
		// is centred on that fill's left edge.
		musicLine.width = musicLine.width * (musicVolume/10);
		GUI.DrawTexture(musicLine, sliderMusic, ScaleMode.StretchToFill, true);
		musicLine.x = musicLine.x - bgSliderH/2;
		musicLine.width = bgSliderH;
		GUI.DrawTexture(musicLine, sliderMusicCap, ScaleMode.ScaleToFit, true);
		
		// music slider 10
		musicVolume = GUI.HorizontalSlider(bgSliderSource, musicVolume, 0,10, new GUIStyle(), thumbSliderStyle);
		
		if (dpi >= 260 && dpi != 320) { 
			addPixels = (int)THUMB_SLIDER_PAD;
		}
		
		// The mute button sits left of the slider and the full button to its right, with 5 px
		// spacing plus addPixels.
		Rect muteSource = new Rect(bgSliderX-btnSize-addPixels, bgLabelSource.y + (bgLabelSource.height*0.8f), btnSize, btnSize);
		if (GUI.Button(muteSource, soundMute, btnStyle)) { 
			musicVolume = 0;
		}
		
		Rect fullSource = new Rect(bgSliderX+bgSliderW+5f+addPixels, muteSource.y, btnSize, btnSize);
		if (GUI.Button(fullSource, soundFull, btnStyle)) { 
			musicVolume = 10f;
		}
		
		//FX Slider
		Rect fxSliderSource = new Rect( (Screen.width-sliderWidth)/2, (fxSoundY)*Screen.height, sliderWidth, sliderHeight);
		GUI.Label(fxSliderSource, "SOUND EFFECTS", textStyle);
		
		// The effects bar reuses the music bar's x, width and height and moves only its y to sit
		// under the effects label.
		bgSliderY = fxSliderSource.y+ (fxSliderSource.height*0.8f) + btnSize/2 - bgSliderH/2;
		bgSliderSource = new Rect(bgSliderX, bgSliderY, bgSliderW, bgSliderH);
		
		// background   
		capSource = bgSliderSource;
		GUI.DrawTexture(capSource, sliderDefault, ScaleMode.StretchToFill, true);	
		capSource.x = bgSliderSource.x+bgSliderSource.width - bgSliderH/2;
		capSource.width = bgSliderH;
		GUI.DrawTexture(capSource, sliderDefaultCap, ScaleMode.ScaleToFit, true);	
		
		// current FX volume line
		Rect fxLine = bgSliderSource;
		fxLine.width = fxLine.width * (fxVolume/10);
		GUI.DrawTexture(fxLine, sliderFX, ScaleMode.StretchToFill, true);
		fxLine.x = fxLine.x - bgSliderH/2;
		fxLine.width = bgSliderH;
		GUI.DrawTexture(fxLine, sliderFXCap, ScaleMode.ScaleToFit, true);
		
		// fx slider 10
		fxVolume = GUI.HorizontalSlider(bgSliderSource, fxVolume, 0,10, new GUIStyle(), thumbSliderStyle);
		
		muteSource = new Rect(bgSliderX-btnSize-addPixels, fxSliderSource.y + (fxSliderSource.height*0.8f), btnSize, btnSize);
		if (GUI.Button(muteSource, soundMute, btnStyle)) { 
			fxVolume = 0;
		}
		
		fullSource = new Rect(bgSliderX+bgSliderW+5+addPixels, muteSource.y, btnSize, btnSize);
		if (GUI.Button(fullSource, soundFull, btnStyle)) { 
			fxVolume = 10f;
		}
		
		// Both levels are written on every OnGUI call, including layout events when nothing
		// changed.
		GameState.instance.setMusicLevel(musicVolume);
		GameState.instance.setSoundLevel(fxVolume);
		
	}
	 
	
}
