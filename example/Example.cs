/*
 * Main moves to the program's folder, calls Build, then hands each line of standard input to Apply
 * and prints the screen once input ends. Apply treats a line's first word as the event and maps it
 * to Host calls, most of which run one or more frames. Build starts from Host.Reset and makes
 * every object through Child, Box (which adds a box collider) and Emitter (which adds a hidden box
 * with particles). It takes templates out of the scene with Host.Prefab, copies them in with
 * Place, and ends with one frame.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's part: builds the scene that a Unity scene file would hold, feeds host events read from
/// standard input, one a line, runs frames and prints the screen.
/// </summary>
public static class Example
{
	static void Main()
	{
		// SpellCast reads Spell.txt from the working directory; the build copies it beside this program.
		Directory.SetCurrentDirectory(AppContext.BaseDirectory);
		Build();
		string line;
		// ReadLine gives null at end of input, which ends the loop. The screen is printed once
		// more afterwards, so input without a show line still gives output.
		while((line = Console.ReadLine()) != null)
		{
			Apply(line);
		}
		Console.Write(Host.Screen());
	}

	public static void Apply(string line)
	{
		// Splitting at most once keeps the rest as one word, so "type a b" gives Host.Type("a b").
		// An empty line gives the single word "", which falls to default. An event with no
		// argument makes words[1] throw IndexOutOfRangeException.
		string[] words = line.Trim().Split(' ', 2);
		try
		{
			switch(words[0])
			{
				// Enum.Parse is case-sensitive here and throws ArgumentException for a name it
				// does not know, which the filter below catches.
				case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
				case "type": Host.Type(words[1]); break;
				case "mouse":
					// "mouse 400 300" gives x 400 and y 300. A missing y throws
					// IndexOutOfRangeException, and a double space yields an empty part that
					// float.Parse rejects with FormatException.
					string[] xy = words[1].Split(' ');
					Host.Mouse(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
					break;
				case "down": Host.Button(0, true); break;
				case "up": Host.Button(0, false); break;
				// A click is a press and a release, one frame each, so the button counts as just
				// pressed on the first of the two frames only.
				case "click": Host.Button(0, true); Host.Button(0, false); break;
				case "rclick": Host.Button(1, true); Host.Button(1, false); break;
				// Seconds become whole frames of Host.step 0.02. "wait 1" runs 50 frames, while
				// "wait 0.01" rounds 0.5 to the even 0 and runs none.
				case "wait": Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
				case "show": Console.Write(Host.Screen()); break;
				default: throw new FormatException();
			}
		}
		catch(Exception e) when(e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			// Only malformed lines are skipped this way. An exception of any other type is not
			// caught here and ends the program.
			Console.WriteLine("unknown event, skipped: " + line);
		}
	}

	// The camera shows 20 units from the screen's centre to its top edge: 15 px a unit, world
	// (0, 0) at pixel (400, 300), x to the right and z up the screen.
	public static void Build()
	{
		// Reset empties the scene, coroutines, played sounds, frame count and held buttons, so
		// Build starts from nothing.
		Host.Reset();
		Texture fire = new Texture("Fire"), water = new Texture("Water"), lightning = new Texture("Lightning");
		AudioClip normal = new AudioClip("Normal"), graveyard = new AudioClip("Graveyard");

		// The ground's top is at y 0. The gap across z -1..1 is open from x 10 to 20 only.
		Box("Ground", null, new Vector3(0, -0.5f, -10.5f), new Vector3(40, 1, 19), 8, false);
		Box("Ground", null, new Vector3(0, -0.5f, 10.5f), new Vector3(40, 1, 19), 8, false);
		// The slabs centred at z -10.5 and 10.5, each 19 deep, span z -20..-1 and 1..20. This
		// piece, 10 wide at x 15, fills z -1..1 for x 10..20.
		Box("Ground", null, new Vector3(15, -0.5f, 0), new Vector3(10, 1, 2), 8, false);
		// Layers 8 and 9 are the two layers that the ray masks of AimerScript and BuildNavMesh
		// accept as ground. This block's top is at y 0.5, its centre of 0.25 plus half its height
		// of 0.5.
		Box("Raised Ground", null, new Vector3(-15, 0.25f, 11), new Vector3(6, 0.5f, 6), 9, false);
		// With the default cell size of 1, a size of 40 gives a 40 by 40 grid centred on this
		// object's position, as wide as the ground.
		new GameObject("NavMesh").AddComponent<BuildNavMesh>().size = 40;

		GameObject camera = Child("Main Camera", null, new Vector3(0, 50, 0));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 20;
		AudioSource ambient = camera.AddComponent<AudioSource>();
		ambient.clip = normal;
		ambient.Play();
		EnvironmentSound environment = camera.AddComponent<EnvironmentSound>();
		environment.soundNormal = normal;
		environment.soundGraveyard = graveyard;
		environment.fadeSpeed = 0.5f;
		camera.AddComponent<LootToolTip>().heightAboveObject = 1;
		camera.AddComponent<GUIOverlay>();
		camera.AddComponent<AimerScript>();

		GameObject spell = Child("Spell Object", null, Vector3.zero);
		SpellObjectScript spellScript = spell.AddComponent<SpellObjectScript>();
		spellScript.Fire_Tex = fire;
		spellScript.Water_Tex = water;
		spellScript.Lightning_Tex = lightning;
		Material spellMaterial = spellScript.Spell_Mat = new Material("Spell");
		GameObject strike = Child("Strike", spell, Vector3.zero);
		foreach(string element in new[] { "Fire", "Water", "Lightning" })
		{
			Emitter(element, strike, Vector3.zero, new Vector3(3, 4, 3));
		}
		strike.SetActive(false);
		GameObject cone = Emitter("Cone", spell, new Vector3(0, 0, 4), new Vector3(4, 4, 8));
		cone.AddComponent<Renderer>().sharedMaterial = spellMaterial;
		AudioSource coneSound = cone.AddComponent<AudioSource>();
		coneSound.clip = new AudioClip("Cone");
		coneSound.isPlaying = true;
		Emitter("AOE", spell, Vector3.zero, new Vector3(10, 6, 10)).AddComponent<Renderer>().sharedMaterial = spellMaterial;
		// Prefab takes the spell and each of its parts out of the scene, so none of them runs or
		// shows until Instantiate copies them back.
		Host.Prefab(spell);

		GameObject healthBar = new GameObject("Health Bar");
		healthBar.AddComponent<GUITexture>();
		healthBar.AddComponent<HealthBars>();
		Host.Prefab(healthBar);
		GameObject combatText = new GameObject("Combat Text");
		combatText.AddComponent<GUIText>();
		combatText.AddComponent<CombatText>();
		Host.Prefab(combatText);
		GameObject enemy = Box("Enemy", null, Vector3.zero, new Vector3(1, 2, 1), 0, false);
		// With the centre raised by 1, the 2-high box spans y 0..2 above the object's position, so
		// a copy placed at y 0 stands on the ground's top.
		enemy.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
		EnemyStats stats = enemy.AddComponent<EnemyStats>();
		stats.hpBar = healthBar;
		stats.GuiText = combatText;
		stats.Enemy = enemy;
		stats.attackRange = 3;
		enemy.AddComponent<EnemyMovement>();
		enemy.AddComponent<EnemySeeker>();
		Host.Prefab(enemy);

		GameObject healthDrink = Drink("Health Drink"), manaDrink = Drink("Mana Drink");
		GameObject healthPotion = Potion("Health Potion", true), manaPotion = Potion("Mana Potion", false);

		GameObject guy = Box("Guy", null, new Vector3(-5, 1, -8), new Vector3(1, 2, 1), 0, false);
		guy.tag = "Player";
		guy.AddComponent<Movement>();
		PlayerOnTerrain onTerrain = guy.AddComponent<PlayerOnTerrain>();
		onTerrain.raycastHeight = 5;
		onTerrain.raycastLength = 20;
		onTerrain.extraHeight = 1;
		guy.AddComponent<PlayerStats>().Enemy = enemy;
		SpellCast spellCast = guy.AddComponent<SpellCast>();
		spellCast.Q_ID = "1";
		spellCast.W_ID = "2";
		spellCast.E_ID = "3";
		spellCast.R_ID = "4";
		spellCast.spellHeight = 1;
		spellCast.Spell_Prefab = spell;
		// Only the Cone aimer is a child of the player, so it moves with him. AimerScript moves
		// the Strike aimer to the mouse point itself.
		spellCast.Cone_Aimer = Child("Cone Aimer", guy, guy.transform.position);
		spellCast.Strike_Aimer = Child("Strike Aimer", null, Vector3.zero);
		spellCast.Ball_Aimer = Child("Ball Aimer", null, Vector3.zero);
		foreach(GameObject aimer in new[] { spellCast.Cone_Aimer, spellCast.Strike_Aimer, spellCast.Ball_Aimer })
		{
			aimer.SetActive(false);
		}
		Inventory inventory = guy.AddComponent<Inventory>();
		inventory.maxPotions = 3;
		inventory.numHealthPotions = 2;
		inventory.numManaPotions = 2;
		inventory.healthDrinkPrefab = healthDrink;
		inventory.manaDrinkPrefab = manaDrink;

		Place(enemy, "Enemy", new Vector3(-5, 0, 8));
		Place(healthPotion, "Health Potion", new Vector3(-8, 0, -12));
		Place(manaPotion, "Mana Potion", new Vector3(-2, 0, -12));

		// Layer 2 is never hit by a raycast, so trigger zones, potions and spell parts do not
		// block the mouse ray or the grid's rays down to the ground.
		HealingShrine shrine = Box("Healing Shrine", null, new Vector3(5, 0, -15), new Vector3(3, 4, 3), 2, true).AddComponent<HealingShrine>();
		shrine.healingPrefab = healthPotion;
		shrine.delayTime = 2;

		GameObject brazier = Box("Brazier", null, new Vector3(-15, 0, -10), new Vector3(1.5f, 3, 1.5f), 0, false);
		brazier.GetComponent<BoxCollider>().center = new Vector3(0, 1.5f, 0);
		SetOnFire setOnFire = brazier.AddComponent<SetOnFire>();
		setOnFire.allowsLightning = true;
		// Child sets the position after parenting, so these are world positions. The fire sits at
		// y 3, the top of the brazier's 3-high box, whose centre was raised by 1.5.
		GameObject fire1 = Child("Fire1", brazier, new Vector3(-15, 3, -10));
		GameObject innerCore = Child("InnerCore", fire1, fire1.transform.position);
		innerCore.AddComponent<ParticleEmitter>().emit = false;
		innerCore.AddComponent<AudioSource>().clip = new AudioClip("Fire");
		Child("OuterCore", fire1, fire1.transform.position).AddComponent<ParticleEmitter>().emit = false;
		Child("smoke", fire1, fire1.transform.position).AddComponent<ParticleEmitter>().emit = false;
		GameObject pointLight = Child("Point Light", brazier, new Vector3(-15, 4, -10));
		pointLight.AddComponent<Light>().intensity = 0;
		FireLight fireLight = pointLight.AddComponent<FireLight>();
		fireLight.minIntensity = 1;
		fireLight.maxIntensity = 3;
		fireLight.flickerSpeed = 2;
		fireLight.timeBeforeOn = 0.5f;
		fireLight.isFlickering = true;
		setOnFire.NormalObject = Child("Brazier Model", brazier, brazier.transform.position);
		setOnFire.DamagedObject = Child("Brazier Damaged Model", brazier, brazier.transform.position);
		setOnFire.DamagedObject.SetActive(false);

		// Each 8-wide zone at x 12 covers x 8..16. One covers z 8..16 and the other z -16..-8.
		Box("Graveyard Zone", null, new Vector3(12, 0, 12), new Vector3(8, 6, 8), 2, true).AddComponent<SoundTrigger>().nameOfTrack = "Graveyard";
		Box("Normal Zone", null, new Vector3(12, 0, -12), new Vector3(8, 6, 8), 2, true).AddComponent<SoundTrigger>().nameOfTrack = "Normal";

		// The scene's first frame: every script starts.
		Host.Frame();
	}

	static GameObject Child(string name, GameObject parent, Vector3 position)
	{
		GameObject child = new GameObject(name);
		if(parent != null)
		{
			child.transform.parent = parent.transform;
		}
		child.transform.position = position;
		return child;
	}

	static GameObject Box(string name, GameObject parent, Vector3 position, Vector3 size, int layer, bool trigger)
	{
		GameObject box = Child(name, parent, position);
		box.layer = layer;
		BoxCollider collider = box.AddComponent<BoxCollider>();
		collider.size = size;
		collider.isTrigger = trigger;
		return box;
	}

	// A spell part, hidden until the spell shows it; its particles reach as far as its collider.
	static GameObject Emitter(string name, GameObject parent, Vector3 position, Vector3 reach)
	{
		// Spell parts are solid boxes, not triggers, so they get trigger messages only from boxes
		// that are triggers themselves.
		GameObject emitter = Box(name, parent, position, reach, 2, false);
		emitter.AddComponent<ParticleEmitter>();
		emitter.SetActive(false);
		return emitter;
	}

	static GameObject Drink(string name)
	{
		GameObject drink = new GameObject(name);
		drink.AddComponent<Light>().intensity = 2;
		LightDestroyTimed timed = drink.AddComponent<LightDestroyTimed>();
		timed.isActive = true;
		timed.fadeIn = true;
		timed.fadeOut = true;
		timed.timeUntilDestroyed = 1;
		timed.fadeOutSpeed = 2;
		Host.Prefab(drink);
		return drink;
	}

	static GameObject Potion(string name, bool isHealth)
	{
		PotionPickup pickup = Box(name, null, Vector3.zero, new Vector3(1, 1, 1), 2, true).AddComponent<PotionPickup>();
		pickup.isHealth = isHealth;
		pickup.myboxWidth = 100;
		pickup.myboxHeight = 20;
		pickup.myboxText = name;
		pickup.potionPickupSound = new AudioClip("Pickup");
		Host.Prefab(pickup.gameObject);
		return pickup.gameObject;
	}

	static void Place(GameObject prefab, string name, Vector3 position)
	{
		UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity).name = name;
	}
}
