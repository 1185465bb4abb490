/*
 * Holds the turn-based multiplayer match state and turns it into text that can be sent between
 * players and read back. A single persistent instance, set in Awake, tracks the local participant,
 * the opponent, who has possession, the current match and the play state. Outgoing turns go
 * through getGameState, which builds a payload from GameState, encodes it as JSON and then as
 * UTF-8 bytes. Incoming bytes go through loadMatchDataEvent, which decodes and parses them while
 * the marshalled flag is cleared. Scene changes to the transition and win/lose screens follow
 * match events. The same serializers also save and load defensive setups, either from a local JSON
 * file or from twenty bundled text assets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

using UnityEngine;
using Prime31;

[Serializable]
public class MultiPlayerManager : MonoBehaviour
{
	public static MultiPlayerManager instance;
	public static string playerName;
	public static long playerHighScoreGC;
	public static long _score;
	public static List<GameCenterAchievement> _achievements;
	public static bool idFound;
	
	/// <summary>
	/// Current phase of the round; it chooses which section getPreviousRoundPayload writes, and
	/// advanceMatchState moves it between DEFENSE and OFFENSE.
	/// </summary>
	private PlayStates playState;
	
	private GKTurnBasedParticipant me;
	private GKTurnBasedParticipant opponent;
	/// <summary>
	/// Points at either me or opponent, or is null before possession is set; the getter turns null
	/// into an empty string.
	/// </summary>
	private GKTurnBasedParticipant playerWithPossession;
	private GKTurnBasedMatch currentMatch;
	/// <summary>
	/// Last payload built locally or parsed from received bytes; clearCurrentMatch resets it to
	/// null together with currentMatch.
	/// </summary>
	private Hashtable currentMatchData;
	private List<GameCenterPlayer> matchOpponents = new List<GameCenterPlayer>();
	/// <summary>
	/// Cleared only while loadMatchDataEvent runs its marshalling step, so isFinishedMarshalling
	/// reports false during that step.
	/// </summary>
	private bool marshalled = false;
	private bool findMatchOnAuth = false;
	
	/// <summary>
	/// Stays false until setCoinFlipValues runs, and until then getCoinFlipValues returns an empty
	/// array.
	/// </summary>
	private bool flipped;
	private string myPlayerDisplayName = "YOU";
	
	private string opponentPlayerDisplayName = "Opponent";
	
	private float flipTransformDiff;
	private float flipMoveSpeed;
	private float flipRotationSpeed;
	
	/// <summary>
	/// Starts as true, so readDefensiveSetup uses the local file only when it is asked for setup 0.
	/// </summary>
	private bool isRunningOnDevice = true;
	
	public string fileName = "Assets/Documents/DefensiveSetup.txt";
	
	/// <summary>
	/// Upper bound of the random pick in read on device; it matches the twenty setupFile fields
	/// that grabAsset can return.
	/// </summary>
	private int numSetups = 20;
	
	public TextAsset setupFile1;
	public TextAsset setupFile2;
	public TextAsset setupFile3;
	public TextAsset setupFile4;
	public TextAsset setupFile5;
	public TextAsset setupFile6;
	public TextAsset setupFile7;
	public TextAsset setupFile8;
	public TextAsset setupFile9;
	public TextAsset setupFile10;
	public TextAsset setupFile11;
	public TextAsset setupFile12;
	public TextAsset setupFile13;
	public TextAsset setupFile14;
	public TextAsset setupFile15;
	public TextAsset setupFile16;
	public TextAsset setupFile17;
	public TextAsset setupFile18;
	public TextAsset setupFile19;
	public TextAsset setupFile20;
	
	public virtual void OnApplicationQuit()
	{
		instance = null;
	}
	
	public virtual void Awake()
	{
		instance = this;
		// Keeps the manager alive across the scene loads that goToTransition and the match events
		// trigger.
		DontDestroyOnLoad(instance);
	}
	
	public virtual void Start()
	{
		flipped = false;
		marshalled = true;
	}
	
	
	public virtual void authPlayer()
	{
		
	}
	
	public virtual void playerAuthenticated()
	{
		
	}
	
	public virtual void loadMatchesDidFinishEvent(List<GKTurnBasedMatch> list)
	{
		Debug.Log("loadMatchesDidFinishEvent");
		Debug.Log(playState);
		
	}
	
	
	public virtual void playerDataLoaded(List<GameCenterPlayer> players)
	{
		
	}
	
	public virtual bool isMultiplayerGame()
	{
		return GameState.instance.getGameType() == GameType.GameTypeVsFriend;
	}
	
	public virtual void isMyTurn()
	{
		
	}
	
	public virtual bool isCurrentGameEnded()
	{
		// Throws if no match is loaded, because currentMatch is read without a null check.
		return currentMatch.status == GKTurnBasedMatchStatus.Ended;
	}
	
	public virtual int getPlayState()
	{
		return (int) playState;
	}
	
	public virtual void setPlayState(PlayStates pState)
	{
		playState = pState;
	}
	
	public virtual string getMyPlayerName()
	{
		return me.playerId;
	}
	
	public virtual string getMyPlayerDisplayName()
	{
		return myPlayerDisplayName;
	}
	
	public virtual string getOpponentPlayerDisplayName()
	{
		return opponentPlayerDisplayName;
	}
	
	public virtual string getOpponentPlayerName()
	{
		return opponent.playerId;
	}
	
	public virtual GKTurnBasedParticipantStatus getMyPlayerStatus()
	{
		return me.status;
	}
	
	public virtual GKTurnBasedParticipantStatus getOpponentStatus()
	{
		return opponent.status;
	}
	
	public virtual List<GameCenterPlayer> getMatchOpponents()
	{
		return matchOpponents;
	}
	
	public virtual void clearMatchOpponents()
	{
		matchOpponents.Clear();
	}
	
	public virtual string getPlayerWithPossession()
	{
		return playerWithPossession == null ? string.Empty : playerWithPossession.playerId;
	}
	
	public virtual void changePlayerWithPossession()
	{
		// Any value other than me, including null, hands possession to me; for example null
		// becomes me, and then a second call makes it opponent.
		playerWithPossession = playerWithPossession != me ? me : opponent;
	}
	
	public virtual void setInitialPossession(bool shouldBeMe)
	{
		playerWithPossession = shouldBeMe == false ? opponent : me;
	}
	
	public virtual GKTurnBasedMatchStatus getCurrentMatchStatus()
	{
		return currentMatch.status;
	}
	
	public virtual void setCurrentMatchStatus(GKTurnBasedMatchStatus matchStatus)
	{
		currentMatch.status = matchStatus;
	}
	
	public virtual void clearCurrentMatch()
	{
		currentMatch = null;
		currentMatchData = null;
	}
	
	public virtual void ReportAchievement(string id)
	{
		
	}
	
	
	public virtual void handleInviteFromGameCenterEvent(List<object> players)
	{
		Debug.Log("handleInviteFromGameCenterEvent");
		Utils.logObject(players);
		
		Application.LoadLevel("05_CoinToss_scene");
	}
	
	public virtual void findMatch()
	{
		Debug.Log("findMatch");
	}
	
	public virtual void turnBasedMatchmakerViewControllerDidFindMatchEvent(GKTurnBasedMatch match)
	{
		Debug.Log("turnBasedMatchmakerViewControllerDidFindMatchEvent");
	}
	
	public virtual void joinGame(GKTurnBasedMatch match)
	{
		playState = PlayStates.COINFLIP;
		Debug.Log("Join Game");
	}
	
	public virtual void joinGameInProgress(GKTurnBasedMatch match)
	{
		Debug.Log("Join Game In Progress");
	}
	
	//load the defense or offense transition screen based on the play state being a multiplayer game
	public virtual void goToTransition()
	{
		// Moves to the transition screen only while quarters remain, the transition scene is not
		// already loaded and the game is against a friend. Once the quarter passes the maximum it
		// goes to the win/lose screen. Otherwise, for example when already on the transition
		// scene, it does nothing.
		if (GameState.instance.getCurrentQuarter() <= GameState.instance.getMaxQuarters() && Application.loadedLevelName !=  "Transition_scene" && isMultiplayerGame())
		{
			Application.LoadLevel("Transition_scene");
		}
		else if (GameState.instance.getCurrentQuarter() > GameState.instance.getMaxQuarters())
		{
			Debug.Log("1 LoadLevel(WinLose_scene)");
			Application.LoadLevel("WinLose_scene");
		}
	}
	
	public virtual void setCoinFlipValues( int transformDiff,
	                                      int moveSpeed,
	                                      int rotationSpeed)
	{
		flipTransformDiff = transformDiff;
		flipMoveSpeed = moveSpeed;
		flipRotationSpeed = rotationSpeed;
		flipped = true;
	}
	
	public virtual float[] getCoinFlipValues()
	{
		
		if(flipped == false)
		{
			return new float[0];
		}
		
		// The order is transform difference, move speed, rotation speed; getPreviousRoundPayload
		// sends these only when exactly three values are present.
		float[] a = {flipTransformDiff,
			flipMoveSpeed,
			flipRotationSpeed
		};
		return a;
	}
	
	public virtual void handleTurnEventEvent(GKTurnBasedMatch match)
	{
		Debug.Log("handleTurnEventEvent");
		// Matching is done by matchId, so the same match counts as current even if it arrives as a
		// different object.
		bool isTheCurrentMatch = false;
		if(currentMatch != null)
		{
			isTheCurrentMatch = match.matchId == currentMatch.matchId;
		}
		
		// The local game is reset before the match data is refreshed, and both branches then join
		// the match as a game against a friend.
		GameState.instance.resetGame();
		refreshMatchData();
		if (currentMatch != null && !isTheCurrentMatch)
		{
			GameState.instance.setGameType(GameType.GameTypeVsFriend);
			joinGameInProgress(match);
		}
		else
		{
			GameState.instance.setGameType(GameType.GameTypeVsFriend);
			joinGameInProgress(match);
		}
	}
	
	
	public virtual void endTurnWithNextParticipantFinishedEvent()
	{
		Debug.Log("endTurnWithNextParticipantFinishedEvent");
		refreshMatchData();
		goToTransition();
	}
	
	public virtual void endTurnWithNextParticipantFailedEvent(string error)
	{
		Debug.Log("endTurnWithNextParticipantFailedEvent: " + error);
	}
	
	public virtual void advanceMatchState()
	{
		// DEFENSE becomes OFFENSE. OFFENSE becomes DEFENSE and resets the defensive purchase
		// points. Any other state, such as COINFLIP, also becomes DEFENSE, but without that reset.
		if (playState == PlayStates.DEFENSE)
		{
			playState = PlayStates.OFFENSE;
		}
		else
		{
			if (playState == PlayStates.OFFENSE)
				GameState.instance.resetDefensivePurchasePoints();
			playState = PlayStates.DEFENSE;
		}
	}
	
	public virtual void sendPlayOrder()
	{
		switchTurns();
	}
	
	public virtual void switchTurns()
	{
		Debug.Log("Switch Turns");
	}
	
	public virtual void endTurnWithNextPlayerMe()
	{
		Debug.Log("End Turn With Next Player Me");
	}
	
	public virtual void handleMatchEndedEvent(GKTurnBasedMatch match)
	{
		Debug.Log("handleMatchEndedEvent");
		// Events for matches other than the current one are ignored, and so are all events when no
		// match is loaded.
		if (currentMatch != null && match.matchId == currentMatch.matchId)
		{
			refreshMatchData();
			
			Debug.Log("2 LoadLevel(WinLose_scene)");
			Application.LoadLevel("WinLose_scene");
		}
	}
	
	public virtual void endCurrentGameNaturally()
	{
	}
	
	public virtual void endCurrentGameAbruptly()
	{
		Debug.Log("End Game Abruptly");
	}
	
	public virtual void quit()
	{
		Debug.Log("Quit Function");
	}
	
	public virtual void nextTurn()
	{
	}
	
	public virtual void participantQuitOutOfTurnFinished()
	{
	}
	
	public virtual void participantQuitInTurnFinished()
	{
	}
	
	public virtual void setOutcomesAndEndMatch()
	{
	}
	
	public virtual void endMatchInTurnWithMatchDataFinished()
	{
		Debug.Log("endMatchInTurnWithMatchDataFinished");
		refreshMatchData();
	}
	
	public virtual void removeMatch()
	{
	}
	
	public virtual void removeMatchFinishedEvent()
	{
		Debug.Log("removeMatchFinishedEvent");
	}
	
	public virtual void removeMatchFailedEvent()
	{
		Debug.Log("removeMatchFailedEvent");
	}
	
	
	public virtual void loadMatchDataEvent(byte[] bytes)
	{
		Debug.Log("loadMatchDataEvent");		
		// An empty buffer, or one that decodes to an empty string, is ignored, so the previous
		// match data and game state are kept.
		if(bytes.Length == 0 || Encoding.UTF8.GetString(bytes) == string.Empty) return;
		
		currentMatchData = deserializeGameState(Encoding.UTF8.GetString(bytes));
		// The flag is lowered before marshalling and raised after it, so callers polling
		// isFinishedMarshalling wait for the parse to be applied.
		marshalled = false;
		marshallMatchDataIntoGameState();
		marshalled = true;
	}
	
	public virtual bool isFinishedMarshalling()
	{
		return marshalled;
	}
	
	public virtual Hashtable generateGameStatePayload()
	{
		Debug.Log("generateGameStatePayLoad");
		Hashtable hash = new Hashtable();
		hash.Add("quarter", GameState.instance.getCurrentQuarter());
		hash.Add("current_down", GameState.instance.getCurrentDown());
		hash.Add("current_turn", GameState.instance.getCurrentTurn());
		// Reads the match from the static instance, not from this object, so it needs
		// instance.currentMatch to be set.
		hash.Add("match_id", instance.currentMatch.matchId);
		hash.Add("player_with_posession", getPlayerWithPossession());
		hash.Add("scores", getScores());
		hash.Add("previous_round_payload", getPreviousRoundPayload());
		hash.Add("current_play_state", getPlayState());
		
		// The outgoing payload is also cached as the current match data.
		currentMatchData = hash;
		return hash;
	}
	
	public virtual Hashtable getPreviousRoundPayload()
	{
		Debug.Log("getPreviousRoundPayLoad");
		Hashtable hash = new Hashtable();
		
		// Only one section is written, chosen by playState. COINFLIP writes flip_values as a JSON
		// array, empty if the flip was not set. OFFENSE writes the defensive positions. DEFENSE
		// writes the down results as a delimited string. Any other state gives an empty table.
		switch(playState)
		{
		case PlayStates.COINFLIP:
			Debug.Log("getPreviousRoundPayLoad :: COINFLIP");
			float[] flipValues = getCoinFlipValues();
			
			if (flipValues != null && flipValues.Length == 3)
				hash.Add("flip_values", JSONUtils.ArrayToJSON(flipValues));
			else
				hash.Add("flip_values", JSONUtils.ArrayToJSON(new float[0]));
			
			break;
		case PlayStates.OFFENSE:
			Debug.Log("getPreviousRoundPayLoad :: OFFENSE");
			var defPos = GameState.instance.getDefensivePositions();
			var posArray = new UnityScript.Lang.Array();
			
			for (int ii = 0; ii < defPos.Count; ii++)
			{
				Hashtable dpos = (Hashtable) defPos[ii];
				Hashtable tempHash = new Hashtable();
				tempHash.Add("playerType", dpos["playerType"]);
				
				// Each defender is flattened to strings: position as "x|y|z" and path as points
				// joined with '&'. The read method later turns these strings back into vectors.
				var position = vector3ToString( (Vector3) dpos["position"]);
				tempHash.Add("position", position);
				Vector3[] path = dpos["path"] as Vector3[];
				tempHash.Add("path", vector3ArrayToString(path));
				posArray.Add(tempHash);
			}

			hash.Add("defensive_positions", JSONUtils.ArrayToJSON(posArray));
			break;
		case PlayStates.DEFENSE:
			Debug.Log("getPreviousRoundPayLoad :: DEFENSE");
			var downResults = GameState.instance.getDownResults();
			
			var output = serializeDowns(downResults);
			
			hash.Add("down_results", output);
			
			break;
		default:
			break;
		}
		
		return hash;
	}
	
	public virtual MatchStates getCurrentMatchState()
	{
		Debug.Log("getCurrentMatchState");
		MatchStates state = MatchStates.TIED;
		
		// Equal scores stay TIED. Otherwise the result is seen from the local player's side; for
		// example, if player one has 14, player two has 7 and the local player is player one, the
		// state is WINNING.
		if (GameState.instance.getPlayerOneScore() != GameState.instance.getPlayerTwoScore())
		{
			if (GameState.instance.currentPlayerIsPlayerOne())
			{
				if (GameState.instance.getPlayerOneScore() < GameState.instance.getPlayerTwoScore())
					state = MatchStates.LOSING;
				else
					state = MatchStates.WINNING;
			}
			else
			{
				if (GameState.instance.getPlayerOneScore() < GameState.instance.getPlayerTwoScore())
					state = MatchStates.WINNING;
				else
					state = MatchStates.LOSING;
			}
		}
		
		return state;
	}

	public virtual byte[] getGameState()
	{
		Debug.Log("getGameState");
		// The reverse of loadMatchDataEvent: payload to JSON to UTF-8 bytes.
		return Encoding.UTF8.GetBytes(serializeGameState(generateGameStatePayload()));
	}
	
	public virtual void refreshMatchData()
	{
		Debug.Log("refreshMatchData");
	}
	
	public virtual void marshallMatchDataIntoGameState()
	{
		Debug.Log("marshallMatchDataIntoGameState");
	}
	
	public virtual string serializeGameState(Hashtable gameState)
	{		
		return JSONUtils.HashtableToJSON (gameState);
	}

	public virtual Hashtable deserializeGameState(string newState)
	{
		return JSONUtils.ParseJSON(newState);
	}
	
	
	
	public virtual List<Hashtable> splitDownResults(string downResults)
	{
		var list = new List<Hashtable>();
		
		if (string.IsNullOrEmpty(downResults) || downResults.Length == 0)
			return list;
		
		// Expects entries of the form "result|powerups" joined by '&', which is the format
		// serializeDowns produces.
		var arr = downResults.Split('&');
		for (int i = 0 ; i < arr.Length; i++)
		{
			var ht = new Hashtable();
			var pair = arr[i].Split('|');
			ht["result"] = pair[0];
			ht["powerups"] = pair[1];
			
			list.Add(ht);
		}
		
		return list;
	}
	
	public virtual string serializeDowns(List<Hashtable> downResults)
	{
		string output = string.Empty;
		
		foreach (Hashtable h in downResults)
		{
			// Example: two downs {result "A", powerups "2"} and {result "B", powerups "0"} first
			// give "A|2&B|0&", and the trailing '&' is then cut off to give "A|2&B|0".
			output += h["result"] + "|" + h["powerups"] + "&";
		}
		
		// An empty list gives an empty string, because the trim runs only when something was
		// written.
		if (output.Length > 0)
			output = output.Substring(0 , output.Length - 1);
		
		return output;
	}
	
	public virtual Vector3[] stringToVector3Array(string str)
	{
		var arr = str.Split('&');
		Vector3[] output = new Vector3[arr.Length];
		
		for (int i = 0; i < arr.Length; i++)
			output[i] = stringToVector3(arr[i]);
		
		
		return output;
	}
	
	public virtual string vector3ArrayToString(Vector3[] vs)
	{
		var str = string.Empty;
		
		// Example: points (1,2,3) and (4,5,6) give "1|2|3&4|5|6&", and the last character is then
		// removed.
		foreach (Vector3 v in vs )
			str += vector3ToString(v) + "&";
		
		return str.Substring(0 , str.Length - 1);
	}
	
	public virtual string vector3ToString(Vector3 v)
	{
		return v.x + "|" + v.y + "|" + v.z;
	}
	
	public virtual Vector3 stringToVector3(string v)
	{
		var pair = v.Split('|');
		// Reverses vector3ToString by splitting on '|' and parsing three floats in x, y, z order.
		return new Vector3(UnityScript.Lang.UnityBuiltins.parseFloat(pair[0]), UnityScript.Lang.UnityBuiltins.parseFloat(pair[1]), UnityScript.Lang.UnityBuiltins.parseFloat(pair[2]));
	}
	
	public virtual string getScores()
	{
		var scores = new List<Hashtable>();
		
		Hashtable myScore = new Hashtable();
		Hashtable opponentScore = new Hashtable();
		
		// The local player's entry always comes first, with a player_number of 1 or 2 depending on
		// which GameState slot the local player occupies. For example, "me|2|7&them|1|14" means
		// the local player is player two with 7 points.
		if (GameState.instance.currentPlayerIsPlayerOne())
		{
			myScore.Add("player_id", me.playerId);
			myScore.Add("player_number", 1);
			myScore.Add("score", GameState.instance.getPlayerOneScore());
			
			opponentScore.Add("player_id", opponent.playerId);
			opponentScore.Add("player_number", 2);
			opponentScore.Add("score", GameState.instance.getPlayerTwoScore());
		}
		else
		{
			myScore.Add("player_id", me.playerId);
			myScore.Add("player_number", 2);
			myScore.Add("score", GameState.instance.getPlayerTwoScore());
			
			opponentScore.Add("player_id", opponent.playerId);
			opponentScore.Add("player_number", 1);
			opponentScore.Add("score", GameState.instance.getPlayerOneScore());
		}
		
		return scoreToString(myScore) + "&" + scoreToString(opponentScore);
	}
	
	public virtual string scoreToString(Hashtable score)
	{
		return score["player_id"] + "|" + score["player_number"] + "|" + score["score"];
	}
	
	public virtual List<Hashtable> stringToScores(string scoreString)
	{
		var scoreStrArr = scoreString.Split('&');
		var scores = new List<Hashtable>();
		
		
		string[] rawScore = null;
		// Reads the first '&' entry as the sender's score and the second as the opponent's, which
		// keeps the order that getScores writes.
		rawScore = scoreStrArr[0].Split('|');
		Hashtable myScore = new Hashtable();
		myScore["player_id"] = rawScore[0];
		myScore["player_number"] = UnityScript.Lang.UnityBuiltins.parseInt(rawScore[1]);
		myScore["score"] = UnityScript.Lang.UnityBuiltins.parseInt(rawScore[2]);
		scores.Add(myScore);
		
		rawScore = scoreStrArr[1].Split('|');
		Hashtable opponentScore = new Hashtable();
		opponentScore["player_id"] = rawScore[0];
		opponentScore["player_number"] = UnityScript.Lang.UnityBuiltins.parseInt(rawScore[1]);
		opponentScore["score"] = UnityScript.Lang.UnityBuiltins.parseInt(rawScore[2]);
		scores.Add(opponentScore);
		
		return scores;
	}
	
	public virtual string readDefensiveSetup(int num)
	{
		string line;
		
		// On device, setups 1 to 20 come from the bundled text assets. Setup 0, or any setup when
		// not on device, comes from the first line of the local file, which is created first as an
		// empty JSON object if it does not exist.
		if (isRunningOnDevice && num != 0)
		{
			var file = grabAsset(num);
			line = file.text;
		}
		else
		{
			if (!File.Exists(fileName))
				createDefensiveSetup();
			
			StreamReader sr = File.OpenText(fileName);
			line = sr.ReadLine();
			sr.Close();	
		}
		
		return line;
	}
	
	public virtual TextAsset grabAsset(int num)
	{
		switch (num)
		{
		case 1:
			return setupFile1;
		case 2:
			return setupFile2;
		case 3:
			return setupFile3;
		case 4:
			return setupFile4;
		case 5:
			return setupFile5;
		case 6:
			return setupFile6;
		case 7:
			return setupFile7;
		case 8:
			return setupFile8;
		case 9:
			return setupFile9;
		case 10:
			return setupFile10;
		case 11:
			return setupFile11;
		case 12:
			return setupFile12;
		case 13:
			return setupFile13;
		case 14:
			return setupFile14;
		case 15:
			return setupFile15;
		case 16:
			return setupFile16;
		case 17:
			return setupFile17;
		case 18:
			return setupFile18;
		case 19:
			return setupFile19;
		case 20:
			return setupFile20;
		}
		
		// Numbers outside 1 to 20 have no matching asset.
		return null;
	}
	
	public virtual void createDefensiveSetup()
	{
		// CreateText overwrites any existing file, so this resets the saved setups to an empty
		// JSON object.
		StreamWriter sw = File.CreateText(fileName);
		var ht = new Hashtable();
		var json = JSONUtils.HashtableToJSON(ht);
		
		sw.WriteLine(json);
		sw.Close();
	}
	
	public virtual void writeDefensiveSetup(string serializedSetup)
	{
		StreamWriter sw = File.CreateText(fileName);
		sw.WriteLine(serializedSetup);
		sw.Close();
	}

	public virtual Hashtable addDefensiveSetup()
	{
		var preHash = JSONUtils.ParseJSON(readDefensiveSetup(0));
		
		// Finds the first unused key; if Setup-1 and Setup-2 exist, the new setup is stored as
		// Setup-3.
		var num = 1;
		
		while (preHash.ContainsKey("Setup-" + num))
		{
			num++;
		}
		
		// Forces the OFFENSE branch so that getPreviousRoundPayload serializes the current
		// defensive positions. The play state is left as OFFENSE afterwards.
		playState = PlayStates.OFFENSE;
		
		var previous_round_payload = getPreviousRoundPayload();
		preHash.Add("Setup-" + num, previous_round_payload);
		
		return preHash;
	}
	
	
	public virtual void write()
	{
		// Reads the whole saved file, adds the current setup and writes it all back as a single
		// JSON line.
		writeDefensiveSetup(JSONUtils.HashtableToJSON(addDefensiveSetup()));
	}
	
	public virtual void read()
	{
		Hashtable ht = null;
		
		if (!isRunningOnDevice)
		{
			var preHash = JSONUtils.ParseJSON(readDefensiveSetup(0));
			
			var num = 1;
			
			// num ends one past the last consecutive key, and Random.Range with int arguments
			// excludes its upper bound, so with Setup-1 to Setup-3 saved the pick is 1, 2 or 3.
			while (preHash.ContainsKey("Setup-" + num))
			{
				num++;
			}
			
			var randomInt = UnityEngine.Random.Range(1, num);
			
			ht = (Hashtable) preHash["Setup-" + randomInt];
		}
		else
		{
			// The upper bound is exclusive, so with numSetups at 20 this picks from 1 to 20.
			var randomInt = UnityEngine.Random.Range(1, numSetups + 1);
			Debug.Log("num:" + randomInt);
			ht = JSONUtils.ParseJSON(readDefensiveSetup(randomInt));
		}
		
		if (ht.Contains("defensive_positions"))
		{
			var n_dp = new List<Hashtable>();
			// Each saved entry holds position and path as delimited strings, which are parsed back
			// into a Vector3 and a Vector3 array before being passed to GameState.
			var dp = (Hashtable[]) ht["defensive_positions"];
			
			for (var i = 0; i < dp.Length; i++)
			{
				var orig = dp[i];
				var dp_hash = new Hashtable();
				var position = stringToVector3((string) orig["position"]);
				dp_hash.Add("position", position);
				var pt = (string) orig["playerType"];
				dp_hash.Add("playerType", pt);
				
				var path = stringToVector3Array((string) orig["path"]);
				dp_hash.Add("path", path);
				n_dp.Add(dp_hash);
				
			}
			
			GameState.instance.setDefensivePositions(n_dp);
		}
		
	}
	
	public virtual void  Main()
	{
		// Looks the manager up in the loaded scene and logs a message if none is found.
		instance = (MultiPlayerManager) FindObjectOfType(typeof(MultiPlayerManager));
		
		if (instance == null)
		{
			Debug.Log("Could not locate a MultiPlayerManager object. \n" + "You have to have exactly one MultiPlayerManager in the scene.");
		}
	}
}
