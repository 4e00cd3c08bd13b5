/*
 * Runs the tutorial step sequence and the per-turn boss actions on the grid. tutoNextStep locks
 * input, resets the chain counters, slides the current bubble away, and then either ends the
 * tutorial or starts tutorial, which shows the step for the new tutoPhase. Each nested generator
 * class builds a fresh enumerator. That enumerator keeps its locals in fields and resumes at the
 * case named by _state. bossSpecialAttack chooses an action from currentBossMode and the shared
 * counter currentTurnBeforeBossAttack. Several actions first wait for bossFaceAnimation and only
 * then change the grid.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
public partial class mapGenerator : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Coroutine that raises tutoPhase by one. allDisable and move stay locked for the whole run.
	/// Only the two ending branches release them; the continuing branch leaves them locked for the
	/// next step.
	/// </summary>
	public System.Collections.IEnumerator tutoNextStep()
	{
		allDisable = true;
		move = false;
		// Any tween on the tap prompt is stopped before its y is pinned to 1.2, so a running tween
		// cannot pull it away afterwards.
		iTween.Stop(tapToContinue);
		Vector3 tempTapPos = tapToContinue.transform.position;
		tempTapPos.y = 1.2f;
		tapToContinue.transform.position = tempTapPos;
		GameObject arrow = UnityEngine.GameObject.Find("arrow");
		if(arrow)
		{
			UnityEngine.Object.Destroy(arrow);
		}
		// These counters are reset before any wait, so the next step counts from zero.
		tutoPhase++;
		main.clearData();
		nbItemInChain = 0;
		main.totalBanana = 0;
		// When autoNextStep is 1 or there is no bubble, the slide-out and the wait are skipped.
		// "down" moves the bubble to y -0.2 and "up" moves it to y 1.15, each over 0.3 s. Any
		// other popupTutoPosition value skips the tween but still waits and destroys the bubble.
		if(autoNextStep != 1 && currentBubble)
		{
			if(popupTutoPosition == "down")
			{
				iTween.MoveTo(currentBubble, iTween.Hash(new object[]
				{
					"y", 
					-0.2f, 
					"easeType", 
					"easeOutSine", 
					"time", 
					0.3f
				}));
			}
			else if(popupTutoPosition == "up")
			{
				iTween.MoveTo(currentBubble, iTween.Hash(new object[]
				{
					"y", 
					1.15f, 
					"easeType", 
					"easeOutSine", 
					"time", 
					0.3f
				}));
			}
			// The 0.5 s wait outlasts the 0.3 s tween, so the bubble has finished moving before
			// Destroy.
			yield return new UnityEngine.WaitForSeconds(0.5f);
			UnityEngine.Object.Destroy(currentBubble);
		}
		// monkeyCheese ends as soon as tutoPhase reaches 4, whatever tutoLength is. Unlike the
		// general ending, it releases input at once and leaves currentTutoName, tutoPhase and
		// monkeyRepellent unchanged.
		if(tutoPhase == 4 && currentTutoName == "monkeyCheese")
		{
			modeTutorial = false;
			move = true;
			allDisable = false;
			yield break;
		}
		else if(tutoPhase >= tutoLength)
		{
			if(currentTutoName == "blast")
			{
				UnityEngine.Object.Destroy(pointiller);
			}
			currentTutoName = string.Empty;
			modeTutorial = false;
			// After startText receives init, input stays locked for 3 s. tutoPhase then returns to
			// 0, so a later tutorial starts at its first step.
			startText.gameObject.SendMessage("init");
			yield return new UnityEngine.WaitForSeconds(3);
			monkeyRepellent = false;
			tutoPhase = 0;
			move = true;
			allDisable = false;
			yield break;
		}
		else
		{
			// Clearing these lists keeps leftovers from this step out of the next one.
			arDestroy.Clear();
			monkeyInGrid.Clear();
			yield return new UnityEngine.WaitForSeconds(0.5f);
			// This starts a separate coroutine, so the current one ends while the next step runs
			// on its own.
			StartCoroutine(tutorial(string.Empty));
			yield break;
		}
	}
	/// <summary>
	/// The argument t is unused: every call shows the step of the current tutoPhase.
	/// </summary>
	public System.Collections.IEnumerator tutorial(string t)
	{
		return showTutorialStep();
	}
	/// <summary>
	/// Callers can advance the tutorial without starting a coroutine themselves. Each call starts
	/// its own tutoNextStep, so two quick calls raise tutoPhase twice.
	/// </summary>
	public void launchNextStep()
	{
		StartCoroutine(tutoNextStep());
	}
	public void Main()
	{
        
    }
	/// <summary>
	/// Each GetEnumerator call returns a new enumerator that starts at state 0, so every
	/// enumeration replays the whole animation.
	/// </summary>
	[System.Serializable()]
	internal sealed class bossFaceAnimationGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal mapGenerator _enclosing;
		public bossFaceAnimationGenerator(mapGenerator self_)
		{
			this._enclosing = self_;
		}
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new mapGenerator.bossFaceAnimationGenerator.bossFaceAnimationEnumerator(this._enclosing);
		}
		[System.Serializable()]
		internal sealed class bossFaceAnimationEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			/// <summary>
			/// The face's local position and scale are saved in state 0 so that state 4 can restore
			/// them. They are fields because the locals must survive between MoveNext calls.
			/// </summary>
			internal Vector3 facePosition;
			internal Vector3 faceScale;
			internal mapGenerator _enclosing;
			public bossFaceAnimationEnumerator(mapGenerator self_)
			{
				this._enclosing = self_;
			}
			public override bool MoveNext()
			{
				// Every case returns Yield with the case to resume at, so the animation always
				// runs 0, 2, 3, 4, 5.
				switch (this._state)
				{
				case 0:
				{
					this.facePosition = this._enclosing.pirateFace.transform.localPosition;
					this.faceScale = this._enclosing.pirateFace.transform.localScale;
					// Unparenting first makes the 0.5, 0.5 target of MoveTo a world position
					// rather than one relative to obPirateBar.
					this._enclosing.pirateFace.transform.parent = null;
					iTween.MoveTo(this._enclosing.pirateFace, iTween.Hash(new object[]
					{
						"x", 
						0.5f, 
						"y", 
						0.5f, 
						"easeType", 
						"EaseInSine", 
						"time", 
						0.3f
					}));
					// The face grows to three times its current scale, and state 2 settles it at
					// twice the saved scale. For example, a scale of 1 goes to 3 and then bounces
					// to 2.
					iTween.ScaleTo(this._enclosing.pirateFace, iTween.Hash(new object[]
					{
						"x", 
						this._enclosing.pirateFace.transform.localScale.x * 3f, 
						"y", 
						this._enclosing.pirateFace.transform.localScale.y * 3f, 
						"easeType", 
						"linear", 
						"time", 
						0.15f
					}));
					return this.Yield(2, new UnityEngine.WaitForSeconds(0.15f));
				}
				case 2:
				{
					// fadeBoss dims to alpha 0.3 while the face is enlarged, and state 4 fades it
					// back to 0.
					iTween.FadeTo(this._enclosing.fadeBoss, iTween.Hash(new object[]
					{
						"alpha", 
						0.3f, 
						"easeType", 
						"linear", 
						"time", 
						0.2f
					}));
					iTween.ScaleTo(this._enclosing.pirateFace, iTween.Hash(new object[]
					{
						"x", 
						this.faceScale.x * 2f, 
						"y", 
						this.faceScale.y * 2f, 
						"easeType", 
						"bounce", 
						"time", 
						0.15f
					}));
					return this.Yield(3, new UnityEngine.WaitForSeconds(0.15f));
				}
				case 3:
				{
					// The sound is chosen by currentBossMode, and animation 1 is held for 1.5 s
					// before the face returns.
					this._enclosing.playSound(this._enclosing.currentBossMode);
					this._enclosing.pirateFace.BroadcastMessage("setAnimation", 1);
					return this.Yield(4, new UnityEngine.WaitForSeconds(1.5f));
				}
				case 4:
				{
					iTween.FadeTo(this._enclosing.fadeBoss, iTween.Hash(new object[]
					{
						"alpha", 
						0f, 
						"easeType", 
						"linear", 
						"time", 
						0.2f
					}));
					// The face is reparented before the islocal move, so facePosition is measured
					// against obPirateBar again.
					this._enclosing.pirateFace.transform.parent = this._enclosing.obPirateBar.transform;
					iTween.MoveTo(this._enclosing.pirateFace, iTween.Hash(new object[]
					{
						"x", 
						this.facePosition.x, 
						"y", 
						this.facePosition.y, 
						"easeType", 
						"EaseOutSine", 
						"islocal", 
						true, 
						"time", 
						0.3f
					}));
					iTween.ScaleTo(this._enclosing.pirateFace, iTween.Hash(new object[]
					{
						"x", 
						this.faceScale.x, 
						"y", 
						this.faceScale.y, 
						"easeType", 
						"EaseOutSine", 
						"time", 
						0.3f
					}));
					// This final wait of 0.2 s is shorter than the 0.3 s return tweens, so a
					// coroutine waiting on this one resumes while the face is still moving back.
					return this.Yield(5, new UnityEngine.WaitForSeconds(0.2f));
				}
				case 5:
				{
					// State 1 has no case, so this call and any later MoveNext return false.
					this.YieldDefault(1);
					return false;
				}
				}
				return false;
			}
		}
	}
	[System.Serializable()]
	internal sealed class bossSpecialAttackGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal mapGenerator _enclosing;
		public bossSpecialAttackGenerator(mapGenerator self_)
		{
			this._enclosing = self_;
		}
		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new mapGenerator.bossSpecialAttackGenerator.bossSpecialAttackEnumerator(this._enclosing);
		}
		[System.Serializable()]
		internal sealed class bossSpecialAttackEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal string bossMode;
			internal mapGenerator _enclosing;
			public bossSpecialAttackEnumerator(mapGenerator self_)
			{
				this._enclosing = self_;
			}
			public override bool MoveNext()
			{
				switch (this._state)
				{
				case 0:
				{
					this.bossMode = this._enclosing.currentBossMode;
					// Morgan, White, Hector and Omalley share one countdown. Each call below
					// turnBeforeBossAttack adds 1, and the call that reaches it acts and resets
					// the counter to 1. For example, with a threshold of 3 the counter goes 1, 2,
					// 3, and the attack fires on the third call.
					if (this.bossMode == "monkey_morgan")
					{
						if (this._enclosing.currentTurnBeforeBossAttack >= this._enclosing.turnBeforeBossAttack)
						{
							// paint is started with level 0 and isBossAttack true and is not
							// awaited, so this enumerator finishes in the same frame.
							this._enclosing.StartCoroutine(this._enclosing.paint(0, true));
							this._enclosing.currentTurnBeforeBossAttack = 1;
						}
						else
						{
							this._enclosing.currentTurnBeforeBossAttack++;
						}
					}
					else if (this.bossMode == "monkey_anne")
					{
						// Anne counts turns only while at least one of shuffle, paint or armor is
						// still enabled for the level. With all three disabled, the counter does
						// not move.
						if (!this._enclosing.main.levelShuffleDisable || !this._enclosing.main.levelPaintDisable || !this._enclosing.main.levelArmorDisable)
						{
							if (this._enclosing.currentTurnBeforeBossAttack >= this._enclosing.turnBeforeBossAttack)
							{
								// Anne waits for the face animation, and the counter is reset in
								// state 2, after that wait.
								return this.Yield(2, this._enclosing.StartCoroutine(this._enclosing.bossFaceAnimation()));
							}
							this._enclosing.currentTurnBeforeBossAttack++;
						}
					}
					else if (this.bossMode == "monkey_robert")
					{
						// Robert and Ivory only set a presence flag each call and never touch the
						// counter.
						this._enclosing.robertHere = true;
					}
					else if (this.bossMode == "monkey_white")
					{
						if (this._enclosing.currentTurnBeforeBossAttack >= this._enclosing.turnBeforeBossAttack)
						{
							// bossAttackInGrid is set whether or not bossMoveMonkey then finds a
							// cell to act on.
							this._enclosing.bossAttackInGrid = true;
							this._enclosing.StartCoroutine(this._enclosing.bossMoveMonkey());
							this._enclosing.currentTurnBeforeBossAttack = 1;
						}
						else
						{
							this._enclosing.currentTurnBeforeBossAttack++;
						}
					}
					else if (this.bossMode == "monkey_ivory")
					{
						this._enclosing.ivoryHere = true;
					}
					else if (this.bossMode == "monkey_hector")
					{
						if (this._enclosing.currentTurnBeforeBossAttack >= this._enclosing.turnBeforeBossAttack)
						{
							this._enclosing.bossAttackInGrid = true;
							this._enclosing.StartCoroutine(this._enclosing.bossMoveMonkey());
							this._enclosing.currentTurnBeforeBossAttack = 1;
						}
						else
						{
							this._enclosing.currentTurnBeforeBossAttack++;
						}
						// hectorHere is set on every Hector call, whether the attack fired or not.
						this._enclosing.hectorHere = true;
					}
					else if (this.bossMode == "monkey_Omalley")
					{
						if (this._enclosing.currentTurnBeforeBossAttack >= this._enclosing.turnBeforeBossAttack)
						{
							this._enclosing.StartCoroutine(this._enclosing.paintMonkey());
							this._enclosing.currentTurnBeforeBossAttack = 1;
						}
						else
						{
							this._enclosing.currentTurnBeforeBossAttack++;
						}
					}
					this.YieldDefault(1);
					return false;
				}
				case 2:
				{
					// The cooldown call and the counter reset happen only after bossFaceAnimation
					// has completed.
					this._enclosing.main.anneMalusCoolDown();
					this._enclosing.currentTurnBeforeBossAttack = 1;
					this.YieldDefault(1);
					return false;
				}
				}
				return false;
			}
		}
	}
	[System.Serializable()]
	internal sealed class bossMoveMonkeyGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
	{
		internal mapGenerator _enclosing;
		public bossMoveMonkeyGenerator(mapGenerator self_)
		{
			this._enclosing = self_;
		}
		public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
		{
			return new mapGenerator.bossMoveMonkeyGenerator.bossMoveMonkeyEnumerator(this._enclosing);
		}
		[System.Serializable()]
		internal sealed class bossMoveMonkeyEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
		{
			internal Array waitlist;
			internal int iw;
			internal int ih;
			internal bool lPos;
			internal bool uPos;
			internal Array monkey;
			internal mapGenerator _enclosing;
			public bossMoveMonkeyEnumerator(mapGenerator self_)
			{
				this._enclosing = self_;
			}
			public override bool MoveNext()
			{
				switch (this._state)
				{
				case 0:
				{
					// This collects cells at (iw, ih - 1) that hold no monkey while (iw, ih) does.
					// Rows start at 1, so ih - 1 never drops below 0. For example, a monkey at (2,
					// 3) with no monkey at (2, 2) adds [2, 2].
					this.waitlist = new Array();
					this.iw = 0;
					while (this.iw < this._enclosing.widthMap)
					{
						this.ih = 1;
						while (this.ih < this._enclosing.heightMap)
						{
							this.lPos = this._enclosing.itsAMonkey(this.iw, this.ih);
							if (this.lPos)
							{
								this.uPos = this._enclosing.itsAMonkey(this.iw, this.ih - 1);
								if (!this.uPos)
								{
									this.waitlist.Push(new int[]
									{
										this.iw, 
										this.ih - 1
									});
								}
							}
							this.ih++;
						}
						this.iw++;
					}
					// With no candidate, the enumerator stops at once, with no face animation and
					// nothing destroyed.
					if (this.waitlist.length > 0)
					{
						return this.Yield(2, this._enclosing.StartCoroutine(this._enclosing.bossFaceAnimation()));
					}
					return false;
				}
				case 2:
				{
					// Random.Range with int arguments excludes its maximum, so the index runs from
					// 0 to length - 1.
					object picked = this.waitlist[UnityEngine.Random.Range(0, this.waitlist.length)];
					// Each entry is an int pair; one that is not already an Array is coerced to
					// Array before the cast.
					if (!(picked is Array))
					{
						picked = RuntimeServices.Coerce(picked, typeof(Array));
					}
					this.monkey = (Array)picked;
					// The chosen pair goes to objectToDestroy with isBossAction already true, and
					// nothing here clears that flag.
					this._enclosing.isBossAction = true;
					this._enclosing.objectToDestroy(this.monkey);
					this.YieldDefault(1);
					return false;
				}
				}
				return false;
			}
		}
	}
	[System.Serializable()]
	internal sealed class paintMonkeyGenerator : Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction>
	{
		internal mapGenerator _enclosing;
		public paintMonkeyGenerator(mapGenerator self_)
		{
			this._enclosing = self_;
		}
		public override System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> GetEnumerator()
		{
			return new mapGenerator.paintMonkeyGenerator.paintMonkeyEnumerator(this._enclosing);
		}
		[System.Serializable()]
		internal sealed class paintMonkeyEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator
		{
			internal Array waitlist;
			internal int iw;
			internal int ih;
			internal bool lPos;
			internal bool wPos;
			internal int ip;
			internal int jp;
			internal bool lpPos;
			internal bool lwPos;
			internal Array monkeyObj;
			internal int targetX;
			internal int targetY;
			internal Array leftCell;
			internal Array rightCell;
			internal int cellType;
			internal GameObject targetObject;
			internal mapGenerator _enclosing;
			public paintMonkeyEnumerator(mapGenerator self_)
			{
				this._enclosing = self_;
			}
			public override bool MoveNext()
			{
				switch (this._state)
				{
				case 0:
				{
					// allDisable stays true until the paint finishes or no cell qualifies. Both
					// exits restore it and call main.clearData.
					this._enclosing.allDisable = true;
					this.waitlist = new Array();
					// The first pass covers only inner cells, from columns 1 to widthMap - 2 and
					// rows 1 to heightMap - 2. It keeps cells that hold neither a monkey nor a
					// wild loot.
					this.iw = 1;
					while (this.iw < this._enclosing.widthMap - 1)
					{
						this.ih = 1;
						while (this.ih < this._enclosing.heightMap - 1)
						{
							this.lPos = this._enclosing.itsAMonkey(this.iw, this.ih);
							this.wPos = this._enclosing.itsAWildLoot(this.iw, this.ih);
							if (!this.lPos && !this.wPos)
							{
								this.waitlist.Push(new int[]
								{
									this.iw, 
									this.ih
								});
							}
							this.ih++;
						}
						this.iw++;
					}
					// Border cells are tried only when no inner cell qualified. On a 5 by 5 map,
					// these are the 16 cells where ip or jp is 0 or 4.
					if (this.waitlist.length < 1)
					{
						this.ip = 0;
						while (this.ip < this._enclosing.widthMap)
						{
							this.jp = 0;
							while (this.jp < this._enclosing.heightMap)
							{
								if (this.ip == 0 || this.ip == this._enclosing.widthMap - 1 || this.jp == 0 || this.jp == this._enclosing.heightMap - 1)
								{
									this.lpPos = this._enclosing.itsAMonkey(this.ip, this.jp);
									this.lwPos = this._enclosing.itsAWildLoot(this.ip, this.jp);
									if (!this.lpPos && !this.lwPos)
									{
										this.waitlist.Push(new int[]
										{
											this.ip, 
											this.jp
										});
									}
								}
								this.jp++;
							}
							this.ip++;
						}
					}
					// If the border also yields nothing, the attack ends without the face
					// animation.
					if (this.waitlist.length < 1)
					{
						this._enclosing.allDisable = false;
						this._enclosing.main.clearData();
						return false;
					}
					return this.Yield(2, this._enclosing.StartCoroutine(this._enclosing.bossFaceAnimation()));
				}
				case 2:
				{
					object picked = this.waitlist[UnityEngine.Random.Range(0, this.waitlist.length)];
					if (!(picked is Array))
					{
						picked = RuntimeServices.Coerce(picked, typeof(Array));
					}
					this.monkeyObj = (Array)picked;
					this.targetX = RuntimeServices.UnboxInt32(this.monkeyObj[0]);
					this.targetY = RuntimeServices.UnboxInt32(this.monkeyObj[1]);
					// The target is found by a tag built as x_y, for example "3_5" for cell (3,
					// 5).
					this.targetObject = UnityEngine.GameObject.FindWithTag(this.targetX + "_" + this.targetY);
					this._enclosing.StartCoroutine(this._enclosing.monkeyPop(this.targetX, this.targetY, true));
					// The pop at the target and the red paint animation at its position start
					// together, and neither is awaited.
					this._enclosing.StartCoroutine(this._enclosing.paintAnimationBoss("red", this.targetObject.transform.position, 0));
					// arMap is indexed by row first, as arMap[y][x], and element 0 of a cell is
					// its type. The left neighbour is popped only when its type is below 10.
					if (this.targetX - 1 >= 0)
					{
						object left = (this._enclosing.arMap[this.targetY] as Array)[this.targetX - 1];
						if (!(left is Array))
						{
							left = RuntimeServices.Coerce(left, typeof(Array));
						}
						this.leftCell = (Array)left;
						this.cellType = RuntimeServices.UnboxInt32(this.leftCell[0]);
						if (this.cellType < 10)
						{
							this._enclosing.StartCoroutine(this._enclosing.monkeyPop(this.targetX - 1, this.targetY, true));
						}
					}
					// A 0.1 s pause separates the left pop from the right one.
					return this.Yield(3, new UnityEngine.WaitForSeconds(0.1f));
				}
				case 3:
				{
					// The right neighbour gets the same type check, bounded by widthMap instead of
					// 0.
					if (this.targetX + 1 < this._enclosing.widthMap)
					{
						object right = (this._enclosing.arMap[this.targetY] as Array)[this.targetX + 1];
						if (!(right is Array))
						{
							right = RuntimeServices.Coerce(right, typeof(Array));
						}
						this.rightCell = (Array)right;
						this.cellType = RuntimeServices.UnboxInt32(this.rightCell[0]);
						if (this.cellType < 10)
						{
							this._enclosing.StartCoroutine(this._enclosing.monkeyPop(this.targetX + 1, this.targetY, true));
						}
					}
					this._enclosing.main.clearData();
					this._enclosing.allDisable = false;
					this.YieldDefault(1);
					return false;
				}
				}
				return false;
			}
		}
	}
	[System.Serializable()]
	internal sealed partial class paintGenerator : Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction>
	{
		internal int lvl;
		internal bool isBossAttack;
		internal mapGenerator _enclosing;
		/// <summary>
		/// The arguments are kept so that every GetEnumerator call builds a new enumerator with the
		/// same level and attack flag.
		/// </summary>
		public paintGenerator(int lvl, bool isBossAttack, mapGenerator self_)
		{
			this.lvl = lvl;
			this.isBossAttack = isBossAttack;
			this._enclosing = self_;
		}
		public override System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> GetEnumerator()
		{
			return new mapGenerator.paintGenerator.paintEnumerator(this.lvl, this.isBossAttack, this._enclosing);
		}
		[System.Serializable()]
		internal sealed partial class paintEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator
		{
			internal Array waitlist;
			internal int iw;
			internal int ih;
			internal bool lPos;
			internal bool wPos;
			internal int i;
			internal int j;
			internal bool edgeLPos;
			internal bool edgeWPos;
			internal GameObject monkeyObj;
			internal Array waitlistDouble;
			internal Array stageOne;
			internal int iwJ;
			internal Array monkeyR;
			internal int monkeyNumber;
			internal int monkeyCaseV;
			internal Array stageTwo;
			internal Array stageThree;
			internal Array waitlistE;
			internal Array stageFour;
			internal Array monkeyE;
			internal Array stageFive;
			internal Array stageSix;
			internal Array monkeyLeft;
			internal Array monkeyUp;
			internal string stageName;
			internal GameObject mon;
			internal string left;
			internal Array currentWaitlist;
			internal int monkeyType;
			internal Vector3 monkeyPosition;
			internal Array waitlistM;
			internal GameObject monkeyO;
			internal int t;
			internal int s;
			internal GameObject monkeySelf;
			internal int lvl;
			internal bool isBossAttack;
			internal mapGenerator _enclosing;
			public paintEnumerator(int lvl, bool isBossAttack, mapGenerator self_)
			{
				this.lvl = lvl;
				this.isBossAttack = isBossAttack;
				this._enclosing = self_;
			}
			private System.Collections.IEnumerator steps;
			// Runs the live twin, paint(lvl, isBossAttack), one step per MoveNext.
			public override bool MoveNext()
			{
				// steps is created on the first MoveNext, so constructing the enumerator does not
				// start paint.
				if (this.steps == null)
					this.steps = this._enclosing.paint(this.lvl, this.isBossAttack);
				// The state number 2 is only recorded here. This MoveNext never switches on
				// _state, so resuming depends entirely on steps.
				if (this.steps.MoveNext())
					return this.Yield(2, (YieldInstruction)this.steps.Current);
				// Once steps is exhausted, the state becomes 1 and false is returned, which ends
				// the run.
				this.YieldDefault(1);
				return false;
			}
		}
	}
}
