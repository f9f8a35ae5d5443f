/*
 * Builds, in code, every scene and prefab that the game's scripts find by name or tag, and fills
 * each script's inspector fields with placeholder textures, fonts, clips and other prefabs. Start
 * resets the host and makes all prefabs into static fields. It then registers one builder per
 * scene and loads MainMenu; each builder runs later and reads those fields. MakePrefabs builds the
 * leaves first (popup text, coins, effects, explosion, arrows) so that enemies, the store and
 * GameControl can hold them. Each scene starts with a GameOverhead listing GameControl and Main
 * Camera, then adds its door and other pieces from the pack's door and spawn rows.
 */
using System;
using UnityEngine;

/// <summary>
/// Does the engine's part that the editor would: builds the scenes and prefabs the scripts look
/// up, by their exact names and tags, with blank placeholder art (1 x 1 textures, empty fonts and
/// clips). Inspector values the scripts do not hold (costs, coin values, an enemy's life) are
/// placeholders set here, where the prefab is made.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Enemy hit zones go on layer 8 and terrain is layer 9. Prefabs turn these into masks by
	/// shifting: 1 &lt;&lt; 8 = 256 for enemies and 1 &lt;&lt; 9 = 512 for terrain.
	/// </summary>
	public const int EnemyLayer = 8, TerrainLayer = 9;
	/// <summary>
	/// Scene names by pack index. Levels[i] is built from spawns[i] and doors[i], so the three
	/// arrays must keep one order and seven entries each, with Endless as pack 6.
	/// </summary>
	public static readonly string[] Levels = { "Shore", "Forest", "Bridge", "Town", "Cliff", "Castle", "Endless" };

	// Level packs' spawn rows, copied from EnemyCreatorScript, so the doors and waypoints sit on their paths.
	static readonly Vector3[][] spawns = {
		new[] { new Vector3(105.67f, 17.61f, 43.1f), new Vector3(87.2f, 17.61f, 35.83f), new Vector3(69, 17.61f, 34.16f) },
		new[] { new Vector3(103.22f, 0, 109.67f), new Vector3(100.22f, 0, 109.67f), new Vector3(106.22f, 0, 109.67f) },
		new[] { new Vector3(91.52f, 19.71f, 47.1f), new Vector3(90.12f, 19.71f, 45.9f), new Vector3(88.98f, 19.71f, 44.75f) },
		new[] { new Vector3(298.36f, 0, 192.44f), new Vector3(278.0f, 0, 207.3f), new Vector3(267.9f, 0, 224.85f) },
		new[] { new Vector3(5.14f, 9.88f, 13.788f), new Vector3(2.55f, 8.27f, 5.583f), new Vector3(4.04f, 8.27f, -3.41f) },
		new[] { new Vector3(87.54f, 0.41f, 79), new Vector3(90.5f, 0.41f, 47.23f), new Vector3(90.5f, 0.41f, 44.6f) },
		new[] { new Vector3(7.41f, 3, 44.74f), new Vector3(7.41f, 3f, 29.8f), new Vector3(7.41f, 3f, 15.4f) },
	};

	// Where each pack's door stands on the ground: in view of the pack's camera, past its glue trap
	// as seen from the middle spawn point.
	static readonly Vector3[] doors = {
		new Vector3(65.5f, 20.7f, 63.7f), new Vector3(104.7f, 0.3f, 91.2f), new Vector3(59.4f, 19.8f, 63.2f),
		new Vector3(302.2f, 0.8f, 207.3f), new Vector3(15, 9.1f, 10), new Vector3(74.8f, 0, 48.8f), new Vector3(22, 3, 40),
	};

	/// <summary>
	/// The menu camera's pose, used only to place the menu's signs and title in its view: offsets
	/// are rotated by this rotation and added to this position.
	/// </summary>
	static readonly Vector3 menuCameraPosition = new Vector3(40.6f, 34.7f, 34.24f);
	static readonly Quaternion menuCameraRotation = Quaternion.Euler(13.6f, 26, 0);

	/// <summary>
	/// Set by MakePrefabs and read later by the scene builders and the enemy and menu wiring, so
	/// MakePrefabs must run before any scene loads.
	/// </summary>
	static GameObject gameControlPrefab, mainCameraPrefab, popupTextPrefab, skeletonDiePrefab, pointingHandPrefab, enemyTargetLightPrefab;

	/// <summary>The start: a fresh engine, this data folder and platform, the scenes, then MainMenu.</summary>
	public static void Start(string dataPath, RuntimePlatform platform) {
		// Reset comes before every other step, so the data path, platform, prefabs and scenes all
		// go into the fresh engine.
		Host.Reset();
		Host.DataPath = dataPath;
		Host.Platform = platform;
		// Prefabs are made before any scene is registered or loaded, because the builders read the
		// static prefab fields.
		MakePrefabs();
		Host.AddScene("MainMenu", BuildMainMenu);
		for (int i = 0; i < Levels.Length; i++) {
			// The copy is needed because a for loop shares one i across iterations. A lambda that
			// captured i directly would see i = 7 once the loop ends and index past the end of
			// spawns and doors.
			int pack = i;
			Host.AddScene(Levels[i], () => BuildLevel(pack));
		}
		// Only MainMenu is loaded here; each level is built only when its name is loaded later.
		Host.Load("MainMenu");
	}

	/// <summary>
	/// Every texture is a 1 x 1 placeholder told apart only by its name, which the GUI stub records
	/// as a control's text when the texture is drawn.
	/// </summary>
	static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }
	static Texture2D[] Texs(string name, int count) {
		Texture2D[] textures = new Texture2D[count];
		// Names get an index suffix, so Texs("shoreIcons", 3) gives shoreIcons[0], shoreIcons[1]
		// and shoreIcons[2].
		for (int i = 0; i < count; i++) textures[i] = Tex(name + "[" + i + "]");
		return textures;
	}
	static AudioClip Sound(string name) { return new AudioClip { name = name }; }
	static Font Font(string name) { return new Font { name = name }; }

	static GameObject Child(GameObject parent, string name, Vector3 localPosition) {
		GameObject go = Host.Child(parent, name);
		go.transform.localPosition = localPosition;
		return go;
	}
	/// <summary>
	/// Scene objects are placed at world positions. Only visible ones get a MeshRenderer, so
	/// invisible ones serve as markers or trigger volumes.
	/// </summary>
	static GameObject Make(string name, Vector3 position, Vector3 scale, bool visible) {
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.transform.localScale = scale;
		if (visible) go.AddComponent<MeshRenderer>();
		return go;
	}
	static BoxCollider Box(GameObject go, Vector3 size, Vector3 center, bool trigger) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.center = center;
		box.isTrigger = trigger;
		return box;
	}
	/// <summary>
	/// A prefab with nothing but a MeshRenderer, for effects and props that get no script here.
	/// </summary>
	static GameObject Plain(string name) { return Host.Prefab(name, go => go.AddComponent<MeshRenderer>()); }

	/// <summary>
	/// Drops the height so that directions built from the result stay horizontal; the door's facing
	/// and the turn points' side offset rely on this.
	/// </summary>
	static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }

	static void MakePrefabs() {
		// Prefabs are made in dependency order. Popup text, coins, effects, the explosion and
		// arrows come before the enemies, shields, traps and store that hold them. GameControl
		// comes last because it holds nearly all of them.
		popupTextPrefab = Host.Prefab("PopupText", go => {
			go.AddComponent<PopupTextScript>();
			go.AddComponent<TextMesh>();
			go.AddComponent<MeshRenderer>();
		});
		skeletonDiePrefab = Plain("SkeletonDie");
		pointingHandPrefab = Host.Prefab("PointingHand", go => { go.AddComponent<PointingHandScript>(); go.AddComponent<MeshRenderer>(); });
		enemyTargetLightPrefab = Host.Prefab("EnemyTargetLight", go => go.AddComponent<ParticleRenderer>());

		GameObject[] coins = new GameObject[3];
		string[] coinNames = { "BronzeCoin", "SilverCoin", "GoldCoin" };
		int[] coinValues = { 1, 3, 8 };
		for (int i = 0; i < 3; i++) {
			// The builder closes over this copy, not over the shared loop variable i, which is 3
			// once the loop ends. Bronze, silver and gold are worth 1, 3 and 8.
			int value = coinValues[i];
			coins[i] = Host.Prefab(coinNames[i], go => {
				CoinScript coin = go.AddComponent<CoinScript>();
				coin.coinValue = value;
				coin.coinAbsorbAudio = Sound("coinAbsorbAudio");
				go.AddComponent<MeshRenderer>();
			});
		}

		GameObject explosion = Plain("Explosion");
		GameObject[] arrows = new GameObject[4];
		string[] arrowTypes = { "", "Fire", "Ice", "Lightning" };
		for (int i = 0; i < 4; i++) {
			// The plain arrow's type is empty, so its prefab is named Arrow; the others are
			// FireArrow, IceArrow and LightningArrow.
			string type = arrowTypes[i];
			arrows[i] = Host.Prefab(type + "Arrow", go => {
				go.tag = "Arrow";
				ArrowScript arrow = go.AddComponent<ArrowScript>();
				arrow.arrowType = type;
				arrow.enemyColliderLayerMask = 1 << EnemyLayer;
				arrow.terrainLayerMask = 1 << TerrainLayer;
				arrow.explosionPrefab = explosion;
				arrow.arrowHitAudio = Sound("arrowHitAudio");
				arrow.specialArrowHitAudio = Sound("specialArrowHitAudio");
				// Arrows get a Rigidbody without gravity and a solid 0.3 x 0.3 x 1 box, long along
				// local z.
				go.AddComponent<Rigidbody>().useGravity = false;
				Box(go, new Vector3(0.3f, 0.3f, 1), Vector3.zero, false);
				go.AddComponent<MeshRenderer>();
			});
		}

		GameObject[] effects = new GameObject[3];
		string[] effectNames = { "Flame", "Ice", "Lightning" };
		for (int i = 0; i < 3; i++)
			effects[i] = Host.Prefab(effectNames[i], go => { go.AddComponent<DestroyScript>(); go.AddComponent<ParticleEmitter>(); });

		// Enemies are made here because they need the coins and effects just made. EnemyCreator
		// gets them, and the shields, by index below.
		GameObject[] enemies = MakeEnemies(coins, effects);
		GameObject[] shields = new GameObject[5];
		string[] shieldNames = { "WoodShield", "MetalShield", "SilverShield", "BeeShield", "GoldenMetalShield" };
		for (int i = 0; i < 5; i++)
			shields[i] = Host.Prefab(shieldNames[i], go => {
				go.AddComponent<ShieldScript>().popupTextPrefab = popupTextPrefab;
				Box(go, new Vector3(2, 2, 2), Vector3.zero, false);
				go.AddComponent<MeshRenderer>();
			});

		// Arrow packs cost 50 at every level. Upgrades start at 100 and abilities at 150, both
		// doubling per level as Item builds them.
		StoreItems items = new StoreItems();
		GameObject store = Host.Prefab("Store", go => {
			StoreGUIScript s = go.AddComponent<StoreGUIScript>();
			s.agentOrange = Font("agentOrange");
			s.chaChingAudio = Sound("chaChingAudio");
			s.fireArrowsButton = Item<FlamingArrowsButtonScript>("FireArrowsButton", "5 Fire Arrows", 50, false);
			s.iceArrowsButton = Item<IceArrowsButtonScript>("IceArrowsButton", "5 Ice Arrows", 50, false);
			s.lightningArrowsButton = Item<LightingArrowsButtonScript>("LightningArrowsButton", "5 Lightning Arrows", 50, false);
			s.fireArrowsUpgradeButton = Item<FlamingArrowsUpgradeButtonScript>("FireArrowsUpgradeButton", "Fire Upgrade", 100, true);
			s.iceArrowsUpgradeButton = Item<IceArrowsUpgradeButtonScript>("IceArrowsUpgradeButton", "Ice Upgrade", 100, true);
			s.lightningArrowsUpgradeButton = Item<LightingArrowsUpgradeButtonScript>("LightningArrowsUpgradeButton", "Lightning Upgrade", 100, true);
			s.fortifyWallsButton = Item<FortifyWallsButtonScript>("FortifyWallsButton", "Door Health", 100, true);
			s.regenerateWallsButton = Item<HealWallsButtonScript>("RegenerateWallsButton", "Door Regeneration", 100, true);
			s.spikesButton = Item<UpgradeSpikesButtonScript>("SpikesButton", "Spikes", 100, true);
			s.explosiveBarrelButton = Item<UpgradeExplosiveBarrelButtonScript>("ExplosiveBarrelButton", "Explosive Barrels", 100, true);
			s.glueTrapButton = Item<UpgradeGlueTrapButtonScript>("GlueTrapButton", "Glue Trap", 100, true);
			s.moneyGeneratorButton = Item<MoneyGeneratorButtonScript>("MoneyGeneratorButton", "Money Generator", 100, true);
			// Chained assignments hand each ability item both to the store and to items, for
			// AbilityControl.
			s.slowTimeButton = items.slowTime = Item<SlowTimeButtonScript1>("SlowTimeButton", "Slow Time", 150, true);
			s.vortexButton = items.vortex = Item<VortexButtonScript>("VortexButton", "Vortex", 150, true);
			s.confusionButton = items.confusion = Item<ConfusionButtonScript>("ConfusionButton", "Confusion", 150, true);
			s.bombButton = items.bomb = Item<BombButtonScript>("BombButton", "Fire Bomb", 150, true);
			s.doorReviveButton = items.doorRevive = Item<WallReviveButtonScript>("DoorReviveButton", "Door Revive", 150, true);
			s.rapidFireButton = items.rapidFire = Item<RapidFireButtonScript>("RapidFireButton", "Rapid Fire", 150, true);
		});

		GameObject spikes = Host.Prefab("Spikes", go => {
			go.tag = "Spikes";
			go.AddComponent<SpikesScript>();
			Box(go, new Vector3(6, 6, 4), Vector3.zero, true);
			// Three spike children at local x = -2, 0 and 2, inside the 6-wide trigger box.
			for (int i = 0; i < 3; i++) {
				GameObject spike = Child(go, "Spike", new Vector3(i * 2 - 2, 0, 0));
				spike.tag = "Spike";
				spike.AddComponent<MeshRenderer>();
			}
		});
		GameObject barrel = Host.Prefab("ExplosiveBarrel", go => {
			go.tag = "ExplosiveBarrel";
			ExplosiveBarrelScript b = go.AddComponent<ExplosiveBarrelScript>();
			b.explosionPrefab = explosion;
			b.explosionSound = Sound("explosionSound");
			Box(go, new Vector3(1.5f, 2, 1.5f), Vector3.zero, true);
			go.AddComponent<MeshRenderer>();
		});
		GameObject glue = Host.Prefab("Glue", go => {
			go.tag = "Glue";
			go.AddComponent<GlueTrapScript>().glueSound = Sound("glueSound");
			Box(go, new Vector3(4, 6, 4), Vector3.zero, true);
			go.AddComponent<MeshRenderer>();
		});
		GameObject generator = Host.Prefab("MoneyGenerator", go => {
			go.tag = "MoneyGenerator";
			// The generator gets the same three coin prefabs that the enemies drop.
			go.AddComponent<MoneyGeneratorScript>().coins = coins;
		});

		// GameControl carries the shared controllers as children (LevelCreator, EnemyCreator,
		// AbilityControl and AmmoDisplay), each with its placeholder art.
		gameControlPrefab = Host.Prefab("GameControl", go => {
			GameControlScript control = go.AddComponent<GameControlScript>();
			control.arial = Font("arial");
			control.spikesPrefab = spikes;
			control.explosiveBarrelPrefab = barrel;
			control.glueTrapPrefab = glue;
			control.moneyGeneratorPrefab = generator;
			control.storePublic = store;
			control.pauseIcon = Tex("pauseIcon");
			control.storeIcon = Tex("storeIcon");
			go.AddComponent<AudioSource>().clip = Sound("music");

			LevelCreator level = Child(go, "LevelCreator", Vector3.zero).AddComponent<LevelCreator>();
			level.popupTextPrefab = popupTextPrefab;
			level.arial = Font("arial");
			level.agentOrange = Font("agentOrange");
			level.barEmptyTexture = Tex("barEmptyTexture");
			level.barFullTexture = Tex("barFullTexture");
			level.rushTexture = Tex("rushTexture");

			EnemyCreatorScript creator = Child(go, "EnemyCreator", Vector3.zero).AddComponent<EnemyCreatorScript>();
			// Indexes follow enemyNames: 0 Spider through 5 Warrior, then 6 to 10 the skeletons.
			// Reordering that array would wire the wrong prefab here.
			creator.spider = enemies[0];
			creator.golem = enemies[1];
			creator.ogre = enemies[2];
			creator.goblin = enemies[3];
			creator.troll = enemies[4];
			creator.warrior = enemies[5];
			creator.skelArcher = enemies[6];
			creator.skelGrunt = enemies[7];
			creator.skelKing = enemies[8];
			creator.skelMage = enemies[9];
			creator.skelWarrior = enemies[10];
			creator.woodShield = shields[0];
			creator.metalShield = shields[1];
			creator.silverShield = shields[2];
			creator.beeShield = shields[3];
			creator.goldenMetalShield = shields[4];

			GameObject abilityControl = Child(go, "AbilityControl", Vector3.zero);
			AbilityControllerScript abilities = abilityControl.AddComponent<AbilityControllerScript>();
			// The items fields are set only inside the Store builder. This line throws a
			// NullReferenceException unless that builder has already run.
			abilities.slowTimeStorePrefab = items.slowTime.transform;
			abilities.vortexStorePrefab = items.vortex.transform;
			abilities.confusionStorePrefab = items.confusion.transform;
			abilities.bombStorePrefab = items.bomb.transform;
			abilities.doorReviveStorePrefab = items.doorRevive.transform;
			abilities.rapidFireStorePrefab = items.rapidFire.transform;
			abilities.slowTimeParticlesPrefab = Plain("SlowTimeParticles").transform;
			abilities.vortexPrefab = Plain("Vortex").transform;
			abilities.conParticlesPrefab = Plain("ConfusionParticles").transform;
			abilities.fireParticlesPrefab = Plain("FireParticles").transform;
			abilities.doorParticlesPrefab = Plain("DoorParticles").transform;
			abilities.rapidFireParticlesPrefab = Plain("RapidFireParticles").transform;
			abilityControl.AddComponent<AudioSource>();
			AbilityDisplayScript display = abilityControl.AddComponent<AbilityDisplayScript>();
			display.slowTimeIcon = Tex("slowTimeIcon");
			display.vortexIcon = Tex("vortexIcon");
			display.confusionIcon = Tex("confusionIcon");
			display.bombIcon = Tex("bombIcon");
			display.doorReviveIcon = Tex("doorReviveIcon");
			display.rapidFireIcon = Tex("rapidFireIcon");
			display.backgroundCircleComplete = Tex("backgroundCircleComplete");
			display.backgroundCircleIncomplete = Tex("backgroundCircleIncomplete");
			abilityControl.AddComponent<ChooseAbilityScreenScript>().agentOrange = Font("agentOrange");

			AmmoDisplayScript ammo = Child(go, "AmmoDisplay", Vector3.zero).AddComponent<AmmoDisplayScript>();
			ammo.arrowTextures = Texs("arrowTextures", 4);
			ammo.ammoDisplayFont = Font("ammoDisplayFont");
		});

		GameObject quiverArrow = Host.Prefab("QuiverArrow", go => { go.tag = "QuiverArrow"; go.AddComponent<MeshRenderer>(); });
		mainCameraPrefab = Host.Prefab("Main Camera", go => {
			go.tag = "MainCamera";
			go.AddComponent<Camera>();
			CameraScript cameraScript = go.AddComponent<CameraScript>();
			// CameraScript must already hold a skyboxes array with at least three slots, or this
			// loop throws.
			for (int i = 0; i < 3; i++) cameraScript.skyboxes[i] = new Material { name = "skyboxes[" + i + "]" };
			go.AddComponent<Skybox>();

			GameObject bow = Child(go, "Bow", new Vector3(0, 0, 5));
			// The bow script is chosen from Application.platform at the moment this builder runs.
			// Android and iPhone get the mobile bow, which also takes the enemy layer mask; every
			// other platform gets the computer bow.
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				BowMobileScript mobile = bow.AddComponent<BowMobileScript>();
				mobile.arrowPrefabs = arrows;
				mobile.enemyColliderLayerMask = 1 << EnemyLayer;
				mobile.arrowSound = Sound("arrowSound");
				mobile.arrowWhoosh = Sound("arrowWhoosh");
			} else {
				BowComputerScript computer = bow.AddComponent<BowComputerScript>();
				computer.arrowPrefabs = arrows;
				computer.arrowSound = Sound("arrowSound");
				computer.arrowWhooshAudio = Sound("arrowWhooshAudio");
			}
			bow.AddComponent<AudioSource>();

			GameObject quiver = Child(go, "Quiver", new Vector3(2.5f, -1.2f, 4));
			quiver.AddComponent<QuiverScript>().quiverArrowPrefab = quiverArrow;
			// Five held arrows, 0.2 apart at local x = 0, 0.2, 0.4, 0.6 and 0.8, tagged like the
			// QuiverArrow prefab.
			for (int i = 0; i < 5; i++) {
				GameObject held = Child(quiver, "QuiverArrow", new Vector3(i * 0.2f, 0, 0));
				held.tag = "QuiverArrow";
				held.AddComponent<MeshRenderer>();
			}

			GameObject pointer = Child(go, "Pointer", new Vector3(0, 0, 20));
			pointer.AddComponent<PointerScript>();
			pointer.AddComponent<MeshRenderer>();

			GameObject zoom = Child(go, "ZoomCamera", Vector3.zero);
			zoom.AddComponent<ZoomCameraScript>();
			// The zoom camera and its scope plane both start disabled; nothing here turns them on.
			zoom.AddComponent<Camera>().enabled = false;
			Child(zoom, "ScopePlane", new Vector3(0, 0, 1)).AddComponent<MeshRenderer>().enabled = false;

			// CameraPosition is an empty marker at the camera's own origin.
			Child(go, "CameraPosition", Vector3.zero);
			Child(go, "HUD", new Vector3(0, -1.5f, 3)).AddComponent<MeshRenderer>();
		});
	}

	/// <summary>
	/// Passes the six ability store prefabs from the Store builder, which fills them, to the
	/// GameControl builder, which reads their transforms.
	/// </summary>
	class StoreItems {
		public GameObject slowTime, vortex, confusion, bomb, doorRevive, rapidFire;
	}

	// A store item: 5 textures, texts and costs, the fifth cost 0 for a maxed upgrade. Upgrades show
	// their level and double in cost; arrow packs are bought again and again at their first cost.
	static GameObject Item<T>(string name, string label, int cost, bool levelled) where T : StoreItemScript {
		return Host.Prefab(name, go => {
			T item = go.AddComponent<T>();
			// For Fire Upgrade the five texts are Fire Upgrade 1 to Fire Upgrade 4, then Fire
			// Upgrade Max. For 5 Fire Arrows all five texts are just the label.
			for (int i = 0; i < 5; i++) {
				item.textures[i] = Tex(name + ".textures[" + i + "]");
				item.extraText[i] = levelled ? label + (i < 4 ? " " + (i + 1) : " Max") : label;
			}
			// The fifth cost is never written, so it stays 0 from the new array.
			item.costs = new int[5];
			// cost << i doubles the cost per level: 100 gives 100, 200, 400 and 800, and 150 gives
			// 150, 300, 600 and 1200. Arrow packs stay at 50 four times.
			for (int i = 0; i < 4; i++) item.costs[i] = levelled ? cost << i : cost;
		});
	}

	/// <summary>
	/// Names, script types and coin values are read by the same index, so they must keep one order.
	/// The first six use legacy animation only because walkClips has six entries.
	/// </summary>
	static readonly string[] enemyNames = { "Spider", "Golem", "Ogre", "Goblin", "Troll", "Warrior", "SkeletonArcher", "SkeletonGrunt", "SkeletonKing", "SkeletonMage", "SkeletonWarrior" };
	static readonly Type[] enemyScripts = {
		typeof(SpiderScript), typeof(GolemScript), typeof(OgreScript), typeof(GoblinScript), typeof(TrollScript), typeof(WarriorScript),
		typeof(SkeletonArcherScript), typeof(SkeletonGruntScript), typeof(SkeletonKingScript), typeof(SkeletonMageScript), typeof(SkeletonWarriorScript),
	};
	// The legacy-animated enemies' walk clips, as their StartSpecific names them.
	static readonly string[] walkClips = { "walk", "walk", "Run", "Run", "Run", "Run" };
	static readonly int[] enemyCoinValues = { 3, 8, 6, 2, 5, 4, 5, 6, 13, 7, 6 };

	static GameObject[] MakeEnemies(GameObject[] coins, GameObject[] effects) {
		GameObject[] enemies = new GameObject[enemyNames.Length];
		for (int i = 0; i < enemyNames.Length; i++) {
			int index = i;
			enemies[i] = Host.Prefab(enemyNames[i], go => {
				go.tag = "Enemy";
				// AddComponent by Type returns a Component. The cast needs every listed script to
				// derive from EnemyScript, or it throws an InvalidCastException.
				EnemyScript enemy = (EnemyScript)go.AddComponent(enemyScripts[index]);
				// Indexes 0 to 5 (Spider to Warrior) get an Animation with one walk clip. Indexes
				// 6 to 10, the skeletons, get an Animator whose parameters are mapped to Base
				// Layer states.
				if (index < walkClips.Length) {
					go.AddComponent<LegacyAnimatorScript>();
					Host.Clip(go.AddComponent<Animation>(), walkClips[index], 1, true);
				} else {
					go.AddComponent<MecanimAnimatorScript>();
					Animator animator = go.AddComponent<Animator>();
					Host.MapState(animator, "IsKilled", "Base Layer.Dead");
					Host.MapState(animator, "IsHit", "Base Layer.Damage");
					Host.MapState(animator, "AtDoor", "Base Layer.Attack");
				}
				// The body trigger is 1.2 wide and 3 tall, centred at 1.5, so it spans 0 to 3
				// above the feet.
				Box(go, new Vector3(1.2f, 3, 1.2f), new Vector3(0, 1.5f, 0), true);
				go.AddComponent<AudioSource>();
				enemy.coinValue = enemyCoinValues[index];
				// The tutorial's first enemy must live through its torso and legs lessons.
				if (index == 5) enemy.life = 2;
				enemy.popupTextPrefab = popupTextPrefab;
				enemy.coins = coins;
				enemy.flame = effects[0];
				enemy.ice = effects[1];
				enemy.lightning = effects[2];
				enemy.deathAudio = Sound("deathAudio");
				enemy.damageAudio = Sound("damageAudio");
				// The hit zones stack without gaps. The legs box of 1.1 at 0.55 spans 0 to 1.1,
				// the torso box of 1.2 at 1.7 spans 1.1 to 2.3, and the head box of 0.8 at 2.7
				// spans 2.3 to 3.1.
				Zone(go, "HeadCollider", "EnemyHead", 2.7f, 0.8f).AddComponent<HeadColliderScript>().parentEnemy = go;
				Zone(go, "TorsoCollider", "EnemyTorso", 1.7f, 1.2f).AddComponent<TorsoColliderScript>().parentEnemy = go;
				Zone(go, "LegsCollider", "EnemyLegs", 0.55f, 1.1f).AddComponent<LegsColliderScript>().parentEnemy = go;
			});
		}
		return enemies;
	}

	/// <summary>
	/// Zones are trigger cubes on EnemyLayer, which the arrows' and mobile bow's mask of 256
	/// selects. The enemy root keeps its own layer.
	/// </summary>
	static GameObject Zone(GameObject enemy, string name, string tag, float height, float size) {
		GameObject zone = Child(enemy, name, new Vector3(0, height, 0));
		zone.tag = tag;
		zone.layer = EnemyLayer;
		Box(zone, new Vector3(size, size, size), Vector3.zero, true);
		return zone;
	}

	static void Overhead() {
		// Every scene builder calls this first, listing GameControl and then Main Camera.
		new GameObject("GameOverhead").AddComponent<GameOverheadScript>().objectsToCreate = new[] { gameControlPrefab, mainCameraPrefab };
	}

	// The door stands on its ground point; DoorPosition faces out along the enemies' path.
	static void Door(int pack) {
		// For pack 0 the ground point is (65.5, 20.7, 63.7) and the middle spawn is (87.2, 17.61,
		// 35.83). The door therefore faces along (21.7, 0, -27.87), toward the spawn, with the
		// height dropped so it stands upright.
		Vector3 ground = doors[pack];
		Quaternion facing = Quaternion.LookRotation(Flat(spawns[pack][1] - ground));
		// Raised by 3, half its 6-unit height, so its bottom rests on the ground point. It is 4
		// wide and 0.5 thick.
		GameObject door = Make("Door", ground + Vector3.up * 3, new Vector3(4, 6, 0.5f), true);
		door.tag = "Door";
		door.transform.rotation = facing;
		door.AddComponent<DoorScript>();
		GameObject doorPosition = new GameObject("DoorPosition");
		doorPosition.transform.position = ground;
		doorPosition.transform.rotation = facing;
	}

	static void BuildMainMenu() {
		Overhead();
		MainMenuScript menu = new GameObject("MainMenuUI").AddComponent<MainMenuScript>();
		menu.shoreIcons = Texs("shoreIcons", 3);
		menu.forestIcons = Texs("forestIcons", 3);
		menu.townIcons = Texs("townIcons", 3);
		menu.bridgeIcons = Texs("bridgeIcons", 3);
		menu.cliffIcons = Texs("cliffIcons", 3);
		menu.castleIcons = Texs("castleIcons", 3);
		menu.endlessLevelTexture = Tex("endlessLevelTexture");
		menu.backButtonIcon = Tex("backButtonIcon");
		menu.tutorialDialogTextures = Texs("tutorialDialogTextures", 7);
		menu.agentOrange = Font("agentOrange");
		menu.enemyTargetLightPrefab = enemyTargetLightPrefab;
		menu.pointingHandPrefab = pointingHandPrefab;

		string[] signs = { "Play", "Tutorial", "Credits", "Quit" };
		Vector3[] offsets = { new Vector3(-6, 2, 25), new Vector3(6, 2, 25), new Vector3(-6, -3, 25), new Vector3(6, -3, 25) };
		for (int i = 0; i < signs.Length; i++) {
			// Offsets are in the menu camera's frame, 25 ahead of it. Play and Tutorial sit 2 up
			// at x = -6 and 6; Credits and Quit sit 3 down. Rotating them by menuCameraRotation
			// keeps the grid in front of the camera.
			Vector3 position = menuCameraPosition + menuCameraRotation * offsets[i];
			GameObject button = Make(signs[i], position, Vector3.one, false);
			// Each button is tagged with its own name and carries a Dead clip and a 4 x 2 x 2
			// trigger. Its visible sign board is a separate object 1.5 above it.
			button.tag = signs[i];
			button.AddComponent<MainMenuButtonScript>().skeletonDiePrefab = skeletonDiePrefab.transform;
			Host.Clip(button.AddComponent<Animation>(), "Dead", 1, false);
			Box(button, new Vector3(4, 2, 2), Vector3.zero, true);
			Make(signs[i] + "Sign", position + Vector3.up * 1.5f, new Vector3(4, 1, 0.2f), true);
		}
		Make("Title", menuCameraPosition + menuCameraRotation * new Vector3(0, 8, 25), new Vector3(10, 2, 0.2f), true);
		// The menu reuses the Bridge door, pack 2.
		Door(2);
	}

	static void BuildLevel(int pack) {
		Overhead();
		Door(pack);
		GameObject light = new GameObject("Directional light");
		light.AddComponent<Light>();
		light.AddComponent<LightControlScript>();
		// Shore and Bridge (packs 0 and 2) get a 200 x 200 water plane 1 below the door's ground
		// point.
		if (pack == 0 || pack == 2) Make("Water", doors[pack] + new Vector3(0, -1, 0), new Vector3(200, 0.1f, 200), true);
		// Only Town and Endless (packs 3 and 6) get turn points.
		if (pack == 3 || pack == 6) {
			// Each row turns at its Turn point, then at its Dest point heads for the door.
			for (int row = 0; row < 3; row++) {
				Vector3 start = spawns[pack][row], path = doors[pack] - start;
				// Cross(up, horizontal path) is a horizontal vector at right angles to the path.
				// Times 2, it moves each Turn point 2 units to the right as seen walking toward
				// the door; Dest points stay on the straight spawn-to-door line.
				Vector3 side = Vector3.Cross(Vector3.up, Flat(path).normalized) * 2;
				// Turn sits 30% of the way from spawn to door and Dest 65%, both raised 1.5. For
				// Town row 0, path is (3.84, 0.8, 14.86), so Dest lands near (300.86, 2.02,
				// 202.10).
				Make("Turn" + row, start + path * 0.3f + side + Vector3.up * 1.5f, Vector3.one, false).tag = "TurnCollider";
				Make("Dest" + row, start + path * 0.65f + Vector3.up * 1.5f, Vector3.one, false).tag = "TurnCollider";
			}
			// The trigger boxes are added in a second pass, finding each object with
			// GameObject.Find. The six names must match those made in the loop, or Box receives no
			// object.
			foreach (string name in new[] { "Turn0", "Turn1", "Turn2", "Dest0", "Dest1", "Dest2" })
				Box(GameObject.Find(name), new Vector3(3, 6, 3), Vector3.zero, true);
		}
		if (pack == 6) {
			// Only the Endless level adds the scrolling camera.
			EndlessCameraScript endless = new GameObject("EndlessCamera").AddComponent<EndlessCameraScript>();
			endless.scrollButtonLeft = Tex("scrollButtonLeft");
			endless.scrollButtonRight = Tex("scrollButtonRight");
		}
	}
}
