/*
 * Exercises the title, story panels and options screen by starting a scene, feeding tap, drag, key
 * and wait commands through Run, then reading scene names, GUIText captions, popup positions,
 * audio state and PlayerPrefs. Several tests start a scene again partway, sometimes after
 * Engine.Reset, with preferences the test has just set, so the assertions after that point see the
 * freshly loaded scene.
 */
using UnityEngine;
using Xunit;

// The title, the story panels and the options.
public class TitleTests : GameTest
{
	/// <summary>
	/// Reads the caption of the named GUIText so assertions can compare text directly.
	/// </summary>
	string Text(string name) { return Find<GUIText>(name).text; }

	[Fact]
	public void StarterDoubloonsAreAddedWhileUnder100()
	{
		StartToTitle();
		Assert.Equal(50, PlayerPrefs.GetInt("doublon"));
		Engine.Reset();
		// 120 is above the 100 named in the test, so reloading intro must leave the balance as it
		// was.
		PlayerPrefs.SetInt("doublon", 120);
		Start("intro");
		Host.Wait(1);
		Assert.Equal(120, PlayerPrefs.GetInt("doublon"));
	}

	[Fact]
	public void TheTitleStartsTheStoryOnANewGameAndTheMapWithASavedLevel()
	{
		StartToTitle();
		Run("wait 2", "tap TITLE3D", "wait 1");
		Assert.Equal("storyPanel", Application.loadedLevelName);
		// With a saved level present, the same TITLE3D tap leads to map instead of storyPanel.
		PlayerPrefs.SetString("currentSavedLevel", "lvl3");
		Start("intro");
		Run("wait 2", "tap TITLE3D", "wait 1");
		Assert.Equal("map", Application.loadedLevelName);
	}

	/// <summary>
	/// Each pair gives the button tapped on the title and the scene name expected to be loaded
	/// afterwards.
	/// </summary>
	[Theory]
	[InlineData("bt_pedia", "pedia")]
	[InlineData("option", "options")]
	[InlineData("bt_achievement", "achievement")]
	[InlineData("bt_spin", "spin")]
	[InlineData("bt_stat", "stats")]
	public void TitleButtonsOpenTheirScreens(string button, string scene)
	{
		StartToTitle();
		Run("wait 2", "tap " + button, "wait 1");
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void TheSharePopupOpensAndCloses()
	{
		StartToTitle();
		Run("wait 2", "tap bt_friend", "wait 1");
		// The share popup sits at y 0 while open and y 1 once closed; the third argument compares
		// to 3 decimal places.
		Assert.Equal(0, GameObject.Find("popPartage").transform.position.y, 3);
		Run("tap bt_close", "wait 1");
		Assert.Equal(1, GameObject.Find("popPartage").transform.position.y, 3);
	}

	[Fact]
	public void ADimmedShareButtonShowsTheInfoPopupInstead()
	{
		StartToTitle();
		Host.Wait(2);
		GUITexture friend = Find<GUITexture>("bt_friend");
		// Lowering the alpha to 0.3 dims the button, and tapping it then brings up the info popup
		// rather than the share popup.
		friend.color = new Color(1, 1, 1, 0.3f);
		Run("tap bt_friend", "wait 1");
		Assert.Equal("Not available yet.", Text("texteInfo"));
		Run("tap bt_ok", "wait 1");
		Assert.Equal(1, GameObject.Find("popError").transform.position.y, 3);
	}

	[Fact]
	public void QuitAndEscapeQuitTheProgram()
	{
		StartToTitle();
		Run("wait 2", "tap QUIT", "wait 1");
		Assert.True(Host.Quit);
		Start("intro");
		Run("wait 2", "key escape");
		Assert.True(Host.Quit);
	}

	[Fact]
	public void ThreeTapsTellTheStoryAndStartTheFirstLevel()
	{
		Start("storyPanel");
		Host.Wait(1.5f);
		// Each caption appears in Host.Look as "name: text" after a 1.5 second wait, and each tap
		// advances one panel.
		Assert.Contains("txt1: Pirate monkeys stole our fruit!", Host.Look());
		Run("tap tapToContinue", "wait 1.5");
		Assert.Contains("txt2: They hide on the islands.", Host.Look());
		Run("tap tapToContinue", "wait 1.5");
		Assert.Contains("txt3: Set sail and get it back!", Host.Look());
		Run("tap tapToContinue", "wait 1");
		Assert.Equal("game", Application.loadedLevelName);
		// After the third panel the first level is written to both currentSavedLevel and typeLevel
		// before game loads.
		Assert.Equal("lvl1", PlayerPrefs.GetString("currentSavedLevel"));
		Assert.Equal("lvl1", PlayerPrefs.GetString("typeLevel"));
	}

	[Fact]
	public void TheEndStoryHasItsOwnCaptionsAndGoesBackToTheMap()
	{
		PlayerPrefs.SetString("currentSavedLevel", "lvl89");
		StartToTitle();
		// storyEnd is loaded directly after the title, so its captions differ from storyPanel's
		// yet take the same three taps.
		Application.LoadLevel("storyEnd");
		Host.Wait(1.5f);
		Assert.Contains("txt1: The last boss is beaten!", Host.Look());
		Run("tap tapToContinue", "wait 1.5", "tap tapToContinue", "wait 1.5", "tap tapToContinue", "wait 1");
		Assert.Equal("map", Application.loadedLevelName);
	}

	[Fact]
	public void AConfirmedLanguageReloadsTheManagersAndTheTitleInThatLanguage()
	{
		StartToTitle();
		// Dragging btLangue onto a flag only asks for confirmation; nothing is saved until bt_yes
		// is tapped.
		Run("wait 2", "tap option", "wait 1", "drag btLangue flag_French", "wait 0.5");
		Assert.Equal("Change the language to:\nFrench", Text("txtConfirm"));
		Run("tap bt_yes", "wait 4");
		// Confirming runs kill, then initManager and intro, so the managers reload and the title
		// shows in the new language, with id_langue 1 for French.
		Assert.Contains("scene kill\nscene initManager\nscene intro", output.ToString().Replace("\r", ""));
		Assert.Equal("French", PlayerPrefs.GetString("langueSelected"));
		Assert.Equal(1, PlayerPrefs.GetInt("id_langue"));
		Assert.Equal("Jouer", Text("txtPlay"));
	}

	[Fact]
	public void EnglishCanBeChosenAgainAfterFrench()
	{
		PlayerPrefs.SetString("langueSelected", "French");
		StartToTitle();
		Run("wait 2", "tap option", "wait 1", "drag btLangue flag_English", "wait 0.5", "tap bt_yes", "wait 4");
		Assert.Equal("English", PlayerPrefs.GetString("langueSelected"));
		Assert.Equal("Play", Text("txtPlay"));
	}

	[Fact]
	public void NoCancelsTheLanguageChange()
	{
		StartToTitle();
		Run("wait 2", "tap option", "wait 1", "drag btLangue flag_French", "wait 0.5", "tap bt_no", "wait 1");
		// Tapping no puts btLangue back at x 0 and keeps id_langue at 0, leaving the options
		// screen open.
		Assert.Equal(0, GameObject.Find("btLangue").transform.localPosition.x);
		Assert.Equal("options", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("id_langue"));
	}

	[Fact]
	public void HelpPagesSwipeAndClose()
	{
		StartToTitle();
		Run("wait 2", "tap option", "wait 1", "tap bt_help", "wait 1");
		string first = Text("textHelp");
		// Dragging toward the title advances a page and dragging toward right_arrow goes back, so
		// the first text returns.
		Run("drag dragZone title");
		Assert.NotEqual(first, Text("textHelp"));
		Run("drag dragZone right_arrow");
		Assert.Equal(first, Text("textHelp"));
		Run("tap bt_close_popup", "wait 1");
		// This relies on GameObject's bool conversion, which is false once the popup can no longer
		// be found.
		Assert.False(GameObject.Find("popup_help"));
		Run("tap btBack", "wait 1");
		Assert.Equal("intro", Application.loadedLevelName);
	}

	[Fact]
	public void CreditsHaveTenPages()
	{
		// The options scene is loaded straight after initManager, skipping the title.
		Start("initManager");
		Host.Wait(2);
		Application.LoadLevel("options");
		Run("wait 1", "tap bt_credit", "wait 1");
		// Twelve drags over ten pages still end on index 9, the last page; if paging wrapped, 12
		// drags from page 0 would land on index 2.
		for (int i = 0; i < 12; i++)
			Run("drag dragZone title");
		Assert.Contains("textHelp: " + Find<localizationManager>("localizationManager").listCreditText[9], Host.Look());
	}

	[Fact]
	public void SoundButtonsToggleTheSettingsAndMute()
	{
		StartToTitle();
		Run("wait 2", "tap option", "wait 1", "tap btMusic", "tap btSfx");
		// A stored 1 means the setting is off: music is muted and the camera's effects volume is
		// 0; tapping music again returns it to 0 and unmutes.
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.Equal(1, PlayerPrefs.GetInt("sfx"));
		Assert.True(Find<AudioSource>("music").mute);
		Assert.Equal(0, Camera.main.GetComponent<AudioSource>().volume);
		Run("tap btMusic");
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.False(Find<AudioSource>("music").mute);
	}

	// With both settings off, the title's and the map's sounds and the story's music are silent.
	[Fact]
	public void SoundsOffSilenceTheTitleTheStoryAndTheMap()
	{
		PlayerPrefs.SetInt("music", 1);
		PlayerPrefs.SetInt("sfx", 1);
		StartToTitle();
		Assert.Equal(0, Camera.main.GetComponent<AudioSource>().volume);
		Run("wait 2", "tap TITLE3D", "wait 2");
		Assert.Equal("storyPanel", Application.loadedLevelName);
		Assert.True(Find<AudioSource>("musicGame").mute);
		Engine.Reset();
		Start("map");
		Assert.Equal(0, Camera.main.GetComponent<AudioSource>().volume);
	}

	// With sound effects off, the screens' cameras, the map's altar and boat bubble, and the level's
	// own sources (bananas, start text, boss ship, cannon, storm, result popup) start silent.
	[Fact]
	public void SoundEffectsOffSilenceTheScreensTheMapPanelsAndTheLevel()
	{
		PlayerPrefs.SetInt("sfx", 1);
		// Instantiates a prefab in the running scene and reads the volume of the new copy's
		// AudioSource, so spawned objects are checked as they appear.
		float Volume(UnityEngine.Object source) { return ((GameObject)UnityEngine.Object.Instantiate(source)).GetComponent<AudioSource>().volume; }
		foreach (string scene in new[] { "spin", "achievement", "stats" })
		{
			Start(scene);
			Assert.Equal(0, Camera.main.GetComponent<AudioSource>().volume);
			Engine.Reset();
		}
		Start("map");
		Assert.Equal(0, Volume(Camera.main.GetComponent<gameMap1>().boatBubble));
		Assert.Equal(0, Volume(Resources.Load("prefabs/UI/altar", typeof(GameObject))));
		Engine.Reset();
		// typeLevel is set before starting game, the same key the story panel writes before the
		// first level.
		PlayerPrefs.SetString("typeLevel", "lvl24");
		Start("game");
		mapGenerator generator = Camera.main.GetComponent<mapGenerator>();
		// These sources already exist in the level, so they are read directly rather than through
		// Volume.
		foreach (GameObject source in new[] { Camera.main.GetComponent<mainScript>().obBananaGain, generator.startText.gameObject, generator.bateau, generator.canonObject })
			Assert.Equal(0, source.GetComponent<AudioSource>().volume);
		Assert.Equal(0, Volume(Resources.Load("prefabs/darkAmbience", typeof(GameObject))));
		Assert.Equal(0, Volume(Resources.Load("prefabs/UI/popupEnd", typeof(GameObject))));
	}
}
