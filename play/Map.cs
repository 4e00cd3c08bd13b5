// The world map scene (map) and its prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using static Build;

public static partial class Scenes
{
	// The map: gameMap1 on the main camera, which it scrolls and zooms. One island a level, placed at
	// the level's mapPos (one world unit apart), with its picture, stars and badge; a cloud-barrier
	// separator after each boss level. At orthographic size 5 the camera shows about seven islands.
	static void Map()
	{
		GameObject cam = Camera(size: 5);
		Add<sfxVolume>(cam);
		Fondu();
		GameObject manager = GameObject.Find("parameterManager");
		Hashtable levels = manager != null ? manager.GetComponent<parameterManager>().hashLevel : new Hashtable();
		List<Transform> separators = new List<Transform> { Obj("separateur0").transform };
		separators[0].position = new Vector3(-0.5f, 0, 0);
		for (int i = 0; i < levels.Count; i++)
		{
			int id = i;
			Hashtable level = (Hashtable)levels["lvl" + i];
			string[] pos = ((string)level["mapPos"]).Split(',');
			GameObject island = Obj("lvl" + i);
			island.transform.position = new Vector3(float.Parse(pos[0], CultureInfo.InvariantCulture), float.Parse(pos[1], CultureInfo.InvariantCulture), 0);
			Add<ile>(island, s => s.id = id);
			GameObject picture = Obj("imgIsland", island);
			Add<Renderer>(picture);
			Add<BoxCollider>(picture, c => c.size = new Vector3(0.5f, 0.5f, 0.01f));
			Add<Renderer>(Obj("stars", island)).transform.localPosition = new Vector3(0, 0.3f, 0);
			Obj("nbStar", island);
			// The badge sits below the picture, so that each can be tapped alone.
			GameObject badge = Obj("pastillelvl" + i, island);
			badge.transform.localPosition = new Vector3(0, -0.45f, 0);
			Add<BoxCollider>(badge, c => c.size = new Vector3(0.4f, 0.4f, 0.1f));
			Add<Renderer>(Obj("gfxpastille", badge));
			if ((string)level["typeLevel"] == "boss")
			{
				GameObject separator = Obj("separateur" + separators.Count);
				separator.transform.position = island.transform.position + new Vector3(0.5f, 0, 0);
				separators.Add(separator.transform);
			}
		}
		GameObject boat = Obj("bateau");
		Add<bateauMove>(boat);
		GameObject gfxBoat = Obj("gfxBateau", boat);
		gfxBoat.transform.localPosition = new Vector3(0, -0.4f, 0);
		Add<BoxCollider>(gfxBoat, c => c.size = new Vector3(0.3f, 0.3f, 0.1f));
		GameObject barrier = Obj("barriereNuage");
		for (int i = 0; i < 2; i++)
		{
			GameObject cloud = Obj("nuage", barrier);
			Add<Renderer>(cloud);
			Add<nuage>(cloud);
			Add<nuageLeave>(cloud, s => { s.yy = 2; s.time = 3; });
		}
		GameObject bubble = Obj("bulleBateau");
		Add<Renderer>(bubble).enabled = false;
		Add<GUITexture>(bubble);
		SpriteLists(Add<chainBoatAnimation>(bubble));
		GameObject playGroup = Obj("btPlayGroup");
		Add<animationPlayMap>(playGroup);
		GameObject blocScroll = Obj("blocScroll");
		blocScroll.transform.position = new Vector3(0.5f, 0, 0);
		Script<gameMap1>(cam, s =>
		{
			s.bateau = boat;
			s.barriereNuage = barrier;
			s.bulleBateau = bubble;
			s.btHome = Gui("bt_home");
			s.btPlay = Gui("bt_play", playGroup);
			s.classement = Gui("fleche");
			s.blocScroll = blocScroll.transform;
			s.btSlider = Gui("btSlider", blocScroll);
			// The arrow over the selected island; "fleche" is the leaderboard tab's name.
			s.fleche = Obj("flecheIle");
			s.flecheTuto1 = TutorialArrow("flecheTuto1");
			// The code moves the second arrow into place without showing it: it waits shown, off
			// screen, and its arrow bobs inside it.
			s.flecheTuto2 = At(Gui("flecheTuto2"), 0, -1);
			TutorialArrow("flecheTuto2Arrow", s.flecheTuto2).SetActive(true);
			s.flecheTuto3 = TutorialArrow("flecheTuto3");
			s.water = SeaLayer("water");
			s.water2 = SeaLayer("water2");
			s.water3 = SeaLayer("water3");
			s.water4 = SeaLayer("water4");
			s.water5 = SeaLayer("water5");
			s.starsObject = new[] { Gui("star1"), Gui("star2"), Gui("star3") };
			s.tabLevelSeparateur = separators.ToArray();
			s.iconType = BlankTextures("collectBanana", "monkeyChase", "chain", "survival", "boss", "altar", "story");
			s.stars = BlankTextures("stars1", "stars2", "stars3");
			s.sound = Blank<AudioClip>("sound", 10);
			// Prefab fields: kept out of the scene, as Unity's prefab assets are.
			s.popNode = Engine.BuildAssets(() => Obj("popNode"));
			s.new_bottom = Engine.BuildAssets(() => Obj("new_bottom"));
			s.new_right = Engine.BuildAssets(() => Obj("new_right"));
			s.windObject = Engine.BuildAssets(() => Obj("wind"));
			s.seagulObject = Engine.BuildAssets(() => Obj("seagul"));
			s.boatBubble = Engine.BuildAssets(BoatBubble);
		});
	}

	static GameObject TutorialArrow(string name, GameObject parent = null)
	{
		GameObject arrow = Gui(name, parent);
		arrow.GetComponent<GUITexture>().texture = new Texture2D { name = "arrow" };
		Add<arrowAnimation>(arrow, a => a.amplitude = 0.02f);
		arrow.SetActive(false);
		return arrow;
	}

	static GameObject SeaLayer(string name)
	{
		GameObject water = Obj(name);
		Add<Renderer>(water);
		return water;
	}

	internal static Texture2D[] BlankTextures(params string[] names)
	{
		return Array.ConvertAll(names, n => new Texture2D { name = n });
	}

	// The boat's speech bubble (opened by tapping the boat): a random animation and its sound.
	static GameObject BoatBubble()
	{
		GameObject bubble = Gui("boatBubble");
		SfxSource(bubble);
		SpriteLists(Add<chainBoatAnimation>(bubble));
		Add<soundBubbleBoat>(bubble, s => s.sonsBulle = Blank<AudioClip>("bulle", 3));
		return bubble;
	}
}

public static partial class Prefabs
{
	static Dictionary<string, Func<GameObject>> MapPrefabs()
	{
		return new Dictionary<string, Func<GameObject>>
		{
			{ "prefabs/UI/altar", Altar },
			{ "prefabs/UI/scrollList", ScrollList },
			{ "prefabs/bulleUp", BubbleUp },
			{ "prefabs/fonduIn", FonduIn },
			{ "prefabs/achievement", AchievementPopup },
		};
	}

	// The altar panel: three powers, the action button (its label inside) and the back button.
	static GameObject Altar()
	{
		GameObject root = Obj("altar");
		SfxSource(root);
		Script<altar>(root, s =>
		{
			s.btPaint = Gui("itemPaint", root);
			s.btArmor = Gui("itemArmor", root);
			s.btShuffle = Gui("itemShuffle", root);
			s.listBt = new[] { s.btPaint.GetComponent<GUITexture>(), s.btArmor.GetComponent<GUITexture>(), s.btShuffle.GetComponent<GUITexture>() };
			s.btAction = Gui("bt_action", root);
			s.txtAction = Label("txtAction", s.btAction).GetComponent<GUIText>();
			s.btClose = Gui("btBack", root);
			s.starTab = Scenes.BlankTextures("star1", "star2", "star3");
		});
		return root;
	}

	// The local leaderboard: rows (planche: score, nom, portrait) go in containerList; the rival names
	// are the eight bosses in the order they are met (index 0 is never used).
	static GameObject ScrollList()
	{
		GameObject root = Obj("scrollList");
		GameObject planche = Obj("planche");
		Add<TextMesh>(Obj("score", planche));
		Add<TextMesh>(Obj("nom", planche));
		Add<Renderer>(Obj("portrait", planche));
		Script<scoreboard>(root, s =>
		{
			s.planche = planche;
			s.containerList = Obj("containerList", root);
			s.btSocial = Obj("btSocial", root);
			Add<Renderer>(s.btSocial);
			Add<BoxCollider>(s.btSocial);
			s.myCamera = Obj("listCamera", root);
			Add<Camera>(s.myCamera);
			s.myCameraSocial = Obj("socialCamera", root);
			Add<Camera>(s.myCameraSocial);
			s.listName = new[] { "", "monkey_first", "monkey_morgan", "monkey_anne", "monkey_robert", "monkey_ivory", "monkey_white", "monkey_hector", "monkey_Omalley" };
		});
		return root;
	}

	// The tutorial bubble: its text and a close button.
	static GameObject BubbleUp()
	{
		GameObject root = Obj("bulleUp");
		Label("texte", root);
		Gui("btClose", root);
		return root;
	}

	// The fade the map opens before it loads another scene.
	static GameObject FonduIn()
	{
		GameObject root = Gui("fonduIn");
		Add<fade>(root);
		return root;
	}

	// The achievement popup: picture, title and description.
	static GameObject AchievementPopup()
	{
		GameObject root = Obj("achievement");
		Gui("img", root);
		Label("nom", root);
		Label("descr", root);
		Add<popupAchievement>(root);
		return root;
	}
}
