// The jobs of ../shared/JOBS.md, each played from its scene as the example builds it, and the rules they rest on.
// One class: the engine stand-in is a single static world, so the tests run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test loads its scene through Engine.Load, which clears the objects, coroutines and contacts
/// the last test left. Time.time, Input.held, Engine.quit and Time.deltaTime are static and carry
/// over, so a test that changes them resets them itself.
/// </summary>
public class GameTests {
	/// <summary>
	/// Scenes.Register fills Engine.scenes before any test can ask Engine.Load for a scene by name.
	/// </summary>
	static GameTests() { Scenes.Register(); }

	/// <summary>
	/// The same names are held in every one of these frames, so a button counts as pressed only in
	/// the first: Input.GetButtonDown also looks at the frame before.
	/// </summary>
	static void Play(int frames, params string[] held) {
		for (int i = 0; i < frames; i++) Engine.Frame(held);
	}

	static GameObject Find(string name) { return GameObject.Find(name); }
	static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	/// <summary>
	/// Positions are compared as the stub's one-decimal strings, so 5.24 and 5.2 match.
	/// </summary>
	static string At(string name) { return Find(name).transform.position.ToString(); }
	static string Text(string name) { return Get<GUIText>(name).text; }
	static Animator Soul(string player) { return Find(player).transform.FindChild("Soul").GetComponent<Animator>(); }
	static List<GameObject> All(string name) { return Engine.objects.FindAll(g => g.name == name); }
	/// <summary>
	/// A match counts as over once an object named GameOver can be found.
	/// </summary>
	static bool Over() { return Find("GameOver") != null; }

	// the Game scene after its first frame; without trees the lanes are free
	static GeneradorTile Game(bool trees = true) {
		Engine.Load("Game");
		// Set after Load but before the first Frame, so it is in place before any Start message
		// that frame sends.
		Get<GeneradorTile>("GeneradorMundo").m_Arboles = trees ? 0.3f : 0;
		Play(1);
		return Get<GeneradorTile>("GeneradorMundo");
	}

	[Fact]
	public void MenuJugarLoadsGameWithThePlayersOnLane1() {
		Engine.Load("Menu");
		// The load asked for here happens at the end of the frame, so one more frame is played
		// before the players are read. Lane 1 is at z 6, as 2 + 4 * 1 in the lane test below.
		Play(1, "Fire1P1");
		Assert.Equal("Game", Application.loadedLevelName);
		Play(1);
		Assert.Equal("(2.0, 1.0, 6.0)", At("P1"));
		Assert.Equal("(22.0, 1.0, 6.0)", At("P2"));
	}

	[Fact]
	public void MenuMovesDownWithItsSoundAndPicksTutorial() {
		Engine.Load("Menu");
		// Which Adorno object exists shows the selected entry. The empty frames after it mean
		// Fire1P1 comes in a frame whose previous frame held nothing.
		Play(1, "VerticalP1=-1");
		Assert.NotNull(Find("AdornoTutorial0"));
		Assert.Null(Find("AdornoJugar0"));
		Assert.True(Get<AudioSource>("Menu").isPlaying);
		Play(20);
		Play(1, "Fire1P1");
		Assert.Equal("Tutorial", Application.loadedLevelName);
	}

	[Fact]
	public void MenuWrapsUpFromTheFirstToTheLastBlinkingAndSalirQuits() {
		Engine.Load("Menu");
		// Engine.quit is static and would still be set if an earlier test had quit.
		Engine.quit = false;
		// Moving up from the first entry wraps to Salir. The adornment is then missing after 30
		// more frames and back after another 30.
		Play(1, "VerticalP2");
		Assert.NotNull(Find("AdornoSalir1"));
		Assert.Null(Find("AdornoJugar1"));
		Play(30);
		Assert.Null(Find("AdornoSalir1"));
		Play(30);
		Assert.NotNull(Find("AdornoSalir1"));
		Play(1, "Fire1P2");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TutorialLoadsGame() {
		Engine.Load("Tutorial");
		Play(1, "Fire1P2");
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void GameStartsWithLanesCliffsMarginItemsExchangeRowAndStones() {
		Game();
		// Tile names read lane-column. Lane k's first tile sits at z = 2 + 4k, so lanes 0, 1 and 2
		// are at z 2, 6 and 10, and the cliffs lie one lane width outside them, at -2 and 14.
		for (int lane = 0; lane < 3; lane++) Assert.Equal("(2.0, 0.0, " + (2 + 4 * lane) + ".0)", At(lane + "-0"));
		Assert.Contains(All("BarrancoInferior"), g => g.transform.position.ToString() == "(2.0, 0.0, -2.0)");
		Assert.Contains(All("BarrancoSuperior"), g => g.transform.position.ToString() == "(2.0, 0.0, 14.0)");
		List<GameObject> obstacles = All("Arbol(Clone)"), items = Engine.objects.FindAll(g => g.GetComponent<PickUp>() != null);
		Assert.NotEmpty(obstacles);
		Assert.NotEmpty(items);
		// Obstacles and items all lie beyond x 24, clear of the players, who start at x 2 and 22.
		Assert.All(obstacles.Concat(items), g => Assert.True(g.transform.position.x > 24));
		Assert.NotNull(Get<ChangeRolesOnCollision>("1-26"));
		List<GameObject> stones = All("PiedraFlotante(Clone)");
		Assert.NotEmpty(stones);
		Assert.All(stones, s => Assert.True(s.transform.position.y >= 1 && s.transform.position.y <= 10 && s.transform.position.z == -2));
		Assert.Equal("(12.1, 0.0, 0.0)", At("SpeedController"));
		Assert.Equal(7, Get<Rigidbody>("SpeedController").velocity.x);
		Assert.Equal("x1", Text("RayHumanCounter"));
		Assert.Equal("x1", Text("HoleGodCounter"));
		// P1 runs from x 2 to 5.2 in 20 frames, 0.16 a frame. The later tests' positions are
		// traced with this step.
		Play(20, "HorizontalP1");
		Assert.Equal("(5.2, 1.0, 6.0)", At("P1"));
	}

	[Fact]
	public void MovePlayersPlacesBoth() {
		Game();
		Get<GameManager>("GameManager").movePlayers(new[] { new Vector3(30, 1, 2), new Vector3(40, 1, 10) });
		Assert.Equal("(30.0, 1.0, 2.0)", At("P1"));
		Assert.Equal("(40.0, 1.0, 10.0)", At("P2"));
	}

	[Fact]
	public void HumanRunsChangesLaneJumpsAndLands() {
		Game();
		Play(1, "VerticalP1", "HorizontalP1");
		Play(9, "HorizontalP1");
		// The lane change up and then down leaves P1 on z 6 while it runs on.
		Play(1, "VerticalP1=-1", "HorizontalP1");
		Assert.Equal("(3.8, 1.0, 6.0)", At("P1"));
		// The jump is pressed in one frame and the Jump flag is read a frame later. The height
		// above 2 after 30 frames and the landing after 40 more cover the whole arc.
		Play(1, "JumpP1", "HorizontalP1");
		Play(1, "HorizontalP1");
		Assert.True(Soul("P1").GetBool("Jump"));
		Assert.False(Get<HumanPlayer>("P1").isGrounded);
		Play(30, "HorizontalP1");
		Assert.True(Find("P1").transform.position.y > 2);
		Play(40, "HorizontalP1");
		Assert.True(Get<HumanPlayer>("P1").isGrounded);
		Assert.True(Soul("P1").GetBool("Ground"));
		Assert.Equal("(15.3, 1.0, 6.0)", At("P1"));
	}

	[Fact]
	public void HumanNeitherChangesLaneIntoAnObstacleNorJumpsInTheAir() {
		Game();
		// A tree off lane 1 is chosen and P1 is placed level with it on lane 1, then steered
		// toward the tree's lane. The second JumpP1, eleven frames after the first, comes while P1
		// is still in the air.
		GameObject tree = All("Arbol(Clone)").First(g => g.transform.position.z != 6);
		Find("P1").transform.position = new Vector3(tree.transform.position.x, 1, 6);
		Play(1, "VerticalP1=" + (tree.transform.position.z > 6 ? 1 : -1));
		Assert.Equal(6, Find("P1").transform.position.z);
		Assert.Equal(1, Get<HumanPlayer>("P1").GetCarril());
		Play(1, "JumpP1");
		Play(10);
		Play(1, "JumpP1");
		Play(1);
		Assert.True(Get<Rigidbody>("P1").velocity.y < 4);
	}

	[Fact]
	public void GodMovesAndChangesLaneLoggingIt() {
		Game();
		// Console.Out is swapped for a StringWriter to catch the god's logged lane change, since
		// the stub's Debug.Log writes to standard output. It is put back before the asserts.
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		Play(25, "HorizontalP2");
		Play(1, "VerticalP2=-1");
		Console.SetOut(console);
		// Twenty-five frames at 0.16 take P2 from x 22 to 26. The move down takes it from lane 1
		// to lane 0, at z 2.
		Assert.Equal("(26.0, 1.0, 2.0)", At("P2"));
		Assert.Contains("2 0", log.ToString());
	}

	[Fact]
	public void EachPowerSpendsOneAndNoneLeftDoesNothing() {
		Game();
		// All four powers are pressed in one frame and read a frame later. Fire2P2 is then pressed
		// again after a frame that held nothing, so it is a fresh press with no power left.
		Play(1, "Fire1P2", "Fire2P2", "Fire3P2", "Fire4P2");
		Play(1);
		foreach (string counter in new[] { "RayGodCounter", "MeteorGodCounter", "MoonGodCounter", "HoleGodCounter" })
			Assert.Equal("x0", Text(counter));
		Play(1, "Fire2P2");
		Play(1);
		Assert.Equal("x0", Text("RayGodCounter"));
		Assert.Single(All("Tormenta(Clone)"));
	}

	[Fact]
	public void HoleSwallowsTheGodsTileAndItemAndTheHumanRunningOntoIt() {
		Game(false);
		// Without trees, 50 frames take P2 from 22 to 30, which is column 7 (2 + 4 * 7) of lane 1.
		// The item there is kept before the hole is cast so its removal can be checked.
		Play(50, "HorizontalP2", "HorizontalP1");
		GameObject item = Find("1#7");
		Play(1, "Fire1P2", "HorizontalP1");
		Play(1, "HorizontalP1");
		Assert.Null(Find("1-7"));
		Assert.False(item);
		Assert.Equal("(30.0, 0.0, 6.0)", At("Hueco(Clone)"));
		Play(230, "HorizontalP1");
		Assert.True(Find("P1").transform.position.y < -8);
		Assert.True(Over());
	}

	[Fact]
	public void HoleOverTheExchangeRowLeavesNoExchangeTile() {
		Game();
		// 525 frames take P2 from 22 to 106 = 2 + 4 * 26, the exchange column of tile 1-26.
		Play(525, "HorizontalP2");
		Play(1, "Fire1P2");
		Play(1);
		Assert.Equal("(106.0, 0.0, 6.0)", At("Hueco(Clone)"));
		Assert.DoesNotContain(Engine.objects, g => g.GetComponent<ChangeRolesOnCollision>() && g.transform.position.ToString() == At("Hueco(Clone)"));
	}

	[Fact]
	public void UntouchableTilesTakeNoHoleNorMeteor() {
		GeneradorTile tiles = Game();
		// On the first frame, Fire1P2 and Fire4P2 at P2's starting tile make neither a hole nor a
		// meteor.
		Play(1, "Fire1P2", "Fire4P2");
		Play(1);
		Assert.Null(Find("Hueco(Clone)"));
		Assert.Null(Find("Meteoro(Clone)"));
		GameObject tree = All("Arbol(Clone)").First();
		tiles.setHueco(tree.transform);
		// the next column has no obstacle
		Transform free = Find(tiles.generaStringTile((int)tree.transform.position.z / 4, (int)tree.transform.position.x / 4 + 1)).transform;
		// The free tile's name comes from turning the tree's position back into lane and column.
		// Since z = 2 + 4 * lane and x = 2 + 4 * column, integer division by 4 gives them: x 30
		// gives column 7, and + 1 is the tile after it.
		Vector3 place = free.position;
		tiles.setHueco(free);
		// A hole cast on the hole itself must not add a second one.
		tiles.setHueco(Find("Hueco(Clone)").transform);
		Play(1);
		Assert.Single(All("Hueco(Clone)"));
		Assert.Equal(place.ToString(), At("Hueco(Clone)"));
	}

	[Fact]
	public void StormAboveTheGodSendsARayThatKillsTheHuman() {
		Game();
		Play(1, "Fire2P2", "HorizontalP1");
		Play(1, "HorizontalP1");
		// The storm appears above P2, and its ray heads toward lower x, where P1 runs.
		Assert.Equal("(22.0, 4.0, 6.0)", At("Tormenta(Clone)"));
		Assert.True(Find("Rayo(Clone)").transform.position.x < 22);
		Play(70, "HorizontalP1");
		Assert.True(Over());
		Assert.True(Find("P1").transform.position.x < 12);
		// These 180 frames outlast the storm.
		Play(180);
		Assert.Null(Find("Tormenta(Clone)"));
	}

	[Fact]
	public void TheRayIsLaunchedAsFastOnASlowerMachine() {
		Game();
		// 0.05 plays a slower machine. It is put back in finally because Time.deltaTime is static.
		Time.deltaTime = 0.05f;
		try {
			Play(2, "Fire2P2");
			// speed 25 * 1000 * 0.02, over one fixed step of 0.02 on a mass of 1
			Assert.Equal(-10, Get<Rigidbody>("Rayo(Clone)").velocity.x, 3);
		} finally { Time.deltaTime = 0.02f; }
	}

	[Fact]
	public void NightDimsTheLightForItsSeconds() {
		Game();
		Play(1, "Fire3P2");
		// After 150 frames, three seconds at 0.02, the light is back to 2.2.
		Assert.Equal(0.3f, Get<Light>("Light").intensity);
		Play(150);
		Assert.Equal(2.2f, Get<Light>("Light").intensity);
	}

	[Fact]
	public void MeteorFallsOnTheGodsTileAndLeavesItsPiecesWithoutKillingAnyoneElse() {
		Game(false);
		Play(50, "HorizontalP2", "HorizontalP1");
		Play(1, "Fire4P2", "HorizontalP1");
		// The meteor starts five units above P2's tile at x 30. P1, at about x 10 after 51 frames,
		// is not under it.
		Assert.Equal("(30.0, 5.0, 6.0)", At("Meteoro(Clone)"));
		Play(60, "HorizontalP1");
		Assert.Null(Find("Meteoro(Clone)"));
		Assert.Equal("(30.0, 0.5, 6.0)", At("Explosion(Clone)"));
		// The explosion and ten pieces are left; all the pieces are gone 100 frames later.
		Assert.Equal(10, All("MiniMeteoro(Clone)").Count);
		Assert.False(Over());
		Play(100, "HorizontalP1");
		Assert.Empty(All("MiniMeteoro(Clone)"));
	}

	[Fact]
	public void MeteorKillsTheHumanItHits() {
		Game(false);
		Play(50, "HorizontalP2", "HorizontalP1");
		// P2 stays at x 30 while P1 runs on to about 24 after 139 frames, so the meteor cast now
		// lands as P1 runs under it.
		Play(89, "HorizontalP1");
		Play(1, "Fire4P2", "HorizontalP1");
		Play(50, "HorizontalP1");
		Assert.True(Over());
		Assert.Equal("P2 WINS!", Text("GameOver"));
	}

	[Fact]
	public void HumanPicksUpAnItemThatSpinsAndTheGodPassesThroughOne() {
		Game();
		List<GameObject> items = Engine.objects.FindAll(g => g.GetComponent<PickUp>() != null);
		GameObject item = items[0], other = items[1];
		float angle = item.transform.rotation.eulerAngles.y;
		// P1 is placed 1.6 units short of one item on its line, and P2 right on another. Ten
		// frames of running reach the first item.
		Find("P1").transform.position = item.transform.position + new Vector3(-1.6f, 0, 0);
		Find("P2").transform.position = other.transform.position;
		Play(10, "HorizontalP1");
		Assert.False(item);
		Assert.True(other);
		Assert.True(other.transform.rotation.eulerAngles.y > angle);
		// The human now holds two of that power while the god keeps one, so the god passed through
		// its item. The second item's growing y angle shows the spin.
		Assert.Equal(2, Get<Player>("P1").PowerCount(item.tag));
		Assert.Equal(1, Get<Player>("P2").PowerCount(other.tag));
		Assert.True(Get<AudioSource>("P1").isPlaying);
	}

	[Fact]
	public void LeavingTheExchangeRowSwapsRolesAndGeneratesTheNextStretch() {
		Game();
		// A ray is spent before the swap, so the counters read afterward show how powers follow
		// the roles. P1 is then put on the exchange tile 1-26 at x 106 and runs off it.
		Play(1, "Fire2P2");
		Find("P1").transform.position = new Vector3(106, 1, 6);
		Play(30, "HorizontalP1");
		GameObject p1 = Find("P1"), p2 = Find("P2");
		Assert.True(p1.GetComponent<GodPlayer>().enabled && !p1.GetComponent<HumanPlayer>().enabled && p1.GetComponent<Player>().isGod);
		Assert.True(p2.GetComponent<HumanPlayer>().enabled && !p2.GetComponent<GodPlayer>().enabled && !p2.GetComponent<Player>().isGod);
		Assert.Equal(LayerMask.NameToLayer("God"), p1.layer);
		Assert.Equal(LayerMask.NameToLayer("Human"), p2.layer);
		Assert.Equal(RigidbodyConstraints.FreezePositionY, p1.rigidbody.constraints);
		Assert.Equal(0, (int)p2.rigidbody.constraints);
		Assert.True(p1.transform.FindChild("Spotlight").gameObject.activeSelf && !p1.transform.FindChild("Soul").gameObject.activeSelf);
		Assert.True(!p2.transform.FindChild("Spotlight").gameObject.activeSelf && p2.transform.FindChild("Soul").gameObject.activeSelf);
		Assert.Equal(6, p1.transform.position.z);
		Assert.Equal(6, p2.transform.position.z);
		Assert.False(Find("1-26").transform.FindChild("RoleChanger").collider.enabled);
		Assert.NotNull(Find("1-74"));
		Assert.Equal("x1", Text("RayGodCounter"));
		Assert.Equal("x0", Text("RayHumanCounter"));
	}

	[Fact]
	public void CaughtByTheWallTheHumanDiesAndTheGodWins() {
		Game();
		// With no input held P1 does not run, and 30 frames are enough for it to be caught.
		Play(30);
		Assert.Equal("P2 WINS!", Text("GameOver"));
		Assert.True(Get<AudioSource>("GameManager").isPlaying);
		Assert.False(Get<AudioSource>("AudioManager").isPlaying);
		Assert.True(Soul("P1").GetBool("Death"));
		Assert.False(Get<HumanPlayer>("P1").enabled);
		Assert.Null(Get<Follow>("Main Camera")._target);
	}

	[Fact]
	public void EscapeLeavesForTheMenuAndRestartLoadsGameAfresh() {
		Game();
		Play(20, "HorizontalP1");
		// Restart reloads Game at the end of this frame, so P1 is back at its start after the next
		// one.
		Play(1, "Restart");
		Play(1);
		Assert.Equal("(2.0, 1.0, 6.0)", At("P1"));
		// The scene is still Game while Escape is held and is Menu only after the next empty
		// frame. This matches the stub's Input.GetKeyUp, which is true only in the frame after the
		// key was held.
		Play(1, "Escape");
		Assert.Equal("Game", Application.loadedLevelName);
		Play(1);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void TheWorldGrowsAheadOfTheHumanAndIsRemovedBehindWhileTheCameraFollows() {
		Game(false);
		Assert.Null(Find("1-74"));
		// P1 is moved to x 58 and runs. Column 74 then exists while column 0 still does, and after
		// 100 idle frames column 0 is gone.
		Find("P1").transform.position = new Vector3(58, 1, 6);
		Play(10, "HorizontalP1");
		Assert.NotNull(Find("1-74"));
		Assert.NotNull(Find("1-0"));
		Play(100);
		Assert.Null(Find("1-0"));
		Assert.Equal(Find("SpeedController").transform.position.x - 35, Find("Main Camera").transform.position.x);
	}

	// GeneradorTile.generarMundo, for any seed
	[Fact]
	public void EveryStretchKeepsItsMarginSpacingAndExchangeRow() {
		GeneradorTile tiles = Game();
		// The board is read through reflection from the private m_tablero, one list of tiles per
		// lane indexed by column.
		FieldInfo board = typeof(GeneradorTile).GetField("m_tablero", BindingFlags.Instance | BindingFlags.NonPublic);
		for (int seed = 0; seed < 20; seed++) {
			UnityEngine.Random.seed = seed;
			tiles.generarMundo();
			List<List<Tile>> m = (List<List<Tile>>)board.GetValue(tiles);
			// Only the stretch just generated is checked: its last tamMargen + intercambio + 1
			// columns. lastTrees and lastItems start at -100, so the first column with trees or
			// items passes the spacing checks.
			int last = m[0].Count - 1, start = last - tiles.intercambio - tiles.tamMargen, lastTrees = -100, lastItems = -100;
			for (int column = start; column <= last; column++) {
				List<Tile> c = m.Select(lane => lane[column]).ToList();
				int trees = c.Count(t => t.TipoTile == Tile.tipoTile.OBSTACULO), items = c.Count(t => t.Item);
				if (column < start + tiles.tamMargen) Assert.All(c, t => Assert.True(t.Intocable));
				// The last column is the only exchange column, and every tile in it is one.
				Assert.Equal(column == last, c.All(t => t.Intercambio));
				// With three lanes, at most one obstacle per column leaves two lanes free.
				Assert.True(trees <= tiles.m_numeroCarriles - 2 && items <= tiles.m_ItemsAlineados);
				// Obstacle columns stay more than espacioEntreObstaculos apart, and item columns
				// are never side by side.
				if (trees > 0) { Assert.True(column - lastTrees > tiles.espacioEntreObstaculos); lastTrees = column; }
				if (items > 0) { Assert.True(column - lastItems > 1); lastItems = column; }
			}
		}
	}
}
