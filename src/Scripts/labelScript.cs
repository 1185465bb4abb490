/*
 * Unity component that sets its assigned GUIText label's font size to 100 on start.
 */
using System;

using UnityEngine;

[Serializable]
public class labelScript : MonoBehaviour
{
    
    public GUIText labelText;
	
    public virtual void Start()
    {
		labelText.fontSize = 100;
    }
    
    public virtual void Update()
    {
		
    }
    
    public virtual void Main() { }
}
