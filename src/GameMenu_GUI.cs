/*
 * Draws four full-width stacked buttons with Unity's immediate-mode GUI. Both play buttons load
 * build scene index 5, and the other two only log their label.
 */
using System;
using UnityEngine;

[Serializable]
public class GameMenu_GUI : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}	
	
	public virtual void OnGUI()
	{
		float padding = 20;
		float height = 50 ;
		
		// Each button sits one padding plus one height below the last, so the fourth starts at
		// 4×20 + 3×50 = 230 px.
		if (GUI.Button(new Rect(padding, padding,Screen.width - padding * 2,height), "1 Player"))
		{
			Application.LoadLevel(5);
		}
		if (GUI.Button(new Rect(padding, (padding*2)+height,Screen.width - padding * 2,height), "Pass And Play"))
		{
			Application.LoadLevel(5);
		}
		if (GUI.Button(new Rect(padding, (padding*3)+(height*2),Screen.width - padding * 2,height), "Game Center"))
		{
			Debug.Log("Game Center");
		}
		if (GUI.Button(new Rect(padding, (padding*4)+(height*3),Screen.width - padding * 2,height), "Resume Game"))
		{
			Debug.Log("Resume Game");
		}
	}
}
