using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;

using System;
public partial class mapGenerator : MonoBehaviour {
	internal sealed partial class fallDownGenerator : Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction> {
		internal mapGenerator self_;
		public fallDownGenerator(mapGenerator self_) {
			this.self_ = self_;
		}
		public override System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> GetEnumerator() {
			return new mapGenerator.fallDownGenerator.fallDownEnumerator(self_);
		}
		internal sealed partial class fallDownEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator {
			internal mapGenerator arh;
			public fallDownEnumerator(mapGenerator self_) {
				this.arh = self_;
			}
			/// <summary>
			/// Lazily created on the first MoveNext, so the step sequence starts only when the
			/// coroutine is first advanced by Unity.
			/// </summary>
			private System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> steps;
			public override bool MoveNext() {
				if (this.steps == null) {
					this.steps = this.collapseAndEndTurn();
				}
				// When the inner sequence is exhausted the generator reports completion; otherwise
				// each inner yield is forwarded unchanged.
				if (!this.steps.MoveNext()) {
					return false;
				}
				return this.Yield(2, this.steps.Current);
			}
			private System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> collapseAndEndTurn() {
				// Chains of 1 or 2 items are not recorded in the history of chain lengths.
				if (arh.nbItemInLastChain > 2) {
					arh.tabAllLengthChainDone.Push(arh.nbItemInLastChain);
				}
				// Chain rating bands: 7-12 good, 13-18 excellent, 19-24 amazing, 25 and above
				// ahoy. Chains of 6 or fewer get no message and leave bunchForNextScreen
				// unchanged.
				if (arh.nbItemInLastChain > 6 && arh.nbItemInLastChain < 13) {
					arh.messageChain(0);
					arh.totalGoodChain = arh.totalGoodChain + 1;
					if (arh.typeLevel == "collectBanana") {
						arh.bunchForNextScreen = 1;
					}
				}
				else {
					if (arh.nbItemInLastChain > 12 && arh.nbItemInLastChain < 19) {
						arh.messageChain(1);
						arh.totalExcellentChain = arh.totalExcellentChain + 1;
						if (arh.typeLevel == "collectBanana") {
							arh.bunchForNextScreen = 2;
						}
					}
					else {
						if (arh.nbItemInLastChain > 18 && arh.nbItemInLastChain < 25) {
							arh.messageChain(2);
							arh.totalAmazingChain = arh.totalAmazingChain + 1;
							if (arh.typeLevel == "collectBanana") {
								// Range with integer arguments excludes the upper bound, so this
								// gives 2 or 3.
								arh.bunchForNextScreen = UnityEngine.Random.Range(2, 4);
							}
						}
						else {
							if (arh.nbItemInLastChain >= 25) {
								arh.messageChain(3);
								arh.playSound("ahoy");
								arh.totalAhoyChain = arh.totalAhoyChain + 1;
								if (arh.typeLevel == "collectBanana") {
									arh.bunchForNextScreen = 3;
								}
							}
						}
					}
				}
				// Short pause so the chain message shows before pieces start falling.
				yield return new UnityEngine.WaitForSeconds(0.3f);
				// Collapse each column: non-empty cells are gathered in order from row 0 upward,
				// so they pack toward row 0 keeping their relative order. Example: column
				// [A,0,B,0] becomes [A,B,0,0], with B moving from row 2 to row 1.
				for (int x = 0; x <= arh.widthMap - 1; x++) {
					UnityScript.Lang.Array column = new UnityScript.Lang.Array();
					for (int y = 0; y <= arh.heightMap - 1; y++) {
						object cell = (arh.arMap[y] as UnityScript.Lang.Array)[x];
						// A cell holding the value 0 is empty; any other cell is an array whose
						// first element is its kind.
						if (RuntimeServices.EqualityOperator(cell, 0)) {
							continue;
						}
						column.Push(cell);
						// Cells whose kind is 10 also have an entry in monkeyInGrid that must
						// follow the piece to its new row.
						int kind = RuntimeServices.UnboxInt32((cell as UnityScript.Lang.Array)[0]);
						// The piece object is looked up by its old "x_y" tag before being renamed,
						// so the lookup must happen before the retag below.
						UnityEngine.GameObject piece = UnityEngine.GameObject.FindWithTag(x + "_" + y);
						// The new row equals the number of non-empty cells already gathered in
						// this column, minus one.
						int newY = column.length - 1;
						if (kind == 10) {
							for (int m = 0; m < arh.monkeyInGrid.length; m++) {
								object entry = arh.monkeyInGrid[m];
								if (!(entry is UnityScript.Lang.Array)) {
									entry = RuntimeServices.Coerce(entry, typeof(UnityScript.Lang.Array));
								}
								UnityScript.Lang.Array monkey = (UnityScript.Lang.Array)entry;
								if (RuntimeServices.EqualityOperator(monkey[0], x) && RuntimeServices.EqualityOperator(monkey[1], y)) {
									arh.monkeyInGrid[m] = new object[] { x, newY, monkey[2] };
								}
							}
						}
						if (piece) {
							piece.name = x + "_" + newY;
							piece.tag = x + "_" + newY;
						}
					}
					// Columns with no gaps are left untouched; otherwise the column is padded with
					// empty cells up to heightMap and written back.
					if (column.length < arh.heightMap) {
						int missing = arh.heightMap - column.length;
						for (int i = 0; i < missing; i++) {
							column.Push(0);
						}
						int row = 0;
						for (int y = 0; y < arh.heightMap; y++) {
							if (!RuntimeServices.EqualityOperator(column[y], 0)) {
								// Pieces were already retagged with their new row, so row here
								// finds the piece now tagged for that slot.
								UnityEngine.GameObject piece = UnityEngine.GameObject.FindWithTag(x + "_" + row);
								if (piece) {
									// Target height is half a spacing plus one spacing per row,
									// e.g. row 2 with spacing 1 gives 2.5.
									piece.SendMessage("move", arh.spacingElementY / 2 + arh.spacingElementY * row);
								}
								row++;
							}
							(arh.arMap[y] as UnityScript.Lang.Array)[x] = column[y];
						}
					}
				}
				UnityEngine.GameObject arrow = UnityEngine.GameObject.Find("arrow");
				if (arrow) {
					UnityEngine.Object.Destroy(arrow);
				}
				// dead is checked between each waiting step, because it can change while this
				// coroutine is suspended.
				if (arh.dead) {
					yield break;
				}
				// Refill the emptied cells and wait for that coroutine to finish before counting
				// the turn.
				yield return arh.StartCoroutine("addElement");
				yield return new UnityEngine.WaitForSeconds(0.2f);
				// The turn counter only advances for an ordinary chain, not during monkey,
				// dynamite, combo, boss or tutorial actions. turnIncrease keeps it from counting
				// twice.
				if (!arh.bossPowerInit && !arh.isMonkey && !arh.isDynamite && !arh.isChainCombo && !arh.modeTutorial && !arh.stoleBanana && !arh.isBossAction) {
					if (arh.dead) {
						yield break;
					}
					if (!arh.turnIncrease) {
						arh.turn = arh.turn + 1;
						arh.turnIncrease = true;
					}
				}
				if (arh.dead) {
					yield break;
				}
				arh.stoleBanana = false;
				arh.isBossAction = false;
				arh.isAllMonkeyKill = false;
				arh.isDynamite = false;
				arh.isStole = false;
				arh.nbChainCombo = 0;
				arh.comboEnd = false;
				arh.bossPowerInit = false;
				arh.nbItemInChain = 0;
				yield return new UnityEngine.WaitForSeconds(0.3f);
				arh.initBlast(arh.currentBlastInAction);
				// The multiplier is used once, then reset. A multiplier of 0 means none and leaves
				// the score as is.
				if (arh.totalMultiplier > 0) {
					arh.scoreForThisTurn = arh.scoreForThisTurn * arh.totalMultiplier;
					arh.totalMultiplier = 0;
				}
				arh.multiplierInGrid = false;
				// Each boss kill adds a sixth of the turn score, floored. Example: score 60 and 2
				// kills gives 60 + 20 = 80. The division is done before Floor, so the result
				// depends on the type of scoreForThisTurn.
				arh.StartCoroutine(arh.main.EvaluateScore((int)(arh.scoreForThisTurn + UnityEngine.Mathf.Floor((float)(arh.nbBossKill * (arh.scoreForThisTurn / 6))))));
				arh.main.giveBananaCombo(arh.bananaForThisTurn);
				arh.scoreForThisTurn = 0;
				arh.bananaForThisTurn = 0;
				arh.comboBonusMultiplier = 0;
				// Level already won, so no turn processing follows.
				if (arh.objectifCompleted && arh.bossKilled) {
					yield break;
				}
				if (!arh.modeTutorial) {
					if (arh.isMonkey) {
						arh.updateMonkeyKill();
						if (arh.robertHere) {
							yield return arh.StartCoroutine(arh.bossFaceAnimation());
							yield return arh.StartCoroutine(arh.monkeyPop(10, 10, true));
						}
						yield return arh.StartCoroutine("noMoreMove");
						// A stuck board ends the level only when no rescue remains: no move, and
						// either paint and shuffle are both unavailable or all blasts are
						// disabled, and in both cases no cheese is held. The same test is repeated
						// after each step that can change the board.
						if ((!arh.movePossible && !arh.main.paintEnable && !arh.main.shuffleEnable && arh.nbCheese <= 0) || (!arh.movePossible && arh.allBlastDisabled && arh.nbCheese <= 0)) {
							UnityEngine.GameObject noMoreMessage = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(arh.nomore, new UnityEngine.Vector3(0.5f, 0.55f, 2000f), UnityEngine.Quaternion.identity);
							noMoreMessage.SendMessage("init", arh.locaManager.getTextLocalized("localization_190"));
							arh.StartCoroutine(arh.resultScreen(false, "move"));
							yield break;
						}
					}
					if (arh.turnIncrease) {
						// In monkeyChase, on the first turn while cheese is held, the cheese is
						// given through a chosen monkey and the rest of the turn is left to that
						// coroutine.
						if (arh.typeLevel == "monkeyChase" && arh.totalTurn == 0 && arh.nbCheese > 0) {
							UnityScript.Lang.Array chosenMonkey = arh.selectOneMonkey();
							if (chosenMonkey != null) {
								int monkeyX = RuntimeServices.UnboxInt32(chosenMonkey[0]);
								int monkeyY = RuntimeServices.UnboxInt32(chosenMonkey[1]);
								UnityEngine.GameObject monkeyObject = UnityEngine.GameObject.FindWithTag(monkeyX + "_" + monkeyY);
								arh.StartCoroutine(arh.main.giveCheeseFromGenerator(1, monkeyObject, monkeyX, monkeyY));
								yield break;
							}
						}
						if (arh.typeLevel == "boss") {
							arh.turnInBossMode = arh.turnInBossMode + 1;
						}
						arh.bunchForNextScreen = 0;
						arh.currentTurnBeforeChangeCondition = arh.currentTurnBeforeChangeCondition + 1;
						arh.currentTurnForMonkeyDecrementation = arh.currentTurnForMonkeyDecrementation + 1;
						arh.main.updateCoolDown();
						arh.updateChain(arh.nbItemInLastChain);
						arh.updateSurvival();
						arh.checkBananaCollect();
						if (!arh.objectifCompleted) {
							arh.updateTurn();
							yield return arh.StartCoroutine(arh.moveMonkey());
							arh.currentTurnBeforeMonkey++;
							// Once the counter reaches nbTurnBeforeMonkeyPop, nbMonkeyPerPop
							// monkeys spawn and the counter restarts.
							if (!(arh.currentTurnBeforeMonkey < arh.nbTurnBeforeMonkeyPop)) {
								for (int i = 0; i < arh.nbMonkeyPerPop; i++) {
									yield return arh.StartCoroutine(arh.monkeyPop(10, 10, false));
								}
								arh.setMonkeyPop();
								arh.currentTurnBeforeMonkey = 0;
							}
						}
						yield return arh.StartCoroutine("noMoreMove");
						if ((!arh.movePossible && !arh.main.paintEnable && !arh.main.shuffleEnable && arh.nbCheese <= 0) || (!arh.movePossible && arh.allBlastDisabled && arh.nbCheese <= 0)) {
							UnityEngine.GameObject noMoreMessage = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(arh.nomore, new UnityEngine.Vector3(0.5f, 0.55f, 2000f), UnityEngine.Quaternion.identity);
							noMoreMessage.SendMessage("init", arh.locaManager.getTextLocalized("localization_190"));
							arh.StartCoroutine(arh.resultScreen(false, "move"));
							yield break;
						}
						if (arh.currentTurnForMonkeyDecrementation >= arh.nbTurnBeforeMonkeyPopDecrementation) {
							arh.updateMonkeyPop();
						}
						arh.main.updateArmorBlast();
						arh.currentTurnForDifficulty++;
						// A value of -1 turns difficulty increases off. Difficulty is capped at
						// nbStepDifficulty - 1.
						if ((arh.nbTurnBeforeDifficultyIncrementation != -1) && (arh.currentTurnForDifficulty >= arh.nbTurnBeforeDifficultyIncrementation) && (arh.difficulty < arh.paramManager.nbStepDifficulty - 1)) {
							arh.difficulty++;
							arh.currentTurnForDifficulty = 0;
							arh.setDifficulty(arh.difficulty);
						}
						// The cheese condition only changes on a turn that gained cheese and after
						// more than turnBeforeChangeCheeseCondition turns.
						if (arh.cheeseGainThisTurn && arh.currentTurnBeforeChangeCondition > arh.turnBeforeChangeCheeseCondition) {
							arh.currentTurnBeforeChangeCondition = 0;
							arh.currentNbForCondition = 0;
							arh.txtObCondition.text = arh.currentNbForCondition + "/" + arh.nbForCondition;
							arh.setCheeseCondition();
						}
						arh.cheeseGainThisTurn = false;
						yield return arh.StartCoroutine(arh.bossSpecialAttack());
					}
					arh.turnIncrease = false;
				}
				arh.isMonkey = false;
				if (arh.bossAttackInGrid) {
					arh.bossAttackInGrid = false;
					yield break;
				}
				// The monkeyCheese feeding tutorial runs once, the first time cheese is held, and
				// takes over the flow.
				if (arh.currentTutoName == "monkeyCheese" && arh.nbCheese >= 1 && !arh.monkeyTutoFeed) {
					arh.modeTutorial = true;
					arh.monkeyTutoFeed = true;
					arh.StartCoroutine(arh.tutorial(string.Empty));
					yield break;
				}
				// Zero lives ends the level. Any other value, including a negative one, does not
				// take this path.
				if (arh.pv == 0) {
					arh.StartCoroutine(arh.resultScreen(false, "life"));
					arh.endReloadGrid = true;
					yield break;
				}
				if (!arh.modeTutorial) {
					yield return arh.StartCoroutine("noMoreMove");
					if ((!arh.movePossible && !arh.main.paintEnable && !arh.main.shuffleEnable && arh.nbCheese <= 0) || (!arh.movePossible && arh.allBlastDisabled && arh.nbCheese <= 0)) {
						UnityEngine.GameObject noMoreMessage = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(arh.nomore, new UnityEngine.Vector3(0.5f, 0.55f, 2000f), UnityEngine.Quaternion.identity);
						noMoreMessage.SendMessage("init", arh.locaManager.getTextLocalized("localization_190"));
						arh.StartCoroutine(arh.resultScreen(false, "move"));
						yield break;
					}
				}
				else {
					// In manual tutorials without the pirate, the phase advances: the bubble
					// slides off screen, is destroyed, then the next tutorial map is built, or the
					// tutorial's next step starts after the last phase.
					if (arh.tutoMode == "manuel" && !arh.pirateHere) {
						arh.tutoPhase++;
						arh.nbItemInChain = 0;
						arh.main.totalBanana = 0;
						if (arh.currentBubble != null) {
							if (arh.popupTutoPosition == "down") {
								iTween.MoveTo(arh.currentBubble, iTween.Hash("y", (-0.2f), "easeType", "easeOutSine", "time", 0.3f));
							}
							else {
								if (arh.popupTutoPosition == "up") {
									iTween.MoveTo(arh.currentBubble, iTween.Hash("y", 1.15f, "easeType", "easeOutSine", "time", 0.3f));
								}
							}
						}
						yield return new UnityEngine.WaitForSeconds(1f);
						UnityEngine.Object.Destroy(arh.currentBubble);
						arh.arDestroy.Clear();
						if (arh.tutoPhase < arh.tutoLength) {
							arh.createTutoMap();
							yield return new UnityEngine.WaitForSeconds(1f);
							// For the boss tutorial the next screen is not started from here.
							if (arh.currentTutoName != "boss") {
								arh.StartCoroutine(arh.tutorial(string.Empty));
							}
						}
						else {
							arh.StartCoroutine(arh.tutoNextStep());
						}
					}
					if (arh.tutoMode == "manuel" && arh.pirateHere) {
						arh.nbItemInChain = 0;
						arh.main.totalBanana = 0;
						if (arh.currentBubble != null) {
							if (arh.popupTutoPosition == "down") {
								iTween.MoveTo(arh.currentBubble, iTween.Hash("y", (-0.2f), "easeType", "easeOutSine", "time", 0.3f));
							}
							else {
								if (arh.popupTutoPosition == "up") {
									iTween.MoveTo(arh.currentBubble, iTween.Hash("y", 1.15f, "easeType", "easeOutSine", "time", 0.3f));
								}
							}
						}
						yield return new UnityEngine.WaitForSeconds(1f);
						UnityEngine.Object.Destroy(arh.currentBubble);
						arh.arDestroy.Clear();
					}
				}
				// Input is reopened only outside tutorial mode. Tutorial steps control move
				// themselves.
				arh.endReloadGrid = true;
				arh.bossAttackInGrid = false;
				if (!arh.modeTutorial) {
					arh.move = true;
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
		/// <summary>
		/// Each enumeration gets a fresh enumerator bound to the same mapGenerator.
		/// </summary>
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
			internal UnityEngine.Vector3 ast;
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
			internal UnityEngine.Vector3 ate;
			internal UnityEngine.GameObject monkeyObject;
			internal int atg;
			internal UnityEngine.Vector3 sparkleXPosition;
			internal int ati;
			internal UnityEngine.Vector3 sparkleYPosition;
			internal float atk;
			internal UnityEngine.Color pieceColor;
			internal float atm;
			internal UnityEngine.Vector3 pieceXPosition;
			internal float ato;
			internal UnityEngine.Vector3 pieceYPosition;
			internal mapGenerator self_;
			public refillBoardEnumerator(mapGenerator self_) {
				this.self_ = self_;
			}
		}
	}
}
