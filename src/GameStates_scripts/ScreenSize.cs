using UnityEngine;
[System.Serializable]
public class ScreenSize : MonoBehaviour {
	
	  
	// Use this for initialization
	public void  Start (){ 
		
	}
	
	// MonoBehavior : Update
	public void  Update (){ 
	}
	
	// MonoBehavior : OnGUI
	public void  OnGUI (){ 
	}
	
	 
	
}
