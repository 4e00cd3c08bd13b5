/*
 * Coroutine state machines for mapGenerator: a board shuffle that rearranges the cells of two,
 * three or four random columns depending on level, an end-of-game sequence that animates the grid
 * away before opening the result popup, a start sequence that loads level assets and music before
 * starting the game, and a pause-close animation. Each generator class only stores its arguments
 * and hands them to a fresh enumerator, whose MoveNext switches on _state; Yield(n, value) gives
 * Unity a wait object and resumes at case n on the next call. All of them read and write the same
 * mapGenerator through self_, notably allDisable, arMap and the grid objects named and tagged
 * "column_row". The shuffle can chain into the result screen when no move remains after it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class mapGenerator : MonoBehaviour
{
	/// <summary>
	/// Each call to GetEnumerator starts a new, independent shuffle run with the stored level.
	/// </summary>
	[Serializable]
	internal sealed class shuffleBoardGenerator : Boo.Lang.GenericGenerator<YieldInstruction>
	{
		/// <summary>
		/// Shuffle strength: 0, 1 and 2 pick two, three and four columns; any other value picks
		/// none, so no cell moves but the animation, sound, blast count and end checks still run.
		/// </summary>
		internal int lvl;
		internal mapGenerator self_;

		public shuffleBoardGenerator(int lvl, mapGenerator self_)
		{
			this.lvl = lvl;
			this.self_ = self_;
		}

		public override IEnumerator<YieldInstruction> GetEnumerator()
		{
			return new shuffleBoardEnumerator(lvl, self_);
		}

		[Serializable]
		internal sealed class shuffleBoardEnumerator : Boo.Lang.GenericGeneratorEnumerator<YieldInstruction>, System.Collections.IEnumerator
		{
			internal int level;
			/// <summary>
			/// Columns still free to choose; each pick splices its index out, so no column is
			/// chosen twice.
			/// </summary>
			internal UnityScript.Lang.Array columnPool;
			/// <summary>
			/// Column numbers chosen for this shuffle, in pick order; both the fill pass and the
			/// placement pass walk them in this order.
			/// </summary>
			internal UnityScript.Lang.Array chosenColumns;
			internal int pickIndex;
			/// <summary>
			/// Indexed by column number 0 to 4; each chosen column gets a list of heightMap [data,
			/// object] pairs that are its new contents from row 0 up, while unchosen columns stay
			/// null.
			/// </summary>
			internal UnityScript.Lang.Array columnContents;
			internal UnityEngine.GameObject shuffleAnimation;
			/// <summary>
			/// Every [cell data, GameObject] pair from the chosen columns, captured before anything
			/// moves so later writes to arMap and the renaming of objects cannot lose a cell.
			/// </summary>
			internal UnityScript.Lang.Array cellPool;
			internal int columnIndex;
			internal int rowIndex;
			internal UnityScript.Lang.Array cellData;
			internal UnityEngine.GameObject cellObject;
			internal int fillIndex;
			internal int column;
			internal UnityScript.Lang.Array newColumnList;
			internal UnityScript.Lang.Array columnList;
			internal int fillRow;
			internal int cellPick;
			internal UnityScript.Lang.Array pickedCell;
			internal UnityScript.Lang.Array pickedData;
			internal UnityEngine.GameObject pickedObject;
			internal int placeIndex;
			internal int placeColumn;
			internal UnityScript.Lang.Array placeList;
			internal int placeRow;
			internal UnityScript.Lang.Array placeCell;
			internal UnityScript.Lang.Array placeData;
			internal UnityEngine.GameObject placeObject;
			internal string objectName;
			internal UnityScript.Lang.Array nameParts;
			internal UnityScript.Lang.Array convertedItem;
			internal string oldColumnText;
			internal string oldRowText;
			/// <summary>
			/// Grid position the placed object had before the shuffle, parsed from its "column_row"
			/// name; it is the key for finding the object's monkeyInGrid entry.
			/// </summary>
			internal int oldColumn;
			internal int oldRow;
			internal int monkeyIndex;
			internal UnityScript.Lang.Array monkeyEntry;
			internal int monkeyColumn;
			internal int monkeyRow;
			internal int monkeyState;
			internal UnityScript.Lang.Array newMonkeyEntry;
			/// <summary>
			/// Local position of the centre of the target cell.
			/// </summary>
			internal float targetX;
			internal float targetY;
			internal UnityEngine.GameObject noMoreObject;
			internal int lvl;
			internal mapGenerator self_;

			public shuffleBoardEnumerator(int lvl, mapGenerator self_)
			{
				this.lvl = lvl;
				this.self_ = self_;
			}

			/// <summary>
			/// Case 0 picks columns and builds the new layout, case 2 moves the objects and updates
			/// arMap, case 3 waits for noMoreMove, and case 4 either ends the game or hands control
			/// back to the player.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
				{
					// Hints are cleared, the shuffle counts as a used blast, and allDisable blocks
					// input until case 4 decides the outcome.
					self_.clearPossibility();
					self_.nbBlastUsedInGame++;
					self_.allDisable = true;
					this.level = lvl;
					this.columnPool = new UnityScript.Lang.Array(new object[] { 0, 1, 2, 3, 4 });
					this.chosenColumns = new UnityScript.Lang.Array();
					this.pickIndex = 0;
					this.columnContents = new UnityScript.Lang.Array(new object[5]);
					this.shuffleAnimation = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/blastAnimation/shuffleAnimation", typeof(GameObject)), new Vector3(1.5f, 0.5f, 0f), Quaternion.identity);
					// Each pick draws a random index into what is left of columnPool and removes
					// it. For example, level 1 with draws 2, 0, 1: pool 0,1,2,3,4 gives column 2,
					// pool 0,1,3,4 gives 0, then pool 1,3,4 gives 3.
					if (this.level == 0)
					{
						pickIndex = UnityEngine.Random.Range(0, columnPool.length);
						this.chosenColumns.Push(columnPool[pickIndex]);
						columnPool.Splice(pickIndex, 1, new object[0]);
						pickIndex = UnityEngine.Random.Range(0, columnPool.length);
						// The last pick needs no splice because columnPool is not read after the
						// choice is made.
						this.chosenColumns.Push(columnPool[pickIndex]);
					}
					else
					{
						if (this.level == 1)
						{
							pickIndex = UnityEngine.Random.Range(0, columnPool.length);
							this.chosenColumns.Push(columnPool[pickIndex]);
							columnPool.Splice(pickIndex, 1, new object[0]);
							pickIndex = UnityEngine.Random.Range(0, columnPool.length);
							this.chosenColumns.Push(columnPool[pickIndex]);
							columnPool.Splice(pickIndex, 1, new object[0]);
							pickIndex = UnityEngine.Random.Range(0, columnPool.length);
							this.chosenColumns.Push(columnPool[pickIndex]);
						}
						else
						{
							if (this.level == 2)
							{
								pickIndex = UnityEngine.Random.Range(0, columnPool.length);
								this.chosenColumns.Push(columnPool[pickIndex]);
								columnPool.Splice(pickIndex, 1, new object[0]);
								pickIndex = UnityEngine.Random.Range(0, columnPool.length);
								this.chosenColumns.Push(columnPool[pickIndex]);
								columnPool.Splice(pickIndex, 1, new object[0]);
								pickIndex = UnityEngine.Random.Range(0, columnPool.length);
								this.chosenColumns.Push(columnPool[pickIndex]);
								columnPool.Splice(pickIndex, 1, new object[0]);
								pickIndex = UnityEngine.Random.Range(0, columnPool.length);
								this.chosenColumns.Push(columnPool[pickIndex]);
							}
						}
					}
					// For each chosen column, rows are read from arMap[row][column] and the
					// matching object is found by its "column_row" tag; data and object are stored
					// as one pair so they move together.
					this.cellPool = new UnityScript.Lang.Array();
					for (columnIndex = 0; columnIndex < chosenColumns.length; columnIndex++)
					{
						for (rowIndex = 0; rowIndex < self_.heightMap; rowIndex++)
						{
							object cell = (self_.arMap[rowIndex] as UnityScript.Lang.Array)[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(chosenColumns[columnIndex])];
							// Array elements are untyped; values that are not already Arrays are
							// converted through the Boo runtime before the cast, and the same
							// pattern repeats for every read below.
							if (!(cell is UnityScript.Lang.Array))
							{
								cell = Boo.Lang.Runtime.RuntimeServices.Coerce(cell, typeof(UnityScript.Lang.Array));
							}
							this.cellData = (UnityScript.Lang.Array)cell;
							this.cellObject = GameObject.FindWithTag(chosenColumns[columnIndex] + "_" + rowIndex);
							cellPool.Push((object)new object[] { cellData, cellObject });
						}
					}
					// Fills each chosen column with heightMap random picks, removing each pick
					// from cellPool. The pool holds exactly chosenColumns.length × heightMap
					// pairs, so every cell is placed once, and a cell can land in any chosen
					// column, not only its own.
					for (fillIndex = 0; fillIndex < chosenColumns.length; fillIndex++)
					{
						this.column = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(chosenColumns[fillIndex]);
						// The list for a column is created on first use.
						if (columnContents[column] == null)
						{
							this.newColumnList = new UnityScript.Lang.Array();
							columnContents[column] = newColumnList;
						}
						object columnValue = columnContents[column];
						if (!(columnValue is UnityScript.Lang.Array))
						{
							columnValue = Boo.Lang.Runtime.RuntimeServices.Coerce(columnValue, typeof(UnityScript.Lang.Array));
						}
						this.columnList = (UnityScript.Lang.Array)columnValue;
						for (fillRow = 0; fillRow < self_.heightMap; fillRow++)
						{
							this.cellPick = UnityEngine.Random.Range(0, cellPool.length);
							object pickedValue = cellPool[cellPick];
							if (!(pickedValue is UnityScript.Lang.Array))
							{
								pickedValue = Boo.Lang.Runtime.RuntimeServices.Coerce(pickedValue, typeof(UnityScript.Lang.Array));
							}
							this.pickedCell = (UnityScript.Lang.Array)pickedValue;
							object pickedDataValue = pickedCell[0];
							if (!(pickedDataValue is UnityScript.Lang.Array))
							{
								pickedDataValue = Boo.Lang.Runtime.RuntimeServices.Coerce(pickedDataValue, typeof(UnityScript.Lang.Array));
							}
							this.pickedData = (UnityScript.Lang.Array)pickedDataValue;
							object pickedObjectValue = pickedCell[1];
							if (!(pickedObjectValue is UnityEngine.GameObject))
							{
								pickedObjectValue = Boo.Lang.Runtime.RuntimeServices.Coerce(pickedObjectValue, typeof(UnityEngine.GameObject));
							}
							this.pickedObject = (UnityEngine.GameObject)pickedObjectValue;
							columnList.Push(pickedCell);
							cellPool.Splice(cellPick, 1, new object[0]);
						}
						columnContents[column] = columnList;
					}
					self_.playSound("shuffle");
					// A 0.2 second pause after the shuffle sound before the objects start to move;
					// resumes at case 2.
					return this.Yield(2, new WaitForSeconds(0.2f));
				}
				case 2:
				{
					// Applies the new layout: each cell object is tweened to its new slot, its
					// data is written into arMap, and it is renamed and retagged for that slot.
					for (placeIndex = 0; placeIndex < chosenColumns.length; placeIndex++)
					{
						this.placeColumn = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(chosenColumns[placeIndex]);
						object placeListValue = columnContents[placeColumn];
						if (!(placeListValue is UnityScript.Lang.Array))
						{
							placeListValue = Boo.Lang.Runtime.RuntimeServices.Coerce(placeListValue, typeof(UnityScript.Lang.Array));
						}
						this.placeList = (UnityScript.Lang.Array)placeListValue;
						for (placeRow = 0; placeRow < self_.heightMap; placeRow++)
						{
							object placeCellValue = placeList[placeRow];
							if (!(placeCellValue is UnityScript.Lang.Array))
							{
								placeCellValue = Boo.Lang.Runtime.RuntimeServices.Coerce(placeCellValue, typeof(UnityScript.Lang.Array));
							}
							this.placeCell = (UnityScript.Lang.Array)placeCellValue;
							object placeDataValue = placeCell[0];
							if (!(placeDataValue is UnityScript.Lang.Array))
							{
								placeDataValue = Boo.Lang.Runtime.RuntimeServices.Coerce(placeDataValue, typeof(UnityScript.Lang.Array));
							}
							this.placeData = (UnityScript.Lang.Array)placeDataValue;
							object placeObjectValue = placeCell[1];
							if (!(placeObjectValue is UnityEngine.GameObject))
							{
								placeObjectValue = Boo.Lang.Runtime.RuntimeServices.Coerce(placeObjectValue, typeof(UnityEngine.GameObject));
							}
							this.placeObject = (UnityEngine.GameObject)placeObjectValue;
							this.objectName = placeObject.name;
							// The name is expected to be "column_row", so part 0 is the old column
							// and part 1 the old row.
							this.nameParts = (UnityScript.Lang.Array)objectName.Split('_');
							this.convertedItem = self_.itemConversion(placeData);
							object columnTextValue = nameParts[0];
							if (!(columnTextValue is string))
							{
								columnTextValue = Boo.Lang.Runtime.RuntimeServices.Coerce(columnTextValue, typeof(string));
							}
							this.oldColumnText = (string)columnTextValue;
							object rowTextValue = nameParts[1];
							if (!(rowTextValue is string))
							{
								rowTextValue = Boo.Lang.Runtime.RuntimeServices.Coerce(rowTextValue, typeof(string));
							}
							this.oldRowText = (string)rowTextValue;
							this.oldColumn = UnityScript.Lang.UnityBuiltins.parseInt(oldColumnText);
							this.oldRow = UnityScript.Lang.UnityBuiltins.parseInt(oldRowText);
							// Cells whose first data value is 10 are tracked in monkeyInGrid as
							// [column, row, state]; the entry at the old position is replaced by
							// the new position with state 0 and queued in monkeyToChange for
							// updateMonkeyAnimation.
							if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(placeData[0], 10))
							{
								for (monkeyIndex = 0; monkeyIndex < self_.monkeyInGrid.length; monkeyIndex++)
								{
									object monkeyValue = self_.monkeyInGrid[monkeyIndex];
									if (!(monkeyValue is UnityScript.Lang.Array))
									{
										monkeyValue = Boo.Lang.Runtime.RuntimeServices.Coerce(monkeyValue, typeof(UnityScript.Lang.Array));
									}
									this.monkeyEntry = (UnityScript.Lang.Array)monkeyValue;
									this.monkeyColumn = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(monkeyEntry[0]);
									this.monkeyRow = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(monkeyEntry[1]);
									this.monkeyState = 0;
									if (oldColumn == monkeyColumn && oldRow == monkeyRow)
									{
										this.newMonkeyEntry = new UnityScript.Lang.Array(new object[] { placeColumn, placeRow, monkeyState });
										self_.monkeyInGrid[monkeyIndex] = newMonkeyEntry;
										self_.monkeyToChange.push(newMonkeyEntry);
										// Only the first entry at the old position is moved.
										break;
									}
								}
							}
							// Half a spacing plus one spacing per index; with spacingElementX 0.2
							// and column 3 this gives 0.1 + 0.6 = 0.7.
							this.targetX = self_.spacingElementX / 2 + self_.spacingElementX * placeColumn;
							this.targetY = self_.spacingElementY / 2 + self_.spacingElementY * placeRow;
							// Local-space move over 0.5 seconds, so it is finished before the 0.6
							// second wait after this pass ends.
							iTween.MoveTo(placeObject, iTween.Hash(new object[]
							{
								"x",
								this.targetX,
								"y",
								this.targetY,
								"easeType",
								"EaseOutSine",
								"islocal",
								true,
								"time",
								0.5f
							}));
							(self_.arMap[placeRow] as UnityScript.Lang.Array)[placeColumn] = placeData;
							// Renaming and retagging keeps later tag lookups pointing at the
							// object's new slot. Every object was located in case 0, so retagging
							// one here cannot make another cell of this pass find the wrong
							// object.
							placeObject.name = placeColumn + "_" + placeRow;
							placeObject.tag = placeColumn + "_" + placeRow;
						}
					}
					self_.updateMonkeyAnimation();
					// Resumes at case 3 after the 0.5 second tweens have finished.
					return this.Yield(3, new WaitForSeconds(0.6f));
				}
				case 3:
					self_.main.clearData();
					// Starting noMoreMove through StartCoroutine and yielding it makes this run
					// resume only when that coroutine has finished and updated movePossible.
					return this.Yield(4, self_.StartCoroutine("noMoreMove"));
				case 4:
					// && binds tighter than ||, so the game ends only when no move is possible, no
					// cheese remains, and either painting is off or all blasts are disabled;
					// otherwise input is re-enabled.
					if (!self_.movePossible && !self_.main.paintEnable && self_.nbCheese <= 0 || !self_.movePossible && self_.allBlastDisabled && self_.nbCheese <= 0)
					{
						// Shows the no-more-moves popup with localized text and starts the result
						// screen as a loss of type "move".
						this.noMoreObject = UnityEngine.Object.Instantiate(self_.nomore, new Vector3(0.5f, 0.55f, 2000f), Quaternion.identity);
						this.noMoreObject.SendMessage("init", self_.locaManager.getTextLocalized("localization_190"));
						self_.StartCoroutine(self_.resultScreen(false, "move"));
					}
					else
					{
						self_.allDisable = false;
						// Records state 1, which has no case, so any later MoveNext falls to
						// default and returns false.
						YieldDefault(1);
					}
					return false;
				default:
					return false;
				}
			}
		}
	}

	/// <summary>
	/// Each call to GetEnumerator starts a new end-of-game sequence with the stored outcome.
	/// </summary>
	[Serializable]
	internal sealed class resultScreenGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal bool win;
		/// <summary>
		/// Cause of the loss; "move" lets the sequence skip waiting for the grid reload.
		/// </summary>
		internal string dieType;
		internal mapGenerator self_;

		public resultScreenGenerator(bool win, string dieType, mapGenerator self_)
		{
			this.win = win;
			this.dieType = dieType;
			this.self_ = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new resultScreenEnumerator(win, dieType, self_);
		}

		[Serializable]
		internal sealed class resultScreenEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal float averageChain;
			internal int chainSum;
			internal int chainIndex;
			internal int chainLength;
			/// <summary>
			/// Truncated average chain length used as the index into tabBonusBananaAverageLine; the
			/// value 25 is lowered to 24.
			/// </summary>
			internal int averageIndex;
			/// <summary>
			/// Grid objects still to animate; each step removes one at random, and the sequence
			/// moves on once the list is empty.
			/// </summary>
			internal UnityScript.Lang.Array gridElements;
			internal int tagRow;
			internal int tagColumn;
			internal int dropIndex;
			internal UnityEngine.GameObject dropElement;
			/// <summary>
			/// Win animation style, chosen once per run: 0 fades, 1 flies off the board, 2 shrinks.
			/// </summary>
			internal int vanishMode;
			internal int vanishIndex;
			internal UnityEngine.GameObject vanishElement;
			internal float flyX;
			internal float flyY;
			internal int flyXSide;
			internal int flyYSide;
			internal UnityEngine.GameObject resultScreenObject;
			internal popupEnd popup;
			internal bool win;
			internal string dieType;
			internal mapGenerator self_;

			public resultScreenEnumerator(bool win, string dieType, mapGenerator self_)
			{
				this.win = win;
				this.dieType = dieType;
				this.self_ = self_;
			}

			/// <summary>
			/// Case 0 starts, case 2 polls for the grid reload, cases 3 and 4 drop elements on a
			/// loss, cases 5 to 7 vanish them on a win, case 8 creates the result screen and case 9
			/// fills in the score.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
					// Once endGameDone has been set by an earlier run, any further run ends at
					// once, so the end sequence cannot play twice.
					if (self_.endGameDone)
					{
						return false;
					}
					self_.musicPlayer.SendMessage("fadeSound");
					self_.endGameDone = true;
					self_.allDisable = true;
					return waitForGridReload();
				case 2:
					return waitForGridReload();
				case 3:
				case 4:
					return dropNextElement();
				case 5:
				case 6:
				case 7:
					return vanishNextElement();
				case 8:
					// Yielding the new object rather than a YieldInstruction makes Unity resume
					// one frame later, at case 9.
					this.resultScreenObject = UnityEngine.Object.Instantiate(self_.preloadedResultScreen, new Vector3(0.5f, 0.5f, 0f), Quaternion.identity);
					return this.Yield(9, resultScreenObject);
				case 9:
				{
					this.popup = (popupEnd)resultScreenObject.GetComponent(typeof(popupEnd));
					// A negative turn count is reset to 0, except in boss levels where it is
					// negated and reduced by turnInBossMode: for example -12 with turnInBossMode 5
					// gives 12 - 5 = 7, and any result below 0 becomes 0.
					if (self_.totalTurn < 0)
					{
						if (self_.typeLevel == "boss")
						{
							self_.totalTurn = self_.totalTurn * -1 - self_.turnInBossMode;
							if (self_.totalTurn < 0)
							{
								self_.totalTurn = 0;
							}
						}
						else
						{
							self_.totalTurn = 0;
						}
					}
					Resources.UnloadUnusedAssets();
					// Banana bonus for the average chain length and the difficulty row for this
					// level, both read from paramManager tables.
					int bananaAverage = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(self_.paramManager.tabBonusBananaAverageLine[averageIndex]);
					object levelDifficult = self_.paramManager.tabLevelDifficult[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(self_.hashLevel["levelDifficult"])];
					if (!(levelDifficult is UnityScript.Lang.Array))
					{
						levelDifficult = Boo.Lang.Runtime.RuntimeServices.Coerce(levelDifficult, typeof(UnityScript.Lang.Array));
					}
					// storeScore runs as its own coroutine on mapGenerator; this sequence ends
					// right after starting it.
					self_.StartCoroutine(popup.storeScore(win, self_.totalTurn, self_.main.banana, self_.pointForSkull, bananaAverage, (UnityScript.Lang.Array)levelDifficult, self_, dieType, self_.nbMonkeyKillInGame, self_.allCleared, self_.nbBlastUsedInGame, self_.idLevelGoogle));
					YieldDefault(1);
					return false;
				}
				default:
					return false;
				}
			}

			/// <summary>
			/// Waits until the grid reload has ended, unless the loss came from "move", then works
			/// out the average chain length, collects the grid objects, pauses the timer and starts
			/// the win or loss animation.
			/// </summary>
			private bool waitForGridReload()
			{
				if (!self_.endReloadGrid && dieType != "move")
				{
					// Resumes at case 2 on the next frame, which calls this method again.
					return YieldDefault(2);
				}
				this.averageChain = 0f;
				this.chainSum = 0;
				for (chainIndex = 0; chainIndex < self_.tabAllLengthChainDone.length; chainIndex++)
				{
					this.chainLength = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(self_.tabAllLengthChainDone[chainIndex]);
					this.chainSum += this.chainLength;
				}
				// The sum and the count are both integers, so the division truncates before the
				// result is stored as a float. For example, chains of 3, 4 and 6 give 13 / 3 = 4.
				// With no chain recorded the average is 0.
				this.averageChain = self_.tabAllLengthChainDone.length > 0 ? chainSum / self_.tabAllLengthChainDone.length : 0;
				// The average is already a whole number, so flooring only converts it; an empty
				// chain list gives index 0.
				this.averageIndex = Mathf.FloorToInt(averageChain);
				if (averageIndex == 25)
				{
					averageIndex = 24;
				}
				this.gridElements = new UnityScript.Lang.Array();
				// Objects are collected row by row through their "column_row" tags, for every cell
				// of the full widthMap × heightMap grid.
				for (tagRow = 0; tagRow < self_.heightMap; tagRow++)
				{
					for (tagColumn = 0; tagColumn < self_.widthMap; tagColumn++)
					{
						gridElements.Push(GameObject.FindWithTag(tagColumn + "_" + tagRow));
					}
				}
				self_.pauseTime();
				if (win)
				{
					// The integer form of Random.Range excludes its upper bound, so vanishMode is
					// 0, 1 or 2.
					this.vanishMode = UnityEngine.Random.Range(0, 3);
					return vanishNextElement();
				}
				// On a loss the whole board shakes for 2 seconds; after 1.5 seconds the elements
				// start dropping from case 3.
				iTween.ShakePosition(self_.gameContainer, iTween.Hash(new object[]
				{
					"x",
					0.02f,
					"y",
					0.02f,
					"easeType",
					"linear",
					"islocal",
					true,
					"time",
					2
				}));
				return this.Yield(3, new WaitForSeconds(1.5f));
			}

			/// <summary>
			/// Drops one random element 1 world unit over 0.3 seconds and removes it from the list;
			/// case 4 calls back here after 0.05 seconds, so drops overlap, and the end sound plays
			/// once the list is empty.
			/// </summary>
			private bool dropNextElement()
			{
				if (gridElements.length > 0)
				{
					this.dropIndex = UnityEngine.Random.Range(0, gridElements.length);
					object element = gridElements[dropIndex];
					if (!(element is UnityEngine.GameObject))
					{
						element = Boo.Lang.Runtime.RuntimeServices.Coerce(element, typeof(UnityEngine.GameObject));
					}
					this.dropElement = (UnityEngine.GameObject)element;
					iTween.MoveTo(dropElement, iTween.Hash(new object[]
					{
						"y",
						dropElement.transform.position.y - 1,
						"easeType",
						"EaseInSine",
						"time",
						0.3f
					}));
					gridElements.Splice(dropIndex, 1, new object[0]);
					return this.Yield(4, new WaitForSeconds(0.05f));
				}
				return playEndSound();
			}

			/// <summary>
			/// Animates one random element in the style given by vanishMode and yields to that
			/// style's state, 5, 6 or 7, each of which re-enters here; when gridElements is empty
			/// the end sound plays.
			/// </summary>
			private bool vanishNextElement()
			{
				while (gridElements.length > 0)
				{
					this.vanishIndex = UnityEngine.Random.Range(0, gridElements.length);
					object element = gridElements[vanishIndex];
					if (!(element is UnityEngine.GameObject))
					{
						element = Boo.Lang.Runtime.RuntimeServices.Coerce(element, typeof(UnityEngine.GameObject));
					}
					this.vanishElement = (UnityEngine.GameObject)element;
					if (vanishMode == 0)
					{
						iTween.FadeTo(vanishElement, iTween.Hash(new object[]
						{
							"alpha",
							0f,
							"easeType",
							"linear",
							"time",
							0.3f
						}));
						gridElements.Splice(vanishIndex, 1, new object[0]);
						return this.Yield(5, new WaitForSeconds(0.05f));
					}
					if (vanishMode == 1)
					{
						// Each axis target lies 1.2 to 1.5 beyond the origin on a random side: for
						// example flyX 0.3 with side 0 becomes -1 - 0.3 = -1.3, with side 1 it
						// becomes 1.3.
						this.flyX = UnityEngine.Random.Range(0.2f, 0.5f);
						this.flyY = UnityEngine.Random.Range(0.2f, 0.5f);
						this.flyXSide = UnityEngine.Random.Range(0, 2);
						this.flyYSide = UnityEngine.Random.Range(0, 2);
						if (flyXSide == 0)
						{
							flyX = -1 - flyX;
						}
						else
						{
							flyX = 1 + flyX;
						}
						if (flyYSide == 0)
						{
							flyY = -1 - flyY;
						}
						else
						{
							flyY = 1 + flyY;
						}
						iTween.MoveTo(vanishElement, iTween.Hash(new object[]
						{
							"x",
							flyX,
							"y",
							flyY,
							"easeType",
							"EaseInSine",
							"islocal",
							true,
							"time",
							2
						}));
						gridElements.Splice(vanishIndex, 1, new object[0]);
						return this.Yield(6, new WaitForSeconds(0.05f));
					}
					if (vanishMode == 2)
					{
						// Scales the element to zero on both axes over 0.3 seconds.
						iTween.ScaleTo(vanishElement, iTween.Hash(new object[]
						{
							"x",
							0f,
							"y",
							0f,
							"easeType",
							"EaseOutSine",
							"time",
							0.3f
						}));
						gridElements.Splice(vanishIndex, 1, new object[0]);
						return this.Yield(7, new WaitForSeconds(0.05f));
					}
				}
				return playEndSound();
			}

			/// <summary>
			/// Plays the win or lose sound, then after 1 second resumes at case 8 to create the
			/// result screen.
			/// </summary>
			private bool playEndSound()
			{
				if (win)
				{
					self_.playSound("win");
				}
				else
				{
					self_.playSound("gameLose");
				}
				return this.Yield(8, new WaitForSeconds(1f));
			}
		}
	}

	/// <summary>
	/// Each call to GetEnumerator starts a new level start sequence.
	/// </summary>
	[Serializable]
	internal sealed class startGenerator : Boo.Lang.GenericGenerator<UnityEngine.GameObject>
	{
		internal mapGenerator self_;

		public startGenerator(mapGenerator self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<UnityEngine.GameObject> GetEnumerator()
		{
			return new startEnumerator(self_);
		}

		[Serializable]
		internal sealed class startEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.GameObject>, System.Collections.IEnumerator
		{
			internal mapGenerator self_;

			public startEnumerator(mapGenerator self_)
			{
				this.self_ = self_;
			}

			/// <summary>
			/// Boss levels take a detour through case 2 so the boss animation is loaded before the
			/// boss music starts; other levels play the basic music and finish at once.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
					// Prefabs used during play are taken from paramManager, with the tutorial
					// bubbles only in tutorial mode.
					self_.monkeyItem = self_.paramManager.ob_monkeyItem;
					self_.explosion = self_.paramManager.ob_explosion;
					self_.obElement = self_.paramManager.ob_element;
					self_.preloadedResultScreen = self_.paramManager.ob_preloadedResultScreen;
					if (self_.modeTutorial)
					{
						self_.obBulleDown = self_.paramManager.ob_obBulleDown;
						self_.obBulleUp = self_.paramManager.ob_obBulleUp;
					}
					if (self_.typeLevel == "boss")
					{
						// The path repeats the boss mode as folder and asset name, so mode "X"
						// loads "MonkeyBossAnimation/X/X". Yielding the loaded object resumes one
						// frame later, at case 2.
						self_.preloadedBossAnimation = (GameObject)Resources.Load("MonkeyBossAnimation/" + self_.currentBossMode + "/" + self_.currentBossMode, typeof(GameObject));
						return this.Yield(2, self_.preloadedBossAnimation);
					}
					self_.musicPlayer.clip = self_.basicMusic;
					self_.musicPlayer.Play();
					finishStart();
					return false;
				case 2:
					self_.musicPlayer.clip = self_.bossMusic;
					self_.musicPlayer.Play();
					finishStart();
					return false;
				default:
					return false;
				}
			}

			/// <summary>
			/// Shared tail of the start sequence for boss and normal levels; it configures the
			/// level and calls main.initGame, then ends the enumerator.
			/// </summary>
			private void finishStart()
			{
				// The cheese counter starts hidden and empty.
				self_.texCheeseCloche.enabled = false;
				self_.txtNbCheese.text = string.Empty;
				self_.txtNbCheeseShadow.text = string.Empty;
				// Records the ship's starting position and scale.
				self_.initShipPos = self_.bateau.transform.position;
				self_.initShipSize = self_.bateau.transform.localScale;
				self_.StartCoroutine(self_.setDoublon(self_.nbDoublon, false));
				// The fade overlay is found by object name and told to fade out.
				self_.fondu = GameObject.Find("fondu");
				self_.fondu.SendMessage("fadeOut");
				self_.setDifficulty(self_.difficulty);
				self_.setCheeseCondition();
				self_.setMonkeyPop();
				self_.StartSound();
				self_.main.initGame();
				// Outside the tutorial, move is set to false before play begins.
				if (self_.isTutorial == 0)
				{
					self_.move = false;
				}
				// Records state 1, which has no case, so any later MoveNext returns false.
				YieldDefault(1);
			}
		}
	}

	/// <summary>
	/// Each call to GetEnumerator runs the pause-close animation once.
	/// </summary>
	[Serializable]
	internal sealed class closePauseGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal mapGenerator self_;

		public closePauseGenerator(mapGenerator self_)
		{
			this.self_ = self_;
		}

		public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new closePauseEnumerator(self_);
		}

		[Serializable]
		internal sealed class closePauseEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal mapGenerator self_;

			public closePauseEnumerator(mapGenerator self_)
			{
				this.self_ = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 0:
					// Fades the life-saver backdrop out over 0.2 seconds while the pause popup
					// slides to local x -0.5 over 0.3 seconds.
					iTween.FadeTo(self_.bkgLifeSaver, iTween.Hash(new object[]
					{
						"alpha",
						0,
						"easeType",
						"linear",
						"time",
						0.2f
					}));
					iTween.MoveTo(self_.popupPause, iTween.Hash(new object[]
					{
						"x",
						-0.5f,
						"easeType",
						"easeOutSine",
						"islocal",
						true,
						"time",
						0.3f
					}));
					// The 0.5 second wait outlasts both tweens, so the popup is off screen before
					// it is deactivated.
					return this.Yield(2, new WaitForSeconds(0.5f));
				case 2:
					// After the popup is hidden, the death and pause flags are cleared and
					// pauseEnd is called.
					self_.popupPause.SetActiveRecursively(false);
					self_.isDead = false;
					self_.main.pauseOpen = false;
					self_.pauseEnd();
					YieldDefault(1);
					return false;
				default:
					return false;
				}
			}
		}
	}

	[Serializable]
	internal sealed partial class bossPopupGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		/// <summary>
		/// Popup text arguments copied into each new enumerator.
		/// </summary>
		internal string abilityText;
		internal string bossName;
		internal mapGenerator self_;

		public bossPopupGenerator(string abilityText, string bossName, mapGenerator self_)
		{
			this.abilityText = abilityText;
			this.bossName = bossName;
			this.self_ = self_;
		}

		public override IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			// Each call creates a fresh enumerator carrying the same ability text and boss name.
			return new bossPopupEnumerator(abilityText, bossName, self_);
		}

		[Serializable]
		internal sealed partial class bossPopupEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal popupBoss popup;
			internal string abilityText;
			internal string bossName;
			internal mapGenerator self_;

			public bossPopupEnumerator(string abilityText, string bossName, mapGenerator self_)
			{
				this.abilityText = abilityText;
				this.bossName = bossName;
				this.self_ = self_;
			}
		}
	}
}
