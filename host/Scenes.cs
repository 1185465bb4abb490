// The host example plays the Unity engine's part: it builds each scene's objects from the game's
// real classes, with the inspector values a scene file would hold and blank placeholder art.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Build index 0, which Register gives to the splash scene by adding it first.
	/// </summary>
	public const int FirstScene = 0;

	// The build list: index 2 is the main menu and 5 the coin toss, as the scripts load them by number.
	public static void Register()
	{
		// Each scene gets a builder that makes its objects; the lambdas adapt Gui<T>, which
		// returns its component, to a builder with no result, and scenes that need inspector
		// values use the named methods below. Indices follow this order, so EnterName_scene is 6,
		// 08_SoundOptions_scene is 7 and Stats_scene is 15.
		Engine.AddScene("00_Splash_scene", () => Gui<Splash_GUI>());
		Engine.AddScene("01_Info_scene", Info);
		Engine.AddScene("02_MainMenu_scene", MainMenu);
		Engine.AddScene("03_GameMenu_scene", () => Gui<GameMenu_GUI>());
		Engine.AddScene("04_Instructions_scene", () => Gui<Instructions_GUI>());
		Engine.AddScene("05_CoinToss_scene", () => Gui<CoinToss_GUI>());
		Engine.AddScene("EnterName_scene", EnterName);
		Engine.AddScene("08_SoundOptions_scene", SoundOptions);
		Engine.AddScene("Loading_scene", Loading);
		Engine.AddScene("Transition_scene", Transition);
		Engine.AddScene("Defense_scene", Defense);
		Engine.AddScene("DefensePreview_scene", DefensePreview);
		Engine.AddScene("Offense_scene", Offense);
		Engine.AddScene("WinLose_scene", WinLose);
		Engine.AddScene("Score_scene", Score);
		Engine.AddScene("Stats_scene", Stats);
	}

	// GameState and MultiPlayerManager are made once, before the first scene, and kept.
	public static void Start(string scene)
	{
		// Reset comes before Register so the scene list is added to a fresh engine, which lets
		// each test call Start again from the beginning.
		Engine.Reset();
		Register();
		Engine.Build(() =>
		{
			var state = new GameObject("GameState");
			state.AddComponent<GameState>();
			var manager = new GameObject("MultiPlayerManager").AddComponent<MultiPlayerManager>();
			// Setup files are read from a Documents folder beside the running program. Fields
			// setupFile1 to setupFile20 are found by name, so i = 3 fills setupFile3 from
			// DefensiveSetup3.txt. A missing field makes GetField return null and SetValue throw,
			// and a missing file makes File.ReadAllText throw, stopping the build.
			string folder = Path.Combine(AppContext.BaseDirectory, "Documents");
			for (int i = 1; i <= 20; i++)
				typeof(MultiPlayerManager).GetField("setupFile" + i).SetValue(manager, new TextAsset(File.ReadAllText(Path.Combine(folder, "DefensiveSetup" + i + ".txt"))));
		});
		// The scene is requested only after the lasting objects are built, and one Engine.Frame
		// runs before Start returns.
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	// Blank placeholder art: every texture field left empty gets a texture named after the field.
	static T Art<T>(T c)
	{
		// Only public instance fields are scanned, and only those still null after AddComponent
		// whose type is Texture or derives from it. A null field named logo would get a Texture2D
		// named logo, while fields already set and non-texture fields are left alone.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			if (f.GetValue(c) == null && typeof(Texture).IsAssignableFrom(f.FieldType)) f.SetValue(c, new Texture2D(f.Name));
		return c;
	}

	/// <summary>
	/// Every component added through Add, and so through Gui and Disabled, gets Art's placeholder
	/// textures; components added with plain AddComponent, like Camera or AudioSource, do not.
	/// </summary>
	static T Add<T>(GameObject g) where T : Component { return Art(g.AddComponent<T>()); }

	static Texture2D Tex(string name) { return new Texture2D(name); }

	/// <summary>
	/// The position is in world space and the tag defaults to Untagged, so objects that must be
	/// found by tag pass one.
	/// </summary>
	static GameObject Obj(string name, Vector3 position, string tag = "Untagged")
	{
		var g = new GameObject(name);
		g.transform.position = position;
		g.tag = tag;
		return g;
	}

	/// <summary>
	/// The MainCamera tag is what Camera.main looks for. Each call also adds one AudioSource on the
	/// camera, which Defense and Offense reuse, and a separate SFX object carrying GeneralSFX.
	/// </summary>
	static GameObject MainCamera(Vector3 position, Vector3 euler, string name = "Main Camera")
	{
		var g = Obj(name, position, "MainCamera");
		g.transform.rotation = Quaternion.Euler(euler);
		g.AddComponent<Camera>();
		g.AddComponent<AudioSource>();
		Obj("SFX", Vector3.zero).AddComponent<GeneralSFX>();
		return g;
	}

	/// <summary>
	/// The camera sits at the origin with no rotation and the GUI script on it; callers set
	/// inspector fields on the returned component.
	/// </summary>
	static T Gui<T>() where T : Component { return Add<T>(MainCamera(Vector3.zero, Vector3.zero)); }

	/// <summary>
	/// Panels that a scene's main GUI opens later are added switched off; like Add, they still get
	/// placeholder textures before being disabled.
	/// </summary>
	static T Disabled<T>(GameObject g) where T : Behaviour
	{
		T c = Add<T>(g);
		c.enabled = false;
		return c;
	}

	/// <summary>
	/// The Music object carries the scene's music script T, GeneralMusic and a looping AudioSource
	/// whose clip is named after clip; Play is called while the scene is built.
	/// </summary>
	static GameObject Music<T>(string clip) where T : Component
	{
		var music = Obj("Music", Vector3.zero);
		music.AddComponent<T>();
		music.AddComponent<GeneralMusic>();
		var source = music.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip };
		source.loop = true;
		source.Play();
		return music;
	}

	/// <summary>
	/// The text is what buttons show and what the tests tap or look for, for example 1 PLAYER; back
	/// buttons pass empty text, so they are found by their image name back_btn.
	/// </summary>
	static GUIContent Content(string text, string image) { return new GUIContent(text) { image = Tex(image) }; }

	static void Info()
	{
		Gui<Info_GUI>().backBtnContent = Content("", "back_btn");
	}

	static void MainMenu()
	{
		var menu = Gui<MainMenu_GUI>();
		menu.onePlayer = Content("1 PLAYER", "icon_helmet");
		menu.passAndPlay = Content("PASS AND PLAY", "icon_phonepass");
		menu.playAFriend = Content("PLAY A FRIEND", "icon_gamecenter");
		menu.hapticAudio = new AudioClip { name = "haptic" };
		Music<MainMenuMusic>("menu_music");
	}

	static void EnterName()
	{
		var names = Gui<EnterName_GUI>();
		names.backBtnContent = Content("", "back_btn");
		names.hapticSound = new AudioClip { name = "haptic" };
	}

	static void SoundOptions()
	{
		var options = Gui<SoundOptions_GUI>();
		options.backBtnContent = Content("", "back_btn");
		// fxSample gets its own object with an AudioSource, apart from the one on the camera.
		options.fxSample = Obj("FX Sample", Vector3.zero);
		options.fxSample.AddComponent<AudioSource>();
	}

	// The transition panel with its own menu panels, as Loading and Transition_scene show it.
	static GameObject TransitionCamera()
	{
		// Transition_GUI stays enabled while the sound options and instructions panels start
		// disabled; Loading and Transition both build this layout.
		var cam = MainCamera(Vector3.zero, Vector3.zero);
		Add<Transition_GUI>(cam);
		Disabled<SoundOptions_GUI>(cam).backBtnContent = Content("", "back_btn");
		Disabled<Instructions_GUI>(cam);
		return cam;
	}

	static void Loading()
	{
		var cam = TransitionCamera();
		// Loading switches Transition_GUI off after it is added, so the panel stays on the camera
		// but only Loading runs. global:: is needed because inside Scenes the name Loading refers
		// to this method, not the type.
		cam.GetComponent<Transition_GUI>().enabled = false;
		Add<global::Loading>(cam);
	}

	static void Transition() { TransitionCamera(); }

	static void WinLose()
	{
		Gui<WinLose_GUI>().viewScoreContent = Content("VIEW SCORE", "view_score_icon");
	}

	static void Score()
	{
		var score = Gui<Score_GUI>();
		score.mainMenuContent = Content("MAIN MENU", "main_menu_icon");
		score.statsContent = Content("STATS", "stats_icon");
	}

	static void Stats()
	{
		var stats = Gui<Stats_GUI>();
		stats.backBtnContent = Content("", "back_btn");
		stats.leaderboardBtn = Content("", "leaderboard_btn");
	}

	// Field and table: z from 0 to 200 (touchdown past 180), x from -60 to 60, top at y 0.
	static GameObject Table(string name, string tag)
	{
		// Centre y -1 plus half the height of 2 puts the top at 0, and centre z 100 plus or minus
		// half of 200 gives 0 to 200. The MeshRenderer gives the table a renderer, which Offense
		// points MemoryMat at.
		var table = Obj(name, new Vector3(0, -1, 100), tag);
		table.AddComponent<BoxCollider>().size = new Vector3(120, 2, 200);
		table.AddComponent<MeshRenderer>();
		return table;
	}

	/// <summary>
	/// These four arrays are parallel: index i is one defender type with its icon name, price and
	/// route length, in the same order throughout this class. For example, index 4 is fizzyflyer,
	/// Defense_Flyer_prefab, price 3, path length 4.
	/// </summary>
	static readonly string[] Types = { "sausagesafety", "originaltackle", "baconback", "wingman", "fizzyflyer" };
	static readonly string[] Icons = { "Defense_Safety_prefab", "Defense_Tackle_prefab", "Defense_BaconBack_prefab", "Defense_WingMan_prefab", "Defense_Flyer_prefab" };
	static readonly int[] Prices = { 1, 1, 2, 2, 3 };
	static readonly float[] PathLengths = { 6, 4, 5, 5, 4 };

	/// <summary>
	/// From height 200 above the field's middle at z 100, turned 90 degrees about x, the camera
	/// looks straight down on the table.
	/// </summary>
	static GameObject DefenseCamera() { return MainCamera(new Vector3(0, 200, 100), new Vector3(90, 0, 0)); }

	static void Defense()
	{
		var cam = DefenseCamera();
		var gui = Add<Defense_GUI>(cam);
		Disabled<QuitPopup>(cam);
		Disabled<SoundOptions_GUI>(cam).backBtnContent = Content("", "back_btn");
		Disabled<Instructions_GUI>(cam);
		// The defense music plays from the camera's own AudioSource, the one MainCamera added.
		gui.music = cam.GetComponent<AudioSource>();
		// Fields are set by name through reflection, and each clip is named after its field. A
		// name missing on Defense_GUI makes GetField return null and the build throw.
		foreach (string clip in new[] { "chalkHit", "chalkDrag", "buzzer", "ding", "playConfirm" })
			typeof(Defense_GUI).GetField(clip).SetValue(gui, new AudioClip { name = clip });
		Table("Table", "Table").AddComponent<Defense_Table>();
		var bar = Obj("TokenBar", Vector3.zero).AddComponent<Defense_token_bar>();
		var icons = new Transform[5];
		// Each icon is a buyable defender, scaled 6 by 6 across the table, with a physics body, a
		// collider, a red-variant texture such as sausagesafety_red and a LineRenderer.
		// Defense_player takes its type, price and route length from the arrays at index i.
		for (int i = 0; i < 5; i++)
		{
			var icon = Obj(Icons[i], Vector3.zero);
			icon.transform.localScale = new Vector3(6, 1, 6);
			icon.AddComponent<Rigidbody>();
			icon.AddComponent<BoxCollider>();
			icon.AddComponent<MeshRenderer>().material = new Material { mainTexture = Tex(Types[i] + "_red") };
			icon.AddComponent<LineRenderer>();
			var player = icon.AddComponent<Defense_player>();
			player.playerType = Types[i];
			player.playerValue = Prices[i];
			player.maxPathLength = PathLengths[i];
			player.timeClickThreshold = 0.3f;
			icons[i] = icon.transform;
		}
		// The same five transforms go to both the GUI and the token bar, in array order.
		gui.safetyObject = icons[0].gameObject;
		gui.originalTackleObject = icons[1].gameObject;
		gui.baconBackObject = icons[2].gameObject;
		gui.wingmanObject = icons[3].gameObject;
		gui.fizzyFlyerObject = icons[4].gameObject;
		bar.token_ss = icons[0];
		bar.token_ot = icons[1];
		bar.token_bb = icons[2];
		bar.token_wm = icons[3];
		bar.token_ff = icons[4];
		// Range starts at y 2, just above the table top; the defense tests check whether its
		// renderer is shown or hidden.
		var range = Obj("Range", new Vector3(0, 2, 0));
		range.AddComponent<MeshRenderer>();
		range.AddComponent<Defense_range>();
	}

	// The defenders as the offense and the preview show them: Offense_player on the parent,
	// the body (tag OD_Player) on the child it points at.
	static Transform[] Defenders(float speed)
	{
		// Returns five templates in Types order. The body is made at world (0,1,0) while its
		// parent is at the origin, so after parenting it sits one unit above the parent; its
		// collider is 6 wide, 8 tall and 3 deep. speed is cast to int, dropping any fraction, so
		// 8.5 would become 8.
		var templates = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			var parent = Obj("Defender_" + Types[i], Vector3.zero, "Defender");
			var body = Obj(Types[i], new Vector3(0, 1, 0), "OD_Player");
			body.transform.parent = parent.transform;
			body.AddComponent<MeshRenderer>().material = new Material { mainTexture = Tex(Types[i]) };
			body.AddComponent<BoxCollider>().size = new Vector3(6, 8, 3);
			body.AddComponent<AudioSource>();
			var player = parent.AddComponent<Offense_player>();
			player.innerPlayer = body.transform;
			player.speed = (int)speed;
			// The parent goes to Engine.MakePrefab only after its child and Offense_player are
			// attached.
			Engine.MakePrefab(parent);
			templates[i] = parent.transform;
		}
		return templates;
	}

	static void DefensePreview()
	{
		// The preview reuses the defense's overhead camera, and its defenders get speed 20,
		// against 8 in Offense.
		var gui = Add<Defense_preview_GUI>(DefenseCamera());
		var t = Defenders(20);
		gui.safetyObject = t[0];
		gui.originalTackleObject = t[1];
		gui.baconBackObject = t[2];
		gui.wingmanObject = t[3];
		gui.fizzyFlyerObject = t[4];
	}

	/// <summary>
	/// Builds a prefab template with a box collider. Walls pass trigger false so they are solid,
	/// while the power-up pads pass true.
	/// </summary>
	static GameObject Template(string name, Vector3 size, string tag, bool trigger)
	{
		var g = Obj(name, Vector3.zero, tag);
		var box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		g.AddComponent<MeshRenderer>();
		g.AddComponent<AudioSource>();
		Engine.MakePrefab(g);
		return g;
	}

	static void Offense()
	{
		var cam = MainCamera(new Vector3(0, 15, 15), new Vector3(15, 0, 0));
		// The AudioSource that MainCamera added takes goal_post, and the loop adds five more. The
		// camera ends with six sources in the order goal_post, kick, crowd, ding, go, whistle.
		cam.GetComponent<AudioSource>().clip = new AudioClip { name = "goal_post" };
		foreach (string clip in new[] { "kick", "crowd", "ding", "go", "whistle" })
			cam.AddComponent<AudioSource>().clip = new AudioClip { name = clip };
		var gui = Add<Offense_GUI>(cam);
		Disabled<QuitPopup>(cam);
		Disabled<SoundOptions_GUI>(cam).backBtnContent = Content("", "back_btn");
		Disabled<Instructions_GUI>(cam);

		// Gravity is off on the ball, which has mass 2, and its collider is twice as long along z
		// as across.
		var ball = Obj("Football", new Vector3(0, 5, 40));
		var body = ball.AddComponent<Rigidbody>();
		body.mass = 2;
		body.useGravity = false;
		ball.AddComponent<BoxCollider>().size = new Vector3(1, 1, 2);
		// Skin, wings and fire are all made at the ball's position, so parenting the first two
		// leaves them centred on it. The winged model and the fire start inactive.
		var skin = Obj("Football_New", new Vector3(0, 5, 40));
		skin.transform.parent = ball.transform;
		skin.AddComponent<MeshRenderer>().material = new Material { mainTexture = Tex("football_texture") };
		var wings = Obj("WingedFootball", new Vector3(0, 5, 40));
		wings.transform.parent = ball.transform;
		wings.AddComponent<MeshRenderer>();
		wings.SetActive(false);
		var fire = Obj("Fire", new Vector3(0, 5, 40));
		var flames = fire.AddComponent<Offense_powerup_flames>();
		flames.ball = ball.transform;
		flames.ballBody = body;
		fire.SetActive(false);

		// The follow and field-goal cameras start disabled, leaving the main camera in use. All
		// three camera scripts and the toss hold the same ball transform.
		var follow = Obj("FollowCamera", new Vector3(0, 8, 25));
		follow.AddComponent<Camera>().enabled = false;
		follow.AddComponent<Offense_camera_follow>().ball = ball.transform;
		var fieldGoal = Obj("FieldGoalCamera", new Vector3(0, 13, 36));
		fieldGoal.AddComponent<Camera>().enabled = false;
		fieldGoal.AddComponent<Offense_camera_fieldgoAl>().ball = ball.transform;
		cam.AddComponent<Offense_camera_main>().ball = ball.transform;

		var toss = ball.AddComponent<Offense_toss>();
		toss.ball = ball.transform;
		toss.rigid = body;
		toss.followCam = follow.GetComponent<Camera>();
		toss.mainCam = cam.GetComponent<Camera>();
		// Kick starts disabled while toss is enabled, and both drive the same Rigidbody.
		var kick = ball.AddComponent<Offense_kick>();
		kick.ball = ball.transform;
		kick.rigid = body;
		kick.enabled = false;
		var powerup = ball.AddComponent<Offense_powerup>();
		powerup.wingedFootball = wings.transform;
		powerup.fire = fire;
		// The sideline wall's length of 200 matches the field's z range, and the endzone bumper is
		// 1 deep.
		powerup.sideline_wall = Template("SidelineWall", new Vector3(2, 6, 200), "WallBumper", false).transform;
		powerup.endzone_Bumper = Template("EndzoneBumper", new Vector3(2, 6, 1), "WallBumper", false).transform;

		// MemoryMat is pointed at the field's own renderer, the one Table added.
		var field = Table("Field", "Untagged");
		field.AddComponent<MemoryMat>().mainRenderer = field.GetComponent<Renderer>();

		gui.ball = ball.transform;
		gui.fieldGoalCam = fieldGoal.GetComponent<Camera>();
		// The pads are 10 by 10 trigger templates, told apart only by their tags.
		gui.firePowerup = Template("FirePad", new Vector3(10, 2, 10), "FlameDisc", true);
		gui.wallPowerup = Template("WallPad", new Vector3(10, 2, 10), "WallDisc", true);
		gui.wingPowerup = Template("WingPad", new Vector3(10, 2, 10), "WingDisc", true);
		var t = Defenders(8);
		gui.safetyObject = t[0];
		gui.originalTackleObject = t[1];
		gui.baconBackObject = t[2];
		gui.wingmanObject = t[3];
		gui.fizzyFlyerObject = t[4];

		// Both goal colliders sit at z 197, inside the field's 0 to 200. The 60-tall opening
		// centred at y 35 spans y 5 to 65, just above the crossbar's 1-tall box centred at y 4,
		// which spans 3.5 to 4.5; both are triggers.
		var posts = Obj("GoalPosts", new Vector3(0, 0, 197));
		var goal = Obj("FGCollider", new Vector3(0, 35, 197), "FGCollider");
		goal.transform.parent = posts.transform;
		var between = goal.AddComponent<BoxCollider>();
		between.size = new Vector3(20, 60, 2);
		between.isTrigger = true;
		var bar = Obj("GoalPostCollider", new Vector3(0, 4, 197), "GoalPostCollider");
		bar.transform.parent = posts.transform;
		var crossbar = bar.AddComponent<BoxCollider>();
		crossbar.size = new Vector3(20, 1, 1);
		crossbar.isTrigger = true;

		Music<OffenseMusic>("offense_music");
	}
}
