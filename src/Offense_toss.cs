/*
 * Runs one offensive toss of the ball and turns its outcome into a down result. A mouse press
 * records the ball's start position and click point, and Update moves the ball with the pointer
 * while a drag is active. On release, toss applies forces based on the drag offset; in games
 * against the computer, computerTossAI fakes the same drag by stepping the ball toward random
 * goals. After release, Update moves the ball through in-air, rolling and finished states, adds a
 * result to GameState and raises Offense_GUI overlays. When an overlay's counter runs out, Update
 * resets the ball, advances the down, changes possession or sets up an extra point. lastPosition,
 * captured before each drag, is shared by the drag, the force calculation, the yards gained and
 * ResetBall.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Offense_toss : MonoBehaviour {

	public Transform ball;
	public Rigidbody rigid;
	public Camera followCam;
	public Camera mainCam;
	/// <summary>
	/// Scales pointer movement to ball movement during a drag: with 10, a 0.1 shift of the camera
	/// ray origin moves the ball 1.0.
	/// </summary>
	public float pullMultiplier = 10.0f; // for tossing
	/// <summary>
	/// Base of toss power, where power = throwForce * (drag length + 1); winged flight sets it back
	/// to 1000 each frame it holds.
	/// </summary>
	public int throwForce = 1000;
	public int spinForce = 20;
	public int windForce = 5;
	/// <summary>
	/// Share of power sent sideways and downward; the rest, 1 - angularPortion, pushes forward, so
	/// 0.2 gives 80% forward.
	/// </summary>
	public float angularPortion = 0.2f;
	/// <summary>
	/// Seconds the rolling ball has stayed at or below rollingThreshold; cleared whenever the ball
	/// rises above it.
	/// </summary>
	public float counter = 0.0f;
	public float rollingCount = 3.0f;
	public float rollingThreshold = 2.3f;
	/// <summary>
	/// Time in the air before the follow camera turns on; with followThreshold 0.2 that is 0.2
	/// seconds after release.
	/// </summary>
	public float followCount = 0.0f;
	public float followThreshold = 0.2f;
	/// <summary>
	/// A finished play beyond this z is a touchdown; it also sets the yard scale, 100 yards per
	/// fieldEndZ units, so 1.8 units per yard at 180.
	/// </summary>
	public int fieldEndZ = 180;
	public int extraPointZ = 160;

	public bool isThrowing = false;
	public bool isInAir = false;
	public bool isRolling = false;
	public bool isPlayFinished = false;
	/// <summary>
	/// While true, ResetBall keeps the ball's current z so gained yards become the new spot.
	/// </summary>
	public bool isCompletion = false;
	/// <summary>
	/// Landing counts only after the ball has first climbed above rollingThreshold; cleared during
	/// each drag.
	/// </summary>
	public bool isPastRollingThreshold = false;

	public bool clockStarted = false;

	public Vector3 lastPosition;
	public Quaternion initialRotation;
	/// <summary>
	/// Camera ray origin at press time; only its x and y are compared with the pointer while
	/// dragging.
	/// </summary>
	public Vector2 startClick;
	public float startFootballZ;
	public float redZoneZposition = 150.0f;
	/// <summary>
	/// Winged flight holds only while the ball is within this z distance of lastPosition.
	/// </summary>
	public int maxWingedDistance = 36;
	/// <summary>
	/// Set by any collision while the ball has wings, which ends the flight until a completion
	/// clears it.
	/// </summary>
	public bool hitCollider = false;
	public bool OOB = false;

	public bool powerupEnabled = false;
	/// <summary>
	/// The powerup name goes into a down result only once; after that, results report "NONE".
	/// </summary>
	public bool powerupUsedOnGUI = false;
	public string powerup;
	/// <summary>
	/// Makes the wind impulse happen once per toss; cleared when a drag starts.
	/// </summary>
	public bool windApplied;
	
	public float deltaX;
	public float deltaY;
	
	/// <summary>
	/// Filled with "result" and "powerups" keys for GameState. Hashtable.Add throws on a key that
	/// already exists, so those keys must be absent before it is filled.
	/// </summary>
	public Hashtable downResult = new Hashtable();
	
	public Offense_GUI guiScript;
	
	bool isComputerDraggingBall;
	float computerDragSpeed;
	float computerXGoal;
	float computerYGoal;
	/// <summary>
	/// Seconds the computer waits before starting its drag.
	/// </summary>
	float computerThinking;
	bool computerToss;

	public void Start () {
		// initialRotation is stored so ResetBall can undo the spin from each toss.
		guiScript = (Offense_GUI)mainCam.GetComponent(typeof(Offense_GUI));

		initialRotation = ball.rotation;
	}

	///
	/// Update
	///
	public void Update () {
		// Fire outranks wings, which outrank walls. Update only sets powerupEnabled and never
		// clears it.
		if (GetComponent<Offense_powerup>().isOnFire) {
			powerup = "FIRE";
			powerupEnabled = true;
		} else if (GetComponent<Offense_powerup>().hasWings) {
			powerup = "WING";
			powerupEnabled = true;
		} else if (GetComponent<Offense_powerup>().hasWalls) {
			powerup = "WALL";
			powerupEnabled = true;
		}

		// A completion clears hitCollider so the next winged toss can fly again.
		if (isCompletion == true)
			hitCollider = false;
		
		// if player is on pause screen, return
		if (GameState.instance.isGamePaused()) {
			return;
		}
		
		if (GameState.instance.getIsComputerOnOffense() && GameState.instance.getGameType() == GameType.GameTypeVsComp) {
			computerTossAI();
		} 
		
		// Defenders become triggers while the ball is on fire so the ball passes through them;
		// blocks later in this frame may overwrite this.
		setIsTriggerForDefenders(ball.GetComponent<Offense_powerup>().isOnFire);
		
		// if player is tossing
		if (isThrowing == true) {
			setIsTriggerForDefenders(true);
			// The pointer's offset from the press point, times pullMultiplier, is added to
			// lastPosition; z stays unchanged, so the ball only slides across and up or down.
			Ray ray = mainCam.ScreenPointToRay (Input.mousePosition);
			float x = ray.origin.x - startClick.x;
			float y = ray.origin.y - startClick.y;
			// update position of ball so it follows the mouse
			Vector3 ballPosition = ball.position;
			ballPosition.x = lastPosition.x + x * pullMultiplier;
			ball.position = ballPosition;
			ballPosition = ball.position;
			ballPosition.y = lastPosition.y + y * pullMultiplier;
			ball.position = ballPosition;
			isPastRollingThreshold = false;
			windApplied = false;
		}
		
		// if player has released the ball and needs to roll completion
		if (isInAir == true) {
			// In the air, defenders are solid unless the ball is on fire, so a hit reaches
			// OnCollisionEnter.
			if (GetComponent<Offense_powerup>().isOnFire == false)
				setIsTriggerForDefenders(false);

			followCount += Time.deltaTime;
			
			if (followCount >= followThreshold) {
				followCount = 0;
				followCam.enabled = true;
			}
			
			// A direction of -1 pushes left and 1 pushes right; any other value adds no wind.
			// windApplied limits this to one impulse per toss.
			int windDirection = GameState.instance.getWindDirection();
			
			// apply wind
			if (!windApplied) {
				if (windDirection == -1)
					rigid.AddForce(Vector3.left * windForce, ForceMode.Impulse);
				else if (windDirection == 1)
					rigid.AddForce(Vector3.right * windForce, ForceMode.Impulse);
			}

			windApplied = true;
			
			// For example, a ball released at y 1.0 that climbs to 3 and drops back to 2.3
			// switches to rolling.
			if (ball.position.y > rollingThreshold)
				isPastRollingThreshold = true;

			if (ball.position.y <= rollingThreshold && isPastRollingThreshold) {
				isRolling = true;
				isInAir = false;
			}

			// Y is frozen while the ball is within maxWingedDistance of its start z, at least 20
			// high, not past redZoneZposition and has not collided. From a start z of 100, flight
			// holds until z 136, then gravity returns.
			if (ball.GetComponent<Offense_powerup>().hasWings) {
				if (Mathf.Abs(ball.position.z - lastPosition.z) <= maxWingedDistance && ball.transform.position.y >= 20 && ball.position.z <= redZoneZposition && hitCollider == false) {
					rigid.constraints = RigidbodyConstraints.FreezePositionY;
					throwForce = 1000;
				} else {
					rigid.constraints = RigidbodyConstraints.None;
				}
			}
		}
		
		// if player is in rolling mode
		if (isRolling == true) {
			// Defenders are triggers while rolling so they don't stop the ball.
			setIsTriggerForDefenders(true);
			
			// Any bounce above the threshold restarts the clock, so the play ends only after
			// rollingCount (3) seconds in a row low.
			if (ball.position.y > rollingThreshold)
				counter = 0;
			
			counter += Time.deltaTime;
			
			if (counter >= rollingCount) {
				counter = 0;
				isRolling = false;
				isPlayFinished = true;
			}
		}
		
		// if play is finished
		if (isPlayFinished == true) {
			// isPlayFinished is used for a single frame. isCompletion makes the later ResetBall
			// keep the new z.
			isPlayFinished = false;
			isCompletion = true;
			StopBall ();
			freezeDefenders(true);

			// successful touchdown
			if (ball.position.z > fieldEndZ) {

				MultiPlayerManager.instance.ReportAchievement("1_TD");
				
				guiScript.callCrowdCheer();
				
				guiScript.counter = 3.0f;
				guiScript.isShowingTouchdown = true;
				guiScript.destroyPowerupPads();
				
				GameState.instance.scoreTouchdown();
				return;
				
			} else if (GameState.instance.getCurrentDown() == 4) {
				
				guiScript.counter = 3.0f;
				guiScript.isShowingTurnover = true;
				
				downResult.Add("result", "TURNOVER!");
				// Reports the powerup only on the first result recorded with it enabled.
				if (!powerupEnabled) {
					downResult.Add("powerups", "NONE");
				} else if (powerupEnabled && !powerupUsedOnGUI) {
					downResult.Add("powerups", powerup);
					powerupUsedOnGUI = true;					
				} else if (powerupEnabled && powerupUsedOnGUI) {
					downResult.Add("powerups", "NONE");
				}
				
				GameState.instance.addDownResult(downResult);
				
			} else {
				
				guiScript.counter = 3.0f;
				guiScript.callBlowWhistle();
				guiScript.isShowingYards = true;
					
				// calculates number of yards gained between plays
				float yardsGained = (ball.position.z - lastPosition.z) / (1.0f * fieldEndZ / 100);
				// The GUI gets a truncated value while the text uses Mathf.Round, so 2.6 shows 2
				// on screen and "+3 Yards" in the result.
				guiScript.yardsGained = (int) yardsGained;

				if (yardsGained > 0)
					downResult.Add("result", "+" + Mathf.Round(yardsGained) + " Yards");
				else 
					downResult.Add("result", Mathf.Round(yardsGained) + " Yards");
				if (!powerupEnabled) {
					downResult.Add("powerups", "NONE");
				} else if (powerupEnabled && !powerupUsedOnGUI) {
					downResult.Add("powerups", powerup);
					powerupUsedOnGUI = true;					
				} else if (powerupEnabled && powerupUsedOnGUI) {
					downResult.Add("powerups", "NONE");
				}
				
				GameState.instance.addDownResult(downResult);
				
				downResult = new Hashtable();
				
				// Each Defender-tagged object is told the new scrimmage z.
				GameObject[] odTags = GameObject.FindGameObjectsWithTag("Defender");
				
				foreach (GameObject odTag in odTags) {
					Offense_player defender = (Offense_player) odTag.GetComponent("Offense_player");
					defender.updateStepsForScrimmagePosition(ball.position.z);
				}
			}
		}
		
		// Runs only while no result overlay is showing, so falling below y 0 ends the down once,
		// in any phase of the play.
		if (!guiScript.isShowingOOB && !guiScript.isShowingYards && !guiScript.isShowingTurnover && !guiScript.isShowingTouchdown) {
			if (ball.position.y < 0) {
				OOB = true;
				
				freezeDefenders(true);
				
				guiScript.callBlowWhistle();
				
				isRolling = false;
				isInAir = false;
				isCompletion = false;
				
				StopBall ();
				
				// if this is the 4th down ruckus
				if (GameState.instance.getCurrentDown() == 4) {
					// Going out on fourth down is a turnover.
					downResult.Add("result", "TURNOVER!");
					if (!powerupEnabled) {
						downResult.Add("powerups", "NONE");
					} else if (powerupEnabled && !powerupUsedOnGUI) {
						downResult.Add("powerups", powerup);
						powerupUsedOnGUI = true;					
					} else if (powerupEnabled && powerupUsedOnGUI) {
						downResult.Add("powerups", "NONE");
					}
					
					GameState.instance.addDownResult(downResult);
					downResult = new Hashtable();
					
					guiScript.counter = 3.0f;
					guiScript.isShowingTurnover = true;
					guiScript.startTime = 0;
				} else {
					downResult.Add("result", "OUT OF BOUNDS");
					if (!powerupEnabled) {
						downResult.Add("powerups", "NONE");
					} else if (powerupEnabled && !powerupUsedOnGUI) {
						downResult.Add("powerups", powerup);
						powerupUsedOnGUI = true;					
					} else if (powerupEnabled && powerupUsedOnGUI) {
						downResult.Add("powerups", "NONE");
					}
					
					GameState.instance.addDownResult(downResult);
					downResult = new Hashtable();

					guiScript.counter = 3.0f;
					guiScript.isShowingOOB = true;
					guiScript.startTime = 0;
				}
			}
		}


		// timeout countdown
		if (guiScript.isShowingTimeOut == true) {
			// Called every frame while the timeout overlay is up.
			timesUp();
		}
		

		// Turnover expiry changes possession. Multiplayer games hand the turn to the other player.
		// Otherwise, within the quarter limit, scenes load through Loading_scene; past it, the
		// win/lose scene loads, and a tied score goes to the CPU.
		if (guiScript.isShowingTurnover && guiScript.counter < 0) {
			GameState.instance.clearSetDefensivePositions();
			GameState.instance.incrementCurrentTurn();
			
			if (MultiPlayerManager.instance.isMultiplayerGame()) {
				MultiPlayerManager.instance.advanceMatchState();
				MultiPlayerManager.instance.changePlayerWithPossession();
				MultiPlayerManager.instance.endTurnWithNextPlayerMe();
				MultiPlayerManager.instance.goToTransition();
			} else if (GameState.instance.getCurrentQuarter() <= GameState.instance.getMaxQuarters()) {
				// When the computer had the ball against a human, the human goes on offense
				// against AI defense. In every other case the computer takes offense and
				// Defense_scene loads.
				if (GameState.instance.getGameType() == GameType.GameTypeVsComp && GameState.instance.getIsComputerOnOffense()) {
					GameState.instance.resetDowns();
					GameState.instance.setNeedsToLoadAIDefense(true);
					GameState.instance.setIsComputerOnOffense(false);
					GameState.instance.setSceneToLoad("Offense_scene");
					Application.LoadLevel("Loading_scene");
				} else {
					GameState.instance.setIsComputerOnOffense(true);
					GameState.instance.setSceneToLoad("Defense_scene");
					Application.LoadLevel("Loading_scene");
				}
			} else {
				Debug.Log ("Toss show screen");
				if (GameState.instance.getPlayerTwoScore() >= GameState.instance.getPlayerOneScore()) {
					GameState.instance.setIsCPUWinner(true);
					Application.LoadLevel("WinLose_scene");
				} else {
					GameState.instance.setIsCPUWinner(false);
					Application.LoadLevel("WinLose_scene");
				}
			}
		}
		
		// After the touchdown overlay, defenders are hidden, powerups turned off, and the ball is
		// put at extraPointZ for a field-goal-style extra point.
		if (guiScript.isShowingTouchdown && guiScript.counter < 0) {
			ResetBall ();
			destroyDefenders();
			guiScript.turnOffFire();
			guiScript.turnOffWings();
			guiScript.destroyPowerupPads();
			GameState.instance.clearSetDefensivePositions();
			
			Vector3 extraPointPosition = ball.position;
			extraPointPosition.z = extraPointZ;
			ball.position = extraPointPosition;
			
			guiScript.isShowingTouchdown = false;
			guiScript.toggleFieldGoalView(true);
			guiScript.isExtraPoint = true;
		}
		
		// The out-of-bounds, yards and timeout overlays share one counter. When it expires, the
		// ball returns to lastPosition (keeping z after a completion) and the down advances.
		if (guiScript.isShowingOOB || guiScript.isShowingYards || guiScript.isShowingTimeOut) {
			if (guiScript.counter < 0) {
				Debug.Log("Reset Called");
				freezeDefenders(false);
				ResetBall ();
				followCam.enabled = false;
				GameState.instance.incrementCurrentDown();

				guiScript.isShowingYards = false;
				guiScript.isShowingOOB = false;
				guiScript.isShowingTimeOut = false;
				guiScript.startTime = 0;
				
				// On reaching third down, the computer picks a field goal at random, while a human
				// gets a prompt with the game paused.
				if (GameState.instance.getCurrentDown() == 3) {
					if (GameState.instance.getIsComputerOnOffense() && GameState.instance.getGameType() == GameType.GameTypeVsComp) {
						computerFieldGoalDecision();
					} else {
						guiScript.isShowingFieldGoalPrompt = true;
						GameState.instance.pauseGame();
					}
					
				}
			}
		}
	}

	///
	/// timesUp
	///
	public virtual void timesUp () {
		
		// In the middle of a drag, lastPosition still holds the spot from before the drag, so
		// ResetBall returns the ball there; otherwise the current spot is kept.
		if (isThrowing == false)
			lastPosition = ball.position;
		
		guiScript.callBlowWhistle();
		
		isThrowing = false;
		
		ResetBall ();
		
		// If startTime is over 10, the GUI counter restarts. If it is over 12, a TIMED OUT result
		// is recorded and startTime is zeroed, so the block below runs in this same call.
		if (!(guiScript.startTime <= 10)) {
			guiScript.counter = 3.0f;
			lastPosition = ball.position;
		}
		
		if (!(guiScript.startTime <= 12)) {
			downResult.Add("result", "TIMED OUT");
			downResult.Add("powerups", "NONE");
			GameState.instance.addDownResult(downResult);
			downResult = new Hashtable();
			
			GameState.instance.incrementCurrentDown();
			guiScript.startTime = 0;
		}
		
		if (guiScript.startTime == 0) {
			freezeDefenders(false);
			followCam.enabled = false;
			
			guiScript.isShowingYards = false;
			guiScript.isShowingOOB = false;
			guiScript.isShowingTimeOut = false;
			
			// Down 5 after the increment means four downs are used, which raises the turnover
			// overlay.
			if (GameState.instance.getCurrentDown() == 5)
				guiScript.isShowingTurnover = true;

			if (GameState.instance.getCurrentDown() == 3) {
				guiScript.isShowingFieldGoalPrompt = true;
				GameState.instance.pauseGame();
			}
		}
	}
	
	///
	/// Stop Ball
	///
	public virtual void StopBall () {
		// Turns off gravity and zeroes all motion so the ball stays where the play ended; toss
		// turns gravity back on.
		rigid.useGravity = false;
		rigidbody.velocity = new Vector3(0, 0, 0);
		rigidbody.angularVelocity = new Vector3(0, 0, 0);
		
	}
	
	///
	/// Reset Ball
	///
	public virtual void ResetBall () {
		
		// Sets initial rotation
		ball.rotation = initialRotation;
		
		// x and y always return to lastPosition. z does so only when the play was not a
		// completion, so gained yards stay; isCompletion is then cleared.
		Vector3 ballPosition = ball.position;
		ballPosition.x = lastPosition.x;
		ball.position = ballPosition;
		ballPosition = ball.position;
		ballPosition.y = lastPosition.y;
		ball.position = ballPosition;
		if (!(isCompletion)) {
			ballPosition = ball.position;
			ballPosition.z = lastPosition.z;
			ball.position = ballPosition;
		}
		
		isCompletion = false;
	}
	
	///
	/// On Mouse Down
	///
	public virtual void OnMouseDown () {
		
		// if showing countdown, don't allow input
		if (guiScript.countdown > 0 || isRolling) {
			return;
		}
		
		if (this.enabled == false || (GameState.instance.getGameType() == GameType.GameTypeVsComp && GameState.instance.getIsComputerOnOffense()) || guiScript.isShowingFieldGoalPrompt) {
			return;
		}
		
		// lastPosition captured here is the base for the drag, the toss power and the yards
		// gained.
		if (isInAir == false && isRolling == false && guiScript.isShowingYards == false) {
			lastPosition = ball.position;
			startClick = mainCam.ScreenPointToRay(Input.mousePosition).origin;
			isThrowing = true;
		}
	}
	
	///
	/// On Mouse Up.
	///
	public virtual void OnMouseUp () {
		
		if (this.enabled == false || (GameState.instance.getGameType() == GameType.GameTypeVsComp && GameState.instance.getIsComputerOnOffense()) || guiScript.isShowingFieldGoalPrompt) {
			return;
		}
		
		// A release counts only if a press started a drag.
		if (isThrowing == true && isRolling == false && guiScript.isShowingYards == false) {
			isThrowing = false;
			isInAir = true;
			
			toss();
			
		}
	}
	
	///
	/// toss
	///
	public virtual void toss () {
		// Uses the drag length d and power = throwForce * (d + 1). With deltaX 3 and deltaY -4, d
		// = 5 and power = 6000: 4800 pushes forward, 720 pushes left, and 1920 pushes up, because
		// a downward drag negates the doubled down force. A zero drag is treated as length 1,
		// giving 2000 straight forward.
		rigid.useGravity = true;
		
		deltaX = ball.position.x - lastPosition.x;
		deltaY = ball.position.y - lastPosition.y;
		
		float magnitude = Mathf.Sqrt (deltaX * deltaX + deltaY * deltaY);
		if (magnitude == 0) {
			magnitude = 1;
		}
		
		float power = throwForce * (magnitude + 1);
		float angularPower = angularPortion * power;
		
		rigid.AddForce (Vector3.forward * (1 - angularPortion) * power);
		rigid.AddForce (Vector3.left * angularPower * (deltaX / magnitude));
		rigid.AddForce (Vector3.down * angularPower * (deltaY / magnitude) * 2);
		
		// Winged balls get no spin.
		if (!transform.GetComponent<Offense_powerup>().hasWings)
			rigid.AddTorque (Vector3.forward * spinForce);
	} 
	
	///
	/// OnCollisionEnter
	///
	public virtual void OnCollisionEnter(Collision other) {
		
		// if player has wings, check for collider hit (usually a wall)
		if (ball.GetComponent<Offense_powerup>().hasWings) {
			// Any collision ends winged flight and lets gravity act again.
			rigid.constraints = RigidbodyConstraints.None;
			hitCollider = true;
		}
		
		// if defender hits football and football is in the air
		if (other.gameObject.tag == "OD_Player" && isInAir == true) {
			other.gameObject.audio.Play();
			
			AudioSource other_Sound = (AudioSource) other.gameObject.GetComponent(typeof(AudioSource));
			other_Sound.audio.Play();
				
			freezeDefenders(true);
				
			if (other.gameObject.transform.parent.gameObject.GetComponent<Offense_player>().playerType == "fizzyflyer") {
				guiScript.counter = 3.0f;
				guiScript.isShowingTurnover = true;
				
				downResult.Add("result", "FIZZY INTERCEPTED");
				downResult.Add("powerups", "NONE");

				GameState.instance.addDownResult(downResult);
				downResult = new Hashtable();
			}
		}
	}

	///
	/// OnColliderEnter
	///
	public virtual void OnColliderEnter(Collider other) {
		Debug.Log(other.gameObject.name);
		// A rolling ball makes any OD_Player it touches a trigger.
		if (isRolling == true && other.gameObject.tag == "OD_Player")
			other.collider.isTrigger = true;
		
		if (other.gameObject.tag == "Defender")
			Debug.Log ("Hit defender");
	}
	
	///
	/// OnTriggerEnter
	///
	public virtual void OnTriggerEnter(Collider other) {
		
		// if ball is on fire and defender has been hit
		if (other.gameObject.tag == "OD_Player" && ball.GetComponent<Offense_powerup>().fire.activeSelf == true) {
			ball.GetComponent<Offense_powerup>().setDefenderOnFire(other.gameObject);
		}
		
		if (other.gameObject.tag == "Defender")
			Debug.Log ("Hit defender");	
			
		// if football is in rolling mode and defender is hit
		if (isRolling == true && other.gameObject.tag == "Defender") {
			Debug.Log ("Hit defender");
			other.collider.isTrigger = true;
		}
		
	}
	
	///
	/// freezeDefenders
	///
	public virtual void freezeDefenders (bool shouldFreeze) {
		GameObject[] odTags = GameObject.FindGameObjectsWithTag("OD_Player");
		
		foreach (GameObject odTag in odTags) {
			// Offense_player sits on the parent of each OD_Player-tagged object.
			Offense_player defender = (Offense_player) odTag.transform.parent.gameObject.GetComponent("Offense_player");
			defender.freeze(shouldFreeze);
		}
		
	}
	
	///
	/// destroyDefenders
	///
	public virtual void destroyDefenders () {
		GameObject[] odTags = GameObject.FindGameObjectsWithTag("OD_Player");
		
		foreach (GameObject odTag in odTags) {
			// Deactivated rather than destroyed; later tag searches skip inactive objects.
			odTag.SetActive(false);
		}
	}
	
	///
	/// setIsTriggerForDefenders
	///
	public virtual void setIsTriggerForDefenders (bool trigger) {
		GameObject[] odTags = GameObject.FindGameObjectsWithTag("OD_Player");
		
		foreach (GameObject odTag in odTags) {
			odTag.collider.isTrigger = trigger;
		}
	}

	///
	/// computerTossAI
	///
	public virtual void computerTossAI () {
		// Does nothing while a countdown or overlay counter runs, while the ball is moving or
		// finishing, or while disabled.
		if (guiScript.countdown > 0 || guiScript.counter > 0 || isRolling || isInAir || isPlayFinished || this.enabled == false)
			return;
		
		// if AI isn't tossing and isn't in the middle of selecting values, give it values
		if (isComputerDraggingBall == false && computerToss == false) {
			// A random 1 to 2 second delay comes before the drag starts.
			computerThinking = Random.Range(1.0f, 2.0f);
			computerToss = true;
		}
		
		bool letAIThrow = false;
		
		// letAIThrow is true only in the frame the delay runs out.
		if (computerThinking > 0) {
			computerThinking -= Time.deltaTime;
			if (computerThinking <= 0) {
				computerThinking = 0;
				letAIThrow = true;
			}
		}
		
		if (letAIThrow == true) {
			computerToss = false;
			letAIThrow = false;
			// assign random speed for AI ball drag
			computerDragSpeed = Random.Range(0.01f, 0.05f);
		
			// before it tosses, set last position for throw power calculations
			lastPosition = ball.position;		
			
			// only want 1/2 to 1 yd Xdrag
			float xValueOfDrag = Random.Range(-0.5f, 0.5f);
			// The x goal is up to 0.5 either side of the ball.
			computerXGoal = ball.position.x + xValueOfDrag;
			
			// should represent about 1 yd drag - goal of short throw is to move just past line of scrimmage and get auto touchbacked
			float yValueOfDrag = 1.2f + Random.Range(-0.2f, 0.2f);
			
			// if the ball is near the endzone
			float distanceFromEndzone = fieldEndZ - ball.position.z;
			float endZoneThreshold = 45.0f;
			
			// Near the end zone the drag shrinks: at z 162 with fieldEndZ 180 the distance is 18,
			// so a 1.2 drag becomes 1.2 * 18 / 45 = 0.48.
			if (distanceFromEndzone < endZoneThreshold) {
				yValueOfDrag = yValueOfDrag * distanceFromEndzone/endZoneThreshold;
			}
			
			computerYGoal = ball.position.y - yValueOfDrag;
			
			
			// let AI start dragging the football
			isComputerDraggingBall = true;
			windApplied = false;
		} 
		
		// if AI has been assigned a throw and not yet reached its values
		if (isComputerDraggingBall) {
			// Each frame steps both axes toward their goals and snaps to a goal once within one
			// step, so the exact equality check below is reached.
			computerDragX();
			computerDragY();
			
			// AI has completed drag and is ready to throw
			if (ball.position.y == computerYGoal && ball.position.x == computerXGoal) {
				isComputerDraggingBall = false;
				
				isInAir = true;
				
				toss();
			}
		}
	}
	
	///
	/// computerFieldGoalDecision
	///
	public virtual void computerFieldGoalDecision () {
		// Random.Range with ints excludes the upper bound, so this returns 0 or 1: an even chance
		// to kick or to unpause and keep playing.
		int randomChoice = Random.Range (0, 2);
		
		if (randomChoice == 0) {
			guiScript.changeToFieldGoal();
		} else {
			GameState.instance.unpauseGame();
		}
	}
	
	///
	/// computerDragX
	///
	public virtual void computerDragX () {
		// Snaps to the goal once within one step so the ball never overshoots it.
		if (Mathf.Abs(computerXGoal - ball.position.x) <= computerDragSpeed) {
			Vector3 ballPosition = ball.position;
			ballPosition.x = computerXGoal;
			ball.position = ballPosition;
		} else if (computerXGoal > ball.position.x) {
			Vector3 ballPosition = ball.position;
			ballPosition.x = ball.position.x + computerDragSpeed;
			ball.position = ballPosition;
		} else {
			Vector3 ballPosition = ball.position;
			ballPosition.x = ball.position.x - computerDragSpeed;
			ball.position = ballPosition;
		}
	}
	
	///
	/// computerDragY
	///
	public virtual void computerDragY () {
		if (Mathf.Abs(computerYGoal - ball.position.y) <= computerDragSpeed) {
			Vector3 ballPosition = ball.position;
			ballPosition.y = computerYGoal;
			ball.position = ballPosition;
		} else if (computerYGoal > ball.position.y) {
			Vector3 ballPosition = ball.position;
			ballPosition.y = ball.position.y + computerDragSpeed;
			ball.position = ballPosition;
		} else {
			Vector3 ballPosition = ball.position;
			ballPosition.y = ball.position.y - computerDragSpeed;
			ball.position = ballPosition;
		}
	}

	public virtual void Main () {}
}
