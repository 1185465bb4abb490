/*
 * On start, swaps the renderer's texture for a larger resource texture when the device reports
 * over 300 MB of memory.
 */
using UnityEngine;

[System.Serializable]
public class MemoryMat : MonoBehaviour
{
    public Renderer mainRenderer;
    
    public virtual void Start()
    {
        if(SystemInfo.systemMemorySize > 300)
        mainRenderer.material.mainTexture = Resources.Load("Field_Mat_Retina_XL") as Texture;
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
