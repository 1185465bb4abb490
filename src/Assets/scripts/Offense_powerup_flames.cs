/*
 * Keeps this effect on the ball and tilts it with an x rotation while the ball moves along z.
 */
using System;

[Serializable]
public class Offense_powerup_flames : UnityEngine.MonoBehaviour
{

	public UnityEngine.Transform ball;
	public UnityEngine.Rigidbody ballBody;

	
	public Offense_powerup_flames() {
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		this.transform.position = ball.position;

		UnityEngine.Vector3 localEuler = this.transform.localEulerAngles;
		
		// Any nonzero z speed, in either direction, sets 270 degrees; otherwise the angle is 0.
		if (UnityEngine.Mathf.Abs(ballBody.velocity.z) > 0) {
			localEuler.x = 270;
		}else {
			localEuler.x = 0;
		}
		
		this.transform.localEulerAngles = localEuler;
	}

}
