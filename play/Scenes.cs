// The scene table: for each scene the code loads, the objects its scripts look up by name, with their
// scripts and the inspector values the code needs. No layout and no art: blank placeholders stand in.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Scenes
{
	// The boot scene (build index 0) is never loaded by name; the host calls it "boot".
	public const string Boot = "boot";

	static readonly Dictionary<string, Action> table = new Dictionary<string, Action>
	{
		{ Boot, BootScene },
		{ "initManager", InitManager },
		{ "kill", () => Script<killManager>(Obj("killManager")) },
		{ "loader", () => Script<yieldAndLoad>(Obj("loader"), s => s.where = "map") },
		{ "loaderGame", () => Script<yieldAndLoad>(Obj("loader"), s => s.where = "game") },
		{ "intro", Intro },
		{ "storyPanel", Story },
		{ "storyEnd", Story },
		{ "options", Options },
		{ "map", Map },
		{ "game", Game },
		{ "shop", Shop },
		{ "spin", Spin },
		{ "pedia", Pedia },
		{ "achievement", Achievement },
		{ "stats", Stats },
	};

	public static void Build(string scene)
	{
		NewScene();
		if (table.TryGetValue(scene, out Action build))
			build();
		else
			Console.Error.WriteLine("the scene table has no scene " + scene);
	}

	// The debug launcher: play, delete-and-play, unlock to boss 2, cheat mode; it fades to the managers.
	static void BootScene()
	{
		Camera();
		Fondu();
		GameObject launcher = Obj("launcher");
		Script<initGameScript>(launcher, s =>
		{
			s.play = Gui("play");
			s.deleteAndPlay = Gui("deleteAndPlay");
			s.boss2 = Gui("boss2");
			s.locklevel = Gui("locklevel");
			s.lockText = Label("lockText").GetComponent<GUIText>();
		});
	}

	// The three managers that parse the data and live on through every later scene.
	static void InitManager()
	{
		Camera();
		Add<localizationManager>(Obj("localizationManager"));
		Add<parameterManager>(Obj("parameterManager"));
		Add<achievementManager>(Obj("achievementManager"));
	}
}
