// The host's part of the engine: loads scenes from the scene table, runs frames, and stands in for the
// device: typed commands press and release the pointer on named objects, press keys, wait, and look at
// what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
	static TextWriter output = Console.Out;
	public static bool Quit { get { return Application.quitRequested; } }

	// Starts the engine afresh on a scene, with the preferences kept in prefsFile.
	public static void Start(string scene, string prefsFile, TextWriter writer)
	{
		output = writer;
		Engine.Reset();
		PlayerPrefs.UseFile(prefsFile);
		Engine.sceneBuilder = Scenes.Build;
		Engine.sceneLoaded = name => output.WriteLine("scene " + name);
		Resources.prefabBuilder = Prefabs.Build;
		Engine.loadRedirect = null;
		// Every later scene needs the managers: they are made first, and the scene opens in place of
		// the title they would open.
		string target = null;
		if (scene != Scenes.Boot && scene != "initManager")
		{
			target = scene;
			Engine.loadRedirect = level =>
			{
				if (level != "intro" || target == null)
					return level;
				level = target;
				target = null;
				return level;
			};
			scene = "initManager";
		}
		string wanted = target;
		Engine.LoadNow(scene);
		for (int i = 0; i < 600 && wanted != null && Application.loadedLevelName != wanted; i++)
			Engine.Step();
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !Quit; i++)
			Engine.Step();
	}

	public static void Wait(float seconds) { Frames((int)Math.Round(seconds / Time.step)); }

	// Runs one typed command; a command it cannot do says why and changes nothing.
	public static void Run(string line)
	{
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string error = null;
		switch (words[0])
		{
			case "tap":
				error = words.Length == 2 ? Drag(words.Skip(1).ToArray()) : "usage: tap NAME";
				break;
			case "drag":
				error = words.Length >= 2 ? Drag(words.Skip(1).ToArray()) : "usage: drag NAME NAME ...";
				break;
			case "key":
				if (words.Length == 2 && words[1] == "escape")
				{
					Input.PressKey(KeyCode.Escape);
					Frames(1);
				}
				else
					error = "usage: key escape";
				break;
			case "wait":
				if (words.Length == 2 && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds) && seconds >= 0)
					Wait(seconds);
				else
					error = "usage: wait SECONDS";
				break;
			case "look":
				output.Write(Look());
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				error = "unknown command: " + words[0] + " (tap, drag, key, wait, look, quit)";
				break;
		}
		if (error != null)
			output.WriteLine(error);
	}

	// Where a tap on the object lands: a GUI element at its rectangle's centre, anything else at its
	// position on screen through the main camera. Of several active objects with that name, the first
	// on screen. Null when none can be tapped.
	public static Vector3? ScreenPoint(string name, out string error)
	{
		error = "no active object named " + name;
		foreach (GameObject go in Engine.AllObjects())
			if (go.name == name && go.activeInHierarchy)
			{
				Vector3? p = ScreenPoint(go, out error);
				if (p != null)
					return p;
			}
		return null;
	}

	static Vector3? ScreenPoint(GameObject go, out string error)
	{
		error = null;
		Vector3 p;
		GUIElement gui = go.GetComponent<GUIElement>();
		if (gui != null)
		{
			Rect r = gui.GetScreenRect();
			p = new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
		}
		else if (Camera.main != null)
			p = Camera.main.WorldToScreenPoint(go.transform.position);
		else
		{
			error = "no camera shows " + go.name;
			return null;
		}
		if (p.x < 0 || p.y < 0 || p.x >= Screen.width || p.y >= Screen.height)
		{
			error = go.name + " is off screen";
			return null;
		}
		return new Vector3(p.x, p.y, 0);
	}

	// Presses on the first object, moves through the others, releases on the last.
	static string Drag(string[] names)
	{
		List<Vector3> points = new List<Vector3>();
		foreach (string name in names)
		{
			Vector3? p = ScreenPoint(name, out string error);
			if (p == null)
				return error;
			points.Add(p.Value);
		}
		Input.SetMouse(points[0]);
		Input.PressMouse(0);
		Frames(1);
		for (int i = 1; i < points.Count; i++)
			for (int s = 1; s <= 4; s++)
			{
				Input.SetMouse(points[i - 1] + (points[i] - points[i - 1]) * (s / 4f));
				Frames(1);
			}
		Input.ReleaseMouse(0);
		Frames(1);
		return null;
	}

	// The scene's name, the texts that active GUITexts (on screen) and TextMeshes (not faded out) show,
	// and the pictures on screen as `name: [texture]`: a picture not faded out (alpha above 0) with a
	// texture. Pictures on another picture (its children, such as a tile's monkey) show on its line.
	public static string Look()
	{
		StringWriter w = new StringWriter();
		w.WriteLine("scene " + Application.loadedLevelName);
		List<GameObject> lines = new List<GameObject>();
		Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();
		foreach (GameObject go in Engine.AllObjects())
		{
			if (!go.activeInHierarchy)
				continue;
			GUIText gui = go.GetComponent<GUIText>();
			TextMesh mesh = go.GetComponent<TextMesh>();
			Renderer renderer = go.GetComponent<Renderer>();
			bool meshShown = mesh != null && (renderer == null || renderer.enabled && renderer.material.color.a > 0);
			GUITexture picture = go.GetComponent<GUITexture>();
			bool onScreen = (gui != null || picture != null) && ScreenPoint(go, out string _) != null;
			string text = gui != null && gui.enabled && onScreen ? gui.text : meshShown ? mesh.text : null;
			if (!string.IsNullOrEmpty(text))
			{
				lines.Add(go);
				shown[go] = text.Replace("\n", " / ");
			}
			if (picture == null || !picture.enabled || picture.texture == null || picture.color.a <= 0 || !onScreen)
				continue;
			GameObject on = go;
			while (on.transform.parent != null && on.transform.parent.GetComponent<GUITexture>() != null)
				on = on.transform.parent.gameObject;
			if (!shown.ContainsKey(on))
				lines.Add(on);
			shown[on] = (shown.TryGetValue(on, out string before) ? before + " " : "") + "[" + picture.texture.name + "]";
		}
		foreach (GameObject go in lines)
			w.WriteLine("  " + go.name + ": " + shown[go]);
		return w.ToString();
	}
}
