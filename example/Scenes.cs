/*
 * Lays out the two scenes in code for Engine to load by name. Register maps each name to a
 * builder, and Engine runs that builder with building set, so AddComponent and SetActive send no
 * Awake, OnEnable or OnDisable until the layout is done and the active roots are woken. Each
 * builder makes objects with Make, gives trigger boxes with Box and clips with Clips, and joins
 * the scripts by setting their public fields to the objects they use.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, laid out in code as the engine would load them: every object, child,
/// component, clip and field that the scripts look up or are given. Layout only: the game's logic
/// is in the scripts. Art is left blank.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Kept as they stand, spaces included, since Animation finds a clip only by its exact name;
	/// the bike's rider and the archer's rider each get all eight.
	/// </summary>
	static readonly string[] riderclips = { "right _kick", "left _kick", "head_down", "right _punch", "left _punch", "bike _idle1", "left _hit", "right _hit" };

	/// <summary>
	/// Must run before Engine.Load; a name missing from Engine.scenes is logged there and nothing
	/// is loaded.
	/// </summary>
	public static void Register () {
		Engine.scenes["start"] = Start;
		Engine.scenes["bahu1"] = Bahu1;
	}

	static void Start () {
		GameObject start = Make("Start", null);
		start.AddComponent<LoadLevelOnTouch>();
		start.AddComponent<Loadman>();
		start.AddComponent<AudioSource>();
		start.AddComponent<Quitbut>();
	}

	static void Bahu1 () {
		Make("Admobman", null).AddComponent<Addscript>();

		// The interface: Gui_Man and its panels.
		GameObject ui = Make("UI", null);
		ui.AddComponent<AudioSource>();
		Gui_Man gm = ui.AddComponent<Gui_Man>();
		gm.homeui = Make("Home", ui);
		gm.homeui.AddComponent<AudioSource>();
		Make("Rate", gm.homeui).AddComponent<Ratebutton>();
		// The Game panel starts hidden, so its children such as Score and Health are active
		// themselves but not in the hierarchy, and GameObject.Find cannot see them until the panel
		// is shown.
		gm.gameui = Make("Game", ui, active: false);
		Text score = Make("Score", gm.gameui).AddComponent<Text>();
		GameObject coins = Make("Coins", gm.gameui);
		coins.AddComponent<UILabel>();
		Slider health = Make("Health", gm.gameui).AddComponent<Slider>();
		GameObject power1count = Make("Power1count", gm.gameui), power2count = Make("Power2count", gm.gameui);
		power1count.AddComponent<UILabel>();
		power2count.AddComponent<UILabel>();
		gm.goverui = Make("Gameover", ui, active: false);
		gm.savemeui = Make("Saveme", gm.goverui);
		GameObject savemebut = Make("Savemebut", gm.savemeui);
		gm.savemetimer = Make("Savemetimer", gm.savemeui);
		gm.nextbut = Make("Next", gm.goverui, active: false);
		gm.pauseui = Make("Pause", ui, active: false);
		gm.coinshort = Make("Coinshort", ui, active: false);
		gm.storeui = Make("Store", ui, active: false);
		gm.scrolllist = Make("Scrolllist", gm.storeui);
		// One store row for each power, e.g. power1 at 5 coins: an object named power1buy with a
		// child power1stock as its count label. Both rows share the Coinshort and Scrolllist
		// panels.
		foreach ((string key, int price) in new[] { ("power1", 5), ("power2", 15) }) {
			GameObject item = Make(key + "buy", gm.scrolllist);
			item.AddComponent<AudioSource>();
			PowerAttackbuy buy = Blank(item.AddComponent<PowerAttackbuy>());
			buy.keyname = key;
			buy.powerprice = price;
			buy.coinshort = gm.coinshort;
			buy.scrolllist = gm.scrolllist;
			buy.attacknolebel = Make(key + "stock", item);
			buy.attacknolebel.AddComponent<UILabel>();
		}
		GameObject coincount = Make("Coincount", gm.storeui);
		coincount.AddComponent<TextMesh>();
		coincount.AddComponent<Coin>();
		gm.purchaseui = Make("Purchase", ui, active: false);
		gm.topui = Make("Top", ui, active: false);
		gm.optionui = Make("Options", ui, active: false);
		GameObject volume = Make("Volume", gm.optionui);
		volume.AddComponent<Slider>();
		volume.AddComponent<Audiovolslider>();
		gm.helpui = Make("Help", ui, active: false);
		gm.quitui = Make("Quit", ui, active: false);

		// The rider: Playermain and its children.
		GameObject player = Make("Playermain", null);
		player.AddComponent<AudioSource>();
		player.AddComponent<Rigidbody>().useGravity = false;
		Clips(player, 1f, "player go up");
		Playercntl pc = Blank(player.AddComponent<Playercntl>());
		pc.movespeed = 5f;
		pc.moveboundary = 3f;
		Make("Enemylookat", player, tag: "enemylookat");
		// Body and Weapon both carry Playerman; the weapon's 2 by 2 box starts disabled, so it
		// overlaps nothing until a script turns it on.
		Box(Make("Body", player), 1f, 1f).gameObject.AddComponent<Playerman>();
		pc.weapon = Make("Weapon", player);
		Box(pc.weapon, 2f, 2f).enabled = false;
		pc.weapon.AddComponent<Playerman>();
		pc.power1 = Power(player, "power1", power1count);
		pc.power2 = Power(player, "power2", power2count);
		pc.bahubaali = Clips(Make("Bahubaali", player), 1f, "bahubaaliidle1");
		pc.horse = Clips(Make("Horse", player), 1f, "horse_galloping", "horse_death");
		pc.dirtbike = Clips(Make("Dirtbike", player), 0.5f, "bike _wheele");
		Make("Fronttire", pc.dirtbike, z: 1f).AddComponent<Rotatetire>();
		Make("Reartire", pc.dirtbike, z: -1f).AddComponent<Rotatetire>();
		pc.vincent = Clips(Make("Vincent", pc.dirtbike), 0.4f, riderclips);
		pc.bikeragdoll = Make("Bikeragdoll", player, active: false);
		pc.dustpart = Make("Dust", player);
		pc.shield = Make("Shield", player, active: false);
		pc.enginesoundsource = Make("Enginesound", player).AddComponent<AudioSource>();
		pc.mcam = Make("Maincam", player, active: false);
		pc.rollcamobj = Make("Rollcamobj", null);
		pc.rollcam = Make("Rollcam", pc.rollcamobj);
		pc.pbars = health;
		pc.coinui = coins;
		pc.scoreuitext = score;
		pc.menuui = gm.homeui;
		pc.gameui = gm.gameui;
		pc.goverui = gm.goverui;
		pc.coinshortui = gm.coinshort;
		pc.savemebut = savemebut;
		pc.savemetimer = gm.savemetimer;
		pc.nextbut = gm.nextbut;
		gm.mplayer = player;
		Pauseresume pr = Make("Pauser", ui).AddComponent<Pauseresume>();
		pr.pmenu = gm.pauseui;
		pr.gameui = gm.gameui;
		pr.mplayer = player;
		pr.resumetimer = Make("Resumetimer", gm.pauseui);

		// The road: Levelman, its four tiles, prefabs and items.
		GameObject level = Make("Level", null);
		Levelman lm = level.AddComponent<Levelman>();
		lm.playermain = player.transform;
		lm.place = new[] { -3f, 0f, 3f };
		// Prefabs is inactive, so its children are never active in the hierarchy, and no Find,
		// physics or script call reaches them. An Instantiate copy has no parent and keeps the
		// child's own active flag, which is on, so a copied coin comes up active.
		GameObject prefabs = Make("Prefabs", null, active: false);
		lm.collectables = new[] { Box(Make("Coin", prefabs, tag: "collectable"), 1f, 1f).transform };
		GameObject bridge = Make("Bridge", prefabs);
		Make("Deck", bridge, z: 25f);
		// Each water box is 6 across, spanning x from 1.5 to 7.5 or -7.5 to -1.5. A 1-wide rider
		// box in lane 3 is 1.5 from the centre at 4.5, and 1.5 × 2 = 3 < 6 + 1, so it overlaps. In
		// lane 0 the gap is 4.5, and 9 > 7, so only the middle lane stays dry.
		Box(Make("Water", bridge, -4.5f, 25f, "water"), 6f, 30f);
		Box(Make("Water", bridge, 4.5f, 25f, "water"), 6f, 30f);
		lm.bridge = bridge.transform;
		lm.item = new[] { "gift", "armour", "shield", "flyup" }.Select(tag => Box(Make(tag, null, tag: tag, active: false), 1f, 1f).gameObject).ToArray();
		lm.lifesaver = Box(Make("lifesaver", null, tag: "lifesaver", active: false), 1f, 1f).gameObject;
		// Four tiles 50 apart, at z 0, 50, 100 and 150. Index 1 is the bridge tile, a bare tagged
		// object with no Tileman; Tile builds the others.
		lm.tile = Enumerable.Range(0, 4).Select(i => i == 1 ? Make("Bridgetile", level, z: 50f, tag: "bridgetile") : Tile(level, i)).ToArray();
	}

	static GameObject Tile (GameObject level, int i) {
		GameObject tile = Make("Tile" + i, level, z: 50f * i, tag: "tile");
		Tileman tm = tile.AddComponent<Tileman>();
		// The obstacles are built inactive so that only the one Enableone picks is on. The enemy's
		// (0, 40) and the archer's (3, 45) become the spots Tileman.Awake keeps for revival.
		tm.obstacles = new[] { Car(tile, -3f), Car(tile, 3f), Hammer(tile) };
		tm.buildings = new[] { Make("Building", tile, -10f, 25f), Make("Building", tile, 10f, 25f) };

		GameObject enemy = Make("Enemy", tile, 0f, 40f, "enemy");
		Box(enemy, 1f, 1f);
		Clips(enemy, 0.5f, "Attack_1", "Dead_2_Falling_Back", "Run_1");
		enemy.AddComponent<ParticleSystem>();
		enemy.AddComponent<Enemyman>().bodymesh = Make("Body", enemy);
		// Box sets the object's own scale, and a child's world size includes its parent's. This
		// weapon sits under an enemy already 2 tall, so it ends up 1.2 × 4 × 1 in world size.
		Box(Make("Weapon", enemy, 0f, 0.8f, "enemyweapon", false), 1.2f, 1f);

		GameObject arch = Make("Enemyarch", tile, 3f, 45f, "enemyarch");
		Box(arch, 1f, 1f);
		arch.AddComponent<ParticleSystem>();
		Enemyarch ea = arch.AddComponent<Enemyarch>();
		ea.bodymesh = Make("Body", arch);
		ea.lodplane = Make("Lodplane", arch);
		ea.hand = Clips(Make("Hand", arch), 0.5f, "smhand1");
		ea.vincent = Clips(Make("Vincent", arch), 0.4f, riderclips);
		ea.dirtbike = Make("Dirtbike", arch);
		ea.bikeragdoll = Make("Bikeragdoll", arch, active: false);
		ea.bikeragdoll.AddComponent<Rigidbody>();
		ea.weapon = Make("Weapon", arch, tag: "arrow", active: false);
		Box(ea.weapon, 1.6f, 1f);
		// Kinematic, so Engine's physics leaves the arrow where the scripts put it.
		ea.weapon.AddComponent<Rigidbody>().isKinematic = true;
		tm.enemys = new[] { enemy, arch };
		return tile;
	}

	static GameObject Car (GameObject tile, float x) {
		GameObject car = Make("Car", tile, x, 20f, "obstacle1", false);
		Box(car, 2f, 4f);
		car.AddComponent<MeshRenderer>();
		car.AddComponent<CarColorchange>().cartextures = new[] { new Texture(), new Texture(), new Texture() };
		car.AddComponent<Gofront>();
		return car;
	}

	static GameObject Hammer (GameObject tile) {
		GameObject hammer = Make("Hammerobstacle", tile, 0f, 30f, "obstacle2", false);
		Box(hammer, 2f, 2f);
		GameObject monster = Make("Monster", hammer);
		monster.AddComponent<AudioSource>();
		Obstaclehammermon mon = Blank(monster.AddComponent<Obstaclehammermon>());
		mon.weapon = Clips(Make("Hammer", monster), 0.5f, "snowmanattack1");
		return hammer;
	}

	static GameObject Power (GameObject player, string key, GameObject label) {
		// Hidden until used, 20 ahead of the rider with a 12 by 40 box. Relative to him it covers
		// x from -6 to 6 and z from 0 to 40, so all three lanes.
		GameObject power = Make(key, player, z: 20f, active: false);
		Box(power, 12f, 40f);
		power.AddComponent<ParticleEmitter>();
		Powerattack attack = power.AddComponent<Powerattack>();
		attack.keyname = key;
		attack.attacknolebel = label;
		return power;
	}

	/// <summary>
	/// The position is set after the parent, so x and z are in the parent's frame and scaled by it;
	/// y is always 0.
	/// </summary>
	static GameObject Make (string name, GameObject parent, float x = 0f, float z = 0f, string tag = "Untagged", bool active = true) {
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, 0f, z);
		g.SetActive(active);
		return g;
	}

	/// <summary>A trigger box of that width and length.</summary>
	static BoxCollider Box (GameObject g, float width, float length) {
		// Height is always 2; e.g. Box(car, 2f, 4f) gives a box 2 wide, 2 high and 4 long about
		// the car's position.
		g.transform.localScale = new Vector3(width, 2f, length);
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.isTrigger = true;
		return box;
	}

	static GameObject Clips (GameObject g, float length, params string[] names) {
		Animation anim = g.AddComponent<Animation>();
		foreach (string name in names) { anim.AddClip(name, length); }
		return g;
	}

	/// <summary>Gives each sound of the component a blank clip.</summary>
	static T Blank<T> (T component) {
		// Looks at typeof(T), the type named at the call, and only at its public fields whose type
		// is exactly AudioClip; each gets its own new clip.
		foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.FieldType == typeof(AudioClip))) { f.SetValue(component, new AudioClip()); }
		return component;
	}
}
