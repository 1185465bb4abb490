/*
 * Shows a range marker for the active defensive player. Each Update moves this object to the x and
 * z of the first D_Active-tagged object, keeping its own height, and scales it from that player's
 * maxPathLength; with none active, the renderer is hidden.
 */
using UnityEngine;
[System.Serializable]
public class Defense_range : MonoBehaviour {

	public float scaleValue;
	public Defense_range(){
		this.scaleValue = 1f;
	}
	public virtual void Start (){

	}

	public virtual void Update (){
		var activePlayers = GameObject.FindGameObjectsWithTag("D_Active");
		if(activePlayers.Length > 0) {
			this.renderer.enabled = true;
			float maxPathLength = 0;
			
			int index = 0;
			int count = activePlayers.Length;
			while(index < count) {
				var activePlayerX = activePlayers[index].transform.position.x;
				Vector3 positionX = this.transform.position;
				positionX.x = activePlayerX;
				this.transform.position = positionX;
				var activePlayerZ = activePlayers[index].transform.position.z;
				Vector3 positionZ = this.transform.position;
				positionZ.z = activePlayerZ;
				this.transform.position = positionZ;
				maxPathLength = ((Defense_player)activePlayers[index].GetComponent(typeof(Defense_player))).maxPathLength;
				// Scale grows with the square of the path length; with scaleValue 1 and
				// maxPathLength 3, x and z both become 9.
				var newScaleX = this.scaleValue * maxPathLength * maxPathLength;
				Vector3 scaleX = this.transform.localScale;
				scaleX.x = newScaleX;
				this.transform.localScale = scaleX;
				var newScaleZ = this.scaleValue * maxPathLength * maxPathLength;
				Vector3 scaleZ = this.transform.localScale;
				scaleZ.z = newScaleZ;
				this.transform.localScale = scaleZ;
				// The loop exits after its first pass, so only the first object returned by the
				// tag search is followed.
				break;
			}
		}
		else {
			this.renderer.enabled = false;
		}
	}

}
