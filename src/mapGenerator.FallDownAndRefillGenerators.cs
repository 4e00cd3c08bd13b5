/*
 * Runs the end-of-move sequence after a chain is removed: it rates the chain length, lets the
 * remaining pieces in each column fall to the lowest indices of arMap, then refills the board and
 * settles the turn. fallDownGenerator wraps this sequence as a Boo generator. Its enumerator
 * builds the collapseAndEndTurn iterator on the first MoveNext and forwards each yielded
 * instruction, so Unity's coroutine runner drives every wait and nested StartCoroutine in order.
 * All state lives on the shared mapGenerator instance (self_): per-move flags reset here, counters
 * such as turn and difficulty, and the grid arMap with its tagged piece objects.
 * refillBoardGenerator is a second generator over the same instance, and its enumerator keeps its
 * working values in fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;

using System;
public partial class mapGenerator : MonoBehaviour {
	internal sealed partial class fallDownGenerator : Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction> {
		/// <summary>
		/// The owning board; each enumerator created by GetEnumerator receives this same instance,
		/// so every run reads and writes the live board state.
		/// </summary>
		internal mapGenerator self_;
		public fallDownGenerator(mapGenerator self_) {
			this.self_ = self_;
		}
		/// <summary>
		/// Returns a fresh enumerator on each call, so enumerating the generator again starts the
		/// sequence over rather than resuming it.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> GetEnumerator() {
			return new mapGenerator.fallDownGenerator.fallDownEnumerator(self_);
		}
		internal sealed partial class fallDownEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator {
			internal mapGenerator self_;
			public fallDownEnumerator(mapGenerator self_) {
				this.self_ = self_;
			}
			/// <summary>
			/// The inner iterator that holds the actual sequence; it stays null until the first
			/// MoveNext.
			/// </summary>
			private System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> steps;
			/// <summary>
			/// Creates the iterator lazily on the first call and then advances it one step. When it
			/// ends, this returns false and the coroutine finishes; otherwise each value is passed
			/// on through Yield(2, ...).
			/// </summary>
			public override bool MoveNext() {
				if (this.steps == null) {
					this.steps = this.collapseAndEndTurn();
				}
				if (!this.steps.MoveNext()) {
					return false;
				}
				return this.Yield(2, this.steps.Current);
			}
			private System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> collapseAndEndTurn() {
				// Only chains of three or more items are recorded in tabAllLengthChainDone.
				if (self_.nbItemInLastChain > 2) {
					self_.tabAllLengthChainDone.Push(self_.nbItemInLastChain);
				}
				// Chain tiers are contiguous ranges: 7–12 is good, 13–18 excellent, 19–24 amazing,
				// and 25 or more ahoy; 6 or fewer gets no message. For example, a 14-item chain
				// calls messageChain(1) and adds one to totalExcellentChain. In collectBanana
				// levels the tier also sets bunchForNextScreen.
				if (self_.nbItemInLastChain > 6 && self_.nbItemInLastChain < 13) {
					self_.messageChain(0);
					self_.totalGoodChain = self_.totalGoodChain + 1;
					if (self_.typeLevel == "collectBanana") {
						self_.bunchForNextScreen = 1;
					}
				}
				else {
					if (self_.nbItemInLastChain > 12 && self_.nbItemInLastChain < 19) {
						self_.messageChain(1);
						self_.totalExcellentChain = self_.totalExcellentChain + 1;
						if (self_.typeLevel == "collectBanana") {
							self_.bunchForNextScreen = 2;
						}
					}
					else {
						if (self_.nbItemInLastChain > 18 && self_.nbItemInLastChain < 25) {
							self_.messageChain(2);
							self_.totalAmazingChain = self_.totalAmazingChain + 1;
							if (self_.typeLevel == "collectBanana") {
								// Random.Range with int arguments excludes the upper bound, so
								// this gives 2 or 3.
								self_.bunchForNextScreen = UnityEngine.Random.Range(2, 4);
							}
						}
						else {
							if (self_.nbItemInLastChain >= 25) {
								self_.messageChain(3);
								self_.playSound("ahoy");
								self_.totalAhoyChain = self_.totalAhoyChain + 1;
								if (self_.typeLevel == "collectBanana") {
									self_.bunchForNextScreen = 3;
								}
							}
						}
					}
				}
				// A short pause before the pieces start falling.
				yield return new UnityEngine.WaitForSeconds(0.3f);
				// Compacts each column: non-empty cells (anything not equal to 0) are collected in
				// order of increasing y, so they settle at the lowest indices of arMap and the
				// empty cells end up at the top end.
				for (int x = 0; x <= self_.widthMap - 1; x++) {
					UnityScript.Lang.Array column = new UnityScript.Lang.Array();
					for (int y = 0; y <= self_.heightMap - 1; y++) {
						object cell = (self_.arMap[y] as UnityScript.Lang.Array)[x];
						if (RuntimeServices.EqualityOperator(cell, 0)) {
							continue;
						}
						column.Push(cell);
						int kind = RuntimeServices.UnboxInt32((cell as UnityScript.Lang.Array)[0]);
						UnityEngine.GameObject piece = UnityEngine.GameObject.FindWithTag(x + "_" + y);
						// The cell's new row is its position in the compacted list. For example,
						// with cells at y=0 and y=2 and a gap at y=1, the second cell gets newY 1.
						int newY = column.length - 1;
						// Cells of kind 10 are also tracked in monkeyInGrid; the entry matching
						// the old (x, y) is replaced by one holding newY, keeping its third value.
						if (kind == 10) {
							for (int m = 0; m < self_.monkeyInGrid.length; m++) {
								object entry = self_.monkeyInGrid[m];
								if (!(entry is UnityScript.Lang.Array)) {
									entry = RuntimeServices.Coerce(entry, typeof(UnityScript.Lang.Array));
								}
								UnityScript.Lang.Array monkey = (UnityScript.Lang.Array)entry;
								if (RuntimeServices.EqualityOperator(monkey[0], x) && RuntimeServices.EqualityOperator(monkey[1], y)) {
									self_.monkeyInGrid[m] = new object[] { x, newY, monkey[2] };
								}
							}
						}
						// Renaming and retagging keeps the x_y lookup-by-tag convention in step
						// with the piece's new row.
						if (piece) {
							piece.name = x + "_" + newY;
							piece.tag = x + "_" + newY;
						}
					}
					// Only columns that had a gap are padded and written back; full columns keep
					// their arMap entries and get no move message.
					if (column.length < self_.heightMap) {
						int missing = self_.heightMap - column.length;
						for (int i = 0; i < missing; i++) {
							column.Push(0);
						}
						int row = 0;
						// Walks the padded column. row counts the non-empty cells seen so far, so
						// each piece is sent to the centre of its new slot. With spacingElementY
						// 2, the piece at row 1 is sent 2/2 + 2*1 = 3.
						for (int y = 0; y < self_.heightMap; y++) {
							if (!RuntimeServices.EqualityOperator(column[y], 0)) {
								UnityEngine.GameObject piece = UnityEngine.GameObject.FindWithTag(x + "_" + row);
								if (piece) {
									piece.SendMessage("move", self_.spacingElementY / 2 + self_.spacingElementY * row);
								}
								row++;
							}
							(self_.arMap[y] as UnityScript.Lang.Array)[x] = column[y];
						}
					}
				}
				// Any leftover arrow object is removed once the grid has settled.
				UnityEngine.GameObject arrow = UnityEngine.GameObject.Find("arrow");
				if (arrow) {
					UnityEngine.Object.Destroy(arrow);
				}
				// A dead board stops here, before new elements are added or any turn bookkeeping
				// runs.
				if (self_.dead) {
					yield break;
				}
				// Waits for addElement to finish filling the board before the turn is counted.
				yield return self_.StartCoroutine("addElement");
				yield return new UnityEngine.WaitForSeconds(0.2f);
				// The turn advances only after a plain move, not after boss, monkey, dynamite,
				// combo, tutorial or banana-theft actions. turnIncrease keeps it from advancing
				// twice before the flag is cleared at the end of the turn block.
				if (!self_.bossPowerInit && !self_.isMonkey && !self_.isDynamite && !self_.isChainCombo && !self_.modeTutorial && !self_.stoleBanana && !self_.isBossAction) {
					if (self_.dead) {
						yield break;
					}
					if (!self_.turnIncrease) {
						self_.turn = self_.turn + 1;
						self_.turnIncrease = true;
					}
				}
				if (self_.dead) {
					yield break;
				}
				// Per-move flags and the current chain count are cleared before scoring.
				self_.stoleBanana = false;
				self_.isBossAction = false;
				self_.isAllMonkeyKill = false;
				self_.isDynamite = false;
				self_.isStole = false;
				self_.nbChainCombo = 0;
				self_.comboEnd = false;
				self_.bossPowerInit = false;
				self_.nbItemInChain = 0;
				yield return new UnityEngine.WaitForSeconds(0.3f);
				self_.initBlast(self_.currentBlastInAction);
				// A positive totalMultiplier scales the turn's score once and is then consumed;
				// for example, a score of 40 with multiplier 3 becomes 120.
				if (self_.totalMultiplier > 0) {
					self_.scoreForThisTurn = self_.scoreForThisTurn * self_.totalMultiplier;
					self_.totalMultiplier = 0;
				}
				self_.multiplierInGrid = false;
				// Each killed boss adds a sixth of the turn score: with a score of 60 and
				// nbBossKill 2, the value sent is 60 + floor(2 * 10) = 80. The turn's score,
				// bananas and combo multiplier are then zeroed so they do not carry into the next
				// move.
				self_.StartCoroutine(self_.main.EvaluateScore((int)(self_.scoreForThisTurn + UnityEngine.Mathf.Floor((float)(self_.nbBossKill * (self_.scoreForThisTurn / 6))))));
				self_.main.giveBananaCombo(self_.bananaForThisTurn);
				self_.scoreForThisTurn = 0;
				self_.bananaForThisTurn = 0;
				self_.comboBonusMultiplier = 0;
				// Once the objective is met and the boss is dead, nothing else runs; move and
				// endReloadGrid are left as they were.
				if (self_.objectifCompleted && self_.bossKilled) {
					yield break;
				}
				if (!self_.modeTutorial) {
					// After a monkey action, kills are counted and the board is checked for
					// remaining moves before any turn bookkeeping.
					if (self_.isMonkey) {
						self_.updateMonkeyKill();
						if (self_.robertHere) {
							yield return self_.StartCoroutine(self_.bossFaceAnimation());
							yield return self_.StartCoroutine(self_.monkeyPop(10, 10, true));
						}
						yield return self_.StartCoroutine("noMoreMove");
						// The game ends for lack of moves only when nothing can be played and no
						// cheese is held, and either paint and shuffle are both disabled or every
						// blast is disabled. The same test is repeated later in the turn.
						if ((!self_.movePossible && !self_.main.paintEnable && !self_.main.shuffleEnable && self_.nbCheese <= 0) || (!self_.movePossible && self_.allBlastDisabled && self_.nbCheese <= 0)) {
							UnityEngine.GameObject noMoreMessage = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(self_.nomore, new UnityEngine.Vector3(0.5f, 0.55f, 2000f), UnityEngine.Quaternion.identity);
							noMoreMessage.SendMessage("init", self_.locaManager.getTextLocalized("localization_190"));
							self_.StartCoroutine(self_.resultScreen(false, "move"));
							yield break;
						}
					}
					if (self_.turnIncrease) {
						// On the first turn of a monkeyChase level with cheese available, one
						// monkey is given cheese and the sequence stops there. If selectOneMonkey
						// returns null, the turn carries on normally.
						if (self_.typeLevel == "monkeyChase" && self_.totalTurn == 0 && self_.nbCheese > 0) {
							UnityScript.Lang.Array chosenMonkey = self_.selectOneMonkey();
							if (chosenMonkey != null) {
								int monkeyX = RuntimeServices.UnboxInt32(chosenMonkey[0]);
								int monkeyY = RuntimeServices.UnboxInt32(chosenMonkey[1]);
								UnityEngine.GameObject monkeyObject = UnityEngine.GameObject.FindWithTag(monkeyX + "_" + monkeyY);
								self_.StartCoroutine(self_.main.giveCheeseFromGenerator(1, monkeyObject, monkeyX, monkeyY));
								yield break;
							}
						}
						if (self_.typeLevel == "boss") {
							self_.turnInBossMode = self_.turnInBossMode + 1;
						}
						// Per-turn counters advance here; their thresholds are checked further
						// down.
						self_.bunchForNextScreen = 0;
						self_.currentTurnBeforeChangeCondition = self_.currentTurnBeforeChangeCondition + 1;
						self_.currentTurnForMonkeyDecrementation = self_.currentTurnForMonkeyDecrementation + 1;
						self_.main.updateCoolDown();
						self_.updateChain(self_.nbItemInLastChain);
						self_.updateSurvival();
						self_.checkBananaCollect();
						// Monkeys move and spawn only while the objective is unfinished. When
						// currentTurnBeforeMonkey reaches nbTurnBeforeMonkeyPop, nbMonkeyPerPop
						// monkeys appear one after another and the counter restarts at 0.
						if (!self_.objectifCompleted) {
							self_.updateTurn();
							yield return self_.StartCoroutine(self_.moveMonkey());
							self_.currentTurnBeforeMonkey++;
							if (!(self_.currentTurnBeforeMonkey < self_.nbTurnBeforeMonkeyPop)) {
								for (int i = 0; i < self_.nbMonkeyPerPop; i++) {
									yield return self_.StartCoroutine(self_.monkeyPop(10, 10, false));
								}
								self_.setMonkeyPop();
								self_.currentTurnBeforeMonkey = 0;
							}
						}
						yield return self_.StartCoroutine("noMoreMove");
						if ((!self_.movePossible && !self_.main.paintEnable && !self_.main.shuffleEnable && self_.nbCheese <= 0) || (!self_.movePossible && self_.allBlastDisabled && self_.nbCheese <= 0)) {
							UnityEngine.GameObject noMoreMessage = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(self_.nomore, new UnityEngine.Vector3(0.5f, 0.55f, 2000f), UnityEngine.Quaternion.identity);
							noMoreMessage.SendMessage("init", self_.locaManager.getTextLocalized("localization_190"));
							self_.StartCoroutine(self_.resultScreen(false, "move"));
							yield break;
						}
						// Fires once the counter reaches its threshold; this method itself does
						// not reset currentTurnForMonkeyDecrementation.
						if (self_.currentTurnForMonkeyDecrementation >= self_.nbTurnBeforeMonkeyPopDecrementation) {
							self_.updateMonkeyPop();
						}
						self_.main.updateArmorBlast();
						self_.currentTurnForDifficulty++;
						// A threshold of -1 turns off difficulty growth. Otherwise difficulty
						// rises by one each time the counter reaches the threshold, and it never
						// goes past nbStepDifficulty - 1.
						if ((self_.nbTurnBeforeDifficultyIncrementation != -1) && (self_.currentTurnForDifficulty >= self_.nbTurnBeforeDifficultyIncrementation) && (self_.difficulty < self_.paramManager.nbStepDifficulty - 1)) {
							self_.difficulty++;
							self_.currentTurnForDifficulty = 0;
							self_.setDifficulty(self_.difficulty);
						}
						// The cheese condition is replaced only if cheese was gained this turn and
						// enough turns have passed; the progress text then resets to
						// 0/nbForCondition.
						if (self_.cheeseGainThisTurn && self_.currentTurnBeforeChangeCondition > self_.turnBeforeChangeCheeseCondition) {
							self_.currentTurnBeforeChangeCondition = 0;
							self_.currentNbForCondition = 0;
							self_.txtObCondition.text = self_.currentNbForCondition + "/" + self_.nbForCondition;
							self_.setCheeseCondition();
						}
						self_.cheeseGainThisTurn = false;
						yield return self_.StartCoroutine(self_.bossSpecialAttack());
					}
					// Cleared on every non-tutorial run, so the next plain move may advance the
					// turn again.
					self_.turnIncrease = false;
				}
				self_.isMonkey = false;
				// A boss attack on the grid ends the sequence without re-enabling move.
				if (self_.bossAttackInGrid) {
					self_.bossAttackInGrid = false;
					yield break;
				}
				// The monkeyCheese tutorial step runs only once: monkeyTutoFeed stops it from
				// repeating, and modeTutorial is switched on before it starts.
				if (self_.currentTutoName == "monkeyCheese" && self_.nbCheese >= 1 && !self_.monkeyTutoFeed) {
					self_.modeTutorial = true;
					self_.monkeyTutoFeed = true;
					self_.StartCoroutine(self_.tutorial(string.Empty));
					yield break;
				}
				// With no life left the result screen opens. endReloadGrid is set here because
				// this path skips the end of the sequence.
				if (self_.pv == 0) {
					self_.StartCoroutine(self_.resultScreen(false, "life"));
					self_.endReloadGrid = true;
					yield break;
				}
				if (!self_.modeTutorial) {
					yield return self_.StartCoroutine("noMoreMove");
					if ((!self_.movePossible && !self_.main.paintEnable && !self_.main.shuffleEnable && self_.nbCheese <= 0) || (!self_.movePossible && self_.allBlastDisabled && self_.nbCheese <= 0)) {
						UnityEngine.GameObject noMoreMessage = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(self_.nomore, new UnityEngine.Vector3(0.5f, 0.55f, 2000f), UnityEngine.Quaternion.identity);
						noMoreMessage.SendMessage("init", self_.locaManager.getTextLocalized("localization_190"));
						self_.StartCoroutine(self_.resultScreen(false, "move"));
						yield break;
					}
				}
				else {
					// In manual tutorials each move advances tutoPhase, slides the current bubble
					// off screen and then destroys it. The next tutorial map is built until
					// tutoLength phases are done, after which tutoNextStep runs.
					if (self_.tutoMode == "manuel" && !self_.pirateHere) {
						self_.tutoPhase++;
						self_.nbItemInChain = 0;
						self_.main.totalBanana = 0;
						if (self_.currentBubble != null) {
							if (self_.popupTutoPosition == "down") {
								iTween.MoveTo(self_.currentBubble, iTween.Hash("y", (-0.2f), "easeType", "easeOutSine", "time", 0.3f));
							}
							else {
								if (self_.popupTutoPosition == "up") {
									iTween.MoveTo(self_.currentBubble, iTween.Hash("y", 1.15f, "easeType", "easeOutSine", "time", 0.3f));
								}
							}
						}
						yield return new UnityEngine.WaitForSeconds(1f);
						UnityEngine.Object.Destroy(self_.currentBubble);
						self_.arDestroy.Clear();
						if (self_.tutoPhase < self_.tutoLength) {
							self_.createTutoMap();
							yield return new UnityEngine.WaitForSeconds(1f);
							if (self_.currentTutoName != "boss") {
								self_.StartCoroutine(self_.tutorial(string.Empty));
							}
						}
						else {
							self_.StartCoroutine(self_.tutoNextStep());
						}
					}
					// When the pirate is present, the bubble is cleared the same way but the phase
					// does not advance.
					if (self_.tutoMode == "manuel" && self_.pirateHere) {
						self_.nbItemInChain = 0;
						self_.main.totalBanana = 0;
						if (self_.currentBubble != null) {
							if (self_.popupTutoPosition == "down") {
								iTween.MoveTo(self_.currentBubble, iTween.Hash("y", (-0.2f), "easeType", "easeOutSine", "time", 0.3f));
							}
							else {
								if (self_.popupTutoPosition == "up") {
									iTween.MoveTo(self_.currentBubble, iTween.Hash("y", 1.15f, "easeType", "easeOutSine", "time", 0.3f));
								}
							}
						}
						yield return new UnityEngine.WaitForSeconds(1f);
						UnityEngine.Object.Destroy(self_.currentBubble);
						self_.arDestroy.Clear();
					}
				}
				// Reached only when no early exit has fired; player input is re-enabled outside
				// tutorial mode.
				self_.endReloadGrid = true;
				self_.bossAttackInGrid = false;
				if (!self_.modeTutorial) {
					self_.move = true;
				}
				this.YieldDefault(1);
			}
		}
	}
	[System.Serializable]
	internal sealed partial class refillBoardGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
		internal mapGenerator self_;
		public refillBoardGenerator(mapGenerator self_) {
			this.self_ = self_;
		}
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
			return new mapGenerator.refillBoardGenerator.refillBoardEnumerator(self_);
		}
		[System.Serializable]
		internal sealed partial class refillBoardEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
			internal int filledCount;
			internal int row;
			internal int column;
			internal int colorCode;
			internal int typeCode;
			internal bool hasMultiplier;
			internal string elementKey;
			internal string dropResult;
			internal int bunchRoll;
			internal int rewardFlip;
			internal float lootRoll;
			internal int chosenReward;
			internal int rewardIndex;
			internal UnityScript.Lang.Array rewardEntry;
			internal string rewardItemName;
			internal string rewardColorName;
			internal int rewardItemIndex;
			internal int rewardColorIndex;
			internal int colorNameIndex;
			internal string colorNameEntry;
			internal int itemNameIndex;
			internal string itemNameEntry;
			internal UnityScript.Lang.Array cellCodes;
			internal UnityScript.Lang.Array cellNames;
			internal float targetX;
			internal float targetY;
			internal UnityEngine.Texture2D elementTexture;
			internal UnityEngine.GameObject monkeyPrefabObject;
			internal UnityEngine.GameObject piece;
			internal UnityScript.Lang.Array pieceInfo;
			internal int needed;
			internal int turnTier;
			internal UnityEngine.Transform monkeyOrBunchChild;
			internal System.Collections.IEnumerator monkeyOrBunchChildren;
			internal UnityEngine.Transform dynamiteChild;
			internal System.Collections.IEnumerator dynamiteChildren;
			internal UnityEngine.GameObject sparkle;
			internal UnityEngine.Transform sprayChild;
			internal System.Collections.IEnumerator sprayChildren;
			internal UnityEngine.Vector3 bonusEffectPosition;
			internal UnityEngine.GameObject bonusEffect;
			internal UnityEngine.Transform bonusChild;
			internal UnityEngine.GUITexture bonusPlankTexture;
			internal System.Collections.IEnumerator bonusChildren;
			internal UnityEngine.Transform itemChild;
			internal System.Collections.IEnumerator itemChildren;
			internal UnityEngine.GameObject monkeyObject;
			internal UnityEngine.Vector3 sparkleXPosition;
			internal UnityEngine.Vector3 sparkleYPosition;
			internal UnityEngine.Color pieceColor;
			internal UnityEngine.Vector3 pieceXPosition;
			internal UnityEngine.Vector3 pieceYPosition;
			internal mapGenerator self_;
			public refillBoardEnumerator(mapGenerator self_) {
				this.self_ = self_;
			}
		}
	}
}
