/*
 * Each frame sets this object's audio volume to the saved music level divided by ten.
 */
using System;
using UnityEngine;

[Serializable]
public class GeneralMusic : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		gameObject.audio.volume = GameState.instance.getCurrentMusicLevel() / 10;
	}	
}
