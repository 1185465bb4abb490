using System;

using UnityEngine;

/// <summary>
/// End-of-game screen. It decides win or lose in Start, then redraws the banner, character art and
/// view-score button every OnGUI call.
/// </summary>
[Serializable]
public class WinLose_GUI : MonoBehaviour
{
	/// The background image of the win or lose GUI
	public Texture bg;
	
	/// The winner or loser header image. This is the actual styling of the "YOU ARE A WINNER" or "YOU ARE A LOSER"
	public Texture banner;
	
	/// The sunburst background image
	public Texture sunburst;
	
	/// The styles
	public GUIStyle btnStyle;
	public GUIStyle btnLblStyle;
	public GUIStyle lblStyle;
    
	public Texture winImg;
	public Texture loseImg;
	
	///Content for the view score button
	public GUIContent viewScoreContent;
	
	/// Keeps track of whether the player is a winner. Default is win.
	public bool isWin;
    
    public WinLose_GUI()
    {
        isWin = true;
    }
    
    /// Use this for initialization
    public virtual void Start()
    {
        var gameType = GameState.instance.getGameType();
        if (GameState.instance.getIsCPUWinner() && gameType == GameType.GameTypeVsComp)
            isWin = false;
        else
            isWin = true;
		
		// Note: Seeing as the Computer Opponent path is already handled, no need to deal with the 'else' case.
		if (MultiPlayerManager.instance.isMultiplayerGame())
		{
			var playerOneScore = GameState.instance.getPlayerOneScore();
            var playerTwoScore = GameState.instance.getPlayerTwoScore();
			
			// Multiplayer overrides the earlier result from the local player's side. A tie counts
			// as a win here, and the tie message is chosen later in OnGUI.
			if ((GameState.instance.currentPlayerIsPlayerOne() ? (playerOneScore >= playerTwoScore) : (playerTwoScore >= playerOneScore)))
			{
				isWin = true;
			}
			else 
			{
				isWin = false;
			}
		}
    }
    
    /// Update is called once per frame
    public virtual void Update() { }
    
    // Create the GUI that shows the result of the game
    public virtual void OnGUI()
    {
        // Setup the Payout Styles
        var bottomImageBarHeight = 0.125f * Screen.height;
        // The button keeps a 5.4:1 aspect. At 1920 px tall it is 240 × 1296; on a 1080 px wide
        // screen it is capped at 1080 × 200.
        var bottomImageWidth = 5.4f * bottomImageBarHeight;
        
        if (bottomImageWidth > Screen.width)
        {
            bottomImageWidth = Screen.width;
            bottomImageBarHeight = (bottomImageWidth / 5.4f);
        }
        
        // The label skips the left quarter of the button and fills the remaining three quarters.
        var remainingBarImageWidth = 1.0f - 0.75f;
        // Main Background Image
        var imageRect = new Rect(0, 0, Screen.width, Screen.height);
        
        GUI.DrawTexture(imageRect, bg, ScaleMode.ScaleAndCrop);
        if (isWin)
        {
            // Sunburst Image
            imageRect.x = 0;
            imageRect.width = Screen.width;
            GUI.DrawTexture(imageRect, sunburst, ScaleMode.ScaleAndCrop);
        }
        
        // Banner Image
        var bannerImageWidth = (0.95f * Screen.width);
        var bannerImageHeight = bannerImageWidth * 0.259f;
        var imgRect = new Rect((Screen.width - bannerImageWidth) / 2, Screen.height * 0.05f, bannerImageWidth, bannerImageHeight);
        
        GUI.DrawTexture(imgRect, banner, ScaleMode.ScaleToFit);
        
        
        var msg = "YOU LOSE!";
        if (!isWin)
            msg = "YOU LOSE!";
        else
            msg = "YOU WON!";
        
        var gameType = GameState.instance.getGameType();
        
        var playerOneScore = GameState.instance.getPlayerOneScore();
        var playerTwoScore = GameState.instance.getPlayerTwoScore();
        
		// Note that we already handled the GameTypeVsComp with the logical value isWin.
        if ((gameType != GameType.GameTypePassAndPlay && playerOneScore == playerTwoScore))
		{
			msg = "TIE GAME!";       
		}
        
        // Both pass-and-play players are local, so the winner is named from the scores rather than
        // from isWin.
        if (gameType == GameType.GameTypePassAndPlay)
        {
            if (playerOneScore == playerTwoScore)
            {
                msg = "TIE GAME!";
            }
            else if (playerOneScore > playerTwoScore)
            {
                msg = GameState.instance.getPlayerOneName() + " WON!";
            }
            else if (playerOneScore < playerTwoScore)
            {
                msg = GameState.instance.getPlayerTwoName() + " WON!";
            }
        }
        
        lblStyle.fontSize = (int)(imgRect.height / 2);
        GUI.Label(imgRect, msg, lblStyle);
        
        // Select the Winning/Losing Character to Display
        var teamCharacterHeight = 0f;
        var teamCharWidth = 0f;
        Rect teamCharRect;
        
        var middleBallWidth = Screen.width;
        var middleBallHeight = middleBallWidth * 0.83f;
        Rect middleBallRect;
        
        // Pass and play always shows winImg, since one of the local players won.
        if ((isWin || (gameType == GameType.GameTypePassAndPlay)))
        {
            teamCharacterHeight = (Screen.height * 0.75f);
            teamCharWidth = teamCharacterHeight * 0.385f;
            teamCharRect = new Rect((Screen.width - teamCharWidth) / 2, Screen.height - teamCharacterHeight, teamCharWidth, teamCharacterHeight);
            GUI.DrawTexture(teamCharRect, winImg, ScaleMode.ScaleToFit);
        }
        else
        {
            middleBallWidth = Screen.width;
            middleBallHeight = middleBallWidth * 0.83f;
            middleBallRect = new Rect(0, Screen.height - middleBallHeight, middleBallWidth, middleBallHeight);
            GUI.DrawTexture(middleBallRect, loseImg, ScaleMode.ScaleToFit);
        }
        
        // Show the "View Score" button
        var byHeight = 0.8f * Screen.height;
        imgRect = new Rect((Screen.width - bottomImageWidth) / 2, byHeight, bottomImageWidth, bottomImageBarHeight);
        // The label is drawn after the button so its text lies over the button image.
        if (GUI.Button(imgRect, viewScoreContent, btnStyle))
            Application.LoadLevel("Score_scene");

        imgRect.x = imgRect.x + (bottomImageWidth * remainingBarImageWidth);
        imgRect.width = imgRect.width - (bottomImageWidth * remainingBarImageWidth);
        btnLblStyle.padding.top = (int)(bottomImageBarHeight / 4);
        btnLblStyle.fontSize = (int)(bottomImageBarHeight / 2);
        
        GUI.Label(imgRect, viewScoreContent, btnLblStyle);
    }
    
    public virtual void Main() { }
}
