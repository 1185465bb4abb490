/*
 * Each frame finds every AudioSource and sets all except those on objects named Music to the saved
 * sound level divided by ten.
 */
using System;
using UnityEngine;

[Serializable]
public class GeneralSFX : MonoBehaviour
{
	public AudioSource[] audioSrc;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		audioSrc = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach (AudioSource obj in audioSrc)
		{
			if (obj.gameObject.name != "Music")
			{
				obj.volume = GameState.instance.getCurrentSoundLevel() / 10;
			}
		}
    }
}
