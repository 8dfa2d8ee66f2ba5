// The start, playing the part of the Unity player: loads "Menu", or the scene named as the argument, then plays a frame for each line of
// standard input ("N words" for N frames), holding the names its words give ("HorizontalP1", "VerticalP1=-1").
// When input ends or the game quits, it prints the loaded scene and each of its active objects.
using System;
using System.Linq;
using UnityEngine;

static class Program {
	static void Main(string[] args) {
		Scenes.Register();
		Engine.Load(args.Length > 0 ? args[0] : "Menu");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			int frames;
			if (words.Length > 0 && int.TryParse(words[0], out frames)) words = words.Skip(1).ToArray();
			else frames = 1;
			for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame(words);
		}
		Console.WriteLine(Application.loadedLevelName);
		foreach (GameObject g in Engine.objects.Where(o => o.activeInHierarchy)) {
			string scripts = string.Concat(g.GetComponents<MonoBehaviour>().Where(b => b.enabled).Select(b => " " + b.GetType().Name));
			string shown = g.guiText ? " \"" + g.guiText.text + "\"" : g.light ? " " + g.light.intensity : "";
			Console.WriteLine(g.name + " " + g.transform.position + scripts + shown);
		}
	}
}
