/*
 * Moves a field player back and forth along a list of waypoints at a fixed speed. init supplies
 * the path and player type, and each Update steps toward path[step], snapping to a waypoint when
 * the remaining distance fits in this frame's movement and then turning toward the next one. At
 * either end of the path the direction flips and directionCounter grows, so hasCompletedPath
 * reports true after an out-and-back run. Players of type "wingman" also bob their inner model up
 * and down. The lock methods and updateStepsForScrimmagePosition rewrite the path in place, so
 * they change where the player heads from then on.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class Offense_player : UnityEngine.MonoBehaviour
{

	public int speed;
	public UnityEngine.Vector3[] path;
	public string playerType;
	private int currentDirection;
	private int step;
	private bool initted;
	private bool lockX;
	private bool lockY;
	private bool lockZ;
	public UnityEngine.Transform innerPlayer;
	private float initialYPosition;
	private float maxYHeight;
	private int jumpDir;
	private int jumpSpeed;
	private int directionCounter;
	private bool frozen;
	private float minimumDistance;

	
	public Offense_player() {
		speed = 2;
		currentDirection = 1;
		// -1 marks the resting height as not yet recorded; the first wingman Update replaces it.
		initialYPosition = -1f;
		maxYHeight = 15f;
		jumpDir = 1;
		jumpSpeed = 20;
		minimumDistance = 10f;
	}

	


	public virtual void Start()
	{
		currentDirection = 1;
		lockX = lockY = lockZ = false;
	}
	
	public virtual void init(Hashtable newPlayer)
	{
		path = (newPlayer[ "path" ] as UnityEngine.Vector3[]);
		this.transform.position = path[0];
		playerType = (newPlayer[ "playerType" ] as string);
		initted = true;
	}
	
	public virtual void lockXMovement()
	{
		lockX = true;

		int i;
		for (i = 0; i < path.Length; i++) {
			// Flattening every waypoint to the current x keeps the distance used in Update in step
			// with the locked axis.
			path[i].x = this.transform.position.x;
		}
	}
	
	public virtual void lockYMovement()
	{
		lockY = true;

		int i;
		for (i = 0; i < path.Length; i++) {
			path[i].y = this.transform.position.y;
		}
	}
	
	public virtual void lockZMovement()
	{
		lockZ = true;

		int i;
		for (i = 0; i < path.Length; i++) {
			path[i].z = this.transform.position.z;
		}
	}

	public virtual bool hasCompletedPath()
	{
		// Two turns means the player has run to the far end of the path and back to its start.
		return (directionCounter >= 2);
	}

	public virtual void resetPlayerTurningCount()
	{
		directionCounter = 0;
	}

	public virtual void freeze(bool shouldFreeze)
	{
		frozen = shouldFreeze;
	}
	
	public virtual void Update()
	{

		if (GameState.instance.isGamePaused() || !initted || frozen) {
			return;
		}
		
		if (((Offense_GUI)UnityEngine.Camera.main.GetComponent(typeof(Offense_GUI))) && ((Offense_GUI)UnityEngine.Camera.main.GetComponent(typeof(Offense_GUI))).isShowingWhosUp) {
			return;
		}

		if ("wingman" == playerType) {

			// The wingman bounces between its recorded resting height and 15 units above it at 20
			// units per second.
			if (initialYPosition == -1f) {
				initialYPosition = innerPlayer.position.y;
			}

			if (innerPlayer.position.y <= initialYPosition) {
				jumpDir = 1;
			} else if (innerPlayer.position.y >= (initialYPosition + maxYHeight)) {
				jumpDir = -1;
			}

			UnityEngine.Vector3 innerPosition = innerPlayer.position;
			innerPosition.y = innerPlayer.position.y + jumpDir * jumpSpeed * UnityEngine.Time.deltaTime;
			innerPlayer.position = innerPosition;

		}

		if (step > path.Length) {
			UnityEngine.Debug.Log(path.Length + ", " + step);
		}
		
		UnityEngine.Vector3 destination = path[ step ];
		float speedDelta = UnityEngine.Time.deltaTime * speed;
		float distance = UnityEngine.Vector3.Distance(destination, this.transform.position);
		
		// speedDelta is this frame's travel allowance; after snapping to a waypoint, whatever is
		// left carries on toward the next one.
		if (distance <= speedDelta) {
			
			this.transform.position = destination;
			speedDelta -= distance;
			
			// At the last point while moving forward, or the first while moving back, the
			// direction flips instead of advancing step.
			if ((step + 1 == path.Length && currentDirection == 1) || ((step - 1 < 0) && currentDirection == -1)) {
				currentDirection *= -1;
				directionCounter++;
			}
			else {
				step += 1 * currentDirection;
				destination = path[ step ];
				distance = UnityEngine.Vector3.Distance(destination, this.transform.position);
			}
		}
		
		float diffX = UnityEngine.Mathf.Abs(destination.x - this.transform.position.x);
		// normX is the sign of the remaining x offset; it is only used when diffX is above zero,
		// which avoids the zero-divided-by-zero case.
		float normX = (destination.x - this.transform.position.x) / diffX;
		
		float diffY = UnityEngine.Mathf.Abs(destination.y - this.transform.position.y);
		float normY = (destination.y - this.transform.position.y) / diffY;
		
		float diffZ = UnityEngine.Mathf.Abs(destination.z - this.transform.position.z);
		float normZ = (destination.z - this.transform.position.z) / diffZ;
		
		if (!lockX) {
			if (diffX > 0) {
				UnityEngine.Vector3 position = this.transform.position;
				// diffX / distance is the x share of the straight line to the destination, so the
				// three axis moves together cover speedDelta along that line.
				position.x = position.x + diffX / distance * speedDelta * normX;
				this.transform.position = position;
			}
		}
		
		if (!lockY) {
			if (diffY > 0) {
				UnityEngine.Vector3 position = this.transform.position;
				position.y = position.y + diffY / distance * speedDelta * normY;
				this.transform.position = position;
			}
		}
		
		if (!lockZ) {
			if (diffZ > 0) {
				UnityEngine.Vector3 position = this.transform.position;
				position.z = position.z + diffZ / distance * speedDelta * normZ;
				this.transform.position = position;
			}
		}
	}
	
	public virtual void updateStepsForScrimmagePosition(float position)
	{

		// Example: a scrimmage position of 150 becomes 57, and with minimumDistance 10 only
		// waypoints with z above 67 are kept.
		position -= 93;

		List<UnityEngine.Vector3> newPath = new List<UnityEngine.Vector3>();
		for (int i = 0; i < path.Length; i++) {
			UnityEngine.Vector3 point = path[i];
			if (point.z > position + minimumDistance) {
				newPath.Add(point);
			}
		}

		// With one waypoint or none left there is nothing to walk between, so the player object is
		// destroyed.
		if (newPath.Count <= 1) {
			UnityEngine.Object.Destroy(this.gameObject);
		}
		else {
			path = new UnityEngine.Vector3[newPath.Count];
			for (int j = 0; j < path.Length; j++) {
				path[j] = newPath[j];
			}

			// step is clamped so it still indexes the shorter path.
			if (step >= path.Length)
				step = path.Length - 1;
			
			this.transform.position = path[0];
		}
	}

}
