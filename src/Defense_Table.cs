/*
 * Lets the player draw defensive routes by holding the mouse on this object. Mouse events set or
 * clear a flag, and each Update either sets isDrawingLine on every Defense_player tagged D_Active,
 * or clears it and calls lockPositionLine.
 */
using UnityEngine;
[System.Serializable]
public class Defense_Table : MonoBehaviour {

	private bool mouseEnabled;

	public Defense_Table(){}
	public virtual void Start (){

	}

	public virtual void Update (){
		if(this.mouseEnabled){
			this.enableDefensiveRouteDrag();
		}else{
			this.disableDefensiveRouteDrag();
		}

	}

	public virtual void OnMouseDown (){
		this.mouseEnabled = true;
	}

	public virtual void OnMouseUp (){
		this.mouseEnabled = false;
	}

	/// <summary>
	/// Leaving the object counts as a release, so dragging off it stops route drawing just as
	/// letting go does.
	/// </summary>
	public virtual void OnMouseExit (){
		this.mouseEnabled = false;
	}

	public virtual void enableDefensiveRouteDrag (){
		var activePlayers = GameObject.FindGameObjectsWithTag("D_Active");
		
		for(int i = 0; i < activePlayers.Length; i++){
			GameObject gobject = activePlayers[i];
			Defense_player player = (Defense_player)gobject.GetComponent("Defense_player");
			
			if(!player.isDrawingLine){
				player.isDrawingLine = true;
			}
		}
	}

	/// <summary>
	/// This runs every frame while the mouse is not held, so lockPositionLine is called repeatedly,
	/// not only once on release.
	/// </summary>
	public virtual void disableDefensiveRouteDrag (){
		var activePlayers = GameObject.FindGameObjectsWithTag("D_Active");
		
		for(int i = 0; i < activePlayers.Length; i++){
			GameObject gobject = activePlayers[i];
			Defense_player player = (Defense_player)gobject.GetComponent("Defense_player");
			player.isDrawingLine = false;
			player.lockPositionLine();
		}

	}

}
