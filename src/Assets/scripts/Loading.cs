/*
 * Acts as a loading screen. It counts down about three seconds, meanwhile enabling the
 * Transition_GUI on the same GameObject for certain scene, game-type, turn and quarter
 * combinations read from GameState. It then loads the scene GameState names.
 */
using UnityEngine;

[System.Serializable]
public class Loading : MonoBehaviour
{
    private Transition_GUI transitionScript;
    private float wait;
    
    public virtual void Start()
    {
        wait = 3f;
    }

    public virtual void Update()
    {
        wait -= Time.deltaTime;
        
        if(GameState.instance.getSceneToLoad() == "Defense_scene" && GameState.instance.getGameType() == GameType.GameTypePassAndPlay && GameState.instance.getCurrentTurn() == 1 && GameState.currentQuarter == 1)
        {
            ((Transition_GUI)gameObject.GetComponent(typeof(Transition_GUI))).enabled = true;
        }
        else if(GameState.instance.getSceneToLoad() == "Defense_scene" && GameState.instance.getGameType() != GameType.GameTypeVsFriend && GameState.currentQuarter > 1)
        {
            //Not Multiplayer
            ((Transition_GUI)gameObject.GetComponent(typeof(Transition_GUI))).enabled = true;
        }
        
        // Whenever the target is Defense_scene this first condition holds, so Transition_GUI is
        // enabled each frame regardless of game type, turn or quarter.
        if(GameState.instance.getSceneToLoad() == "Defense_scene" || (GameState.instance.getSceneToLoad()== "Offense_scene" && GameState.instance.getGameType() == GameType.GameTypeVsComp && GameState.instance.getCurrentTurn() == 1 && GameState.currentQuarter == 1))
        {
            ((Transition_GUI)gameObject.GetComponent(typeof(Transition_GUI))).enabled = true;
        }
        else if(GameState.instance.getSceneToLoad() == "Defense_scene" || (GameState.instance.getSceneToLoad()== "Offense_scene" && GameState.instance.getGameType() == GameType.GameTypeVsComp && GameState.currentQuarter > 1))
        {
            ((Transition_GUI)gameObject.GetComponent(typeof(Transition_GUI))).enabled = true;
        }
        
        if(wait < 0)
        {
            // The flag is cleared before MultiPlayerManager.read, so a later frame where wait is
            // still negative does not read again.
            if(GameState.instance.getNeedsToLoadAIDefense())
            {
                GameState.instance.setNeedsToLoadAIDefense(false);
                MultiPlayerManager.instance.read();
            }
            
            Resources.UnloadUnusedAssets();
            Application.LoadLevel(GameState.instance.getSceneToLoad());
        }
    }

    public virtual void Main()
    {
    }
}
