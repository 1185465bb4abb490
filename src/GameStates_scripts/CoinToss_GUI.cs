/*
 * Shows the coin-toss result and hands the game on: Start picks the winner once, and every OnGUI
 * pass draws the background, the coin and a label naming the winner, by player name in
 * pass-and-play or as YOU or COMPUTER against the computer. Pressing Continue records in GameState
 * who plays and which scene follows, then loads Loading_scene.
 */
using UnityEngine;

[System.Serializable]
public class CoinToss_GUI : MonoBehaviour {
	
	// textures
	public Texture bg;
	public Texture coin;
	
	// GUI Styles
	public GUIStyle lblStyle;
	public GUIStyle btnStyle;
	
	// the toss: true when player one (YOU vs the computer) wins it
	public bool playerOneWon;
	
	// MonoBehavior : Start - toss the coin
	public virtual void Start (){
		// Random.Range with ints excludes the upper bound, so this is 0 or 1, an even chance.
		playerOneWon = Random.Range(0, 2) == 0;
	}
	
	// MonoBehavior : Update
	public virtual void Update (){
	}
	
	// MonoBehavior : OnGUI - show who won the toss; the winner plays offense first
	public virtual void OnGUI (){
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg, ScaleMode.ScaleAndCrop, true);
		float coinSide = Screen.width*0.4f;
		GUI.DrawTexture(new Rect((Screen.width-coinSide)/2, Screen.height*0.15f, coinSide, coinSide), coin, ScaleMode.ScaleToFit, true);
		
		bool passAndPlay = GameState.instance.getGameType() == GameType.GameTypePassAndPlay;
		string winner = passAndPlay ? (playerOneWon ? GameState.instance.getPlayerOneName() : GameState.instance.getPlayerTwoName()) : (playerOneWon ? "YOU" : "COMPUTER");
		lblStyle.fontSize = (int)(Screen.height*0.05f);
		GUI.Label(new Rect(0, Screen.height*0.5f, Screen.width, Screen.height*0.1f), winner + " WON THE TOSS!", lblStyle);
		
		if (GUI.Button(new Rect(Screen.width*0.1f, Screen.height*0.7f, Screen.width*0.8f, Screen.height*0.1f), "Continue", btnStyle)) {
			if (passAndPlay) {
				// Sets the player who lost the toss, with Defense_scene to follow.
				GameState.instance.setPlayer(playerOneWon ? Player.PlayerTwo : Player.PlayerOne);
				GameState.instance.setSceneToLoad("Defense_scene");
			}
			else if (playerOneWon) {
				// You won: the computer defends, the AI defense is to be loaded, and Offense_scene
				// follows.
				GameState.instance.setIsComputerOnOffense(false);
				GameState.instance.setNeedsToLoadAIDefense(true);
				GameState.instance.setSceneToLoad("Offense_scene");
			}
			else {
				GameState.instance.setIsComputerOnOffense(true);
				GameState.instance.setPlayer(Player.PlayerOne);
				GameState.instance.setSceneToLoad("Defense_scene");
			}
			Application.LoadLevel("Loading_scene");
		}
	}
}
