/*
 * Grants the ball's power-ups when it passes through a pad trigger and manages their effects. The
 * first trigger the ball enters activates it: a FlameDisc sets the ball on fire and turns on the
 * fire effect, a WingDisc shows the winged football and a WallDisc creates sideline walls and an
 * end-zone bumper. After that first contact the pads are removed through Offense_GUI. While the
 * fire effect is active, Update watches the down count and calls douseDefenders, which restores
 * each defender's normal material; setDefenderOnFire is the matching call that swaps a defender to
 * its burning texture.
 */
using System;

[Serializable]
public class Offense_powerup : UnityEngine.MonoBehaviour
{

	private UnityEngine.Texture2D tex;
	private bool isActivated;
	public bool isOnFire;
	public bool hasWings;
	public bool hasWalls;
	public UnityEngine.Transform wingedFootball;
	public UnityEngine.Transform sideline_wall;
	public UnityEngine.Transform endzone_Bumper;
	public UnityEngine.GameObject fire;
	public bool isPlayerOne;
	/// <summary>
	/// -1 means the fire was never started or has been doused; the down number is recorded when the
	/// fire effect is switched on.
	/// </summary>
	private int fireStartDown;

	
	public Offense_powerup() {
		fireStartDown = -1;
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if (fire.activeSelf) {
			// The defenders are doused once isOnFire is cleared, or when more than one down has
			// passed since the fire started: begun on down 2, it goes out on down 4.
			if ((fireStartDown > 0 && GameState.instance.getCurrentDown() - fireStartDown > 1) || !isOnFire) {
				UnityEngine.Debug.Log("Fire Active Self = " + fire.activeSelf);
				UnityEngine.Debug.Log("Fire Start Down = " + fireStartDown);
				UnityEngine.Debug.Log("Is On Fire = " + isOnFire);
				douseDefenders();
			}
		}
	}
	
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		// isActivated is set after the first trigger of any tag, so the ball takes at most one
		// power-up contact.
		if (!isActivated) {

			if (other.collider.tag == "FlameDisc") {
				isOnFire = true;
				MultiPlayerManager.instance.ReportAchievement("flame_pu");
				isPlayerOne = GameState.instance.currentPlayerIsPlayerOne();
				UnityEngine.GameObject ball = UnityEngine.GameObject.Find("Football_New");
				// The ball object is looked up by the name "Football_New" and its texture replaced
				// from Resources.
				ball.renderer.material.mainTexture = UnityEngine.Resources.Load("football_texture_sauce") as UnityEngine.Texture;
				GameState.instance.setPowerupEnabled("flame", isPlayerOne);

				
				// The pad's sound and the fire effect start only if the fire is not already
				// showing.
				if (!fire.activeSelf) {
					UnityEngine.AudioSource audio = (UnityEngine.AudioSource) other.GetComponent(typeof(UnityEngine.AudioSource));
					audio.Play();
					fireStartDown = GameState.instance.getCurrentDown();
					fire.SetActive(true);
				}
			}

			if (other.collider.tag == "WingDisc") {
				// The sound, achievement and winged model fire only the first time; repeat hits
				// leave hasWings true.
				if (!hasWings) {
					MultiPlayerManager.instance.ReportAchievement("wing_pu");
					isPlayerOne = GameState.instance.currentPlayerIsPlayerOne();
					GameState.instance.setPowerupEnabled("wings", isPlayerOne);
					UnityEngine.AudioSource audio = (UnityEngine.AudioSource) other.GetComponent(typeof(UnityEngine.AudioSource));
					audio.Play();
					wingedFootball.active = true;
				}
				hasWings = true;
			}
			
			if (other.collider.tag == "WallDisc") {
				if (!hasWalls) {
					MultiPlayerManager.instance.ReportAchievement("walls_pu");
					isPlayerOne = GameState.instance.currentPlayerIsPlayerOne();
					GameState.instance.setPowerupEnabled("wall", isPlayerOne);
					UnityEngine.AudioSource audio = (UnityEngine.AudioSource) other.GetComponent(typeof(UnityEngine.AudioSource));
					audio.Play();

					// The walls stand at x = ±60 with z 98.4, and the bumper sits at z 200, turned
					// 90 degrees about y and stretched to 120 along its local z.
					UnityEngine.Vector3 leftWallPosition = new UnityEngine.Vector3(60, 0.11f, 98.4f);
					UnityEngine.Vector3 rightWallPosition = new UnityEngine.Vector3(-60, 0.11f, 98.4f);
					UnityEngine.Vector3 bumperPosition = new UnityEngine.Vector3(0, 0, 200);

					UnityEngine.Transform leftWallClone = (UnityEngine.Transform) UnityEngine.Object.Instantiate(sideline_wall, leftWallPosition, UnityEngine.Quaternion.identity);
					UnityEngine.Transform rightWallClone = (UnityEngine.Transform) UnityEngine.Object.Instantiate(sideline_wall, rightWallPosition, UnityEngine.Quaternion.identity);
					UnityEngine.Transform bumperClone = (UnityEngine.Transform) UnityEngine.Object.Instantiate(endzone_Bumper, bumperPosition, UnityEngine.Quaternion.Euler(0, 90, 0));

					UnityEngine.Vector3 bumperScale = bumperClone.transform.localScale;
					bumperScale.z = 120;
					bumperClone.transform.localScale = bumperScale;
				}
				hasWalls = true;
			}

			isActivated = true;
			UnityEngine.GameObject mainCamera = UnityEngine.GameObject.Find("Main Camera");
			Offense_GUI powerScript = (Offense_GUI) mainCamera.GetComponent(typeof(Offense_GUI));
			// The pad-removal call goes through the Offense_GUI on the object named "Main Camera".
			powerScript.destroyPowerupPads();

		}
	}
	
	public virtual void setDefenderOnFire(UnityEngine.GameObject player)
	{
		// The texture name gets "_Burn" added only when it does not already contain it, so
		// repeated calls load the burning texture once.
		if (!(player.renderer.material.mainTexture.name.Contains("_Burn"))) {
			player.renderer.material.mainTexture = UnityEngine.Resources.Load(player.renderer.material.mainTexture.name + "_Burn") as UnityEngine.Texture;
		}
	}
	
	public virtual void douseDefender(UnityEngine.GameObject player)
	{
		// The whole material is replaced by a Material resource named after the texture with
		// "_Burn" removed, not just the texture.
		player.renderer.material = UnityEngine.Resources.Load(player.renderer.material.mainTexture.name.Replace("_Burn", string.Empty), typeof(UnityEngine.Material)) as UnityEngine.Material;
	}
	
	public virtual void douseDefenders()
	{
		UnityEngine.GameObject[] defenders = UnityEngine.GameObject.FindGameObjectsWithTag("OD_Player");
		int i;
		
		for (i = 0; i < defenders.Length; i++) {
			douseDefender(defenders[ i ]);
		}
		
		// After dousing, only isOnFire turning false will trigger the next dousing check in
		// Update.
		fireStartDown = -1;
	}
	
	public virtual void disableDefenderColliders()
	{
		UnityEngine.GameObject[] defenders = UnityEngine.GameObject.FindGameObjectsWithTag("OD_Player");
		int i;
		
		for (i = 0; i < defenders.Length; i++) {
			UnityEngine.GameObject defender = defenders[ i ];
			// Each defender's collider stops being a trigger, so it becomes a solid collider.
			defender.collider.isTrigger = false;
		}
	}

	public virtual void turnOffWings()
	{
		hasWings = false;
		wingedFootball.active = false;
	}

}
