// The scene table: for each scene the code loads, the objects its scripts look up by name, with their
// scripts and the inspector values the code needs. No layout and no art: blank placeholders stand in.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static class Scenes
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
	};

	public static IEnumerable<string> Names { get { return table.Keys; } }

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

	// The title: the 3D title (from prefabs/intro1 or intro2) starts a game, the buttons open the other
	// screens, the share and info popups slide in from the top (y 1) to y 0.
	static void Intro()
	{
		GameObject cam = Camera(size: 30);
		Fondu();
		Gui("loading");
		GameObject allButtons = Obj("allButtons");
		GameObject popError = Obj("popError");
		popError.transform.position = new Vector3(0, 1, 0);
		GameObject popPartage = Obj("popPartage");
		popPartage.transform.position = new Vector3(0, 1, 0);
		Script<intro>(cam, s =>
		{
			s.loading = GameObject.Find("loading");
			s.allButtons = allButtons;
			s.popError = popError;
			s.popPartage = popPartage;
			s.btNewGame = Gui("btPlay");
			s.btPedia = Gui("bt_pedia", allButtons).GetComponent<GUITexture>();
			s.btOption = Gui("option", allButtons).GetComponent<GUITexture>();
			s.btQuit = Gui("QUIT", allButtons).GetComponent<GUITexture>();
			s.btAchievement = Gui("bt_achievement", allButtons).GetComponent<GUITexture>();
			s.btChartboost = Gui("bt_chartboost", allButtons).GetComponent<GUITexture>();
			s.btFriend = Gui("bt_friend", allButtons).GetComponent<GUITexture>();
			s.btRate = Gui("bt_rate", allButtons).GetComponent<GUITexture>();
			s.btOK = Gui("bt_ok", popError);
			s.texteInfo = Label("texteInfo", popError).GetComponent<GUIText>();
			s.btClosePartage = Gui("bt_close", popPartage);
			s.btMail = Gui("bt_mail", popPartage);
			s.btSMS = Gui("bt_sms", popPartage);
			s.btFB = Gui("bt_fb", popPartage);
		});
	}
}
