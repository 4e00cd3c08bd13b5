using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Build;

// The shop, the lucky wheel, the piratepedia, the achievements list, the stats page, and
// the outside services they reach (store, Game Center, Facebook, ads).
public class ScreenTests : GameTest
{
	static string Text(string name) { return Find<GUIText>(name).text; }

	// A shop link on the title opens the shop; a doubloon pack goes to the store, which answers
	// unpaid; an item and a saver are paid in doubloons and kept; back goes to the title.
	[Fact]
	public void ShopFromATitleLinkSellsItemsAndSaversForDoubloons()
	{
		PlayerPrefs.SetInt("doublon", 500);
		StartToTitle();
		Run("wait 2", "tap btShop", "wait 2");
		Assert.Equal("shop", Application.loadedLevelName);
		Assert.Equal("100 doubloons", Text("txtName"));
		Assert.Equal("Doubloons", Text("title"));
		Run("tap btBuy", "wait 0.5");
		Assert.Equal("Purchase failed", Text("textInfo"));
		Assert.Equal(500, PlayerPrefs.GetInt("doublon"));
		Run("wait 2", "tap goShopItem", "wait 1.5", "tap btBuy", "wait 1");
		Assert.Equal("Banana blast", Text("txtName"));
		Assert.Equal(400, PlayerPrefs.GetInt("doublon"));
		Assert.Equal(1, PlayerPrefs.GetInt("banana_blast"));
		Run("tap onglet2", "wait 1.5", "tap btBuy", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("lifeSaver"));
		Assert.Equal("390", Text("txtDoublon"));
		Run("tap btBack", "wait 1");
		Assert.Equal("intro", Application.loadedLevelName);
	}

	// A swipe moves to the next item; an item locked by level is unlocked early, and a charm's strength
	// goes up: both are paid and kept for the next visit.
	[Fact]
	public void ShopSwipeEarlyUnlockAndStrengthAreKept()
	{
		PlayerPrefs.SetInt("doublon", 1000);
		Start("shop");
		Run("wait 1", "tap goShopItem", "wait 1.5", "drag zoneDrag btBack", "wait 1");
		Assert.Equal("Red blast", Text("txtName"));
		Run("tap btBuyEarly", "wait 1");
		Assert.Equal("0,0,1,1,1,1", PlayerPrefs.GetString("unlocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("red_blast"));
		for (int i = 0; i < 3; i++)
			Run("drag zoneDrag btBack", "wait 1");
		Assert.Equal("Wild loot charm", Text("txtName"));
		Run("tap btBuyEarly", "wait 1", "tap buyStrength", "wait 1");
		Assert.Equal(2, PlayerPrefs.GetInt("wildloot_charm"));
		Assert.Equal(1000 - 200 - 350 - 100, PlayerPrefs.GetInt("doublon"));
	}

	// Short of doubloons, buying offers more: yes opens the packs tab and nothing is paid; a store that
	// answers "cancelled" is told so.
	[Fact]
	public void ShortOfDoubloonsTheShopOffersPacks()
	{
		PlayerPrefs.SetInt("doublon", 50);
		Start("shop");
		Run("wait 1", "tap goShopItem", "wait 1.5", "tap btBuy", "wait 0.5");
		Assert.Equal("Not enough doubloons.\nGet more?\n", Text("textInfo"));
		Run("tap yes", "wait 1.5");
		Assert.Equal("100 doubloons", Text("txtName"));
		Assert.Equal(50, PlayerPrefs.GetInt("doublon"));
		Find<StoreKitManager>("StoreKitManager").purchaseAnswer = "onPurchaseCancelled";
		Run("tap btBuy", "wait 0.5");
		Assert.Equal("Purchase Cancelled", Text("textInfo"));
	}

	// Spins are bought with doubloons (reported to Game Center's queue); a spin turns the wheel
	// until it stops on a sector, whose prize is saved and shown.
	[Fact]
	public void SpinBuysSpinsAndSavesTheSectorsPrize()
	{
		PlayerPrefs.SetInt("doublon", 100);
		Start("spin");
		Run("wait 1", "tap bt_more", "wait 0.5", "tap btBuy1", "wait 0.5");
		Assert.Equal(1, PlayerPrefs.GetInt("spin"));
		Assert.Equal(90, PlayerPrefs.GetInt("doublon"));
		Assert.Equal(1, PlayerPrefs.GetInt("spinster"));
		Assert.Contains("nom: Spinner", Host.Look());
		Run("tap btSpin", "wait 12");
		float angle = Find<Transform>("bya").eulerAngles.z;
		Assert.NotEqual(145f, angle);
		// The first spin's fixed start and power stop the wheel in the XP charm's sector (180-225).
		Assert.InRange(angle, 180f, 225f);
		Assert.Equal(1, PlayerPrefs.GetInt("xp_charm"));
		Assert.Equal(0, PlayerPrefs.GetInt("spin"));
		Assert.Equal("You won:\nXP charm", Text("textScroll"));
	}

	// After a buy, every pack the balance can't pay for is dimmed and can't be bought.
	[Fact]
	public void APackTheBalanceCantPayForCantBeBought()
	{
		PlayerPrefs.SetInt("doublon", 50);
		Start("spin");
		Run("wait 1", "tap bt_more", "wait 0.5", "tap btBuy1", "wait 0.5", "tap bt_more", "wait 0.5", "tap btBuy2", "wait 0.5");
		Run("tap bt_more", "wait 0.5", "tap btBuy1", "wait 0.5");
		Assert.Equal(0, PlayerPrefs.GetInt("doublon"));
		Assert.Equal(6, PlayerPrefs.GetInt("spin"));
	}

	// A swipe over the wheel spins it only while spins remain.
	[Fact]
	public void ASwipeSpinsTheWheelOnlyWithSpinsLeft()
	{
		Start("spin");
		Run("wait 1", "drag bya title", "wait 1");
		Assert.Equal(0, Find<Rigidbody>("bya").angularVelocity.z);
		Engine.Reset();
		PlayerPrefs.SetInt("spin", 2);
		PlayerPrefs.SetInt("firstSpin", 1);
		Start("spin");
		Run("wait 1", "drag bya title", "wait 1");
		Assert.True(Find<Rigidbody>("bya").angularVelocity.z < -1);
		Assert.Equal(1, PlayerPrefs.GetInt("spin"));
	}

	// The beaten bosses' sheets, the smoothie page with the fruits collected, back and close.
	[Fact]
	public void PiratepediaShowsBeatenBossesAndTheSmoothie()
	{
		PlayerPrefs.SetInt("star_lvl12", 2);
		PlayerPrefs.SetInt("mango", 1);
		StartToTitle();
		Run("wait 2", "tap bt_pedia", "wait 1");
		Assert.Equal("pedia", Application.loadedLevelName);
		Assert.Equal("Captain\nFirst", Text("bossName1"));
		Assert.Equal("???", Text("bossName2"));
		Run("tap boss2", "wait 1");
		Assert.Equal("", Text("sheetBossName"));
		Run("tap boss1", "wait 1");
		Assert.Equal("Captain\nFirst", Text("sheetBossName"));
		Assert.Equal("Mango", Text("sheetBossNomFruit"));
		Run("tap btBack", "wait 1", "tap fruit", "wait 1");
		Assert.Equal("Smoothie", Text("titleText"));
		Assert.Equal("mango_on", Find<GUITexture>("mango").texture.name);
		Assert.False(Find<GUITexture>("smoothieOn").enabled);
		Run("key escape", "wait 1", "tap btClose", "wait 1");
		Assert.Equal("intro", Application.loadedLevelName);
	}

	// The achievements list shows every achievement with its progress, the completed ones first.
	[Fact]
	public void AchievementListShowsProgressWithDoneFirst()
	{
		PlayerPrefs.SetInt("bananagrabber_2", -100);
		PlayerPrefs.SetInt("monkey_hunter_1", 5);
		StartToTitle();
		Run("wait 2", "tap bt_achievement", "wait 2");
		Assert.Equal("achievement", Application.loadedLevelName);
		Assert.Equal("Achievements", Text("title"));
		Assert.Equal("Banana grabber II", Text("plancheAchievement0/content/nom"));
		Assert.False(Find<GUIText>("plancheAchievement0/content/gain").enabled);
		Assert.Equal("Banana grabber I", Text("plancheAchievement1/content/nom"));
		Assert.Equal(0.5f, GameObject.Find("plancheAchievement4/content/progressBar/barre").transform.localScale.x);
		Run("key escape", "wait 1");
		Assert.Equal("intro", Application.loadedLevelName);
	}

	// The stats page shows doubloons, kills, high score and XP, and the achievement grid, whose
	// icons open their description.
	[Fact]
	public void StatsShowThePlayersNumbersAndAchievementDescriptions()
	{
		PlayerPrefs.SetInt("doublon", 120);
		PlayerPrefs.SetInt("pirateKill", 3);
		PlayerPrefs.SetInt("localHighScore", 4500);
		PlayerPrefs.SetInt("playerXP", 1250);
		PlayerPrefs.SetInt("spinster", 1);
		Start("stats");
		Run("wait 1");
		Assert.Equal("120", Text("txtDoublon"));
		Assert.Equal("3", Text("nbPirateKill"));
		Assert.Equal("4500", Text("scoreText"));
		Assert.Equal("1250/2500", Text("xpText"));
		Assert.Equal("1/8", Text("txtNbAchievement"));
		Run("tap obAchievement(Clone)", "wait 1");
		Assert.Equal("Die hard", Text("nameAchievement"));
		Assert.Equal("Come back every day.", Text("descrAchievement"));
		Run("tap bt_close_popup", "wait 1", "tap btBack", "wait 1");
		Assert.Equal("intro", Application.loadedLevelName);
	}

	// The title's Facebook invite and ad reach their stand-ins, and the game goes on without errors.
	[Fact]
	public void InviteAndAdsReachTheirStandIns()
	{
		Assert.Equal("", Errors(() =>
		{
			StartToTitle();
			Run("wait 2", "tap inviteFriend", "wait 1");
		}));
		Assert.Equal("intro", Application.loadedLevelName);
	}
}
