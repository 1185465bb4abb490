/*
 * Runs a field-goal or extra-point kick from input through to the result and the next scene. A
 * human presses on the ball (OnMouseDown starts timing), drags and releases (OnMouseUp), and kick
 * turns drag direction and hold time into force portions that applyKick puts on the rigidbody;
 * against the computer, computerKickAI fills the same portions at random after a short delay.
 * Update applies wind while the ball flies, ends the play when the ball leaves the field or
 * settles low, and hands the outcome to Offense_GUI. Once the GUI's result display has counted
 * down, it records the down result and either hands possession over in multiplayer or loads the
 * next scene.
 */
using System;
using System.Collections;

[Serializable]
public class Offense_kick : UnityEngine.MonoBehaviour
{

	public UnityEngine.Transform ball;
	public UnityEngine.Rigidbody rigid;
	public UnityEngine.Vector2 startClick;
	public UnityEngine.Vector2 endClick;
	public UnityEngine.Vector3 lastPosition;
	public UnityEngine.Quaternion initialRotation;
	public bool isKicking;
	public bool isInAir;
	public bool isPlayFinished;
	public bool isFieldGoalSuccess;
	public float count;
	public int kickForce;
	public int spinForce;
	public float windForce;
	public int fieldEndZ;
	public float rollingThreshold;
	public float rollingCount;
	public float counter;
	public Offense_GUI guiScript;
	private bool scored;
	public int forwardPortion;
	public int anglePortion;
	private bool isComputerKickingBall;
	private float computerThinking;
	private bool computerKick;

	
	public Offense_kick() {
		kickForce = 1000;
		spinForce = 100;
		windForce = 0.05f;
		fieldEndZ = 200;
		rollingThreshold = 2f;
		rollingCount = 3f;
	}
	
	public virtual void Start()
	{
		// The GUI script is taken from the main camera, so that camera must carry an Offense_GUI
		// before Start runs.
		guiScript = (Offense_GUI)UnityEngine.Camera.main.GetComponent(typeof(Offense_GUI));
		initialRotation = ball.rotation;
		scored = false;
	}
	
	public virtual void Update()
	{

		if (GameState.instance.isGamePaused())
			return;

		if (GameState.instance.getIsComputerOnOffense()) {
			computerKickAI();
		}

		// count is how long the press has been held in seconds; kick divides by it, so a longer
		// hold gives a weaker kick.
		if (isKicking)
			count += UnityEngine.Time.deltaTime;
		
		if (isInAir) {
			int windDirection = GameState.instance.getWindDirection();
			
			// Wind only pushes sideways, by windForce each frame, and only while isInAir is set.
			if (windDirection == -1)
				rigid.AddForce(UnityEngine.Vector3.left * windForce);
			else if (windDirection == 1)
				rigid.AddForce(UnityEngine.Vector3.right * windForce);

			// Passing z 200 or dropping below y 0 ends the play at once.
			if (ball.position.z > fieldEndZ || ball.position.y < 0) {
				isInAir = false;
				isPlayFinished = true;
			}
			
			// The ball must stay at or below rollingThreshold for a total of rollingCount seconds
			// before the play ends; counter is only cleared when that happens.
			if (ball.position.y <= rollingThreshold) {
				counter += UnityEngine.Time.deltaTime;

				if (counter >= rollingCount) {
					counter = 0;
					isInAir = false;
					isPlayFinished = true;
				}
			}
		}
		
		if (isPlayFinished) {

			isPlayFinished = false;
			StopBall();

			// Setting the GUI counter to 3 starts the result display; the branch below runs once
			// the GUI has brought counter below zero.
			guiScript.counter = 3f;
			guiScript.isShowingFieldGoal = true;
			guiScript.isFieldGoalGood = isFieldGoalSuccess;
		}

		if (guiScript.isShowingFieldGoal && guiScript.counter < 0) {
			GameState.instance.incrementCurrentTurn();

			Hashtable downResult = new Hashtable();

			if (guiScript.isExtraPoint) {
				// A missed extra point still reports the touchdown that came before it.
				downResult.Add("result", (!isFieldGoalSuccess) ?
				                  "TOUCHDOWN" : "TOUCHDOWN, +1 PA");
			}
			else {
				downResult.Add("result", (!isFieldGoalSuccess) ?
				               "MISSED FIELD GOAL" : "FIELD GOAL!");
			}
			
			downResult.Add("powerups", "NONE");

			if (MultiPlayerManager.instance.isMultiplayerGame()) {
				// scored makes sure the result and the turn handover are sent only once while the
				// GUI keeps satisfying the condition above.
				if (!scored) {
					scored = true;
					GameState.instance.addDownResult(downResult);
					MultiPlayerManager.instance.advanceMatchState();
					MultiPlayerManager.instance.changePlayerWithPossession();

					MultiPlayerManager.instance.endTurnWithNextPlayerMe();
					
					MultiPlayerManager.instance.goToTransition();
				}
			}
			else {

				// Within the allowed quarters the sides swap: when the computer was kicking, the
				// human goes back on offense against AI defense; otherwise the computer takes the
				// offense and the human's Defense_scene loads, both through Loading_scene.
				if (GameState.instance.getCurrentQuarter() <= GameState.instance.getMaxQuarters()) {

					if (GameState.instance.getGameType() == GameType.GameTypeVsComp && GameState.instance.getIsComputerOnOffense()) {
						GameState.instance.resetDowns();
						GameState.instance.setNeedsToLoadAIDefense(true);
						GameState.instance.setIsComputerOnOffense(false);
						GameState.instance.setSceneToLoad("Offense_scene");
						UnityEngine.Resources.UnloadUnusedAssets();
						UnityEngine.Application.LoadLevel("Loading_scene");
					}
					else {
						GameState.instance.setIsComputerOnOffense(true);
						GameState.instance.setSceneToLoad("Defense_scene");
						UnityEngine.Resources.UnloadUnusedAssets();
						UnityEngine.Application.LoadLevel("Loading_scene");
					}
				}
				else {
					UnityEngine.Debug.Log("Toss show screen");
					
					// A tie counts as a computer win.
					if (GameState.instance.getPlayerTwoScore() >= GameState.instance.getPlayerOneScore()) {
						GameState.instance.setIsCPUWinner(true);
						UnityEngine.Application.LoadLevel("WinLose_scene");
					}
					else {
						GameState.instance.setIsCPUWinner(false);
						UnityEngine.Application.LoadLevel("WinLose_scene");
					}
				}

				if (!scored) {
					scored = true;
					GameState.instance.addDownResult(downResult);
				}
			}
		}
	}
	
	public virtual void StopBall()
	{
		rigid.useGravity = false;
		// Velocity is cleared on this object's own rigidbody, while gravity is switched off on
		// rigid.
		this.rigidbody.velocity = new UnityEngine.Vector3(0, 0, 0);
		this.rigidbody.angularVelocity = new UnityEngine.Vector3(0, 0, 0);
	}
	
	public virtual void ResetBall()
	{
		ball.rotation = initialRotation;

		UnityEngine.Vector3 position = ball.position;
		// Returns the ball to where the last kick started, saved by OnMouseDown or computerKickAI.
		position.x = lastPosition.x;
		position.y = lastPosition.y;
		position.z = lastPosition.z;
		ball.position = position;
	}
	
	public virtual void OnMouseDown()
	{
		// Presses are ignored while the computer is kicking, the ball is flying or a field-goal
		// screen is up.
		if (!(this.enabled) || (GameState.instance.getGameType() == GameType.GameTypeVsComp && GameState.instance.getIsComputerOnOffense()) || isInAir || guiScript.isShowingFieldGoal || guiScript.isShowingFieldGoalPrompt) {
			return;
		}
		
		if (!isInAir) {
			lastPosition = ball.position;
			count = 0;

			UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
			// The ray origin is a world point; only its x and y are kept in the Vector2.
			startClick = ray.origin;
			
			isKicking = true;
			isFieldGoalSuccess = false;
		}
	}
	
	public virtual void OnMouseUp()
	{
		if (!(this.enabled) || (GameState.instance.getGameType() == GameType.GameTypeVsComp && GameState.instance.getIsComputerOnOffense()) || isPlayFinished || guiScript.isShowingFieldGoal || guiScript.isShowingFieldGoalPrompt) {
			return;
		}

		if (isKicking && !isInAir) {
			isKicking = false;
			isInAir = true;

			UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
			endClick = ray.origin;

			kick();
		}
	}
	
	public virtual void kick()
	{
		// Example: start minus end gives xDiff 3, yDiff -4, so mag is 5; held 0.5 s, eventualForce
		// is 1000 / 0.5 = 2000, forwardPortion is (int)(2000 * -0.8) = -1600 and anglePortion is
		// (int)(2000 * 0.6) = 1200.
		float xDiff = startClick.x - endClick.x;
		float yDiff = startClick.y - endClick.y;
		
		float mag = UnityEngine.Mathf.Sqrt(xDiff * xDiff + yDiff * yDiff);
		
		float eventualForce = kickForce / count;

		// A release at the press point gives mag 0; using 1 avoids dividing by zero, and both
		// portions come out 0.
		if (mag == 0)
			mag = 1;

		forwardPortion = (int) (eventualForce * (yDiff / mag));
		anglePortion = (int) (eventualForce * (xDiff / mag));
		
		applyKick();
	}
	
	public virtual void applyKick()
	{
		rigid.useGravity = true;
		guiScript.callKickSound();
		// A negative forwardPortion pushes the ball forward and, through the down term, up, each
		// with half its size: -1600 gives 800 forward and 800 up.
		rigid.AddForce(UnityEngine.Vector3.forward * (-forwardPortion) / 2);
		rigid.AddForce(UnityEngine.Vector3.left * anglePortion);
		rigid.AddForce(UnityEngine.Vector3.down * forwardPortion / 2);
		// The same backspin torque is applied on every kick, whatever the swipe.
		rigid.AddTorque(UnityEngine.Vector3.left * -spinForce);
	}
	
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		// Passing through the goal's trigger marks the kick good and scores it right away, as an
		// extra point when the GUI is in extra-point mode and as a field goal otherwise.
		if (other.gameObject.tag == "FGCollider") {
			// The achievement is reported only when the kick was not the computer's.
			if (!(GameState.instance.getGameType() == GameType.GameTypeVsComp && GameState.instance.getIsComputerOnOffense()))
				MultiPlayerManager.instance.ReportAchievement("1_FG");
			isFieldGoalSuccess = true;

			if (guiScript.isExtraPoint)
				GameState.instance.scoreExtraPoint();
			else
				GameState.instance.scoreFieldGoal();
		}
		
		if (other.gameObject.tag == "GoalPostCollider") {
			guiScript.callGoalPostHit();
		}
	}

	public virtual void computerKickAI()
	{
		// The computer waits until GUI countdowns finish and no play is running.
		if (guiScript.countdown > 0 || guiScript.counter > 0 || isInAir || isPlayFinished || !(this.enabled)) {
			
			return;
		}
		
		if (!computerKick) {
			// A thinking delay of 2 to 4 seconds is chosen once per kick; computerKick stops a new
			// delay being drawn every frame.
			computerThinking = UnityEngine.Random.Range(2f, 4f);
			computerKick = true;
		}
		
		bool canKick = false;
		
		if (computerThinking > 0) {
			computerThinking -= UnityEngine.Time.deltaTime;
			
			if (computerThinking <= 0) {
				computerThinking = 0;
				canKick = true;
			}
		}
		
		if (canKick) {
			computerKick = false;
			canKick = false;
			
			lastPosition = ball.position;
		
			// Integer Random.Range excludes its upper bound, giving forward portions from -6000 to
			// -4001 and angle portions from -750 to 749, always a forward, rising kick.
			forwardPortion = UnityEngine.Random.Range(-6000, -4000);
			anglePortion = UnityEngine.Random.Range(-750, 750);
			
			isInAir = true;
			
			
			applyKick();
		}
	}

}
