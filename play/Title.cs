// The title, story and options scenes (intro, storyPanel, storyEnd, options) and their prefabs.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Scenes
{
	// The title: the 3D title (from prefabs/intro1 or intro2) starts a game, the buttons open the other
	// screens (and the shop, through a shop link), the share and info popups slide in from the top (y 1)
	// to y 0; the invite button goes to the Facebook plugin, the ads plugin answers on its own.
	static void Intro()
	{
		GameObject cam = Camera(size: 30);
		Add<sfxVolume>(cam);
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
			s.btSpin = Gui("bt_spin", allButtons).GetComponent<GUITexture>();
			s.btStat = Gui("bt_stat", allButtons).GetComponent<GUITexture>();
			Script<directShopLink>(Gui("btShop", allButtons), l => l.idLink = 2);
			s.btFacebook = Gui("btFacebook", allButtons).GetComponent<GUITexture>();
			Add<Facebook>(s.btFacebook.gameObject);
			Add<lienInviteFriend>(Gui("inviteFriend", allButtons));
			Add<Chartboost>(Obj("chartboost"));
			Caption("txtPlay", s.btNewGame, 1);
			Caption("txtOption", s.btOption.gameObject, 2);
			Caption("txtPedia", s.btPedia.gameObject, 61);
			Caption("txtAchievement", s.btAchievement.gameObject, 115);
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

	// A label that shows a localized text.
	static void Caption(string name, GameObject parent, int id)
	{
		Script<getLocalizedText>(Label(name, parent), g => g.id = id);
	}

	// A 3D caption that fades with its picture.
	static TextMesh Caption3D(string name, GameObject picture)
	{
		GameObject caption = Obj(name, picture);
		Add<Renderer>(caption);
		return Add<TextMesh>(caption);
	}

	// The story panels (storyPanel at a new game or from the lvl0 island, storyEnd after the last
	// level): three pictures with their captions, one tap each.
	static void Story()
	{
		GameObject cam = Camera();
		GameObject fondu = Fondu();
		GameObject music = Obj("musicGame");
		Add<AudioSource>(music);
		Add<checkMusic>(music);
		Script<story3D>(cam, s =>
		{
			s.fade = fondu;
			s.time = 1;
			s.whereIgo = "map";
			s.image1 = Gui("image1");
			s.image2 = Gui("image2");
			s.image3 = Gui("image3");
			s.txt1 = Caption3D("txt1", s.image1);
			s.txt2 = Caption3D("txt2", s.image2);
			s.txt3 = Caption3D("txt3", s.image3);
			s.tapToContinue = Gui("tapToContinue");
			Add<blinkFX>(s.tapToContinue);
		});
	}

	// The options: the language flag slides along the flags (one per language) and asks for
	// confirmation; help and credits slide in from the top; the music and sound buttons.
	static void Options()
	{
		GameObject cam = Camera();
		Add<sfxVolume>(cam);
		GameObject popupConfirm = At(Obj("popupConfirm"), 0, 1);
		string[] languages = { "English", "French" };
		GameObject menu2 = Obj("menu2");
		Script<soundButton>(Gui("btMusic", menu2), b => b.type = "music");
		Script<soundButton>(Gui("btSfx", menu2), b => b.type = "sfx");
		Script<option>(cam, s =>
		{
			s.fondu = Fondu();
			s.btBack = Gui("btBack");
			s.btHelp = Gui("bt_help");
			s.btCredit = Gui("bt_credit");
			s.nomLangue = languages;
			s.nomTraduitLangue = new[] { "localization_119", "localization_120" };
			s.flagLangue = new[] { new Texture2D { name = "flag_English" }, new Texture2D { name = "flag_French" } };
			s.btLangue = Gui("btLangue").GetComponent<GUITexture>();
			// Each flag's rectangle is centred on its step, so that a drag from the language button
			// onto a flag reaches the step at which option moves the button there.
			for (int i = 0; i < languages.Length; i++)
			{
				GUITexture flag = At(Gui("flag_" + languages[i]), 0.6f * i).GetComponent<GUITexture>();
				flag.pixelInset = new Rect(-flag.pixelInset.width / 2, flag.pixelInset.y, flag.pixelInset.width, flag.pixelInset.height);
				flag.texture = s.flagLangue[i];
			}
			s.popupConfirm = popupConfirm;
			s.txtConfirm = Label("txtConfirm", popupConfirm).GetComponent<GUIText>();
			s.btYes = Gui("bt_yes", popupConfirm);
			s.btNo = Gui("bt_no", popupConfirm);
			s.help = HelpPopup<helpInGame>("popup_help", 7);
			s.credit = HelpPopup<credit>("popup_credit", 10);
		});
	}

	// A help or credits popup parked at the top (y 1): pages of text swiped over its drag zone (at x
	// 0.3, between the title at x 0 and the right arrow at x 0.6), its page dots and its close button.
	static GameObject HelpPopup<T>(string name, int pages) where T : MonoBehaviour
	{
		GameObject popup = At(Obj(name), 0, 1);
		Add<AudioSource>(popup);
		T script = popup.AddComponent<T>();
		dynamic help = script;
		help.title = Label("title", popup).GetComponent<GUIText>();
		help.textHelp = Label("textHelp", popup).GetComponent<GUIText>();
		help.navHelpClose = Gui("bt_close_popup", popup).GetComponent<GUITexture>();
		help.dragZone = At(Gui("dragZone", popup), 0.3f).GetComponent<GUITexture>();
		help.navHelpRight = At(Gui("right_arrow", popup), 0.6f).GetComponent<GUITexture>();
		GUITexture[] dots = new GUITexture[pages];
		for (int i = 0; i < pages; i++)
			dots[i] = Gui("pastille" + i, popup).GetComponent<GUITexture>();
		help.listHelpTexture = Blank<Texture2D>("page", pages);
		help.pastilleList = dots;
		Fill(script);
		return popup;
	}
}

public static partial class Prefabs
{
	static Dictionary<string, Func<GameObject>> TitlePrefabs()
	{
		return new Dictionary<string, Func<GameObject>>
		{
			{ "prefabs/intro1", () => IntroTitle("intro1") },
			{ "prefabs/intro2", () => IntroTitle("intro2") },
			{ "prefabs/music", Music },
		};
	}

	// The title screen's decor: the 3D title (tapped through its collider) and the backdrop.
	static GameObject IntroTitle(string name)
	{
		GameObject root = Obj(name);
		GameObject title = Obj("TITLE3D", root);
		Add<BoxCollider>(title, c => c.size = new Vector3(30, 15, 1));
		Add<TextMesh>(title);
		Obj("background", root);
		return root;
	}

	// The title music: kept across scenes, muted by the music setting.
	static GameObject Music()
	{
		GameObject music = Obj("music");
		Add<AudioSource>(music);
		Add<dontDestroy>(music);
		Add<checkMusic>(music);
		return music;
	}
}
