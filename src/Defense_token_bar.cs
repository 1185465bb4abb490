/*
 * Each FixedUpdate lays the five token transforms out in a row near the bottom of the screen. It
 * converts fixed screen positions to world points through the main camera, so the row follows
 * screen size and camera movement.
 */
using UnityEngine;
[System.Serializable]
public class Defense_token_bar : MonoBehaviour {
	public Transform token_ss;
	public Transform token_ot;
	public Transform token_bb;
	public Transform token_wm;
	public Transform token_ff;
	public float depth;
	public Defense_token_bar(){
		this.depth = 70f;
	}
	public virtual void Start (){
		 
	}
	public virtual void FixedUpdate (){
		var XSeperationInterval = Screen.width * 0.1f;
		var YSeperationInterval = Screen.height * 0.06f;
		var depth = this.depth;
		// Tokens sit at the odd tenths of the width, 6% up from the bottom and depth units in
		// front of the camera; on a 1000 wide screen their x values are 100, 300, 500, 700 and
		// 900.
		var screenPos = new Vector3(XSeperationInterval * 1, YSeperationInterval, depth);
		this.token_ss.position = Camera.main.ScreenToWorldPoint(screenPos);
		var screenPosOT = new Vector3(XSeperationInterval * 3, YSeperationInterval, depth);
		this.token_ot.position = Camera.main.ScreenToWorldPoint(screenPosOT);
		var screenPosBB = new Vector3(XSeperationInterval * 5, YSeperationInterval, depth);
		this.token_bb.position = Camera.main.ScreenToWorldPoint(screenPosBB);
		var screenPosWM = new Vector3(XSeperationInterval * 7, YSeperationInterval, depth);
		this.token_wm.position = Camera.main.ScreenToWorldPoint(screenPosWM);
		var screenPosFF = new Vector3(XSeperationInterval * 9, YSeperationInterval, depth);
		this.token_ff.position = Camera.main.ScreenToWorldPoint(screenPosFF);
	}
}
