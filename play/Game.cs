// The level scene (game) and its prefabs.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Scenes
{
	// The level: mapGenerator and mainScript on the main camera; a 5 x 5 board of tiles named and tagged
	// "x_y" (GUI elements in viewport units, centred on their cell); the HUD, the pause popup (parked
	// at x 1.5), the quit confirmation (y 1.3), the help pages (y 1) and the level intro panel (y 1.5).
	static void Game()
	{
		// The camera gets both scripts that run the level (mapGenerator and mainScript, below), so
		// Fill treats it as a camera's object and puts every blank it makes for their empty fields
		// at the root rather than under the camera.
		GameObject cam = Camera();
		Add<LineRenderer>(cam);
		Fondu();
		Obj("banana_ui").transform.position = new Vector3(0.1f, 0.9f, 0);
		Obj("cheeseTexture").transform.position = new Vector3(0.9f, 0.9f, 0);
		Obj("lifeSaver");
		// Each Gui call takes the next screen slot, filling a column of 45 slots before starting
		// the next. If the scene's count starts at 0, "fondu" takes slot 0 and the hearts take
		// slots 1 to 3. Slot 4 then goes to "pause" with Rect(0, 40, 20, 8), since 4 / 45 = 0 and
		// 4 % 45 * 10 = 40.
		for (int i = 1; i <= 3; i++)
			Gui("heart" + i);

		// The buttons mainScript tests on a press, first, so their rectangles lie below the board.
		GameObject btPause = Gui("pause");
		// The three blocs are plain parents, so each power's button, cooldown and picture move
		// together.
		GameObject blocPaint = Obj("blocPaint"), blocShuffle = Obj("blocShuffle"), blocArmor = Obj("blocArmor");
		GameObject btPaint = Gui("bt_paint", blocPaint), btShuffle = Gui("bt_shuffle", blocShuffle), btArmor = Gui("bt_armor", blocArmor);
		GameObject cloche = Gui("cheeseCloche");
		GameObject popupPause = Obj("popupPause");
		// The 0 to 1 viewport ends at x 1, so at x 1.5 the popup's children and their rectangles
		// sit off screen and cannot be tapped until the popup is brought in.
		popupPause.transform.position = new Vector3(1.5f, 0, 0);
		GameObject btClose = Gui("closePause", popupPause), btMenu = Gui("btMenu", popupPause), btReplay = Gui("btReplay", popupPause), btHelp = Gui("bt_help", popupPause);
		GameObject scrollPause = Obj("scrollPause", popupPause);
		// Script runs the setter before Fill, so the type string is already in place when the
		// blanks are filled.
		Script<soundButton>(Gui("btMusic", scrollPause), s => s.type = "music");
		Script<soundButton>(Gui("btSfx", scrollPause), s => s.type = "sfx");
		GameObject popSure = Obj("popSure");
		popSure.transform.position = new Vector3(0, 1.3f, 0);
		GameObject btYes = Gui("bt_yes", popSure), btNo = Gui("bt_no", popSure);

		GameObject help = Obj("help");
		help.transform.position = new Vector3(0, 1, 0);
		Add<AudioSource>(help);
		GameObject popupBossText = Obj("popupBoss");
		popupBossText.transform.position = new Vector3(0, 1, 0);
		GameObject musicGame = Obj("musicGame");
		// This source becomes generator.musicPlayer further down. It is left out of the sfx list,
		// so the sfx button does not reach it.
		Add<AudioSource>(musicGame);
		Add<checkMusic>(musicGame);
		GameObject levelInfo = Obj("levelInfo");
		levelInfo.transform.position = new Vector3(0, 1.5f, 0);
		GameObject tapToContinue = Gui("tapToContinue");
		tapToContinue.transform.position = new Vector3(0, 0.7f, 0);

		GameObject txtBanana = Obj("txtBanana");
		GameObject content = Obj("content", txtBanana);
		foreach (string n in new[] { "nbBanana", "ombreNbBanana", "multiplier", "multiplierOmbre" })
			Label(n, content);
		GameObject messageChain = Obj("messageChain");
		// Look reports a TextMesh's text only while its renderer, if there is one, is enabled and
		// not faded out.
		Add<TextMesh>(messageChain);
		Add<messageInfo3D>(messageChain);
		GameObject startText = Label("startText");
		SfxSource(startText);
		// The shadow label is set inside the setter, so Fill leaves startInit's ombre field alone.
		Script<startInit>(startText, s => s.ombre = Label("startOmbre", startText).GetComponent<GUIText>());

		// The generator is added directly rather than through Script. Its fields are set one by
		// one below, and Fill at the end fills only those still null, so no stray blank objects or
		// screen slots are made for fields set here.
		mapGenerator generator = cam.AddComponent<mapGenerator>();
		mainScript main = Script<mainScript>(cam, s =>
		{
			s.generatorScript = generator;
			// Script calls Fill after this setter, so any mainScript field left null here gets a
			// root blank named after the field.
			s.elementDiameter = 0.06f;
			s.btPause = btPause;
			s.btPaint = btPaint;
			s.btShuffle = btShuffle;
			s.btArmor = btArmor;
			s.cheeseCloche = cloche.GetComponent<GUITexture>();
			s.btClosePause = btClose;
			s.btMenuPause = btMenu;
			s.btReplayPause = btReplay;
			s.btHelpPause = btHelp;
			s.popSure = popSure;
			s.btYES = btYes;
			s.btNO = btNo;
			s.help = help;
			s.coolDownPaint = Gui("coolDownPaint", blocPaint);
			s.fondCooldownPaint = Gui("fondCooldownPaint", blocPaint);
			s.gfxPaint = Gui("gfxPaint", blocPaint).GetComponent<GUITexture>();
			s.coolDownShuffle = Gui("coolDownShuffle", blocShuffle);
			s.fondCooldownShuffle = Gui("fondCooldownShuffle", blocShuffle);
			s.gfxShuffle = Gui("gfxShuffle", blocShuffle).GetComponent<GUITexture>();
			s.coolDownArmor = Gui("coolDownArmor", blocArmor);
			s.fondCooldownArmor = Gui("fondCooldownArmor", blocArmor);
			s.gfxArmor = Gui("gfxArmor", blocArmor).GetComponent<GUITexture>();
			// The armor's turn counter stands on its heart, which the code hides when the armor ends.
			s.armorHearth = Gui("armorHearth");
			// Caption makes each text a GUIText child of the heart, so hiding the heart's object
			// hides the counter with it.
			s.armorHearthTxt = Caption("armorHearthTxt", s.armorHearth);
			s.armorHearthTxtOmbre = Caption("armorHearthTxtOmbre", s.armorHearth);
			s.txtBanana = txtBanana;
			s.UIbanana = Shadows("UIbanana");
			s.txtScore = Shadows("txtScore");
			// animYoyo2 is added to the counter's root label, not to its "txtScoreOmbre" shadow
			// child.
			Add<animYoyo2>(s.txtScore);
			GameObject gain = Obj("bananaGain");
			SfxSource(gain);
			s.obBananaGain = gain;
			// Blank names the three clips gain0, gain1 and gain2, and the array's length is what
			// the code counts on.
			Script<bananaGain>(gain, g => g.gainSound = Blank<AudioClip>("gain", 3));
			GameObject icon = Gui("bananaIcon");
			s.bananaIcon = icon.transform;
			Script<bananaUI>(icon, b => b.listAnimation = Blank<Texture2D>("bananaIcon", 8));
			// The cheese is built through Engine.BuildAssets, like the other prefab fields here
			// (the tile element, the cannon's explosion and ball, monkeyCost, nomore).
			s.cheeseGiven = Engine.BuildAssets(() => { GameObject c = Gui("cheeseGiven"); Add<bananaGivenScript>(c); return c; });
			s.BTtapToContinue = tapToContinue;
			s.particleGold = Obj("particleGold").AddComponent<ParticleEmitter>();
		});
		// The help object has no Camera, so any empty helpInGame field gets its blank as a child
		// of help.
		Script<helpInGame>(help, h =>
		{
			h.main = main;
			h.generator = generator;
			h.navHelpClose = Gui("bt_close_popup", help).GetComponent<GUITexture>();
			// At sets local x 0.3 and 0.6, so the drag zone and the right arrow sit at different
			// places inside the help panel.
			h.dragZone = At(Gui("dragZone", help), 0.3f).GetComponent<GUITexture>();
			h.navHelpRight = At(Gui("right_arrow", help), 0.6f).GetComponent<GUITexture>();
			// This makes seven blank pages, named help0 to help6.
			h.listHelpTexture = Blank<Texture2D>("help", 7);
			h.pastilleList = new[] { Gui("pastille0", help).GetComponent<GUITexture>(), Gui("pastille1", help).GetComponent<GUITexture>() };
		});
		// Sound effects: the camera hands the sfx button's setSound on to the game's sources.
		generator.fxPlayer = SfxSource(Obj("fxPlayer"));
		generator.monkeyPlayer = SfxSource(Obj("monkeyPlayer"));
		// listSFX holds the player objects, not their AudioSources.
		Script<allGameSFXsource>(cam, a => a.listSFX = new[] { generator.fxPlayer.gameObject, generator.monkeyPlayer.gameObject });
		generator.musicPlayer = musicGame.GetComponent<AudioSource>();
		generator.popupBossText = popupBossText;
		Script<popupBoss>(popupBossText, b =>
		{
			b.generator = generator;
			b.main = main;
			b.btOk = Gui("btOk", popupBossText);
			b.obResult = Obj("obResult", popupBossText);
			// The fruit and two texts have no field of their own; popupBoss reaches them only
			// through obResult.
			Gui("fruit", b.obResult);
			Label("txt", b.obResult);
			Label("txtOmbre", b.obResult);
			b.containerHead = Obj("containerHead", popupBossText);
		});
		// The boss's ship (shown on boss levels only) with its sprite animation and sounds.
		GameObject bateau = generator.bateau = Gui("bateau");
		SfxSource(bateau);
		// SpriteLists with no frame name gives eight one-frame lists whose frames are named
		// animation10 through animation80; F(3), for example, yields "animation30".
		Script<chainBoatAnimation>(bateau, SpriteLists);
		// This makes two clips, ship0 and ship1.
		Script<shipSound>(bateau, b => b.soundList = Blank<AudioClip>("ship", 2));
		generator.smoke = Obj("smoke");
		Add<ParticleEmitter>(generator.smoke);
		GameObject canonObject = generator.canonObject = Obj("canon");
		SfxSource(canonObject);
		Script<canon>(canonObject, c =>
		{
			c.explosion = Engine.BuildAssets(() => Obj("explosion"));
			// The small explosion is a child of the ball, so it is built along with each ball
			// asset.
			c.ball = Engine.BuildAssets(() => { GameObject ball = Obj("ball"); Script<canonBall>(ball, cb => cb.smallExplosion = Obj("smallExplosion", ball)); return ball; });
		});
		generator.main = main;
		generator.heightMap = 5;
		generator.widthMap = 5;
		// These colours are the same four, in the same order, as the paintAnimation_ prefabs in
		// GamePrefabs.
		generator.colorName = new[] { "red", "blue", "green", "yellow" };
		// These items match the shiny_ prefabs that GamePrefabs builds.
		generator.itemName = new[] { "diamond", "coconut", "star", "skull" };
		generator.spacingElementX = 0.18f;
		generator.spacingElementY = 0.12f;
		generator.minChainLength = 3;
		generator.areaDynamiteEffect = 1;
		// The clip arrays carry the lengths the code relies on: 46 effects (fx0 to fx45) and one
		// clip for each monkey sound.
		generator.soundFXlist = Blank<AudioClip>("fx", 46);
		generator.monkeySoundList = Blank<AudioClip>("monkey", 1);
		generator.monkeyEatList = Blank<AudioClip>("monkeyEat", 1);
		generator.monkeyBossSound = Blank<AudioClip>("monkeyBoss", 1);
		// There is one paint button texture for each entry in colorName.
		generator.tabPaintBtColor = Blank<Texture2D>("paintBt", 4);
		generator.help = help;
		generator.popupPause = popupPause;
		generator.levelInfo = levelInfo;
		generator.txt_levelInfo = Label("txt_levelInfo", levelInfo).GetComponent<GUIText>();
		generator.txt_objectifInfo = Label("txt_objectifInfo", levelInfo).GetComponent<GUIText>();
		generator.txt_turnInfo = Label("txt_turnInfo", levelInfo).GetComponent<GUIText>();
		generator.txt_chainInfo = Label("txt_chainInfo", levelInfo).GetComponent<GUIText>();
		generator.icon_info = Gui("icon_info", levelInfo).GetComponent<GUITexture>();
		generator.icon_fondinfo = Gui("icon_fondinfo", levelInfo).GetComponent<GUITexture>();
		generator.tapToContinue = tapToContinue;
		generator.messageChainOb = messageChain;
		generator.startText = startText.GetComponent<GUIText>();
		// The tile prefab is built through Tile, so its centred rectangle replaces the slot
		// rectangle.
		generator.element = Engine.BuildAssets(Tile);
		generator.obRewardElement = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject reward = Gui("reward" + i);
			Label("nb", reward);
			Label("ombreNb", reward);
			Gui("valid", reward);
			// Each reward keeps its nb and ombreNb labels and its valid picture as children,
			// reached through obRewardElement.
			generator.obRewardElement[i] = reward;
		}
		// The goal panels: each level type keeps its own and parks the others at y 1.2.
		GameObject banana = generator.blocBananaCollect = Obj("blocBananaCollect");
		generator.txtTurnLeft = Caption("txtTurnLeft", banana);
		generator.txtTurnLeftShadow = Caption("txtTurnLeftShadow", banana);
		generator.txtTotalBananaCollected = Caption("txtTotalBananaCollected", banana);
		generator.txtcurrentBananaCollected = Caption("txtcurrentBananaCollected", banana);
		GameObject kill = generator.blocKill = Obj("blocKill");
		generator.txtTurnLeftKill = Caption("txtTurnLeftKill", kill);
		generator.txtTurnLeftKillShadow = Caption("txtTurnLeftKillShadow", kill);
		generator.txtTotalKill = Caption("txtTotalKill", kill);
		generator.txtcurrentKill = Caption("txtcurrentKill", kill);
		GameObject chain = generator.blocChain = Obj("blocChain");
		generator.txtTurnLeftChain = Caption("txtTurnLeftChain", chain);
		generator.txtTurnLeftChainShadow = Caption("txtTurnLeftChainShadow", chain);
		generator.txtTotalChain = Caption("txtTotalChain", chain);
		generator.txtItemChain = Caption("txtItemChain", chain);
		generator.txtcurrentChain = Caption("txtcurrentChain", chain);
		GameObject survival = generator.blocSurvival = Obj("blocSurvival");
		generator.txtCurrentTurnSurvival = Caption("txtCurrentTurnSurvival", survival);
		generator.txtTotalTurnSurvival = Caption("txtTotalTurnSurvival", survival);
		generator.txtTurnLeftSurvivalShadow = Caption("txtTurnLeftSurvivalShadow", survival);
		// The callback stores the shadow label in the script's ombre field before Fill runs, so
		// Fill leaves that field alone.
		generator.monkeyCost = Engine.BuildAssets(() => Shadowed<monkeyPrice>("monkeyCost", (m, o) => m.ombre = o));
		generator.nomore = Engine.BuildAssets(() => Shadowed<nomoremove>("nomore", (n, o) => n.ombre = o));
		generator.txtDoublon = Shadows("txtDoublon");
		// The object is stored in generator.doublon first, and then doublon is added to it.
		Add<doublon>(generator.doublon = Gui("doublon"));
		// Runs last, once every explicit assignment is done, so only the generator fields still
		// null get blanks, at the root because the generator sits on the camera.
		Fill(generator);
	}

	// The tile: a GUITexture centred on its cell (viewport units, no scale) with a plank child.
	static GameObject Tile()
	{
		GameObject tile = Gui("element");
		// Place gave the tile a slot rectangle; this replaces it with a 20 by 20 pixel square
		// whose centre, (-10 + 10, -10 + 10) = (0, 0), is the tile's own position. A tap then
		// lands on the tile's cell.
		tile.GetComponent<GUITexture>().pixelInset = new Rect(-10, -10, 20, 20);
		GameObject plank = Gui("plank", tile);
		// The plank's child GUITexture got its own slot, so it gets the same centred square in
		// order to cover the tile exactly.
		plank.GetComponent<GUITexture>().pixelInset = new Rect(-10, -10, 20, 20);
		Script<elementScript>(tile, e => e.bananaTex = new Texture2D { name = "banana" });
		return tile;
	}

	/// <summary>
	/// A GUIText label under the parent, returned as its component.
	/// </summary>
	static GUIText Caption(string name, GameObject parent) { return Label(name, parent).GetComponent<GUIText>(); }

	// A label whose script writes the text on it and on its shadow child.
	static GameObject Shadowed<T>(string name, Action<T, GUIText> shadow) where T : MonoBehaviour
	{
		GameObject label = Label(name);
		// The shadow is a child named "ombre", so it moves and hides along with its label.
		GUIText ombre = Label("ombre", label).GetComponent<GUIText>();
		Script<T>(label, t => shadow(t, ombre));
		return label;
	}

	// A counter: a GUIText with a shadow copy as its child.
	static GameObject Shadows(string name)
	{
		GameObject counter = Label(name);
		// The shadow's name comes from the counter's, so "txtScore" gets a child called
		// "txtScoreOmbre".
		Label(name + "Ombre", counter);
		return counter;
	}
}

public static partial class Prefabs
{
	static Dictionary<string, Func<GameObject>> GamePrefabs()
	{
		// Each key is the path a prefab is asked for, and each value builds a fresh object every
		// time it is called. Dictionary.Add throws on a repeated key.
		Dictionary<string, Func<GameObject>> table = new Dictionary<string, Func<GameObject>>
		{
			{ "prefabs/cheeseGot", () => { GameObject c = Gui("cheeseGot"); Add<bananaGot>(c); return c; } },
			{ "prefabs/shiny_spray", () => Gui("shiny_spray") },
			{ "prefabs/ballon2", Balloons },
			{ "prefabs/UI/popupEnd", PopupEnd },
			{ "prefabs/blastAnimation/armorAnimation", () => { GameObject a = Gui("armorAnimation"); Add<animationArmor>(a); return a; } },
			{ "prefabs/blastAnimation/shuffleAnimation", () => { GameObject a = Gui("shuffleAnimation"); Add<animationShuffle>(a); return a; } },
			{ "prefabs/darkAmbience", DarkAmbience },
			{ "Prefabs/ANIMATIONBOSS", () => Obj("ANIMATIONBOSS") },
		};
		foreach (string color in new[] { "red", "blue", "green", "yellow" })
			table.Add("prefabs/blastAnimation/paintAnimation_" + color, () => { GameObject a = Gui("paintAnimation_" + color); Add<animationPaint>(a); return a; });
		// A boss's intro animation: its controller tells the camera when the clip has played.
		foreach (string boss in new[] { "monkey_first", "monkey_morgan", "monkey_anne", "monkey_robert", "monkey_ivory", "monkey_white", "monkey_hector", "monkey_Omalley" })
			table.Add("MonkeyBossAnimation/" + boss + "/" + boss, () => { GameObject a = Obj(boss); Script<animationController>(a, c => c.controllerAnimation = new AnimationClip { name = boss, length = 2 }); return a; });
		foreach (string item in new[] { "diamond", "coconut", "star", "skull" })
			table.Add("prefabs/shiny_" + item, () => Sparkle("shiny_" + item));
		// The monkey prefabs differ only in their object names, since Monkey names every frame
		// "monkey".
		foreach (string monkey in new[] { "0_monkey", "1_monkey_Omalley", "2_monkey_anne", "3_monkey_pop4", "4_monkey_ivory", "5_monkey_white", "6_monkey_first", "7_monkey_morgan", "8_monkey_hector", "9_monkey_robert" })
			table.Add("prefabsMonkey/" + monkey, () => Monkey(monkey));
		return table;
	}

	// The white boss's storm: a darkening backdrop, thunder, and the wind that fades out with it.
	static GameObject DarkAmbience()
	{
		GameObject dark = Obj("darkAmbience");
		SfxSource(dark);
		Script<thunder>(dark, t =>
		{
			t.thunderSound = Blank<AudioClip>("thunder", 1);
			// The wind source is a plain AudioSource on a child, with no sfxVolume of its own.
			t.windSource = Obj("wind", dark).AddComponent<AudioSource>();
		});
		return dark;
	}

	// The result popup: its content (buttons and counters) starts at local y 1 (off screen) and slides
	// to 0; the win and lose blocks, and one goal group per level type, shown by storeScore.
	static GameObject PopupEnd()
	{
		GameObject popup = Obj("popupEnd");
		SfxSource(popup);
		GameObject content = Obj("content", popup);
		GameObject win = Obj("winBloc", content), lose = Obj("loseBloc", content);
		// This is the same shorthand as Caption: a label under the parent, returned as its
		// GUIText.
		GUIText T(string name, GameObject parent) { return Label(name, parent).GetComponent<GUIText>(); }
		GameObject Mode(string name, params string[] texts)
		{
			GameObject mode = Obj(name, lose);
			foreach (string t in texts)
				Label(t, mode);
			// Every goal group starts inactive under the lose block.
			mode.SetActive(false);
			return mode;
		}
		Script<popupEnd>(popup, e =>
		{
			e.content = content;
			e.winBloc = win;
			e.loseBloc = lose;
			e.btLoot = Gui("bt_loot", win);
			e.btQuit = Gui("bt_quit", lose);
			e.btRetry = Gui("bt_retry", lose);
			e.btRate = Gui("btRate", win);
			e.btInfoBanana = Gui("info0", content);
			e.btInfoTurn = Gui("info1", content);
			e.btInfoEfficiency = Gui("info2", content);
			e.txtEtat = T("txtEtat", win);
			e.txtEtatOmbre = T("txtEtatOmbre", win);
			e.starList = new[] { Gui("star1", win), Gui("star2", win), Gui("star3", win) };
			e.stars = Gui("stars", win).GetComponent<GUITexture>();
			e.txtEtatLose = T("txtEtatLose", lose);
			e.txtEtatLoseOmbre = T("txtEtatLoseOmbre", lose);
			e.message = T("message", lose);
			e.blocBananaPoint = Obj("blocBananaPoint", content);
			e.blocTurnPoint = Obj("blocTurnPoint", content);
			e.blocAveragePoint = Obj("blocAveragePoint", content);
			e.txtBanana = T("txtBanana", e.blocBananaPoint);
			e.txtBananaOmbre = T("txtBananaOmbre", e.blocBananaPoint);
			e.txtMoveLeft = T("txtMoveLeft", e.blocTurnPoint);
			e.txtMoveLeftOmbre = T("txtMoveLeftOmbre", e.blocTurnPoint);
			e.txtEfficiency = T("txtEfficiency", e.blocAveragePoint);
			e.txtEfficiencyOmbre = T("txtEfficiencyOmbre", e.blocAveragePoint);
			e.txtTotalScore = T("txtTotalScore", content);
			e.txtTotalScoreOmbre = T("txtTotalScoreOmbre", content);
			e.txtMultiplicateur = T("txtMultiplicateur", content);
			e.bananaMode = Mode("bananaMode", "txtTotalBanana", "txtTotalBananaOmbre", "txtCurrentBanana", "txtCurrentBananaOmbre");
			e.killMode = Mode("killMode", "txtTotalMonkey", "txtTotalMonkeyOmbre", "txtCurrentMonkey", "txtCurrentMonkeyOmbre");
			e.chainMode = Mode("chainMode", "txtTotalChain", "txtTotalChainOmbre", "txtCurrentChain", "txtCurrentChainOmbre");
			e.surviveMode = Mode("surviveMode", "txtTotalSurvive", "txtTotalSurviveOmbre", "txtCurrentSurvive", "txtCurrentSurviveOmbre");
			// The boss group starts with no texts; its two captions and three hearts are added
			// below.
			e.bossMode = Mode("bossMode");
			e.txtBossLeft = T("txtBossLeft", e.bossMode);
			e.txtBossLeftOmbre = T("txtBossLeftOmbre", e.bossMode);
			e.hearthBoss = new[] { Gui("hearth1", e.bossMode).GetComponent<GUITexture>(), Gui("hearth2", e.bossMode).GetComponent<GUITexture>(), Gui("hearth3", e.bossMode).GetComponent<GUITexture>() };
			e.bulleInfo = Obj("bulleInfo", content);
			e.txtBulleInfo = T("txtBulleInfo", e.bulleInfo);
		});
		return popup;
	}

	// A sprite animated by chainImage: eight animations of one frame each.
	static GameObject Monkey(string name)
	{
		GameObject monkey = Gui(name);
		Script<chainImage>(monkey, m => SpriteLists(m, "monkey"));
		return monkey;
	}

	static GameObject Sparkle(string name)
	{
		GameObject sparkle = Gui(name);
		// The four blank frames are named after the sparkle, so shiny_star gets shiny_star0 to
		// shiny_star3.
		Script<shiny>(sparkle, s => s.listImage = Blank<Texture2D>(name, 4));
		return sparkle;
	}

	// The balloons of a full-board clear: a group whose child rises and is gone above the screen.
	static GameObject Balloons()
	{
		// The plain group is the prefab's root, and the balloon with its scripts is a GUI child
		// inside it.
		GameObject group = Obj("ballon2");
		GameObject b = Gui("balloon", group);
		Add<balloon>(b);
		Script<balloonMove>(b, m => m.listTexture = Blank<Texture2D>("balloon", 1));
		return group;
	}
}
