/*
 * Drives the boot scene and the debug launcher's buttons through the GameTest harness, then checks
 * the scene log written to output, the data the managers parsed and the PlayerPrefs keys each
 * button leaves behind.
 */
using UnityEngine;
using Xunit;

// The boot scene, the debug launcher, and the data the managers parse.
public class StartTests : GameTest
{
	[Fact]
	public void BootFadesToTheManagersAndOpensTheTitle()
	{
		StartToTitle();
		// Carriage returns are stripped so the scene log compares the same whatever line ending
		// the writer uses.
		Assert.Equal("scene boot\nscene initManager\nscene intro\n", output.ToString().Replace("\r", ""));
		localizationManager loca = Find<localizationManager>("localizationManager");
		parameterManager param = Find<parameterManager>("parameterManager");
		Assert.True(loca.loaded);
		// These counts come from the managers' parsed data: 8 entries in monkeyBossName and 90
		// level hashes.
		Assert.Equal(8, loca.monkeyBossName.length);
		Assert.Equal(90, param.hashLevel.Count);
		Assert.Equal("English", PlayerPrefs.GetString("langueSelected"));
	}

	[Fact]
	public void CheatModeTogglesAtOnce()
	{
		Start();
		Run("tap locklevel");
		// The stored value 0 goes with the "ON" caption and 1 with "OFF", so one tap gives 0 and a
		// second gives 1.
		Assert.Equal(0, PlayerPrefs.GetInt("cheatMode"));
		Assert.Equal("cheat mode :\nON", Find<GUIText>("lockText").text);
		Run("tap locklevel");
		Assert.Equal(1, PlayerPrefs.GetInt("cheatMode"));
		Assert.Equal("cheat mode :\nOFF", Find<GUIText>("lockText").text);
	}

	[Fact]
	public void Boss2UnlocksTheFirstLevelsAndSavesLevel24()
	{
		Start();
		Run("tap boss2", "wait 2");
		// The bound is inclusive, so 25 keys, unlock_lvl0 through unlock_lvl24, must each read 1.
		for (int i = 0; i <= 24; i++)
			Assert.Equal(1, PlayerPrefs.GetInt("unlock_lvl" + i));
		Assert.Equal("lvl24", PlayerPrefs.GetString("currentSavedLevel"));
		Assert.Contains("scene initManager", output.ToString());
	}

	[Fact]
	public void DeleteAndPlayResetsProgressButKeepsCheatMode()
	{
		// The cheat flag is set beforehand so the test can tell that deleting progress leaves it
		// untouched.
		PlayerPrefs.SetInt("cheatMode", 0);
		PlayerPrefs.SetString("currentSavedLevel", "lvl5");
		Start();
		Run("tap deleteAndPlay", "wait 1");
		Assert.False(PlayerPrefs.HasKey("currentSavedLevel"));
		Assert.Equal(0, PlayerPrefs.GetInt("cheatMode"));
	}

	[Fact]
	public void ASecondRunKeepsThePreferences()
	{
		Start();
		Run("tap locklevel");
		// The second Start runs after an engine reset, so the 0 stored by the first run's tap must
		// still be read back.
		Engine.Reset();
		PlayerPrefs.UseFile(null);
		Start();
		Assert.Equal(0, PlayerPrefs.GetInt("cheatMode"));
	}
}
