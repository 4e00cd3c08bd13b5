/*
 * Each test seeds PlayerPrefs with a saved game, starts the host either from boot through the
 * title or straight at a scene, then feeds it tap, wait and key lines and checks GUI texts,
 * texture names, which objects exist and the saved keys. Prefs must be set before a start, since
 * Start saves them to the file the host reads. A test that starts again calls Engine.Reset first
 * and keeps the same prefs file, so what the first run saved is still there.
 */
using UnityEngine;
using Xunit;

// The world map (gameMap1), its altar, leaderboard, tutorial and achievement popups.
public class MapTests : GameTest
{
	// A saved game at lvl3: levels 1 and 2 won, the map tutorial done.
	void SaveAtLevel3()
	{
		// Two stars on lvl2 show as two full stars and one empty; a tutoMapDone of 4 is the
		// finished tutorial, which keeps tutorial texts out of these tests.
		PlayerPrefs.SetString("currentSavedLevel", "lvl3");
		PlayerPrefs.SetInt("star_lvl1", 3);
		PlayerPrefs.SetInt("star_lvl2", 2);
		PlayerPrefs.SetInt("score_lvl2", 1234);
		PlayerPrefs.SetInt("unlock_lvl2", 1);
		PlayerPrefs.SetInt("unlock_lvl3", 1);
		PlayerPrefs.SetInt("tutoMapDone", 4);
	}

	// From the boot scene to the title, then the 3D title opens the map of the saved game.
	void StartToMap()
	{
		// Tapping the 3D title goes to the map, not to a level.
		StartToTitle();
		Run("tap TITLE3D", "wait 2");
		Assert.Equal("map", Application.loadedLevelName);
	}

	/// <summary>
	/// Gives null when the GUITexture has no texture set.
	/// </summary>
	static string Texture(string name) { return Find<GUITexture>(name).texture?.name; }

	[Fact]
	public void SelectingAnIslandShowsItsInfoAndSailsTheBoatThere()
	{
		SaveAtLevel3();
		// Marks lvl2 as new, so selecting it must clear the flag and remove its new_lvl2 badge.
		PlayerPrefs.SetInt("newPanel_lvl2", 1);
		StartToMap();
		Run("wait 1");
		// Nothing is selected yet, so the score reads 0.
		Assert.Equal("0", Find<GUIText>("txtScore").text);
		Run("tap lvl2", "wait 1");
		// 1234 is shown with a thousands separator under the invariant culture GameTest sets.
		Assert.Equal("1,234", Find<GUIText>("txtScore").text);
		Assert.Equal("monkeyChase", Texture("img_iconType"));
		Assert.Equal(new[] { "starFull", "starFull", "starEmpty" }, new[] { Texture("star1"), Texture("star2"), Texture("star3") });
		Assert.Equal(0, PlayerPrefs.GetInt("newPanel_lvl2"));
		Assert.Null(GameObject.Find("new_lvl2"));
		// Equal positions mean the boat's move ended within the one second waited.
		Assert.Equal(GameObject.Find("lvl2").transform.position, GameObject.Find("bateau").transform.position);
	}

	[Fact]
	public void PlayOpensTheSelectedLevel()
	{
		SaveAtLevel3();
		StartToMap();
		Run("wait 1", "tap ile_lvl2", "wait 1", "tap bt_play", "wait 3");
		Assert.Equal("game", Application.loadedLevelName);
		// Playing a level stores it both as the level to run and as the current save point.
		Assert.Equal("lvl2", PlayerPrefs.GetString("typeLevel"));
		Assert.Equal("lvl2", PlayerPrefs.GetString("currentSavedLevel"));
	}

	[Fact]
	public void TappingTheSelectedIslandAgainLaunchesItAndLevel0OpensTheStory()
	{
		SaveAtLevel3();
		// Overrides the helper's lvl3, so the boat starts at lvl1.
		PlayerPrefs.SetString("currentSavedLevel", "lvl1");
		StartToMap();
		Run("wait 1", "tap ile_lvl0", "wait 1");
		Assert.Equal("story", Texture("img_iconType"));
		// Level 0 has no score, so a dash stands in.
		Assert.Equal("-", Find<GUIText>("txtScore").text);
		// A tap on lvl0 while its island is selected does not leave the map; the second tap on
		// ile_lvl0 does, and level 0 opens storyPanel rather than game.
		Run("tap lvl0", "wait 1");
		Assert.Equal("map", Application.loadedLevelName);
		Run("tap ile_lvl0", "wait 3");
		Assert.Equal("storyPanel", Application.loadedLevelName);
		Assert.Equal("lvl0", PlayerPrefs.GetString("typeLevel"));
	}

	[Fact]
	public void LockedIslandsCannotBeSelectedUnlessInCheatMode()
	{
		SaveAtLevel3();
		// Started at the map, as `dotnet run --project play -- map` does: no cheat mode is saved.
		Start("map");
		// Started straight at the map, locked lvl4 shows the chain icon instead of its type.
		Run("wait 2", "tap lvl4", "wait 1");
		Assert.Equal("chain", Texture("img_iconType"));
		// The prefs saved by the first start stay in the file, so this run sees the same save.
		Engine.Reset();
		StartToMap();
		Run("wait 1", "tap lvl4", "wait 1");
		Assert.Equal("chain", Texture("img_iconType"));
		Engine.Reset();
		// With cheatMode saved, even a tutorial count of 0 brings no tutorial text, and locked
		// lvl4 shows its real type icon.
		PlayerPrefs.SetInt("cheatMode", 0);
		PlayerPrefs.SetInt("tutoMapDone", 0);
		PlayerPrefs.SetInt("star_lvl2", 0);
		PlayerPrefs.SetString("currentSavedLevel", "lvl1");
		StartToMap();
		Run("wait 1");
		Assert.Null(GameObject.Find("texte"));
		Run("tap lvl4", "wait 1");
		Assert.Equal("survival", Texture("img_iconType"));
	}

	[Fact]
	public void BeatingABossUnlocksTheNextIslandAndMovesTheClouds()
	{
		PlayerPrefs.SetString("currentSavedLevel", "lvl12");
		PlayerPrefs.SetInt("star_lvl12", 3);
		PlayerPrefs.SetInt("unlock_lvl12", 1);
		PlayerPrefs.SetInt("pos_nuage", 1);
		PlayerPrefs.SetInt("tutoMapDone", 4);
		StartToMap();
		// Checked before any wait: the map raises the cloud position from 1 to 2 as soon as it
		// opens after a beaten boss.
		Assert.Equal(2, PlayerPrefs.GetInt("pos_nuage"));
		Run("wait 6");
		// Exact equality means the clouds finished moving within the six seconds.
		Assert.Equal(24.5f, GameObject.Find("barriereNuage").transform.position.x);
		Assert.Equal(1, PlayerPrefs.GetInt("unlock_lvl13"));
		Assert.Equal(1, PlayerPrefs.GetInt("newPanel_lvl13"));
		Assert.NotNull(GameObject.Find("new_lvl13"));
		Run("tap lvl13", "wait 1");
		Assert.Equal("monkeyChase", Texture("img_iconType"));
	}

	// A saved game at lvl4 with the altar lvl5 open.
	void SaveBeforeTheAltar()
	{
		PlayerPrefs.SetString("currentSavedLevel", "lvl4");
		PlayerPrefs.SetInt("star_lvl4", 1);
		PlayerPrefs.SetInt("unlock_lvl4", 1);
		PlayerPrefs.SetInt("unlock_lvl5", 1);
		PlayerPrefs.SetInt("tutoMapDone", 4);
	}

	[Fact]
	public void TheAltarRaisesAPowerOneLevel()
	{
		SaveBeforeTheAltar();
		// Paint starts at 0 and the upgrade shows "level 2", so the shown level is one above the
		// stored value.
		PlayerPrefs.SetInt("paint", 0);
		StartToMap();
		Run("wait 1", "tap ile_lvl5", "wait 1", "tap bt_play", "wait 1", "tap itemPaint", "wait 0.5");
		Assert.Equal("Upgrade", Find<GUIText>("txtAction").text);
		Assert.Equal("Paint level 2\nAlso up and down.", Find<GUIText>("description").text);
		Run("tap bt_action", "wait 4");
		// After the upgrade the altar is marked used, it closes, and lvl6 opens.
		Assert.Equal(1, PlayerPrefs.GetInt("paint"));
		Assert.Equal(1, PlayerPrefs.GetInt("lvl5_altar"));
		Assert.Null(GameObject.Find("altar(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("unlock_lvl6"));
	}

	[Fact]
	public void TheAltarClosesWithBackAndIsUsedOnlyOnce()
	{
		SaveBeforeTheAltar();
		StartToMap();
		Run("wait 1", "tap ile_lvl5", "wait 1", "tap bt_play", "wait 1");
		// No power is picked yet, so there is no action button.
		Assert.Null(GameObject.Find("bt_action"));
		Run("tap btBack", "wait 1");
		Assert.Null(GameObject.Find("altar(Clone)"));
		// Closing with back grants nothing.
		Assert.False(PlayerPrefs.HasKey("shuffle"));
		Run("tap bt_play", "wait 1", "tap itemShuffle", "wait 0.5", "tap bt_action", "wait 4");
		// A power with no saved key is created at 0, unlike paint above, which went from 0 to 1.
		Assert.Equal(0, PlayerPrefs.GetInt("shuffle"));
		Run("tap bt_play", "wait 1");
		// A used altar does not open again on play.
		Assert.Null(GameObject.Find("altar(Clone)"));
		// The island the altar opened brings back the play button's pulse that the altar stopped.
		Vector3 rest = GameObject.Find("btPlayGroup").transform.localScale;
		Run("wait 2", "tap ile_lvl6", "wait 0.4");
		Assert.True(GameObject.Find("btPlayGroup").transform.localScale.x > rest.x);
	}

	[Fact]
	public void TheFirstMapVisitTeachesToPickAnIslandAndPlay()
	{
		PlayerPrefs.SetString("currentSavedLevel", "lvl1");
		PlayerPrefs.SetInt("star_lvl1", 1);
		StartToMap();
		Run("wait 1");
		Assert.Equal("Tap the next island.", Find<GUIText>("texte").text);
		// During the tutorial neither home nor an island other than the next one moves on: the map
		// stays and the second arrow is not shown.
		Run("tap bt_home", "tap lvl0", "wait 1");
		Assert.Equal("map", Application.loadedLevelName);
		Assert.DoesNotContain("flecheTuto2", Host.Look());
		Run("tap lvl2", "wait 1");
		Assert.Equal("Tap Play to start the level.", Find<GUIText>("texte").text);
		Assert.Contains("flecheTuto2: [arrow]", Host.Look());
		Run("tap bt_play", "wait 3");
		// Pressing play ends the first tutorial stage, counted as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("tutoMapDone"));
		Assert.Equal("game", Application.loadedLevelName);
	}

	[Fact]
	public void TheAltarStageAcceptsOnlyTheAltarBadgeAndHidesBack()
	{
		SaveBeforeTheAltar();
		PlayerPrefs.SetInt("tutoMapDone", 1);
		StartToMap();
		// No wait between the taps: the island and play alone open no altar at this stage, only
		// the altar badge lvl5 does.
		Run("wait 1", "tap ile_lvl5", "tap bt_play", "wait 1");
		Assert.Equal("An altar! Tap it to get a power.", Find<GUIText>("texte").text);
		Assert.Null(GameObject.Find("altar(Clone)"));
		Run("tap lvl5", "wait 1", "tap bt_play", "wait 1");
		Assert.Equal(2, PlayerPrefs.GetInt("tutoMapDone"));
		// btBack has no screen point, so back is hidden while the altar is open.
		Assert.Null(Host.ScreenPoint("btBack", out _));
		Run("tap itemArmor", "wait 0.5", "tap bt_action", "wait 4");
		// Armor had no saved key, so the first upgrade stores 0.
		Assert.Equal(0, PlayerPrefs.GetInt("armor"));
	}

	[Fact]
	public void TheLastTutorialStageEndsOnAnyIsland()
	{
		PlayerPrefs.SetString("currentSavedLevel", "lvl12");
		PlayerPrefs.SetInt("star_lvl12", 1);
		PlayerPrefs.SetInt("unlock_lvl12", 1);
		PlayerPrefs.SetInt("unlock_lvl13", 1);
		PlayerPrefs.SetInt("pos_nuage", 2);
		PlayerPrefs.SetInt("tutoMapDone", 3);
		StartToMap();
		Run("wait 1");
		Assert.Equal("Boss beaten! The clouds move away.", Find<GUIText>("texte").text);
		// lvl13 is the island just unlocked; tapping it moves the tutorial from stage 3 to stage
		// 4, the end, and the text goes away.
		Run("tap lvl13", "wait 1");
		Assert.Equal(4, PlayerPrefs.GetInt("tutoMapDone"));
		Assert.Null(GameObject.Find("texte"));
	}

	[Fact]
	public void TheLeaderboardRanksThePlayerAmongRivals()
	{
		SaveAtLevel3();
		StartToMap();
		// The arrow opens the leaderboard; tapping it again at 791 closes it and its rows are
		// gone.
		Run("wait 1", "tap lvl2", "wait 1", "tap fleche", "wait 1");
		string screen = Host.Look();
		Assert.Contains("levelName: Level 2", screen);
		Assert.Contains("nom: ???", screen);
		Assert.Contains("nom: Jolly monkey", screen);
		Assert.Contains("score: 6,200", screen);
		// The player's row comes last, after rivals with higher scores such as 6,200; carriage
		// returns are stripped so the ending matches on any platform.
		Assert.EndsWith("score: 1,234\n  nom: You\n", screen.Replace("\r", ""));
		Run("tap fleche", "wait 1");
		Assert.Null(GameObject.Find("listItem0"));
	}

	[Fact]
	public void AchievementsOfTheLastGameShowOneByOne()
	{
		SaveAtLevel3();
		StartToTitle();
		achievementManager achievements = Find<achievementManager>("achievementManager");
		// Progress is given on the title, before the map opens, so both popups wait for the map.
		achievements.setAchievementProgress(new UnityScript.Lang.Array(new object[] { "monkey_hunter_1", 10 }));
		achievements.setAchievementProgress(new UnityScript.Lang.Array(new object[] { "thestrategist_1", 1 }));
		Run("tap TITLE3D", "wait 2");
		Assert.Equal("Monkey hunter I", Find<GUIText>("nom").text);
		// Home closes the first popup but stays on the map; the second popup appears three seconds
		// later, and only after it does home go back to the title.
		Run("tap bt_home", "wait 1");
		Assert.Equal("map", Application.loadedLevelName);
		Run("wait 3");
		Assert.Equal("Strategist I", Find<GUIText>("nom").text);
		Run("wait 3", "tap bt_home", "wait 1");
		Assert.Equal("intro", Application.loadedLevelName);
	}

	// The first saved active achievement stays active after a restart, and still counts.
	[Fact]
	public void TheFirstActiveAchievementStillCountsAfterARestart()
	{
		StartToTitle();
		// The saved list of active achievements is comma-separated; its first entry is taken.
		string first = PlayerPrefs.GetString("activeAchievement").Split(',')[0];
		Engine.Reset();
		StartToTitle();
		Find<achievementManager>("achievementManager").setAchievementProgress(new UnityScript.Lang.Array(new object[] { first, 1 }));
		// After the restart the same achievement still takes progress, saved under its own name.
		Assert.Equal(1, PlayerPrefs.GetInt(first));
	}

	[Fact]
	public void HomeAndEscapeGoBackToTheTitle()
	{
		SaveAtLevel3();
		StartToMap();
		Run("wait 1", "tap bt_home", "wait 1");
		Assert.Equal("intro", Application.loadedLevelName);
		// A second visit to the map through the title; escape there returns to the title as home
		// did.
		Run("wait 2", "tap TITLE3D", "wait 2", "wait 1", "key escape", "wait 1");
		Assert.Equal("intro", Application.loadedLevelName);
	}
}
