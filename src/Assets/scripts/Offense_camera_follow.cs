/*
 * Each frame, tracks the ball by matching its x and y, holding the z gap taken in Awake, and
 * turning to face it.
 */
using System;

[Serializable]
public class Offense_camera_follow : UnityEngine.MonoBehaviour
{

	public UnityEngine.Transform ball;
	public float distanceZ;
	

	public virtual void Awake()
	{
		// This is measured before any move: if the ball starts 10 ahead on z, the camera stays 10
		// behind it.
		distanceZ = (ball.position.z - this.transform.position.z);
		UnityEngine.Vector3 position = this.transform.position;
		position.y = ball.position.y;
		position.x = ball.position.x;
		this.transform.position = position;
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{

		UnityEngine.Vector3 position = this.transform.position;
		position.z = (ball.position.z - distanceZ);
		position.y = ball.position.y;
		position.x = ball.position.x;
		this.transform.position = position;

		this.transform.LookAt(ball);
	}

}
