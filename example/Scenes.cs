// The part the engine's scene files play: the Menu, Tutorial and Game scenes built in code, every script on its object with its fields set.
// Prefabs are objects kept out of the scene. Art is a blank placeholder: a Renderer that only has a size.
// A tile is 4 by 4 with its top at y 0, so the lanes lie at z 2, 6 and 10.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Register must run before any scene loads, as Program calls it ahead of Engine.Load; the builders
/// rely on the layer names it sets and on the names it maps to them.
/// </summary>
public static class Scenes {
	public static void Register() {
		// The layer names are set first because every NameToLayer call, in Register and in the
		// builders, looks a name up among them.
		LayerMask.layers = new List<string> { "Default", "God", "Human", "Obstacle" };
		// Under Unity's rule, the God layer then collides with no layer, its own included, so the
		// god player passes through tiles, obstacles and the human.
		for (int layer = 0; layer < 32; layer++) Physics.IgnoreLayerCollision(LayerMask.NameToLayer("God"), layer);
		Engine.scenes["Menu"] = Menu;
		Engine.scenes["Tutorial"] = Tutorial;
		Engine.scenes["Game"] = Game;
	}

	/// <summary>
	/// The parent is set after the position, and the parent setter keeps the world position, so x,
	/// y and z are world coordinates: Obj("Spotlight", 0, 3, 0, p) with p at the origin ends 3
	/// above the player.
	/// </summary>
	static GameObject Obj(string name, float x, float y, float z, GameObject parent = null) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// Gives only a Renderer with the given size and no collider; Box adds one where it is needed.
	/// </summary>
	static GameObject Art(string name, float x, float y, float z) {
		GameObject g = new GameObject(name);
		g.AddComponent<Renderer>().bounds.size = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// centerY shifts the box from the object's origin: the tile's 1-high box at -0.5 spans y -1 to
	/// 0, and the tree's 3-high box at 1.5 spans y 0 to 3, standing on that top.
	/// </summary>
	static BoxCollider Box(GameObject g, float x, float y, float z, float centerY = 0, bool trigger = false) {
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.center = new Vector3(0, centerY, 0);
		box.isTrigger = trigger;
		return box;
	}

	static GameObject Loads(string name, string scene) {
		GameObject item = new GameObject(name);
		item.AddComponent<CargarEscena>().nameScene = scene;
		return item;
	}

	static void Menu() {
		ControllerMenu menu = new GameObject("Menu").AddComponent<ControllerMenu>();
		menu.gameObject.AddComponent<AudioSource>();
		menu.items = new[] { Loads("Jugar", "Game"), Loads("Tutorial", "Tutorial"), new GameObject("Salir") };
		menu.items[2].AddComponent<Exit>();
		menu.adornos = new GameObject[6];
		// Each item gets two adornos: i / 2 picks the item and i % 2 numbers them, so i = 5 gives
		// "AdornoSalir1".
		for (int i = 0; i < 6; i++) menu.adornos[i] = new GameObject("Adorno" + menu.items[i / 2].name + i % 2);
		menu.timePulsacion = 0.3f;
		menu.parpadear = true;
		menu.timeParpadeo = 0.5f;
	}

	static void Tutorial() {
		new GameObject("Tutorial").AddComponent<ExitTutorial>().nameScene = "Game";
	}

	static void Game() {
		GameObject tile = Art("Tile", 4, 1, 4);
		tile.tag = "Tile";
		Box(tile, 4, 1, 4, -0.5f);
		// The hole has art but no collider, so it gives nothing to stand on.
		GameObject hole = Art("Hueco", 4, 1, 4);
		GameObject obstacle = Art("Arbol", 2, 3, 2);
		obstacle.layer = LayerMask.NameToLayer("Obstacle");
		Box(obstacle, 2, 3, 2, 1.5f);
		string[] powers = { "PowerStorm", "PowerMeteor", "PowerNight", "PowerHole" };
		GameObject[] items = new GameObject[4];
		// Each item's tag is its power name, in the order of powers; its box is a trigger, so it
		// does not block.
		for (int i = 0; i < 4; i++) {
			items[i] = Art("Item" + powers[i], 1, 1, 1);
			items[i].tag = powers[i];
			items[i].AddComponent<PickUp>();
			items[i].AddComponent<ItemController>().rotationSpeed = 90;
			Box(items[i], 1, 1, 1, 0, true);
		}
		GameObject exchange = Art("Intercambio", 4, 1, 4);
		exchange.tag = "Tile";
		Box(exchange, 4, 1, 4, -0.5f);
		exchange.AddComponent<Rigidbody>().isKinematic = true;
		exchange.AddComponent<ChangeRolesOnCollision>();
		// RoleChanger is a child, so each clone of the exchange copies it; its 2-high trigger
		// centered at 1 spans y 0 to 2, just above the tile's top.
		Box(Obj("RoleChanger", 0, 0, 0, exchange), 4, 2, 4, 1, true);
		GameObject cliffDown = Art("BarrancoInferior", 4, 1, 4), cliffUp = Art("BarrancoSuperior", 4, 1, 4);
		GameObject stone = Art("PiedraFlotante", 1, 1, 1);
		GameObject meteor = Art("Meteoro", 1, 1, 1);
		Box(meteor, 1, 1, 1);
		meteor.AddComponent<Rigidbody>();
		MeteorController meteorController = meteor.AddComponent<MeteorController>();
		// Estela is a child of the meteor, so Instantiate points each clone's Estela at that
		// clone's own copy; the explosion and mini-meteor are separate prefabs, so all clones
		// share those.
		meteorController.Estela = Obj("Estela", 0, 0, 0, meteor);
		meteorController.ExplosionPrefab = Art("Explosion", 3, 3, 3);
		meteorController.MiniPrefab = Art("MiniMeteoro", 0.3f, 0.3f, 0.3f);
		GameObject ray = Art("Rayo", 1, 8, 1);
		ray.AddComponent<Rigidbody>().useGravity = false;
		Box(ray, 1, 8, 1, -2, true);
		ray.AddComponent<KillTrigger>();
		GameObject storm = Art("Tormenta", 4, 1, 4);
		RayLauncher launcher = storm.AddComponent<RayLauncher>();
		launcher.RayPrefab = ray;
		launcher.speed = 25;
		// Every GameObject constructor adds the object to Engine.objects, so each prefab built
		// above is passed to KeepOut.
		foreach (GameObject prefab in new[] { tile, hole, obstacle, items[0], items[1], items[2], items[3], exchange, cliffDown, cliffUp, stone, meteor,
			meteorController.ExplosionPrefab, meteorController.MiniPrefab, ray, storm })
			Engine.KeepOut(prefab);

		Obj("Light", 0, 20, 0).AddComponent<Light>();
		GameObject managerObject = new GameObject("GameManager");
		managerObject.tag = "GameManager";
		GameManager manager = managerObject.AddComponent<GameManager>();
		managerObject.AddComponent<Noche>();
		managerObject.AddComponent<AudioSource>();

		GameObject generator = new GameObject("GeneradorMundo");
		generator.tag = "GeneradorMundo";
		GeneradorTile tiles = generator.AddComponent<GeneradorTile>();
		tiles.tileEmpty = tile;
		tiles.tileHueco = hole;
		tiles.Obstaculos = new[] { obstacle };
		tiles.items = items;
		tiles.tileIntercambio = exchange;
		tiles.tileBarrancoDown = cliffDown;
		tiles.tileBarrancoUp = cliffUp;
		tiles.piedraFlotante = stone;
		generator.AddComponent<GeneracionMeteorito>().Meteoro = meteor;
		generator.AddComponent<GeneradorTormenta>().Tormenta = storm;

		// Order matters: Player gives indexes 0 to 3 to the human counters and 4 to 7 to the god
		// ones, each as Ray, Meteor, Moon, Hole, and both players share these eight texts.
		string[] counters = { "RayHumanCounter", "MeteorHumanCounter", "MoonHumanCounter", "HoleHumanCounter",
			"RayGodCounter", "MeteorGodCounter", "MoonGodCounter", "HoleGodCounter" };
		GUIText[] hud = new GUIText[8];
		for (int i = 0; i < 8; i++) hud[i] = new GameObject(counters[i]).AddComponent<GUIText>();
		manager._player1 = Player("P1", managerObject, hud, false);
		manager._player2 = Player("P2", managerObject, hud, true);
		manager._generator = generator;
		manager._godLayer = "God";
		manager._humanLayer = "Human";
		manager._initialCarril = 1;
		manager.gameOverMsg = new GameObject("GameOver").AddComponent<GUIText>();
		manager.gameOverMsg.gameObject.SetActive(false);
		manager.AudioManager = new GameObject("AudioManager");
		manager.AudioManager.AddComponent<AudioSource>().isPlaying = true;

		// runs at its own speed, moving the wall behind the players and the floor under the lanes
		GameObject speed = new GameObject("SpeedController");
		speed.AddComponent<SpeedController>();
		speed.AddComponent<Rigidbody>().useGravity = false;
		// The wall, 20 deep at z 6, spans z -4 to 16 and so covers the lanes at 2, 6 and 10; the
		// floor, 40 deep at the same z, spans y -11 to -9.
		Box(Obj("Muro", -13, 5, 6, speed), 1, 10, 20, 0, true).gameObject.AddComponent<KillTrigger>();
		Box(Obj("Suelo", 0, -10, 6, speed), 400, 2, 40, 0, true).gameObject.AddComponent<KillTrigger>();
		manager._speedController = speed;

		manager.mainCamera = Obj("Main Camera", 0, 10, -20);
		manager.mainCamera.AddComponent<Follow>()._target = speed;
		// Like the camera, it takes the speed object as its target; it starts at x -25, 12 behind
		// the wall.
		GameObject delete = Obj("DeleteTrigger", -25, 4.5f, 6);
		delete.AddComponent<DeleteTrigger>()._target = speed;
		delete.AddComponent<Rigidbody>().isKinematic = true;
		Box(delete, 2, 15, 20, 0, true);
		// This trigger starts at x 60, and its 12-deep box at z 6 spans z 0 to 12, across the
		// three lanes.
		Box(Obj("AumentoMundo", 60, 1.5f, 6), 1, 3, 12, 0, true).gameObject.AddComponent<AumentoMundo>();
	}

	/// <summary>
	/// Each player carries both HumanPlayer and GodPlayer, and only the one for its role is
	/// enabled; its Spotlight is active only for the god, and its Soul only for the human.
	/// </summary>
	static GameObject Player(string name, GameObject manager, GUIText[] hud, bool god) {
		GameObject p = new GameObject(name);
		// the scripts read their input as "HorizontalP1" and so on
		p.tag = name;
		p.layer = LayerMask.NameToLayer(god ? "God" : "Human");
		Player player = p.AddComponent<Player>();
		player.isGod = god;
		player.RayHumanCounter = hud[0];
		player.MeteorHumanCounter = hud[1];
		player.MoonHumanCounter = hud[2];
		player.HoleHumanCounter = hud[3];
		player.RayGodCounter = hud[4];
		player.MeteorGodCounter = hud[5];
		player.MoonGodCounter = hud[6];
		player.HoleGodCounter = hud[7];
		player.StormStartLimit = player.MeteorStartLimit = player.NightStartLimit = player.HoleStartLimit = 1;
		HumanPlayer human = p.AddComponent<HumanPlayer>();
		human._gameManager = manager;
		human._speed = 8;
		human.enabled = !god;
		GodPlayer godPlayer = p.AddComponent<GodPlayer>();
		godPlayer._gameManager = manager;
		godPlayer._speed = 8;
		godPlayer.enabled = god;
		Rigidbody body = p.AddComponent<Rigidbody>();
		body.mass = 20;
		// The god's layer collides with nothing, so freezing its height keeps it from falling
		// under gravity.
		if (god) body.constraints = RigidbodyConstraints.FreezePositionY;
		Box(p, 1, 2, 1);
		p.AddComponent<AudioSource>();
		Obj("Spotlight", 0, 3, 0, p).AddComponent<Light>().gameObject.SetActive(god);
		human.Soul = Obj("Soul", 0, 0, 0, p);
		human.Soul.AddComponent<Animator>();
		human.Soul.AddComponent<CharacterController>();
		human.Soul.SetActive(!god);
		return p;
	}
}
