/*
 * Drives the game's scripts from typed commands: Main reads lines from standard input and hands
 * them to Command, which sets the engine's input fields, runs frames and prints what it finds. A
 * loaded scene is rebuilt in code: scene index 2 becomes the shop and index 3 a mission whose
 * enemies depend on the saved "level" preference. BuildMission keeps the player, its head and the
 * weapon controller in fields so that Aim can turn them later. Add fills a script's empty public
 * art fields with named blanks. Set writes fields by name, so one soldier builder serves several
 * script types.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It puts each scene together in code out of the game's scripts,
/// with blank placeholder art, runs frames and takes typed commands; what happens comes from the
/// scripts.
/// </summary>
public class Host
{
	/// <summary>
	/// Set by BuildMission and null until a mission has been built, which is why Aim checks head
	/// before using them.
	/// </summary>
	GameObject player, head;
	WeaponController weapons;

	public static void Main()
	{
		Host host = new Host(Console.Out);
		string line;
		// Reading stops at end of input, where ReadLine returns null.
		while ((line = Console.ReadLine()) != null)
			host.Command(line);
	}

	public Host(TextWriter output)
	{
		// Reset clears the scene, preferences, time and mouse buttons, so a new Host starts a
		// fresh run that writes to the given output.
		Engine.Reset(output);
	}

	// Every command runs at least one frame.
	public void Command(string line)
	{
		// Empty entries are dropped, so "level  3" with two spaces still gives the two words level
		// and 3.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string arg = words.Length > 1 ? words[1] : null;
		// arg is only the second word; name joins every word after the command, so "show Savage
		// 110 BA" looks up the object named Savage 110 BA.
		string name = words.Length > 1 ? string.Join(" ", words, 1, words.Length - 1) : null;
		switch (words[0])
		{
			// The level is saved before Load because BuildMission reads it back from PlayerPrefs.
			// timeScale goes back to 1 because at 0 Engine.Frame skips FixedUpdate and physics.
			// Number truncates, so "level 3.7" gives 3, and float.Parse throws when the argument
			// is missing.
			case "level": PlayerPrefs.SetInt("level", (int)Number(arg)); Time.timeScale = 1; Load(3); break;
			case "shop": Load(2); break;
			// Needs a key and a number after the command; the number is truncated to int.
			case "prefs": PlayerPrefs.SetInt(arg, (int)Number(words[2])); break;
			case "tap":
				// The click goes to the centre of the last button drawn with that style in the
				// previous frame; this frame takes it, and the frame after the switch runs with
				// click cleared.
				Engine.click = Engine.ButtonCentre(arg);
				if (Engine.click == null) Engine.Print("No button " + arg + " on the screen");
				Frame();
				break;
			// Ignores its argument and always feeds Escape, which lasts one frame because Frame
			// clears key afterwards.
			case "key": Engine.key = KeyCode.Escape; break;
			case "aim": Aim(name); break;
			// Holds the left button for exactly one frame; the frame after the switch then runs
			// with it up.
			case "fire": Engine.mouse[0] = true; Frame(); Engine.mouse[0] = false; break;
			// The right button stays held across later frames until zoom is given any word other
			// than on.
			case "zoom": Engine.mouse[1] = arg == "on"; break;
			case "scroll": Engine.scroll = Number(arg); break;
			// At 60 frames a second, "wait 2" gives 120 frames: this loop runs 119 and the Frame
			// after the switch makes the 120th. "wait 0" or less still runs that one frame.
			case "wait": for (int i = (int)Math.Round(Number(arg) * 60); i > 1; i--) Frame(); break;
			case "show": break;
			// Prints and returns without running a frame.
			default: Engine.Print("Unknown command: " + line); return;
		}
		// show runs this frame before printing, so drawn holds what the newest OnGUI produced.
		Frame();
		if (words[0] == "show")
			Show(name);
	}

	static float Number(string text)
	{
		// Invariant culture, so 0.5 parses the same under any machine locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	void Frame()
	{
		Engine.Frame();
		// A scene loaded after the frame runs its first frame at once, so its screen is there.
		while (Engine.pendingLevel >= 0)
		{
			Load(Engine.pendingLevel);
			Engine.Frame();
		}
	}

	void Load(int index)
	{
		Engine.Load(index);
		Engine.Print("Loaded scene " + Application.scenes[index]);
		// Any index other than 2 or 3 leaves the scene empty after the engine has cleared it.
		if (index == 2)
			BuildShop();
		else if (index == 3)
			BuildMission(PlayerPrefs.GetInt("level"));
		else
			Engine.Print("The " + Application.scenes[index] + " scene is not part of this project: the scene is empty");
	}

	void Show(string name)
	{
		if (name != null)
		{
			List<GameObject> all = Engine.scene.FindAll(o => o.name == name);
			if (all.Count == 0)
				Engine.Print("No object " + name);
			// Objects that share a name get a line each, for example every Waypoint.
			foreach (GameObject g in all)
			{
				Animation a = g.GetComponent<Animation>();
				AudioSource s = g.GetComponent<AudioSource>();
				Camera c = g.GetComponent<Camera>();
				Engine.Print(name + ": " + (g.activeInHierarchy ? "active" : "inactive") + " at " + g.transform.position + ", facing " + g.transform.forward
					+ (a != null ? ", animation " + a.playing : "") + (s != null ? ", sound " + (s.isPlaying ? "playing" : "stopped") : "")
					+ (g.collider != null ? ", collider " + (g.collider.enabled ? "on" : "off") : "")
					+ (c != null ? ", field of view " + c.fieldOfView.ToString("0.##", CultureInfo.InvariantCulture) : ""));
			}
			return;
		}
		// Without a name it lists what OnGUI drew last frame: labels with their text (newlines
		// shown as \n) and style, buttons with their style, and anything else with its texture.
		// After that come the player's figures.
		foreach (Engine.Drawn d in Engine.drawn)
			Engine.Print(d.kind + " " + (d.kind == "label" ? "\"" + d.text.Replace("\n", "\\n") + "\" " + d.style : d.kind == "button" ? d.style : d.texture) + " " + d.rect);
		Engine.Print(string.Format(CultureInfo.InvariantCulture, "health {0:0.##} vest {1:0.##} kills {2}/{3} cash {4} timescale {5}",
			PlayerHealth.Health, PlayerHealth.VestHealth, DeathCounter.DeadSoldier, DeathCounter.KillEnemy, PlayerPrefs.GetInt("cash"), Time.timeScale));
	}

	// Turns the player, its head and its weapons toward the object.
	void Aim(string name)
	{
		GameObject target = Engine.scene.Find(o => o.name == name);
		if (target == null || !head)
		{
			Engine.Print("Nothing to aim at: " + name);
			return;
		}
		// The direction is taken from the head, not from the player's feet, and the same pitch
		// goes onto the player. Every weapon in weapons.weapons is turned, inactive ones included.
		Quaternion look = Quaternion.LookRotation(target.transform.position - head.transform.position);
		player.transform.rotation = head.transform.rotation = look;
		foreach (GameObject w in weapons.weapons)
			w.transform.rotation = look;
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static GameObject Hidden(string name)
	{
		GameObject g = Make(name);
		g.SetActive(false);
		return g;
	}

	static GameObject Body(GameObject g, float radius, bool trigger)
	{
		// The radius is what Engine.PhysicsStep compares: two colliders meet when their centres
		// are closer than the sum of their radii, and a trigger on either side sends
		// OnTriggerEnter instead of OnCollisionEnter.
		Collider c = g.AddComponent<Collider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return g;
	}

	// Adds a script with blank placeholder art: each texture, style and sound named after its field.
	static T Add<T>(GameObject g) where T : Component, new()
	{
		T c = g.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Fields that the script's own initializer already set are kept.
			if (f.GetValue(c) != null)
				continue;
			// Matching is by exact field type, so fields of any other type stay null.
			if (f.FieldType == typeof(Texture)) f.SetValue(c, new Texture { name = f.Name });
			if (f.FieldType == typeof(Texture2D)) f.SetValue(c, new Texture2D(64, 64) { name = f.Name });
			if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle { name = f.Name });
			if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
			// An AudioClip[] field gets a one-element array whose clip carries the field's name.
			if (f.FieldType == typeof(AudioClip[])) f.SetValue(c, new[] { new AudioClip { name = f.Name } });
		}
		return c;
	}

	static void Set(object script, string field, object value)
	{
		// Only public fields are found; a script that lacks the field is skipped silently, so
		// Soldiers can pass the same names to every script type.
		FieldInfo f = script.GetType().GetField(field);
		if (f != null)
			f.SetValue(script, value);
	}

	void BuildShop()
	{
		GameObject g = Make("Shop");
		g.AddComponent<AudioSource>();
		Shop shop = Add<Shop>(g);
		shop.originalWidth = 1024;
		shop.originalHeight = 768;
	}

	void BuildMission(int level)
	{
		GameObject gui = Make("GUI");
		GUI_Controller controller = Add<GUI_Controller>(gui);
		controller.MapCamera = Hidden("MapCamera");
		controller.MapCamera.AddComponent<Camera>();
		gui.AddComponent<AudioSource>();
		Add<DeathCounter>(gui);
		Add<PlayerHealth>(gui);
		Add<GoogleMobileAdsDemoScript>(gui);
		GameObject music = Make("Music");
		music.AddComponent<AudioSource>().Play();
		Add<StopAudio>(music);
		GameObject noise = Make("BattleNoise");
		noise.AddComponent<AudioSource>();
		Add<StopGunFire>(noise);

		player = Make("Player");
		Add<FPSInputController>(player);
		// Tagged MainCamera and parented to the player, so it moves with it; the weapons hang off
		// the head in turn.
		head = Make("Head", 0, 1.6f, 0, "MainCamera");
		head.AddComponent<Camera>();
		head.transform.parent = player.transform;
		weapons = Add<WeaponController>(player);
		// Engine.Prefab takes the bullet back out of the scene, so it gets no frames itself and
		// only its copies run.
		GameObject bullet = Engine.Prefab(Body(Make("Bullet", 0, 0, 0, "Bullet"), 0.1f, true));
		Add<GenericBullet>(bullet);
		Add<AS_Bullet>(bullet);
		bullet.layer = 2;
		GameObject missile = Engine.Prefab(Body(Make("Missile", 0, 0, 0, "Missile"), 0.5f, false));
		missile.AddComponent<Rigidbody>().useGravity = false;
		Add<Explosive>(missile);
		Add<MissileGuidance>(missile);
		GameObject flash = Engine.Prefab(Make("MuzzleFlash"));
		// The last name is the rocket launcher, which fires the locked-on missile without zoom;
		// the other five fire raycast bullets. Only the first weapon starts active.
		string[] names = { "M24", "M40", "Savage 110 BA", "SRS 99-S5", "XM2010", "Rocket Launcher" };
		weapons.weapons = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			bool rocket = i == names.Length - 1;
			GameObject g = weapons.weapons[i] = Make(names[i], 0, 1.6f, 0);
			g.transform.parent = head.transform;
			Weapon w = Add<Weapon>(g);
			w.Head = head;
			w.MuzzleFlashPrefab = flash;
			w.weaponType = rocket ? Weapon.WeaponType.MissileLauncher : Weapon.WeaponType.Pistol;
			w.ammoType = rocket ? Weapon.AmmoType.Projectile : Weapon.AmmoType.Raycast;
			w.BulletPrefab = rocket ? missile : bullet;
			w.zoomable = !rocket;
			w.lockTarget = rocket;
			w.enemyTags = new[] { "Enemy" };
			g.SetActive(i == 0);
		}
		Spawner1 spawner = Add<Spawner1>(Make("Spawner", 0, 0, 60));
		spawner.prefab = Engine.Prefab(Make("Crate", 0, 0, 0, "Respawn"));
		spawner.maxAmount = 5;
		spawner.maxInterval = 5;
		spawner.maxRadius = 20;

		// A level outside 1 to 12 builds the shared objects and no enemies.
		switch (level)
		{
			case 1: Soldiers<Petrolling_Soldier>(4, 0); break;
			case 2:
				EnemyController troops = Add<EnemyController>(Make("EnemyController"));
				List<GameObject> soldiers = Soldiers<Petrolling_Soldier>(10, 0);
				// Soldiers 3 to 10 go into the Troop3 to Troop10 fields and start inactive, so
				// only the first two are out at first.
				for (int i = 2; i < 10; i++)
				{
					Set(troops, "Troop" + (i + 1), soldiers[i]);
					soldiers[i].SetActive(false);
				}
				break;
			case 3:
				Soldiers<Tower_Soldier>(3, 8);
				HeliScheduler scheduler = Add<HeliScheduler>(Make("HeliScheduler"));
				scheduler.AnimHeli = Hidden("TransportHeli");
				Add<HeliAnimation>(scheduler.AnimHeli).Piolet = Make("Pilot").transform;
				Add<HeliBlade>(scheduler.AnimHeli);
				scheduler.AnimationCamera = Hidden("AnimationCamera");
				scheduler.AnimationCamera.AddComponent<Camera>();
				break;
			case 4: Chopper(); break;
			case 5:
				Soldiers<Petrolling_Soldier>(7, 0);
				Add<LvlFiveEnemy>(Make("LvlFiveEnemy"));
				Tank();
				break;
			case 6: Tank(); Add<LvlSixController>(Make("LvlSixController")); break;
			case 7: Chopper(); Tank(); Add<LvlSixController>(Make("LvlSixController")); break;
			case 8: Soldiers<Terrorist>(4, 0); break;
			case 9: Soldiers<Terrorist>(4, 0); break;
			case 10: Soldiers<Terrorist>(6, 0); break;
			case 11: Fighters(1); break;
			case 12: Fighters(2); break;
		}
	}

	GameObject Enemy(string name, float x, float y, float z, float radius, bool trigger)
	{
		// Tagged Enemy, which matches every weapon's enemyTags.
		GameObject g = Body(Make(name, x, y, z, "Enemy"), radius, trigger);
		g.AddComponent<AudioSource>();
		g.AddComponent<Animation>();
		return g;
	}

	// A row in front of the player, each soldier facing along its own square of waypoints, and a post closer in.
	List<GameObject> Soldiers<T>(int count, float height) where T : MonoBehaviour, new()
	{
		List<GameObject> all = new List<GameObject>();
		for (int i = 0; i < count; i++)
		{
			// Soldiers are spaced 8 apart in x, centred on 0, and alternate between z 40 and 46;
			// with a count of 4, x is -12, -4, 4 and 12.
			float x = (i - (count - 1) / 2f) * 8, z = 40 + i % 2 * 6;
			GameObject s = Enemy("Soldier" + (i + 1), x, height, z, 1, false);
			Add<Hit_Body>(s);
			T script = Add<T>(s);
			Set(script, "myTransform", s.transform);
			Set(script, "player", player.transform);
			Set(script, "MapIcon", Make("MapIcon" + (i + 1)));
			Set(script, "Nozzle", Hidden("Nozzle" + (i + 1)));
			// The corners run from x to x+6 and from z to z+8, starting at the far left corner.
			Set(script, "starttarget", Make("Waypoint", x, 0, z + 8).transform);
			Set(script, "target2", Make("Waypoint", x + 6, 0, z + 8).transform);
			Set(script, "target3", Make("Waypoint", x + 6, 0, z).transform);
			Set(script, "target4", Make("Waypoint", x, 0, z).transform);
			// The post sits at half the soldier's x, 20 in front of the player.
			Set(script, "FinalTarget", Make("Post" + (i + 1), x / 2, 0, 20).transform);
			all.Add(s);
		}
		return all;
	}

	void Chopper()
	{
		// Starts at (-60, 30, 80) with a trigger of radius 4; HeliMove flies it to the hover point
		// at (0, 25, 60).
		GameObject heli = Enemy("Chopper", -60, 30, 80, 4, true);
		heli.AddComponent<Rigidbody>().useGravity = false;
		Add<HeliMove>(heli).Target = Make("HoverPoint", 0, 25, 60).transform;
		Heli_Hit hits = Add<Heli_Hit>(heli);
		hits.EnemyInHeli = Make("Gunner", -60, 30, 80).transform;
		hits.EnemyInHeli.gameObject.AddComponent<Animation>();
		hits.player = player.transform;
		hits.EnemyNav = Make("ChopperMapIcon");
		hits.HeliShoot = Hidden("HeliShoot");
		Explosion explosion = Add<Explosion>(heli);
		explosion.explosion = Engine.Prefab(Make("ExplosionEffect"));
		explosion.Fire = Make("ChopperFire");
		Add<HeliBlade>(Make("ChopperBlades", -60, 32, 80));
	}

	void Tank()
	{
		GameObject tank = Body(Make("Tank", 20, 0, 50, "Enemy"), 3, true);
		tank.AddComponent<AudioSource>();
		AnimateTank drive = Add<AnimateTank>(tank);
		drive.myTransform = tank.transform;
		drive.Target = Make("TankTarget", 5, 0, 20).transform;
		drive.Fire = Make("TankFire");
		GameObject camera = Make("TankCamera", 35, 6, 35);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>().Play();
		Add<CameraLook>(camera).Tank = tank.transform;
		GameObject turret = Make("Turret", 20, 2, 50);
		Turrent gun = Add<Turrent>(turret);
		gun.AnimCam2 = camera.transform;
		gun.myTransform = turret.transform;
		gun.Player = player.transform;
		gun.Firing = Make("TankFiring");
	}

	// The fighters fly in along x toward the fire zone around the player.
	void Fighters(int count)
	{
		// A trigger of radius 60 around the origin, where the player stands.
		Add<FighterHeliFirePosition>(Body(Make("FireZone"), 60, true));
		for (int i = 0; i < count; i++)
		{
			// Each later fighter starts 40 farther out in x and 20 less in z: with two fighters,
			// at (-150, 15, 10) and (-190, 15, -10).
			GameObject fighter = Enemy("Fighter" + (i + 1), -150 - 40 * i, 15, 10 - 20 * i, 5, false);
			fighter.AddComponent<Rigidbody>();
			Add<FighterHeli>(fighter).Fire = Make("FighterFire" + (i + 1));
			GameObject blades = Make("FighterBlades" + (i + 1), -150 - 40 * i, 17, 10 - 20 * i);
			blades.AddComponent<AudioSource>();
			Add<FHeliBlades>(blades);
		}
	}
}
