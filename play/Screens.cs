// The shop, spin, piratepedia, achievement and stats scenes and their prefabs.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Scenes
{
	// The shop: tabs for items, savers and doubloon packs (the scene opens on the packs; the item tab is
	// reached through goShopItem), a cover-flow swiped on zoneDrag, the buy, strength and early-unlock
	// buttons, and the info popup (parked at x -1) with the "buy more?" yes / no.
	static void Shop()
	{
		Camera();
		GameObject fondu = Fondu();
		GameObject shop = Obj("shop");
		Add<AudioSource>(shop);
		GameObject popInfo = Obj("popInfo", shop);
		popInfo.transform.position = new Vector3(-1, 0, 0);
		GameObject navInfo = Obj("navInfo", popInfo);
		GameObject strengthBar = Obj("strengthBar", shop);
		Script<shopScript>(shop, s =>
		{
			s.fondu = fondu;
			s.storeKit = StoreKit();
			s.itemShop = Engine.BuildAssets(ShopItem);
			s.close = Gui("btBack", shop).GetComponent<GUITexture>();
			s.buy = Gui("btBuy", shop).GetComponent<GUITexture>();
			Script<getButtonText>(s.buy.gameObject, b => { b.btName = "buy"; b.textName = Add<GUIText>(b.gameObject); });
			s.buyStrength = Gui("buyStrength", shop).GetComponent<GUITexture>();
			s.buyEarly = Gui("btBuyEarly", shop).GetComponent<GUITexture>();
			s.btGoShopItem = Gui("goShopItem", shop).GetComponent<GUITexture>();
			// The swipe zone spans the screen's width above the buttons, so a drag from it can travel a
			// fifth of the screen.
			s.zoneDrag = Gui("zoneDrag", shop);
			s.zoneDrag.transform.position = new Vector3(0, 0.5f, 0);
			s.zoneDrag.transform.localScale = new Vector3(1, 0.1f, 1);
			s.popInfo = popInfo;
			s.navInfo = navInfo;
			s.yes = Gui("yes", navInfo);
			s.no = Gui("no", navInfo);
			s.textInfo = Label("textInfo", popInfo).GetComponent<GUIText>();
			s.strengthBar = strengthBar;
			s.fillStrengthBar = new GUITexture[5];
			for (int i = 0; i < 5; i++)
				s.fillStrengthBar[i] = Gui("fill" + i, strengthBar).GetComponent<GUITexture>();
		});
	}

	// The store plugin's manager (a prefab asset the shop instantiates as StoreKitManager).
	public static GameObject StoreKit()
	{
		return Engine.BuildAssets(() =>
		{
			GameObject go = Obj("StoreKitManager");
			Add<StoreKitManager>(go);
			return go;
		});
	}

	// A cover-flow tile: the picture (with the owned count as its text), the price, the padlock (off
	// until the item is locked) and the frame.
	static GameObject ShopItem()
	{
		GameObject root = Obj("itemShop");
		GameObject item = Gui("item", root);
		Add<GUIText>(item);
		Label("nb", root);
		Gui("cadenas", root).GetComponent<GUITexture>().enabled = false;
		Gui("itemShop", root);
		return root;
	}

	// The lucky wheel: bya turns (its rigidbody slowed by angular drag), btSpin or a swipe on the wheel
	// spins it; bt_more slides in the buy popup (parked at x -1); the result scroll slides in at x 0.5.
	static void Spin()
	{
		GameObject cam = Camera();
		Add<sfxVolume>(cam);
		GameObject fondu = Fondu();
		GameObject hf = Obj("HFmanager");
		GameObject wheel = Obj("bya");
		Add<Rigidbody>(wheel, r => r.angularDrag = 0.5f);
		Add<AudioSource>(wheel);
		Add<BoxCollider>(wheel, c => c.size = new Vector3(2, 2, 1));
		GameObject popupBuy = Obj("popupBuy");
		popupBuy.transform.position = new Vector3(-1, 0, 0);
		GameObject scroll = Obj("containerScroll");
		scroll.transform.position = new Vector3(-1.5f, 0, 0);
		Script<spin>(cam, s =>
		{
			s.fondu = fondu;
			s.HFmanager = Add<ReportHF>(hf);
			s.bya = wheel;
			s.power = 10;
			s.cameraSpin = cam.GetComponent<Camera>();
			s.btClose = Gui("close", popupBuy);
			s.btMore = Gui("bt_more");
			s.popupBuy = popupBuy;
			s.btBuy1 = Gui("btBuy1", popupBuy);
			s.btBuy2 = Gui("btBuy2", popupBuy);
			s.btBuy3 = Gui("btBuy3", popupBuy);
			s.txt1 = Label("txt1", popupBuy).GetComponent<GUIText>();
			s.txt2 = Label("txt2", popupBuy).GetComponent<GUIText>();
			s.txt3 = Label("txt3", popupBuy).GetComponent<GUIText>();
			s.txtPrice1 = Label("txtPrice1", popupBuy);
			s.txtPrice2 = Label("txtPrice2", popupBuy);
			s.txtPrice3 = Label("txtPrice3", popupBuy);
			s.containerScroll = scroll;
			s.textScroll = Label("textScroll", scroll).GetComponent<GUIText>();
			s.itemCase = Obj("itemCase", scroll);
			s.itemTexture = Gui("itemTexture", s.itemCase).GetComponent<GUITexture>();
		});
	}

	// The piratepedia: eight boss buttons (dark until the boss level is won), the boss sheet (parked at
	// x 2), the smoothie page with its eight fruits (parked at x -2), back (parked at y 1.5) and close.
	static readonly string[] fruits = { "banana", "dragonfruit", "grapefruit", "grapes", "mango", "pineapple", "pomegranate", "watermelon" };

	static void Pedia()
	{
		GameObject cam = Camera();
		GameObject fondu = Fondu();
		GameObject allBtBoss = Obj("allBtBoss");
		allBtBoss.transform.position = new Vector3(0.5f, 0, 0);
		GameObject sheet = Obj("sheet");
		sheet.transform.position = new Vector3(2, 0, 0);
		GameObject smoothie = Obj("smoothie");
		smoothie.transform.position = new Vector3(-2, 0, 0);
		Script<piratepedia>(cam, s =>
		{
			s.fondu = fondu;
			// Made first, so that its rectangle is low enough to show at y 0.94.
			s.btBack = Gui("btBack");
			s.btClose = Gui("btClose");
			s.btSmoothie = Gui("fruit");
			s.allBtBoss = allBtBoss;
			s.bossButtonList = new GUITexture[8];
			s.textNameList = new GUIText[8];
			s.bossPedia = Blank<Texture2D>("bossPedia", 8);
			s.islandPedia = Blank<Texture2D>("islandPedia", 8);
			s.crySound = Blank<AudioClip>("cry", 8);
			for (int i = 0; i < 8; i++)
			{
				s.bossButtonList[i] = Gui("boss" + (i + 1), allBtBoss).GetComponent<GUITexture>();
				s.textNameList[i] = Label("bossName" + (i + 1), allBtBoss).GetComponent<GUIText>();
			}
			s.sheet = sheet;
			s.sheetBossHead = Gui("sheetBossHead", sheet).GetComponent<GUITexture>();
			s.sheetBossIsland = Gui("sheetBossIsland", sheet).GetComponent<GUITexture>();
			s.sheetBossFruit = Gui("sheetBossFruit", sheet).GetComponent<GUITexture>();
			s.sheetBossName = Label("sheetBossName", sheet).GetComponent<GUIText>();
			s.sheetBossDescr = Label("sheetBossDescr", sheet).GetComponent<GUIText>();
			s.sheetBossAbility = Label("sheetBossAbility", sheet).GetComponent<GUIText>();
			s.sheetBossNomFruit = Label("sheetBossNomFruit", sheet).GetComponent<GUIText>();
			s.smoothie = smoothie;
			GUITexture[] f = new GUITexture[8];
			for (int i = 0; i < 8; i++)
				f[i] = Gui(fruits[i], smoothie).GetComponent<GUITexture>();
			s.banana = f[0];
			s.dragonfruit = f[1];
			s.grapefruit = f[2];
			s.grapes = f[3];
			s.mango = f[4];
			s.pineapple = f[5];
			s.pomegranate = f[6];
			s.watermelon = f[7];
			s.smoothieOn = Gui("smoothieOn", smoothie).GetComponent<GUITexture>();
			s.smoothieOff = Gui("smoothieOff", smoothie).GetComponent<GUITexture>();
		});
	}

	// The achievements: the list (rows in containerAchievement, seen through its own camera, popped in
	// by popupAnimation), back, and the social button (moved away by the script).
	static void Achievement()
	{
		GameObject cam = Camera();
		Add<sfxVolume>(cam);
		GameObject fondu = Fondu();
		GameObject listCamera = Obj("CameraAchievement");
		Add<Camera>(listCamera).enabled = false;
		Add<cameraSizeAchievement>(listCamera);
		GameObject list = Obj("achievementList");
		Script<achievementList>(list, s =>
		{
			s.myCamera = listCamera;
			s.containerAchievement = Obj("containerAchievement", list);
			s.planche = Engine.BuildAssets(AchievementRow);
		});
		Add<popupAnimation>(Obj("frame", list), p => { p.initSize = 1; p.animTime = 0.5f; });
		Script<achievementScreen>(cam, s =>
		{
			s.fondu = fondu;
			s.btSocial = Gui("social");
		});
	}

	// An achievement row: picture, name, description, reward, background and progress bar, two levels
	// down as the list looks for them.
	static GameObject AchievementRow()
	{
		GameObject root = Obj("planche");
		GameObject content = Obj("content", root);
		Gui("barre", Obj("progressBar", content));
		Gui("fondPlanche", content);
		Gui("img", content);
		Label("nom", content);
		Label("gain", content);
		Label("descr", content);
		return root;
	}

	// The player's stats: doubloons, pirate kills, high score, XP bar, and a page of achievement icons
	// (prefabs/obAchievement) with page arrows, a swipe zone, and the description popup (parked at x -1).
	static void Stats()
	{
		GameObject cam = Camera();
		Add<sfxVolume>(cam);
		Fondu();
		GameObject container = Obj("containerAchievement");
		container.transform.position = new Vector3(0.1f, 0.6f, 0);
		GameObject popup = Obj("popupAchievement");
		popup.transform.position = new Vector3(-1, 0, 0);
		Script<myStats>(cam, s =>
		{
			s.containerAchievement = container;
			s.popupAchievement = popup;
			s.btClosePopup = Gui("bt_close_popup", popup).GetComponent<GUITexture>();
			s.nameAchievement = Label("nameAchievement", popup).GetComponent<GUIText>();
			s.descrAchievement = Label("descrAchievement", popup).GetComponent<GUIText>();
			s.rewardText = Label("rewardText", popup).GetComponent<GUIText>();
			s.imgAchievement = Gui("imgAchievement", popup).GetComponent<GUITexture>();
			s.lootAchievement = Gui("lootAchievement", popup).GetComponent<GUITexture>();
		});
	}
}

public static partial class Prefabs
{
	static Dictionary<string, Func<GameObject>> ScreensPrefabs()
	{
		return new Dictionary<string, Func<GameObject>>
		{
			{ "prefabs/obAchievement", AchievementIcon },
		};
	}

	// An icon of the stats page's achievement grid: tapped, it opens its description.
	static GameObject AchievementIcon()
	{
		GameObject icon = Gui("obAchievement");
		Add<achievementDescription>(icon);
		return icon;
	}
}
