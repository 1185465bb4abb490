/*
 * Each frame, keeps this object at fixed integer offsets from the ball, moving it but never
 * rotating it.
 */
using System;

[Serializable]
public class Offense_camera_fieldgoAl : UnityEngine.MonoBehaviour
{

	public UnityEngine.Transform ball;
	public int xOffset;
	public int yOffset;
	public int zOffset;

	
	/// <summary>
	/// Defaults: 8 up and 4 back along z, with no x shift.
	/// </summary>
	public Offense_camera_fieldgoAl() {
		yOffset = 8;
		zOffset = -4;
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		UnityEngine.Vector3 position = this.transform.position;
		position.x = ball.position.x + xOffset;
		position.y = ball.position.y + yOffset;
		position.z = ball.position.z + zOffset;
		this.transform.position = position;

	}

}
