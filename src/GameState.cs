/*
 * Holds match state shared between scenes. One GameState object survives scene loads through
 * DontDestroyOnLoad and is reached through the static instance. Turn, quarter, current player,
 * scores and defensive positions are static fields, and other scripts change them through the
 * getter and setter methods. Scoring credits whichever player currentPlayer names, and
 * incrementCurrentTurn advances the quarter after every second turn. Music level, sound level and
 * games played are kept in PlayerPrefs, with the static values returned until a key has been
 * saved. resetGame restores names, scores, turn, quarter, down, defense timer, purchase points and
 * defensive positions for a new game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameState : MonoBehaviour
{
    /// <summary>
    /// Static, so it holds its value independently of any one GameState object. It stays 0 or 1
    /// within a quarter; see incrementCurrentTurn.
    /// </summary>
    public static int currentTurn;
	public static int currentQuarter = 1;
	public static bool isComputerOnOffense;
    /// <summary>
    /// PlayerPrefs keys used by the music, sound and games-played getters and setters below.
    /// </summary>
    public static string musicLevelKey = "musicLevel";
	public static string soundLevelKey = "soundLevel";
	public static string gamesPlayedKey = "gamesPlayed";
	
	/// <summary>
	/// Returned until a level is saved to PlayerPrefs; GeneralMusic and GeneralSFX divide the level
	/// by 10, so 5 gives a volume of 0.5.
	/// </summary>
	public static float musicLevel = 5f;
	public static float soundLevel = 5f;
	
    public static Player currentPlayer;

    public static int playerOneScore;
    public static int playerTwoScore;

    public static int gamesPlayed;

	/// <summary>
	/// setDefensivePositions stores the caller's list itself, not a copy.
	/// clearSetDefensivePositions then empties that same list object, and the caller sees it
	/// emptied too.
	/// </summary>
	public static List<Hashtable> defensivePositions = new List<Hashtable>();
	/// <summary>
	/// Points left for buying defensive players; resetDefensivePurchasePoints restores it to 4.
	/// </summary>
	public int currentDefensivePurchasePoints = 4;

    /// <summary>
    /// Period, in frames, of the forced garbage collection in Update.
    /// </summary>
    public int frameFreq = 30;
    public string sceneToLoad;
    public bool needsToLoadAIDefense = false;
    public bool isPaused = false;
    public string previousScene = "default";
    public int currentGameType;
    public string playerOneName = string.Empty;
    public string playerTwoName = string.Empty;

    /// <summary>
    /// Seconds allowed for placing the defense; resetDefenseTimeRemaining copies this into
    /// defenseTimeRemaining.
    /// </summary>
    public float defenseTimeLimit = 60.0f;
    public float defenseTimeRemaining;
    public int currentDown = 1;

    public int touchdownPoints = 6;
    public int fieldGoalPoints = 3;

    public PlayerColors playerColor = PlayerColors.RED;

    /// <summary>
    /// Set to -1, 0 or 1 by updateWindDirection, or to any value by setWindDirection.
    /// </summary>
    public int windDirection;

	List<GKTurnBasedMatch> matches = new List<GKTurnBasedMatch>();
	
	private bool flamePowerupEnabled_player1;
	private bool flamePowerupEnabled_player2;
	private bool wingsPowerupEnabled_player1;
	private bool wingsPowerupEnabled_player2;
	private bool wallPowerupEnabled_player1;
	private bool wallPowerupEnabled_player2;
	private bool allPowerUpsUsed;
	
	List<Hashtable> downResults = new List<Hashtable>();
	private bool cpuWin = false;
		
    /// <summary>
    /// Assigned in Awake, where each new GameState overwrites it, and cleared on application quit.
    /// </summary>
    [NonSerialized]
    public static GameState instance;

    public virtual void OnApplicationQuit()
    {
        instance = null;
    }

    public virtual void Awake()
    {
        instance = this;
        // Keeps this object alive across scene loads, so names and settings set in one scene can
        // be read in the next.
        DontDestroyOnLoad(instance);
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Forces a full collection once every frameFreq frames; with 30 that is about once a
        // second at 30 fps.
        if (Time.frameCount % frameFreq == 0)
        {
            System.GC.Collect();
        }
    }

    public virtual void setSceneToLoad(string toLoad)
    {
        sceneToLoad = toLoad;
    }

    public virtual string getSceneToLoad()
    {
        return sceneToLoad;
    }

    public virtual void setNeedsToLoadAIDefense(bool needsToLoad)
    {
        needsToLoadAIDefense = needsToLoad;
    }

    public virtual bool getNeedsToLoadAIDefense()
    {
        return needsToLoadAIDefense;
    }

    /// <summary>
    /// Leaves game type, player color, powerups, wind, down results, the computer-offense flag and
    /// the CPU-winner flag unchanged.
    /// </summary>
    public virtual void resetGame()
    {
        playerOneName = string.Empty;
        playerTwoName = string.Empty;

        resetDefenseTimeRemaining();
        resetDefensivePurchasePoints();
        clearSetDefensivePositions();

        setPlayerOneScore(0);
        setPlayerTwoScore(0);
        setPlayer(Player.PlayerOne);
        currentQuarter = 1;
        currentTurn = 0;
        currentDown = 1;
    }

    public virtual bool isGamePaused()
    {
        return isPaused;
    }

    public virtual void pauseGame()
    {
        // Setting timeScale to 0 stops scaled time, which also holds WaitForSeconds coroutines
        // until unpauseGame restores it to 1.
        Time.timeScale = 0;
        isPaused = true;
    }

    public virtual void unpauseGame()
    {
        Time.timeScale = 1;
        isPaused = false;
    }

    public virtual void setPreviousScene(string sceneName)
    {
        previousScene = sceneName;
    }

    public virtual string getPreviousScene()
    {
        return previousScene;
    }

    public virtual GameType getGameType()
    {
        // The game type is kept as an int and cast back to GameType on read.
        return (GameType)currentGameType;
    }

    public virtual void setGameType(GameType newGameType)
    {
        currentGameType = (int)newGameType;
    }

    public virtual void setPlayerOneName(string name)
    {
        playerOneName = name;
    }

    public virtual string getPlayerOneName()
    {
        return playerOneName;
    }

    public virtual void setPlayerTwoName(string name)
    {
        playerTwoName = name;
    }

    public virtual string getPlayerTwoName()
    {
        return playerTwoName;
    }

    public virtual float getDefenseTimeLimit()
    {
        return defenseTimeLimit;
    }

    public virtual float getDefenseTimeRemaining()
    {
        return defenseTimeRemaining;
    }

    public virtual void setDefenseTimeRemaining(float remaining)
    {
        defenseTimeRemaining = remaining;
    }

    public virtual void resetDefenseTimeRemaining()
    {
        defenseTimeRemaining = defenseTimeLimit;
    }

    public virtual void resetDowns()
    {
        currentDown = 1;
    }

    public virtual int getCurrentDown()
    {
        return currentDown;
    }

    public virtual void setCurrentDown(int down)
    {
        currentDown = down;
    }

    public virtual void incrementCurrentDown()
    {
        // Each new down also rolls a new wind direction.
        currentDown = currentDown + 1;
        updateWindDirection();
    }

    public virtual void updateWindDirection()
    {
        // The integer overload of Random.Range excludes its upper bound, so the result is -1, 0 or
        // 1.
        windDirection = UnityEngine.Random.Range(-1, 2);
    }

    public virtual int getWindDirection()
    {
        return windDirection;
    }

    public virtual void setWindDirection(int windDir)
    {
        windDirection = windDir;
    }

    public virtual int getMaxQuarters()
    {
        return 4;
    }

    public virtual int getCurrentQuarter()
    {
        return currentQuarter;
    }

    public virtual void incrementCurrentQuarter()
    {
        currentQuarter = currentQuarter + 1;
    }

    public virtual void setCurrentQuarter(int quarter)
    {
        currentQuarter = quarter;
    }

    public virtual int getCurrentTurn()
    {
        return currentTurn;
    }

    public virtual void incrementCurrentTurn()
    {
        // Two turns make a quarter: at quarter 1, turn 1, the increment reaches 2, wraps to 0 and
        // moves to quarter 2. The quarter is not limited here by getMaxQuarters.
        currentTurn = currentTurn + 1;
        if (currentTurn == 2)
        {
            currentTurn = 0;
            incrementCurrentQuarter();
        }
    }

    public virtual void setCurrentTurn(int turn)
    {
        currentTurn = turn;
    }
	
	public virtual void setIsComputerOnOffense(bool isOnOffense)
	{
		// Ignored unless the game type is vs computer, so in other modes the static flag keeps its
		// last value.
		if (getGameType() != GameType.GameTypeVsComp)
		{
			return;
		}
		isComputerOnOffense = isOnOffense;
	}
	
	public virtual bool getIsComputerOnOffense()
	{
		return isComputerOnOffense;
	}
	
    public virtual bool currentPlayerIsPlayerOne()
    {
        return currentPlayer == Player.PlayerOne;
    }

    public virtual void setPlayer(Player player)
    {
        currentPlayer = player;
    }

    public virtual void switchPlayer()
    {
        // Any value other than PlayerOne switches to PlayerOne.
        currentPlayer = currentPlayer != Player.PlayerOne ? Player.PlayerOne : Player.PlayerTwo;
    }

    public virtual string getCurrentPlayerName()
    {
        return !currentPlayerIsPlayerOne() ? getPlayerTwoName() : getPlayerOneName();
    }

    public virtual int getPlayerOneScore()
    {
        return playerOneScore;
    }

    public virtual void setPlayerOneScore(System.Object newScore)
    {
        // The score arrives as object and is unboxed to int through the Boo runtime helper;
        // scoreTouchdown and the other scoring methods pass int sums.
        playerOneScore = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(newScore);
    }

    public virtual int getPlayerTwoScore()
    {
        return playerTwoScore;
    }

    public virtual void setPlayerTwoScore(System.Object newScore)
    {
        playerTwoScore = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(newScore);
    }

    public virtual void scoreTouchdown()
    {
        // Touchdowns add 6, field goals 3 and extra points 1 to the player currentPlayer names.
        if (currentPlayer == Player.PlayerOne)
        {
            setPlayerOneScore((playerOneScore + touchdownPoints));
        }
        else
        {
            setPlayerTwoScore((playerTwoScore + touchdownPoints));
        }
    }

    public virtual void scoreFieldGoal()
    {
        if (currentPlayer == Player.PlayerOne)
        {
            setPlayerOneScore((playerOneScore + fieldGoalPoints));
        }
        else
        {
            setPlayerTwoScore((playerTwoScore + fieldGoalPoints));
        }
    }
	
	public virtual void scoreExtraPoint()
	{
        if (currentPlayer == Player.PlayerOne)
        {
            setPlayerOneScore((playerOneScore + 1));
        }
        else
        {
            setPlayerTwoScore((playerTwoScore + 1));
        }	
	}

    public virtual void setMusicLevel(System.Object newLevel)
    {
        PlayerPrefs.SetInt(musicLevelKey, Boo.Lang.Runtime.RuntimeServices.UnboxInt32(newLevel));
    }

    public virtual float getCurrentMusicLevel()
    {
        // A saved level takes precedence over the static default; PlayerPrefs holds it as an int,
        // returned here as a float.
        return !PlayerPrefs.HasKey(musicLevelKey) ? musicLevel : PlayerPrefs.GetInt(musicLevelKey);
    }

    public virtual void setSoundLevel(System.Object newLevel)
    {
        PlayerPrefs.SetInt(soundLevelKey, Boo.Lang.Runtime.RuntimeServices.UnboxInt32(newLevel));
    }

    public virtual float getCurrentSoundLevel()
    {
        return !PlayerPrefs.HasKey(soundLevelKey) ? soundLevel : PlayerPrefs.GetInt(soundLevelKey);
    }

    public virtual int getGamesPlayed()
    {
        return !PlayerPrefs.HasKey(gamesPlayedKey) ? gamesPlayed : PlayerPrefs.GetInt(gamesPlayedKey);
    }

    public virtual void incrementGamesPlayed()
    {
        // Reads the saved count, or the static gamesPlayed if none is saved yet, adds one and
        // saves the result, so the first call from a fresh install stores 1.
        PlayerPrefs.SetInt(gamesPlayedKey, (getGamesPlayed() + 1));
    }

    public virtual void setDefense()
    {
        // The target scene is recorded before Loading_scene is loaded, so it is already set when
        // the next scene starts.
        GameState.instance.setSceneToLoad("Defense_scene");
        Application.LoadLevel("Loading_scene");
    }

    public virtual int getDefaultDefensivePurchasePoints()
    {
        return 4;
    }
	
	public virtual void defensivePlayerPurchased(int playerValue)
	{
		// The cost is deducted and the result floored at 0: with 4 points, a cost of 3 leaves 1,
		// while a cost of 6 leaves 0 rather than -2.
		int newPoints = getProjectedDefensivePurchasePoints(playerValue);
		if (newPoints >= 0)
		{
			setCurrentDefensivePurchasePoints(newPoints);
		}
		else
		{
			setCurrentDefensivePurchasePoints(0);
		}
	}

    public virtual void resetDefensivePurchasePoints()
    {
        currentDefensivePurchasePoints = getDefaultDefensivePurchasePoints();
    }

    public virtual int getCurrentDefensivePurchasePoints()
    {
        return currentDefensivePurchasePoints;
    }

	public virtual void setCurrentDefensivePurchasePoints(int purchasePoints)
	{
		currentDefensivePurchasePoints = purchasePoints;
	}
	
	public virtual int getProjectedDefensivePurchasePoints(int playerValue)
	{
        // Can return a negative value; it does not change the stored points.
        return currentDefensivePurchasePoints - playerValue;
	}
	
    public virtual void setDefensivePositions(List<Hashtable> dPlayers)
    {
        defensivePositions = dPlayers;
    }

    public virtual List<Hashtable> getDefensivePositions()
    {
        return defensivePositions;
    }

    public virtual void clearSetDefensivePositions()
    {
        defensivePositions.Clear();
    }

    public virtual void setPlayerColor(PlayerColors color)
    {
        playerColor = color;
    }

    public virtual string getPlayerColorFileNameEnding()
    {
        // Any color other than RED maps to the blue suffix.
        return playerColor != PlayerColors.RED ? "_blue" : "_red";
    }

    public virtual void clearMatches()
    {
        matches.Clear();
    }

    public virtual void addMatch(GKTurnBasedMatch match)
    {
        matches.Add(match);
    }

    public virtual List<GKTurnBasedMatch> getMatches()
    {
        return matches;
    }
	
	public virtual void setPowerupEnabled(string powerupName, bool player1)
	{
		// Marks one powerup as used for one player; a name other than flame, wings or wall changes
		// no flag.
		if (powerupName == "flame" && player1)
		{
			flamePowerupEnabled_player1 = true;
		}
		else if (powerupName == "flame" && !player1)
		{
			flamePowerupEnabled_player2 = true;
		}
		else if (powerupName == "wings" && player1)
		{
			wingsPowerupEnabled_player1 = true;
		}
		else if (powerupName == "wings" && !player1)
		{
			wingsPowerupEnabled_player2 = true;
		}
		else if (powerupName == "wall" && player1)
		{
			wallPowerupEnabled_player1 = true;
		}
		else if (powerupName == "wall" && !player1)
		{
			wallPowerupEnabled_player2 = true;
		}
		
		// allPowerUpsUsed becomes true once either player has all three powerups, and nothing in
		// this class sets it back to false.
		if ((flamePowerupEnabled_player1 && wingsPowerupEnabled_player1 && wallPowerupEnabled_player1) || (flamePowerupEnabled_player2 && wingsPowerupEnabled_player2 && wallPowerupEnabled_player2))
		{
			allPowerUpsUsed = true;
		}
		Debug.Log(allPowerUpsUsed);
	}
	
	public virtual bool allPowerupsUsed()
	{
		// Same check as in setPowerupEnabled, so the result is current even if no flag changed
		// since the last call.
		if ((flamePowerupEnabled_player1 && wingsPowerupEnabled_player1 && wallPowerupEnabled_player1) || (flamePowerupEnabled_player2 && wingsPowerupEnabled_player2 && wallPowerupEnabled_player2))
		{
			allPowerUpsUsed = true;
		}
		
		return allPowerUpsUsed;
	}
	
	public virtual void addDownResult(Hashtable result)
	{
		downResults.Add(result);
	}
	
	public virtual List<Hashtable> getDownResults()
	{
		return downResults;
	}
	
	public virtual void clearDownResults()
	{
		downResults.Clear();
	}	
	
	public virtual bool getIsCPUWinner()
	{
		return cpuWin;
	}
	
	public virtual void setIsCPUWinner(bool result)
	{
		cpuWin = result;
	}
	
    public virtual void Main()
    {
        // Main is not a Unity message. When called, it rebinds instance to a GameState found among
        // the loaded objects and logs a message if there is none.
        instance = (GameState)FindObjectOfType(typeof(GameState));
        if (instance == null)
        {
            Debug.Log("Could not locate an GameState object. \n" + "You have to have exactly one GameState in the scene.");
        }
    }
}
