/*
 * Keeps the camera at a fixed z distance behind the ball and lets a finished touch push a winged
 * ball sideways. Awake records the gap between ball and camera, and each Update copies the ball's
 * z minus that gap onto the camera. On a touch's Ended phase, when the ball's Offense_powerup has
 * wings and its Offense_toss reports it in the air, not rolling and not yet hit, the touch's
 * horizontal direction picks the side the force is applied toward. Each push is followed by a cap
 * on the ball's forward speed.
 */
using System;
using UnityEngine;

[Serializable]
public class Offense_camera_main : UnityEngine.MonoBehaviour
{

	public UnityEngine.Transform ball;
	public float distanceZ;
	public float startTime;
	public UnityEngine.Vector2 startPos;
	public bool couldBeSwipe;
	public float comfortZone;
	public float minSwipeDist;
	public float maxSwipeTime;
	public int currentSwipe;
	public int maxSpeed;

	
	public Offense_camera_main() {
		maxSpeed = 1000;
	}
	
	public virtual void Awake()
	{
		// The gap is measured once, so ball must be assigned before Awake runs; later camera z
		// changes made elsewhere are overwritten by Update.
		distanceZ = (ball.position.z - this.transform.position.z);
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		UnityEngine.Vector3 cameraPosition = this.transform.position;
		// Only z follows the ball; the camera's x and y stay wherever they already are.
		cameraPosition.z = (ball.position.z - distanceZ);
		this.transform.position = cameraPosition;

		if (iPhoneInput.touchCount > 0) {

			iPhoneTouch touch = iPhoneInput.touches[0];
			iPhoneTouchPhase phase = touch.phase;
			if (phase == UnityEngine.iPhoneTouchPhase.Began) {
				couldBeSwipe = true;
				startPos = touch.position;
				startTime = Time.time;
			}
			else if (phase == UnityEngine.iPhoneTouchPhase.Moved) {
				// A touch drifting vertically more than comfortZone from its start point stops
				// counting as a possible swipe.
				if (!(Mathf.Abs(touch.position.y - startPos.y) <= comfortZone))
					couldBeSwipe = false;
			}
			else if (phase == UnityEngine.iPhoneTouchPhase.Stationary) {
				couldBeSwipe = false;
			}
			else if (phase == UnityEngine.iPhoneTouchPhase.Ended) {

				// Every condition reads the ball's components, so the ball needs both
				// Offense_powerup and Offense_toss attached or the casts yield null.
				if (((Offense_powerup)ball.GetComponent(typeof(Offense_powerup))).hasWings && ((Offense_toss)ball.GetComponent(typeof(Offense_toss))).isInAir && !((Offense_toss)ball.GetComponent(typeof(Offense_toss))).isRolling && !((Offense_toss)ball.GetComponent(typeof(Offense_toss))).hitCollider) {
						
					float deltaTime = Time.time - startTime;
					float deltaSloppySwipe = (touch.position - startPos).magnitude;
					// Mathf.Sign returns 1 for zero, so a touch that ends with no horizontal
					// travel is treated as a rightward swipe.
					float direction = Mathf.Sign(touch.position.x - startPos.x);

					if (currentSwipe == 0) {
						if (direction == 1 || direction == -1) {
							// The force is (±1000, 0, 100): mostly sideways with a small forward
							// push.
							ball.rigidbody.AddForce(new Vector3(1 * direction, 0, 0.1f) * 1000);

							// The first swipe's sign is stored here; later swipes compare against
							// it to choose the branch below.
							currentSwipe = (int)direction;

							// When the forward speed's magnitude exceeds maxSpeed, z velocity is
							// set to +maxSpeed while x and y are kept.
							if (Mathf.Abs(ball.rigidbody.velocity.z) > maxSpeed) {
								Vector3 velocity = ball.rigidbody.velocity;
								velocity.z = maxSpeed;
								ball.rigidbody.velocity = velocity;
							}

							return;
						}
					}

					if (currentSwipe != direction) {
						
						ball.rigidbody.constraints =  RigidbodyConstraints.FreezePositionX;
						// The constraints end up as None, so the ball is free on every axis when
						// the force is applied.
						ball.rigidbody.constraints = RigidbodyConstraints.None;

						ball.rigidbody.AddForce(new Vector3(1 * direction, 0, 0.1f) * 1000);

						if (Mathf.Abs(ball.rigidbody.velocity.z) > maxSpeed) {
							Vector3 velocity = ball.rigidbody.velocity;
							velocity.z = maxSpeed;
							ball.rigidbody.velocity = velocity;
						}

						return;
					}

					if (currentSwipe == direction) {
						ball.rigidbody.AddForce(new Vector3(1 * direction, 0, 0.1f) * 1000);

						if (Mathf.Abs(ball.rigidbody.velocity.z) > maxSpeed) {
							Vector3 velocity = ball.rigidbody.velocity;
							velocity.z = maxSpeed;
							ball.rigidbody.velocity = velocity;
						}
					}
				}
			}
		}
	}

}
