// The jobs of ../shared/JOBS.md, each played from its scene as the example builds it, and the rules they rest on.
// One class: the engine stand-in is a single static world, so the tests run one at a time.
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	static GameTests() { Scenes.Register(); }

	static void Play(int frames, params string[] held) {
		for (int i = 0; i < frames; i++) Engine.Frame(held);
	}

	static GameObject Find(string name) { return GameObject.Find(name); }

	[Fact]
	public void MenuJugarLoadsGameWithThePlayersOnLane1() {
		Engine.Load("Menu");
		Play(1, "Fire1P1");
		Assert.Equal("Game", Application.loadedLevelName);
		Play(1);
		Assert.Equal(new Vector3(2, 1, 6).ToString(), Find("P1").transform.position.ToString());
		Assert.Equal(new Vector3(22, 1, 6).ToString(), Find("P2").transform.position.ToString());
	}
}
