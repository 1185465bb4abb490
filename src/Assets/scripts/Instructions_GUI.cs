/*
 * Shows a full-screen, vertically scrolling instructions image with an OK button at its end, then
 * hands control back to the scene's own GUI. Start picks the instructions texture and button font
 * size for the device once. OnGUI reads them every frame to lay out the scroll view, apply touch
 * drags to the scroll position and react to the button. The button either switches on the scene's
 * GUI component and camera on the same GameObject and disables this one, or loads another level.
 */
using UnityEngine;

[System.Serializable]
public class Instructions_GUI : MonoBehaviour
{
    public Vector2 scrollPosition = Vector2.zero;
    public int pages = 3;
    public GUIStyle textStyle;
    public Texture instructionsPNG;
    public GUIStyle btnStyle;
    public Texture bg;
    public bool isAndroidTablet;

#region Start

    public virtual void Start()
    {
        // Any screen whose longer side exceeds 1000 pixels counts as a tablet, e.g. 1280x800; the
        // flag is only ever set here, never cleared.
        if(Mathf.Max(Screen.width, Screen.height) > 1000)
            isAndroidTablet = true;
        
        scrollPosition.y = 0;
        btnStyle.fontSize = 30;
        var isiPadOne = iPhoneSettings.generation == iPhoneGeneration.iPad1Gen;
        var isiPadRetina3 = iPhoneSettings.generation == iPhoneGeneration.iPad2Gen || iPhoneSettings.generation == iPhoneGeneration.iPad3Gen || iPhoneSettings.generation == iPhoneGeneration.iPad4Gen || iPhoneSettings.generation == iPhoneGeneration.iPadMini1Gen || iPhoneSettings.generation == iPhoneGeneration.iPadUnknown;
        var DPI = Screen.dpi;
        // The checks run in order and later matches overwrite earlier ones. A device with over 400
        // MB of memory and a known DPI first gets the iPhone image, but an iPad1 then replaces it
        // with the low-resolution iPad image. The tablet branch applies only when neither iPad
        // case matched.
        if(SystemInfo.systemMemorySize > 400 && DPI != 0)
        {
            instructionsPNG = Resources.Load("TailgateInstructions_iPhone") as Texture;
            btnStyle.fontSize = 45;
        }
        
        if(isiPadOne)
        {
            instructionsPNG = Resources.Load("TailgateInstructions_iPad2_lowrez") as Texture;
            btnStyle.fontSize = 45;
        }
        else if(isiPadRetina3)
        {
            instructionsPNG = Resources.Load("TailgateInstructions_iPad2") as Texture;
            btnStyle.fontSize = 60;
        }

        if(isAndroidTablet && !isiPadOne && !isiPadRetina3)
        {
            instructionsPNG = Resources.Load("TailgateInstructions_androidTablet") as Texture;
            btnStyle.fontSize = 60;
        }
    }

#endregion

    public virtual void Update()
    {
    }

#region OnGUI

    public virtual void OnGUI()
    {
        Rect bgRect = new Rect(0, 0, Screen.width, Screen.height);
        GUI.DrawTexture(bgRect, bg, ScaleMode.ScaleAndCrop, true, 0);
        float buffer = 20f;
        Rect scrollViewRect = new Rect(0, 0, Screen.width, Screen.height);
        
        //For letting user swipe to view instructions
        Touch swipeTouch = default(Touch);
        if(Input.touchCount > 0) swipeTouch = Input.touches[0];
        
        // Content is taller than the pages by 15% of the screen (10% on the listed iPads), leaving
        // room for the OK button; e.g. 3 pages at 1000 px high give 3150 px.
        Rect contentRect = new Rect(0, 0, Screen.width, Screen.height * pages + (Screen.height * 0.15f));
        if(iPhoneSettings.generation == iPhoneGeneration.iPad4Gen || iPhoneSettings.generation == iPhoneGeneration.iPad3Gen || iPhoneSettings.generation == iPhoneGeneration.iPadMini1Gen || iPhoneSettings.generation == iPhoneGeneration.iPadUnknown)
            contentRect = new Rect(0, 0, Screen.width, Screen.height * pages + (Screen.height * 0.1f));

        //Begin Scroll View - Make sure to end it once you're done!!!
        scrollPosition = GUI.BeginScrollView(scrollViewRect, scrollPosition, contentRect);
        
        //Draw the Instructions
        Rect instructions_rect = new Rect(0, 0, Screen.width, Screen.height * pages);
        GUI.DrawTexture(instructions_rect, instructionsPNG, ScaleMode.ScaleToFit, true);
        
        //For dragging screen up and down
        if(swipeTouch.phase == TouchPhase.Moved)
        {
            // Touch coordinates grow upward, so dragging the finger up adds a positive delta and
            // scrolls further down the image.
            scrollPosition.y = scrollPosition.y + swipeTouch.deltaPosition.y;
        }
        
        // Only the last iteration draws a button.
        for(var i = 0; i < pages; i++)
        {
            var currentY = Screen.height - buffer * 2;
            var buttonRect = new Rect(0, currentY * i, Screen.width, currentY);
            //Draw the next/done button
            if(i == pages - 1)
            {
                // The button sits below all pages. With height 1000, buffer 20 and 3 pages, each
                // slot is 960 px, so y = 960*3 + 140 = 3020 and height is 100, ending inside the
                // 3150 px content.
                Rect buttonRect2 = new Rect(buttonRect.x, (buttonRect.height * pages) + (buffer * 7), Screen.width, Screen.height * 0.1f);
                if(GUI.Button(buttonRect2, "OK GOT IT", btnStyle))
                {
                    // Disabling this component stops its OnGUI, so the overlay disappears once the
                    // scene's GUI and camera are switched on; any other scene loads build index 2.
                    if(Application.loadedLevelName == "Defense_scene")
                    {
                        Defense_GUI defense_GUI = (Defense_GUI)gameObject.GetComponent(typeof(Defense_GUI));
                        defense_GUI.enabled = true;
                        camera.enabled = true;
                        enabled = false;
                    }
                    else if(Application.loadedLevelName == "Offense_scene")
                    {
                        Offense_GUI offense_GUI = (Offense_GUI)gameObject.GetComponent(typeof(Offense_GUI));
                        offense_GUI.enabled = true;
                        camera.enabled = true;
                        enabled = false;
                    }
                    else if(Application.loadedLevelName == "Transition_scene")
                    {
                        Transition_GUI transition_GUI = (Transition_GUI)gameObject.GetComponent(typeof(Transition_GUI));
                        transition_GUI.enabled = true;
                        camera.enabled = true;
                        enabled = false;
                    }
                    else
                    {
                        Application.LoadLevel(2);
                    }
                    
                }
            }
        }
        //End Scroll View
        GUI.EndScrollView();
    }

#endregion

    public virtual void Main()
    {
    }
}
