/*
 * Keeps a single music object alive across scene loads: Awake keeps the first copy and destroys
 * any later one, and Update destroys it in the coin toss scene.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuMusic : MonoBehaviour
{
    [System.NonSerialized]
    public static MainMenuMusic instance;
    
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Polled each frame rather than on load.
        if(Application.loadedLevelName == "05_CoinToss_scene")
        {
            Destroy(gameObject);
        }
    }

    public virtual void Awake()
    {
        if(instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public virtual void Main()
    {
        instance = (MainMenuMusic)FindObjectOfType(typeof(MainMenuMusic));
    }
}
