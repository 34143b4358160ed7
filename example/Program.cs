// The start: does the Unity player's part for the game's scripts. It hands the scenes (Scenes.cs)
// to the engine, loads scene 0 and reads commands from standard input until its end or
// Application.Quit(); README.md lists the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Game;
using UnityEngine;
using UnityEngine.UI;

Scenes.Install();
Host.Load(0);
string line;
while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0 || words[0].StartsWith("#")) continue;
	Console.WriteLine("> " + line.Trim());
	switch (words[0])
	{
		case "frames":
			RunFrames(words);
			break;
		case "click":
			Named(words[1])?.SendMessage("OnMouseDown");
			break;
		case "gui":
			Host.ClickGUI(Number(words[1]), Number(words[2]));
			break;
		case "call":
			Named(words[1])?.SendMessage(words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
			break;
		case "close":
			Idnet.I.CloseGui();
			break;
		case "screen":
			PrintScreen();
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
	}
}

static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

static GameObject Named(string name)
{
	GameObject found = GameObject.Find(name);
	if (found == null) Console.WriteLine("no active object named " + name);
	return found;
}

// frames N [key ...] [mouse] [x=DX] [y=DY]: runs N frames holding the keys (pressed on the first),
// the left mouse button and the mouse movement.
static void RunFrames(string[] words)
{
	List<string> keys = words.Skip(2).Where(w => w != "mouse" && !w.StartsWith("x=") && !w.StartsWith("y=")).ToList();
	float Axis(string prefix) => words.Where(w => w.StartsWith(prefix)).Select(w => Number(w.Substring(2))).FirstOrDefault();
	Host.Run(int.Parse(words[1]), keys, words.Contains("mouse"), Axis("x="), Axis("y="));
}

static string Path(Component shown) => (shown.transform.parent is null ? "" : shown.transform.parent.gameObject.name + "/") + shown.gameObject.name;

static void PrintScreen()
{
	Console.WriteLine($"level {Application.loadedLevel} ({Scenes.Names[Application.loadedLevel]}), time scale {Time.timeScale}, quality level {(int)QualitySettings.currentLevel}");
	foreach (GUIText text in Host.Active<GUIText>().Where(t => t.enabled && t.text != "" && t.color.a > 0))
		Console.WriteLine($"  {Path(text)}: {text.text.Replace("\n", " / ")} (alpha {text.color.a:0.##})");
	foreach (Text text in Host.Active<Text>().Where(t => t.enabled && t.text != ""))
		Console.WriteLine($"  {Path(text)}: {text.text.Replace("\n", " / ")}");
	if (Host.Labels.Count > 0) Console.WriteLine("  GUI: " + string.Join(" | ", Host.Labels.Select(l => l.Replace("\n", " / "))));
	GameObject player = GameObject.Find("Player");
	if (player != null)
		Console.WriteLine($"  Player at {player.transform.position}, speed {player.GetComponent<player_Controls>().MovingSpeed:0.##}, health {player.GetComponent<object_Parameters>().ObjectHealth:0.##}, Peregrev {player.GetComponent<player_Controls>().Peregrev:0.##}");
	if (Application.loadedLevel > 0) Console.WriteLine($"  enemies: {GameObject.FindGameObjectsWithTag("Enemy").Length}");
}
