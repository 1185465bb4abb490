/*
 * Keeps one music object alive across scene loads; it can only start in the offense scene and is
 * destroyed once the defense scene or main menu loads.
 */
using System;
using UnityEngine;

[Serializable]
public class OffenseMusic : MonoBehaviour
{
	public static OffenseMusic instance;
	
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		if (Application.loadedLevelName == "Defense_scene" || Application.loadedLevelName == "02_MainMenu_scene")
		{
			Destroy(gameObject);
		}
	}
	
	
	public virtual void Awake()
	{
		// Copies made after the first one, or made outside the offense scene, remove themselves.
		if (instance != null && instance != this || Application.loadedLevelName != "Offense_scene")
		{
			Destroy(gameObject);
			return;
		}
		
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	public virtual void Main()
	{
		instance = (OffenseMusic) FindObjectOfType(typeof(OffenseMusic));
	}
}
