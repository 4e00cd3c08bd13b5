/*
 * Plays levels of the game scene through the host's text commands (tap, drag, key, wait) and
 * checks the board, the on-screen texts and the saved preferences. Play writes the level into
 * typeLevel, starts the scene and taps the intro panel away, and PlayBoard then swaps in another
 * map and reloads the scene. The board is read by reflection on the generator's private arMap: an
 * Array of rows indexed by y, each an Array of cells indexed by x, each cell an Array whose item 0
 * is a colour code (below 10 a plain fruit, 10 a monkey) and item 1 a shape index. Chain finds
 * three linkable cells and writes them as a drag, PlayTurns plays one such chain per turn, and
 * Drops sets the refill's weights first so a test knows which special piece will fall.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Level play in the game scene, started with a level saved in typeLevel (as
// `dotnet run --project play -- game` does): chains, special tiles, monkeys, goals, blasts, bosses,
// pause, the result popup and the in-level tutorials.
public class GameTests : GameTest
{
	/// <summary>
	/// Both are looked up again on every use, so after a scene load they give the new scene's
	/// components rather than stale ones.
	/// </summary>
	static mapGenerator Generator { get { return Camera.main.GetComponent<mapGenerator>(); } }
	static mainScript Main { get { return Camera.main.GetComponent<mainScript>(); } }

	// Opens the level as `dotnet run --project play -- game` does, and dismisses the intro panel.
	void Play(string level)
	{
		// The level must be in the preferences before Start, which saves them to the file the host
		// starts from.
		PlayerPrefs.SetString("typeLevel", level);
		Start("game");
		Host.Wait(2);
		Run("tap txt_levelInfo", "wait 1");
	}

	// A private field of the generator (the board arMap, the cheese condition...).
	static T Field<T>(string name) { return (T)typeof(mapGenerator).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Generator); }
	/// <summary>
	/// GetField returns null for an unknown or non-private name, so a misspelt field fails here
	/// with a NullReferenceException.
	/// </summary>
	static void SetField(string name, object value) { typeof(mapGenerator).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Generator, value); }
	/// <summary>
	/// The row is taken first, so this is arMap[y][x]; a cell need not be an Array, which is why
	/// Plain and Board test it with is.
	/// </summary>
	static object Cell(int x, int y) { return ((UnityScript.Lang.Array)Field<UnityScript.Lang.Array>("arMap")[y])[x]; }
	/// <summary>
	/// The cast to Array throws when the cell holds something else.
	/// </summary>
	static int Code(int x, int y) { return (int)((UnityScript.Lang.Array)Cell(x, y))[0]; }
	static string Text(string name) { return GameObject.Find(name).GetComponent<GUIText>().text; }

	// A chain of three plain items (same colour or same shape, diagonals count) starting on a cell
	// that passes the test and outside the excluded columns, as tile names for `drag`.
	static string Chain(System.Func<int, int, bool> from, params int[] skipColumns)
	{
		// Only plain fruits inside the 5 by 5 board and outside the skipped columns can be links,
		// so monkeys and special pieces never enter a found chain.
		bool Plain(int x, int y) { return x >= 0 && y >= 0 && x < 5 && y < 5 && !skipColumns.Contains(x) && Cell(x, y) is UnityScript.Lang.Array c && (int)c[0] < 10; }
		bool Match(int x1, int y1, int x2, int y2)
		{
			UnityScript.Lang.Array a = (UnityScript.Lang.Array)Cell(x1, y1), b = (UnityScript.Lang.Array)Cell(x2, y2);
			// Either the colour (item 0) or the shape (item 1) may be shared; a red diamond and a
			// red coconut link, and so do a red and a blue coconut.
			return (int)a[0] == (int)b[0] || (int)a[1] == (int)b[1];
		}
		// Start cells are tried row by row from y = 0 and left to right, so the first chain found
		// starts as low and as far left as possible; each start tries all eight steps to a second
		// cell, then all eight to a third.
		for (int y = 0; y < 5; y++)
			for (int x = 0; x < 5; x++)
				for (int dx = -1; dx <= 1; dx++)
					for (int dy = -1; dy <= 1; dy++)
						for (int ex = -1; ex <= 1; ex++)
							for (int ey = -1; ey <= 1; ey++)
							{
								int bx = x + dx, by = y + dy, cx = bx + ex, cy = by + ey;
								// Zero steps are refused and the third cell may not be the start;
								// matches are checked start to second and second to third only, so
								// start and third may share nothing.
								if ((dx != 0 || dy != 0) && (ex != 0 || ey != 0) && (cx != x || cy != y) && from(x, y) && Plain(x, y) && Plain(bx, by) && Plain(cx, cy) && Match(x, y, bx, by) && Match(bx, by, cx, cy))
									return "drag " + x + "_" + y + " " + bx + "_" + by + " " + cx + "_" + cy;
							}
		// Reached only when no start cell has two linkable neighbours in a row.
		return null;
	}

	static string FindChain(params int[] skipColumns) { return Chain((x, y) => true, skipColumns); }

	// Plays n turns, each with the first chain found outside the excluded columns.
	void PlayTurns(int n, params int[] skipColumns)
	{
		// The chain is searched again each turn because the refill changes the board after every
		// chain.
		for (int i = 0; i < n; i++)
			Run(FindChain(skipColumns), "wait 4");
	}

	// Every cell holds an item and a tile named and tagged after it.
	static void AssertBoardFull()
	{
		// A cell counts as full only with an item in arMap, a tile tagged with its coordinates and
		// a tile named after them.
		for (int y = 0; y < 5; y++)
			for (int x = 0; x < 5; x++)
			{
				Assert.IsType<UnityScript.Lang.Array>(Cell(x, y));
				Assert.NotNull(GameObject.FindWithTag(x + "_" + y));
				Assert.NotNull(GameObject.Find(x + "_" + y));
			}
	}

	[Fact]
	public void TheIntroPanelShowsTheGoalThenATapStartsPlay()
	{
		// Opened by hand rather than through Play so the intro panel can be seen before it is
		// tapped away.
		PlayerPrefs.SetString("typeLevel", "lvl6");
		Start("game");
		Host.Wait(2);
		Assert.Contains("txt_objectifInfo: x130", Host.Look());
		// Before the tap this fails only if move is set while launchable is not.
		Assert.False(Generator.move && !Generator.launchable);
		Run("tap txt_levelInfo", "wait 1");
		Assert.DoesNotContain("txt_objectifInfo", Host.Look());
		Assert.True(Generator.move);
	}

	[Fact]
	public void AChainOfThreeIsDestroyedScoredAndRefilled()
	{
		Play("lvl6");
		// Held before the drag so the test can tell the tile was destroyed, not moved and renamed.
		GameObject first = GameObject.Find("0_0");
		Run("drag 0_0 1_0 2_0", "wait 4");
		// Ten bananas for the chain of three; the turns drop from 20 to 19 and the goal counter
		// reads 10 of 130.
		Assert.Equal("10", Text("UIbanana"));
		Assert.Equal("19", Text("txtTurnLeft"));
		Assert.Equal("10/130", Text("txtTotalBananaCollected"));
		Assert.Equal(35, Main.score);
		Assert.True(first == null);
		AssertBoardFull();
	}

	[Fact]
	public void AChainOfTwoIsCancelled()
	{
		Play("lvl6");
		GameObject first = GameObject.Find("0_0");
		// A two-cell chain is no move: the turn count stays 20, the tile stays and no banana is
		// counted.
		Run("drag 0_0 1_0", "wait 2");
		Assert.Equal("20", Text("txtTurnLeft"));
		Assert.True(first != null);
		Assert.Equal("0", Text("UIbanana"));
	}

	[Fact]
	public void DraggingBackDropsTheLastLink()
	{
		Play("lvl6");
		GameObject kept = GameObject.Find("1_1");
		// The drag goes on to 1_1 and back to 2_0, which drops 1_1 from the chain; once 0_0, 1_0
		// and 2_0 are cleared, the kept tile falls one row and is renamed 1_0.
		Run("drag 0_0 1_0 2_0 1_1 2_0", "wait 4");
		Assert.Equal(3, Generator.nbItemInLastChain);
		Assert.True(kept != null);
		Assert.Equal("1_0", kept.name);
	}

	[Fact]
	public void RestingOnAnEarlierLinkCutsTheChainBackToIt()
	{
		Play("lvl6");
		GameObject kept = GameObject.Find("2_1");
		// 0_0 1_0 2_0 2_1 (a green diamond), then a rest on 1_0 cuts 2_0 and 2_1 off; 0_1 joins.
		Run("drag 0_0 1_0 2_0 2_1 1_0 1_0 1_0 1_0 1_0 1_0 1_0 1_0 1_0 1_0 0_1", "wait 4");
		// The chain left is 0_0, 1_0 and 0_1, and the cut-off 2_1 stays on the board.
		Assert.Equal(3, Generator.nbItemInLastChain);
		Assert.True(kept != null);
	}

	// The refill draws its special pieces by the drop rates; a test picks them by the weights.
	static void Drops(float monkey, float bunch, float dynamite, float spray)
	{
		// The spray's weight is the generator's dropRateCheese.
		Generator.dropRateMonkey = monkey;
		Generator.dropRateBananaBunch = bunch;
		Generator.dropRateDynamite = dynamite;
		Generator.dropRateCheese = spray;
	}

	[Fact]
	public void ABananaBunchInTheChainAddsFifty()
	{
		Play("lvl6");
		// Ten for the chain of three plus fifty for the bunch among its cells gives 60.
		Run("drag 1_2 2_2 3_2", "wait 4");
		Assert.Equal("60", Text("UIbanana"));
	}

	[Fact]
	public void AfterASprayTheChainRunsThroughAMonkeyAndKillsIt()
	{
		Play("lvl7");
		// With only the spray weighted, the refill leaves a spray (code 13) at 0_4, and lvl7
		// already has a monkey (code 10) at 1_3.
		Drops(0, 0, 0, 100);
		Run("drag 0_0 1_0 2_0", "wait 4");
		Assert.Equal(13, Code(0, 4));
		Assert.Equal(10, Code(1, 3));
		Run("drag 0_4 1_3 1_4", "wait 4");
		Assert.Equal(1, Generator.totalMonkeyKill);
		// Over row 3 the predicate can only be true at x = 1, so this checks that the monkey at
		// 1_3 is gone.
		Assert.DoesNotContain(Enumerable.Range(0, 5), x => Code(x, 3) == 10 && x == 1);
	}

	[Fact]
	public void DynamiteBlastsTheCellsAroundIt()
	{
		Play("lvl6");
		// With only dynamite weighted, the refill leaves dynamite (code 12) at 1_4.
		Drops(0, 0, 100, 0);
		Run("drag 0_0 1_0 2_0", "wait 4");
		Assert.Equal(12, Code(1, 4));
		GameObject nearby = GameObject.Find("2_3"), away = GameObject.Find("3_3");
		Run("tap 1_4", "wait 5");
		// 2_3 touches 1_4 diagonally and is blasted; 3_3 is two columns away and survives, and the
		// blast costs the turn (20 to 19).
		Assert.True(nearby == null);
		Assert.True(away != null);
		Assert.Equal("19", Text("txtTurnLeft"));
		// The next drag starts a chain of its own (here on a cell no earlier chain could reach).
		Run(Chain((x, y) => !Generator.checkIfPossible(new Vector2(x, y))), "wait 4");
		Assert.Equal("18", Text("txtTurnLeft"));
	}

	[Fact]
	public void AChainOfFiveLeavesAMultiplierThatDoublesTheNextChainsScore()
	{
		Play("lvl6");
		Drops(0, 100, 0, 0);
		Run("drag 0_0 1_0 2_0 2_1 1_1", "wait 4");
		int before = Main.score;
		// Tiles are looked up by name, cell i being i % 5 _ i / 5; Single fails unless exactly one
		// tile has a bonus.
		elementScript bonus = Enumerable.Range(0, 25).Select(i => GameObject.Find(i % 5 + "_" + i / 5).GetComponent<elementScript>()).Single(e => e.bonusPower > 0);
		Assert.Equal(2, bonus.bonusPower);
		// Each coordinate is one digit on a 5 by 5 board, so the name's first and third characters
		// give x and y.
		int bx = bonus.name[0] - '0', by = bonus.name[2] - '0';
		Run(Chain((x, y) => x == bx && y == by), "wait 4");
		Assert.Equal((30 * 2) + 10, Main.score - before);
	}

	// A monkey that pops onto a bonus tile is fed like any other.
	[Fact]
	public void AMonkeyOnABonusTileCanBeFed()
	{
		Play("lvl6");
		Drops(0, 100, 0, 0);
		Run("drag 0_0 1_0 2_0 2_1 1_1", "wait 4");
		elementScript bonus = Enumerable.Range(0, 25).Select(i => GameObject.Find(i % 5 + "_" + i / 5).GetComponent<elementScript>()).Single(e => e.bonusPower > 0);
		// The monkey is popped straight onto the bonus tile, and the wait gives the pop time to
		// finish before the tap.
		Generator.StartCoroutine(Generator.monkeyPop(bonus.name[0] - '0', bonus.name[2] - '0', false));
		Host.Wait(1.5f);
		// One cheese is given so the tap can feed the monkey.
		Generator.nbCheese = 1;
		Run("tap " + bonus.name, "wait 5");
		Assert.Equal(1, Generator.totalMonkeyKill);
	}

	[Fact]
	public void MeetingTheCheeseConditionEarnsCheeseAndTheClocheShowsTheHint()
	{
		Play("lvl6");
		// The condition is forced to red diamonds, three of them, which the first chain 0_0 1_0
		// 2_0 on lvl6 meets.
		SetField("currentCheeseCondition", "diamond_red");
		SetField("nbForCondition", 3);
		Run("drag 0_0 1_0 2_0", "wait 4");
		Assert.Equal(1, Generator.nbCheese);
		Assert.Equal("1/3", Text("txtNbCheese"));
		Run("tap cheeseCloche", "wait 1");
		// Tapping the cloche moves the hint bubble to y = 0.12.
		Assert.Equal(0.12f, Main.bulleCloche.transform.position.y);
	}

	[Fact]
	public void ADragStartingOnAMonkeyFeedsItCheeseAndRemovesIt()
	{
		Play("lvl7");
		// With the goal at one kill, feeding this single monkey is enough to complete the level.
		Generator.totalKill = 1;
		SetField("currentCheeseCondition", "diamond_red");
		SetField("nbForCondition", 3);
		Run("drag 0_0 1_0 2_0", "wait 4");
		Assert.Equal(10, Code(1, 3));
		Run("tap 1_3", "wait 5");
		Assert.Equal(0, Generator.nbCheese);
		Assert.Equal(1, Generator.currentMonkeyKill);
		Assert.NotEqual(10, Code(1, 3));
		Assert.True(Generator.objectifCompleted);
	}

	// `look` shows the board as the player sees it: each tile's fruit, or the monkey that stands on it.
	[Fact]
	public void LookShowsEachTilesFruitOrItsMonkey()
	{
		Play("lvl7");
		// Carriage returns are dropped so the patterns, written with \n, match on any line ending.
		string board = Host.Look().Replace("\r", "");
		for (int y = 0; y < 5; y++)
			for (int x = 0; x < 5; x++)
				Assert.Matches("\n  " + x + "_" + y + (Code(x, y) == 10 ? @": \[monkey\]\n" : @": \[(diamond|coconut|star|skull|bananabunch|dynamite)[a-z_]*\]\n"), board);
		Assert.Contains("[monkey]", board);
		Generator.StartCoroutine(Generator.monkeyPop(4, 0, false));
		Host.Wait(1.5f);
		Assert.Contains("  4_0: [monkey]\n", Host.Look().Replace("\r", ""));
	}

	[Fact]
	public void MonkeysDroppedByTheRefillCostOneCheese()
	{
		Play("lvl6");
		// With only monkeys weighted, the refill puts a monkey at 1_4 that needs one cheese.
		Drops(100, 0, 0, 0);
		Run("drag 0_0 1_0 2_0", "wait 4");
		Assert.Equal(10, Code(1, 4));
		Assert.Equal(1, GameObject.Find("1_4").GetComponent<elementScript>().bananaNeeded);
		Generator.nbCheese = 1;
		Run("tap 1_4", "wait 5");
		Assert.Equal(1, Generator.totalMonkeyKill);
	}

	// Feeding a monkey takes one monkey off the board, and the refills keep the board within the
	// level's cap of monkeys.
	[Fact]
	public void RefillsAfterFeedingKeepTheMonkeysWithinTheCap()
	{
		Play("lvl6");
		Drops(100, 0, 0, 0);
		// Counts the cells holding a monkey (code 10).
		int Monkeys() { return Enumerable.Range(0, 25).Count(i => Code(i % 5, i / 5) == 10); }
		PlayTurns(1);
		Assert.Equal(3, Monkeys());
		int monkey = Enumerable.Range(0, 25).First(i => Code(i % 5, i / 5) == 10);
		Generator.nbCheese = 1;
		Run("tap " + monkey % 5 + "_" + monkey / 5, "wait 5");
		Assert.Equal(1, Generator.totalMonkeyKill);
		PlayTurns(1);
		// After one monkey is fed and another turn is played, five monkeys are on the board.
		Assert.Equal(5, Monkeys());
	}

	[Fact]
	public void MonkeysPopAfterTheFirstTurns()
	{
		Play("lvl6");
		// Only bunches are weighted, so no monkey comes from the refill; one in row 4 after three
		// turns has popped there.
		Drops(0, 100, 0, 0);
		PlayTurns(3);
		Assert.Contains(Enumerable.Range(0, 5), x => Code(x, 4) == 10);
	}

	[Fact]
	public void AMonkeyOnRowZeroCostsAHeartAndNoHeartLosesTheLevel()
	{
		Play("lvl6");
		Drops(0, 100, 0, 0);
		// A monkey on row 0 at 4_0, and the turns skip column 4 so no chain ever takes it.
		Generator.StartCoroutine(Generator.monkeyPop(4, 0, false));
		Host.Wait(1);
		PlayTurns(2, 4);
		Assert.Equal("2", Text("txtLife"));
		// One heart left, so the next turn's strike leaves none.
		SetField("pv", 1);
		PlayTurns(1, 4);
		Assert.Equal("0", Text("txtLife"));
		Assert.True(Field<bool>("endGameDone"));
		Assert.False(Generator.objectifCompleted);
		Run("wait 6");
		Assert.Contains("message: No more hearts! / The monkeys got you.", Host.Look());
		Run("tap bt_quit", "wait 2");
		Assert.Equal("map", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("lvl6", "collectBanana")]
	[InlineData("lvl8", "chain")]
	[InlineData("lvl9", "survival")]
	public void EachObjectiveCountsToItsGoalAndWins(string level, string type)
	{
		Play(level);
		Assert.Equal(type, Generator.typeLevel);
		// Every goal is made small, but only the one of the level's type counts; one chain of
		// three reaches half of it and the second wins.
		Generator.totalBananaToCollect = 20;
		Generator.totalChainToDo = 2;
		Generator.nbItemForChain = 3;
		Generator.totalTurnToSurvive = 2;
		PlayTurns(1);
		Assert.False(Generator.objectifCompleted);
		// The count is looked for in all three goal texts, since the one shown depends on the
		// level's type.
		Assert.Contains(type == "collectBanana" ? "10/20" : "1/2", new[] { Text("txtTotalBananaCollected"), Text("txtTotalChain"), Text("txtTotalTurnSurvival") });
		PlayTurns(1);
		Assert.True(Generator.objectifCompleted);
		Assert.True(Field<bool>("endGameDone"));
	}

	// Replays lvl6 on another board (level map text, rows from the bottom), as a replay does.
	void PlayBoard(System.Func<int, int, string> cell)
	{
		Play("lvl6");
		// The map is rows joined by "!", y = 0 first, each row cells "colour_shape" joined by ",".
		string map = string.Join("!", Enumerable.Range(0, 5).Select(y => string.Join(",", Enumerable.Range(0, 5).Select(x => cell(x, y)))));
		((System.Collections.Hashtable)Find<parameterManager>("parameterManager").hashLevel["lvl6"])["map"] = map;
		// The scene is loaded again so the level is built from the new map.
		Application.LoadLevel("game");
		Host.Wait(2);
		Run("tap txt_levelInfo", "wait 1");
	}

	[Fact]
	public void AChainOfSevenShowsItsMessage()
	{
		// Rows 0 and 1 are all red diamonds and the rows above alternate 2_2 and 3_3 like a
		// chessboard, so seven red diamonds can be linked.
		PlayBoard((x, y) => y < 2 ? "0_0" : (x + y) % 2 + 2 + "_" + ((x + y) % 2 + 2));
		Run("drag 0_0 1_0 2_0 3_0 4_0 4_1 3_1", "wait 0.6");
		Assert.Contains("messageChain: Nice chain!", Host.Look());
		Run("wait 2");
		Assert.DoesNotContain("Nice chain!", Host.Look());
	}

	[Fact]
	public void ABoardWithNoChainLeftShowsNoMoreMoves()
	{
		// Neighbours never share a colour or a shape, but for three red diamonds on the top row.
		PlayBoard((x, y) => y == 4 && x < 3 ? "0_0" : (x % 2 + 2 * (y % 2)) + "_" + (x % 2 + 2 * (y % 2)));
		// Only monkeys refill the three cleared cells, and monkeys cannot be linked, so no chain
		// is left.
		Drops(100, 0, 0, 0);
		Run("drag 0_4 1_4 2_4", "wait 3");
		Assert.Contains("No more moves!", Host.Look());
		Assert.True(Field<bool>("endGameDone"));
		Run("wait 6");
		Assert.Contains("txtEtatLose: You lose!", Host.Look());
		Assert.Contains("message: No more moves! / The board is stuck.", Host.Look());
		Run("tap bt_retry", "wait 2");
		Assert.Equal("game", Application.loadedLevelName);
		Assert.True(Generator.launchable);
	}

	[Fact]
	public void RunningOutOfTurnsLosesTheLevel()
	{
		Play("lvl6");
		// With one turn left, the second turn cannot be played and the level is lost.
		Generator.totalTurn = 1;
		PlayTurns(2);
		Run("wait 6");
		Assert.Contains("message: No more turns! / Try again.", Host.Look());
	}

	[Fact]
	public void WinningCountsTheScoreRatesTheStarsAndSavesTheBest()
	{
		Play("lvl6");
		// A goal of 10 bananas is met by the single chain of three.
		Generator.totalBananaToCollect = 10;
		Run("drag 0_0 1_0 2_0", "wait 10");
		// 10 bananas, 19 turns left (5000 at most), efficiency of chains of 3 (100), x1 for easy.
		Assert.Contains("txtTotalScore: 5110", Host.Look());
		Assert.Contains("txtEtat: You win!", Host.Look());
		Assert.Equal(5110, PlayerPrefs.GetInt("score_lvl6"));
		Assert.Equal(2, PlayerPrefs.GetInt("star_lvl6"));
		Assert.Equal(10, PlayerPrefs.GetInt("nbTotalBanana"));
		// The win also sets explorer_1 to a non-zero value.
		Assert.NotEqual(0, PlayerPrefs.GetInt("explorer_1"));
		Run("tap bt_loot", "wait 2");
		Assert.Equal("map", Application.loadedLevelName);
	}

	[Fact]
	public void ALowerScoreKeepsTheBestAndTheLastLevelEndsTheStory()
	{
		PlayerPrefs.SetInt("score_lvl6", 9000);
		PlayerPrefs.SetInt("star_lvl6", 3);
		Play("lvl6");
		// typeLevel is changed after the level has started, so the end of this level is handled as
		// lvl89: gameFinish is set and the loot button leads to storyEnd.
		PlayerPrefs.SetString("typeLevel", "lvl89");
		Generator.totalBananaToCollect = 10;
		Run("drag 0_0 1_0 2_0", "wait 10");
		// 5110 is below the saved 9000, so the best score and its three stars stay.
		Assert.Equal(9000, PlayerPrefs.GetInt("score_lvl6"));
		Assert.Equal(3, PlayerPrefs.GetInt("star_lvl6"));
		Assert.Equal(1, PlayerPrefs.GetInt("gameFinish"));
		Run("tap bt_loot", "wait 2");
		Assert.Equal("storyEnd", Application.loadedLevelName);
	}

	[Fact]
	public void PauseResumesShowsHelpAndQuitsToTheMapWithTheStartDoubloons()
	{
		// 50 doubloons when the level starts; 80 is written during play, and quitting gives back
		// the 50.
		PlayerPrefs.SetInt("doublon", 50);
		Play("lvl6");
		Run("tap pause", "wait 1");
		Assert.True(Main.pauseOpen);
		Run("tap bt_help", "wait 1.5");
		Assert.Contains("title: Help", Host.Look());
		string first = Text("textHelp");
		// A drag from dragZone to title turns the help page, so its text changes.
		Run("drag dragZone title");
		Assert.NotEqual(first, Text("textHelp"));
		Run("tap bt_close_popup", "wait 1", "tap closePause", "wait 1");
		Assert.False(Generator.popupPause.active);
		Run("drag 0_0 1_0 2_0", "wait 4");
		Assert.Equal("19", Text("txtTurnLeft"));
		Run("key escape", "wait 1", "tap btMenu", "wait 1", "tap bt_no", "wait 1");
		Assert.Equal("game", Application.loadedLevelName);
		PlayerPrefs.SetInt("doublon", 80);
		Run("tap btMenu", "wait 1", "tap bt_yes", "wait 2");
		Assert.Equal("map", Application.loadedLevelName);
		Assert.Equal(50, PlayerPrefs.GetInt("doublon"));
	}

	[Fact]
	public void ReplayRestartsTheLevelAndTheSoundButtonsSaveTheSetting()
	{
		Play("lvl6");
		// Toggling music and effects saves 1 for each, mutes the music and sets the effects volume
		// to 0.
		Run("drag 0_0 1_0 2_0", "wait 4", "tap pause", "wait 1", "tap btMusic", "tap btSfx");
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.Equal(1, PlayerPrefs.GetInt("sfx"));
		Assert.True(GameObject.Find("musicGame").GetComponent<AudioSource>().mute);
		Assert.Equal(0, Generator.fxPlayer.volume);
		Run("tap btReplay", "wait 2");
		Assert.Equal("20", Text("txtTurnLeft"));
	}

	/// <summary>
	/// A snapshot of every cell as "colour_shape", or "0" for a cell without an Array, to tell
	/// whether the board changed.
	/// </summary>
	static string Board() { return string.Join("!", Enumerable.Range(0, 25).Select(i => Cell(i % 5, i / 5) is UnityScript.Lang.Array c ? c[0] + "_" + c[1] : "0")); }

	[Fact]
	public void PaintRecoloursAroundACellAndItsCooldownRefillsPerTurn()
	{
		// The paint preference is written before lvl16 opens; BlastsNotOwnedAreOffScreen shows
		// lvl6 without it, where the button is off screen.
		PlayerPrefs.SetInt("paint", 0);
		Play("lvl16");
		Drops(0, 100, 0, 0);
		string before = Board();
		Run("tap bt_paint", "wait 3");
		Assert.NotEqual(before, Board());
		Assert.Equal(1, Generator.nbBlastUsedInGame);
		Assert.False(Main.paintEnable);
		// Four turns after the paint it is still off; the fifth turn enables it again.
		PlayTurns(4);
		Assert.False(Main.paintEnable);
		PlayTurns(1);
		Assert.True(Main.paintEnable);
	}

	[Fact]
	public void ShuffleDealsColumnsAgain()
	{
		PlayerPrefs.SetInt("shuffle", 0);
		Play("lvl16");
		string before = Board();
		Run("tap bt_shuffle", "wait 4");
		Assert.NotEqual(before, Board());
		Assert.False(Main.shuffleEnable);
		AssertBoardFull();
	}

	[Fact]
	public void ArmorKeepsTheHeartsForItsTurns()
	{
		PlayerPrefs.SetInt("armor", 0);
		Play("lvl16");
		Drops(0, 100, 0, 0);
		Generator.StartCoroutine(Generator.monkeyPop(4, 0, false));
		// A monkey stands on 4_0 and armor is on for two turns, shown by its counter.
		Run("tap bt_armor", "wait 3");
		Assert.True(Main.invulnerable);
		Assert.Contains("armorHearthTxt: 2", Host.Look());
		PlayTurns(2, 4);
		// Two turns with armor leave all three hearts; when it ends, the next turn costs one.
		Assert.Equal("3", Text("txtLife"));
		Assert.False(Main.invulnerable);
		Assert.DoesNotContain("armorHearthTxt", Host.Look());
		PlayTurns(1, 4);
		Assert.Equal("2", Text("txtLife"));
	}

	[Fact]
	public void BlastsNotOwnedAreOffScreen()
	{
		Play("lvl6");
		Run("tap bt_paint");
		Assert.False(Main.paintEnable);
		// The host reports the tap on an off-screen button in its output instead of pressing it.
		Assert.Contains("bt_paint is off screen", output.ToString());
	}

	// A boss level: the intro animation, then the boss popup, whose OK brings the boss and its goals.
	void MeetTheBoss(string level)
	{
		PlayerPrefs.SetString("typeLevel", level);
		Start("game");
		// Six seconds cover the intro animation and bring the boss popup.
		Host.Wait(6);
	}

	[Fact]
	public void ABossIsBeatenByThreeCannonHitsAndLeavesItsFruit()
	{
		MeetTheBoss("lvl24");
		Assert.Contains("textName: Morgan", Host.Look());
		Run("tap btOk", "wait 2");
		Assert.True(Generator.pirateHere);
		// The boss brings three goals, each shown as 0 of 3.
		Assert.Equal(3, Host.Look().Split('\n').Count(l => l.Contains("  nb: 0/3")));
		for (int hit = 1; hit <= 3; hit++)
		{
			// Each goal met (here: set to none left), the next chain fires the cannon.
			foreach (UnityScript.Lang.Array goal in Field<UnityScript.Lang.Array>("arReward"))
				goal[1] = 0;
			PlayTurns(1);
			Run("wait 4");
			// Each cannon hit takes one of the boss's lives: 2, then 1, then 0.
			Assert.Equal(3 - hit, Generator.life);
		}
		Run("wait 6");
		Assert.Contains("txt: Banana", Host.Look());
		Assert.Equal(1, PlayerPrefs.GetInt("banana"));
		Assert.Equal(1, PlayerPrefs.GetInt("pirateKill"));
		Run("tap btOk", "wait 12");
		Assert.Contains("txtEtat: You win!", Host.Look());
	}

	// The chain that meets the last goal fires the cannon while two monkeys on row 0 strike the
	// heart; the hit's monkey kill waits for that turn to end, so nothing reads a half-empty board.
	[Fact]
	public void ACannonHitDuringTheMonkeysStrikeKillsMonkeysOnceTheTurnIsOver()
	{
		MeetTheBoss("lvl24");
		Run("tap btOk", "wait 2");
		Assert.Equal("", Errors(() =>
		{
			// Two monkeys on row 0, in columns 1 and 2, which the turns skip so they stay for the
			// strike.
			Generator.StartCoroutine(Generator.monkeyPop(1, 0, false));
			Generator.StartCoroutine(Generator.monkeyPop(2, 0, false));
			Host.Wait(1.5f);
			PlayTurns(1, 1, 2);
			UnityScript.Lang.Array goals = Field<UnityScript.Lang.Array>("arReward"), last = (UnityScript.Lang.Array)goals[2];
			((UnityScript.Lang.Array)goals[0])[1] = ((UnityScript.Lang.Array)goals[1])[1] = 0;
			// The first two goals are set to none left and the last to one more than the count of
			// its item already chained.
			last[1] = (int)Field<System.Collections.Hashtable>("itemInChain")[last[0]] + 1;
			// The chain must be of the last goal's item, written as shape name _ colour name, and
			// avoid the monkeys' columns.
			Run(Chain((x, y) => Code(x, y) < 10 && Generator.itemName[(int)((UnityScript.Lang.Array)Cell(x, y))[1]] + "_" + Generator.colorName[Code(x, y)] == (string)last[0], 1, 2), "wait 4");
		}));
		// One hit: the boss drops from three lives to two, while the heart strike leaves one heart
		// and play is free again.
		Assert.Equal(2, Generator.life);
		Assert.Equal("1", Text("txtLife"));
		Assert.True(Generator.move);
	}

	// White moves a monkey up a cell; with no monkey on the board his attack finds no cell, and the
	// turn still ends and frees play.
	[Fact]
	public void WhitesAttackWithNoMonkeyToMoveLeavesTheTurnToEnd()
	{
		MeetTheBoss("lvl68");
		Run("tap btOk", "wait 2");
		Drops(0, 100, 0, 0);
		Assert.Equal(0, Field<UnityScript.Lang.Array>("monkeyInGrid").length);
		// The counter is set to its full value; one turn later it reads 1.
		SetField("currentTurnBeforeBossAttack", Field<int>("turnBeforeBossAttack"));
		PlayTurns(1);
		Assert.Equal(1, Field<int>("currentTurnBeforeBossAttack"));
		Assert.True(Generator.move);
		int turn = Generator.totalTurn;
		PlayTurns(1);
		// The following turn takes one turn as usual, so the attack left play running.
		Assert.Equal(turn - 1, Generator.totalTurn);
	}

	// O'Malley paints a free inner cell and its row neighbours into monkeys. Here no two neighbours
	// match but around 0_1 and 1_1, and every other inner cell is a monkey, so his paint on 1_1 and
	// 0_1 leaves no move: the level ends as after Morgan's paint.
	[Fact]
	public void OMalleysPaintThatLeavesNoMoveEndsTheLevel()
	{
		MeetTheBoss("lvl89");
		Run("tap btOk", "wait 2");
		for (int y = 0; y < 5; y++)
			for (int x = 0; x < 5; x++)
			{
				UnityScript.Lang.Array cell = (UnityScript.Lang.Array)Cell(x, y);
				// 0_1 and 1_1 become red diamonds; every other cell gets the same colour and
				// shape, x % 2 + 2 * (y % 2), so neighbours differ in both.
				cell[0] = cell[1] = x == 0 && y == 1 || x == 1 && y == 1 ? 0 : x % 2 + 2 * (y % 2);
				// Monkeys on every inner cell but 1_1.
				if (x > 0 && x < 4 && y > 0 && y < 4 && (x != 1 || y != 1))
					Generator.StartCoroutine(Generator.monkeyPop(x, y, false));
			}
		SetField("currentTurnBeforeBossAttack", Field<int>("turnBeforeBossAttack"));
		// The special attack is started directly rather than waiting for its turn.
		Generator.StartCoroutine(Generator.bossSpecialAttack());
		Run("wait 3");
		Assert.Equal(10, Code(0, 1));
		Assert.Contains("No more moves!", Host.Look());
		Assert.True(Field<bool>("endGameDone"));
		// No chain was made before the level ended: the result popup still comes.
		Run("wait 6");
		Assert.Contains("message: No more moves! / The board is stuck.", Host.Look());
	}

	[Fact]
	public void TheBossAttacksEveryThirdTurn()
	{
		MeetTheBoss("lvl24");
		Run("tap btOk", "wait 2");
		PlayTurns(2);
		// After two turns the counter is back at 3, and the third turn brings it to 1 without
		// spending a blast.
		Assert.Equal(3, Field<int>("currentTurnBeforeBossAttack"));
		PlayTurns(1);
		Assert.Equal(1, Field<int>("currentTurnBeforeBossAttack"));
		Assert.Equal(0, Generator.nbBlastUsedInGame);
	}

	[Fact]
	public void TheFirstLevelsTutorialShowsEachPhaseAndWaitsForItsAction()
	{
		PlayerPrefs.SetString("typeLevel", "lvl1");
		Start("game");
		Host.Wait(3);
		Assert.Contains("texte: Link 3 or more fruits of the same shape or colour.", Host.Look());
		Run("tap tapToContinue", "wait 2");
		Assert.Contains("texte: Drag over the 3 matching fruits.", Host.Look());
		// A chain of two is refused and the same step stays up.
		Run("drag 0_0 1_0", "wait 3");
		Assert.Contains("texte: Drag over the 3 matching fruits.", Host.Look());
		Run("drag 0_0 1_0 2_0", "wait 5");
		Assert.Contains("texte: Now link 4 fruits!", Host.Look());
		// The four-fruit chain ends the tutorial, and no turn was spent on it.
		Run("drag 0_0 1_0 2_0 3_0", "wait 5");
		Assert.DoesNotContain("texte:", Host.Look());
		Assert.False(Generator.modeTutorial);
		Assert.Equal("20", Text("txtTurnLeft"));
		Run("wait 3");
		PlayTurns(1);
		Assert.Equal("19", Text("txtTurnLeft"));
	}

	[Fact]
	public void TheResetChainTutorialEndsWithThePlayersChainAndLiftsTheFade()
	{
		Play("lvl3");
		Run("wait 2");
		Assert.Contains("texte: Drag back to undo the last link.", Host.Look());
		// Each tap on 2_2 moves the tutorial on to its next step.
		Run("tap 2_2", "wait 3");
		Assert.Contains("texte: Rest on an earlier fruit to cut the chain.", Host.Look());
		Run("tap 2_2", "wait 3", "tap 2_2", "wait 5");
		Assert.Contains("texte: Your turn: make a chain.", Host.Look());
		Run("drag 0_0 1_0 2_0", "wait 6");
		Assert.False(Generator.modeTutorial);
		Assert.Equal("20", Text("txtTurnLeftChain"));
		// Three blue coconuts of the tutorial's board, faded until the player's chain ended it.
		Run("drag 2_1 3_1 4_1", "wait 4");
		Assert.Equal("19", Text("txtTurnLeftChain"));
	}

	[Fact]
	public void TheBossTutorialGoesOnFromTheBossPopupOnce()
	{
		MeetTheBoss("lvl12");
		Assert.Contains("texte: A pirate boss!", Host.Look());
		Run("tap btOk", "wait 5");
		Assert.Contains("texte: Hit him 3 times to win.", Host.Look());
		Run("tap tapToContinue", "wait 5");
		Assert.False(Generator.modeTutorial);
		Assert.True(Generator.pirateHere);
		Assert.DoesNotContain("texte:", Host.Look());
	}
}
