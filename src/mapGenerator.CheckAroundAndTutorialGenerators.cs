/*
 * Three coroutine state machines drive a tile-matching board and its tutorial, all working through
 * fields of the owning mapGenerator. The first looks at the up to eight cells around one position,
 * puts the ones that may join a chain into the owner's possibility list, and can highlight their
 * tiles. The second moves the tutorial on by one phase: it resets chain counters, then either
 * starts the next step or ends the tutorial. The third passes along, one at a time, the values
 * from the owner's showTutorialStep enumerator. In each MoveNext, _state 1 means finished, higher
 * values resume after a yield, and any other value starts from the top.
 */
using UnityEngine;
using System.Collections;
public partial class mapGenerator : MonoBehaviour {

	internal sealed partial class checkAroundGenerator : Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction>
	{
		internal sealed partial class checkAroundEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator
		{
			public override bool MoveNext()
			{
				switch (_state) {
				case 1:
					return false;
				case 2:
					// When withAnimation is set, the clearPossibility coroutine finishes before the new list
					// is built. Otherwise the list is emptied at once.
					if (withAnimation)
					{
						return Yield(3, owner.StartCoroutine("clearPossibility"));
					}
					owner.arPossibility.Clear();
					break;
				case 3:
					break;
				default:
					// On the first call it waits one frame before touching the possibility list,
					// then resumes in case 2.
					return Yield(2, new WaitForEndOfFrame());
				}
				// A cell equal to 0 ends the scan, so the possibility list stays cleared.
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellAt(position.x, position.y), 0))
				{
					return false;
				}
				// An item is an array: [0] is its kind and [1] is the value that goes before the
				// kind in texture names.
				originCell = asArray(cellAt(position.x, position.y));
				originItem = owner.itemConversion(originCell);
				// The row above is read only when y > 0, and the column checks keep x inside
				// 0..widthMap-1. For example, at x = 0 all left-hand neighbours are skipped.
				if (position.y > 0)
				{
					if (position.x > 0)
					{
						prevRowLeftCell = asArray(cellAt(position.x - 1, position.y - 1));
						prevRowLeftItem = owner.itemConversion(prevRowLeftCell);
						if (canChain(prevRowLeftItem))
						{
							addPossibility(position.x - 1, position.y - 1, prevRowLeftItem);
						}
					}
					if (position.x < owner.widthMap - 1)
					{
						prevRowRightCell = asArray(cellAt(position.x + 1, position.y - 1));
						prevRowRightItem = owner.itemConversion(prevRowRightCell);
						if (canChain(prevRowRightItem))
						{
							addPossibility(position.x + 1, position.y - 1, prevRowRightItem);
						}
					}
					prevRowCell = asArray(cellAt(position.x, position.y - 1));
					prevRowItem = owner.itemConversion(prevRowCell);
					if (canChain(prevRowItem))
					{
						addPossibility(position.x, position.y - 1, prevRowItem);
					}
				}
				if (position.x > 0)
				{
					leftCell = asArray(cellAt(position.x - 1, position.y));
					leftItem = owner.itemConversion(leftCell);
					if (canChain(leftItem))
					{
						addPossibility(position.x - 1, position.y, leftItem);
					}
				}
				if (position.x < owner.widthMap - 1)
				{
					rightCell = asArray(cellAt(position.x + 1, position.y));
					rightItem = owner.itemConversion(rightCell);
					if (canChain(rightItem))
					{
						addPossibility(position.x + 1, position.y, rightItem);
					}
				}
				// The row below is read only when y < heightMap-1, so the bottom row looks up and
				// sideways only.
				if (position.y < owner.heightMap - 1)
				{
					if (position.x > 0)
					{
						nextRowLeftCell = asArray(cellAt(position.x - 1, position.y + 1));
						nextRowLeftItem = owner.itemConversion(nextRowLeftCell);
						if (canChain(nextRowLeftItem))
						{
							addPossibility(position.x - 1, position.y + 1, nextRowLeftItem);
						}
					}
					if (position.x < owner.widthMap - 1)
					{
						nextRowRightCell = asArray(cellAt(position.x + 1, position.y + 1));
						nextRowRightItem = owner.itemConversion(nextRowRightCell);
						if (canChain(nextRowRightItem))
						{
							addPossibility(position.x + 1, position.y + 1, nextRowRightItem);
						}
					}
					nextRowCell = asArray(cellAt(position.x, position.y + 1));
					nextRowItem = owner.itemConversion(nextRowCell);
					if (canChain(nextRowItem))
					{
						addPossibility(position.x, position.y + 1, nextRowItem);
					}
				}
				if (withAnimation)
				{
					// Each entry was built by addPossibility as a pair: [0] is the Vector2
					// position and [1] is the item array.
					for (possibilityIndex = 0; possibilityIndex < owner.arPossibility.length; possibilityIndex++)
					{
						possibility = asArray(owner.arPossibility[possibilityIndex]);
						possibilityPosition = (Vector2)possibility[0];
						possibilityItem = asArray(possibility[1]);
						tile = GameObject.FindWithTag(possibilityPosition.x + "_" + possibilityPosition.y);
						// Tiles are found by a tag of the form "x_y". Tiles with alpha 0.4 or
						// lower are neither pulsed nor given a light texture.
						if (tile != null && tile.GetComponent<GUITexture>().color.a > 0.4f)
						{
							tile.SendMessage("yoyo");
							lightTextureName = null;
							// Ordinary kinds get the name "[1]_[0]_light", so kind "k" with value
							// "c" gives "c_k_light". Bananabunch, dynamite and spray use just
							// "[0]_light", for example "spray_light".
							if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(possibilityItem[0], "bananabunch") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(possibilityItem[0], "dynamite") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(possibilityItem[0], "spray"))
							{
								lightTextureName = possibilityItem[1] + "_" + possibilityItem[0] + "_light";
							}
							else
							{
								lightTextureName = possibilityItem[0] + "_light";
							}
							tile.GetComponent<GUITexture>().texture = owner.obElement[lightTextureName] as Texture2D;
						}
					}
				}
				// Sets the finished state so that a later MoveNext returns false at once through
				// case 1.
				YieldDefault(1);
				return false;
			}

			/// <summary>
			/// arMap is indexed row first (y), then column (x). The float coordinates are cut to
			/// ints.
			/// </summary>
			private object cellAt(float x, float y)
			{
				return (owner.arMap[(int)y] as UnityScript.Lang.Array)[(int)x];
			}

			/// <summary>
			/// Values that are not already a UnityScript Array are converted through the Boo
			/// runtime before the cast.
			/// </summary>
			private static UnityScript.Lang.Array asArray(object value)
			{
				if (!(value is UnityScript.Lang.Array))
				{
					value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(UnityScript.Lang.Array));
				}
				return (UnityScript.Lang.Array)value;
			}

			/// <summary>
			/// shapeOrColor 0 matches on kind, 1 matches on [1], and 2 accepts either. With isSpray
			/// set, a monkey on either side joins. A bananabunch or spray neighbour always joins. A
			/// bananabunch or spray origin joins any neighbour except a monkey or dynamite.
			/// Example: shapeOrColor 1, with both [1] equal to "c" but different kinds, returns
			/// true.
			/// </summary>
			private bool canChain(UnityScript.Lang.Array neighbour)
			{
				bool neighbourIsMonkey = Boo.Lang.Runtime.RuntimeServices.EqualityOperator(neighbour[0], "monkey");
				bool neighbourIsDynamite = Boo.Lang.Runtime.RuntimeServices.EqualityOperator(neighbour[0], "dynamite");
				return Boo.Lang.Runtime.RuntimeServices.EqualityOperator(neighbour[0], originItem[0]) && (owner.shapeOrColor == 0 || owner.shapeOrColor == 2)
					|| Boo.Lang.Runtime.RuntimeServices.EqualityOperator(neighbour[1], originItem[1]) && (owner.shapeOrColor == 1 || owner.shapeOrColor == 2)
					|| Boo.Lang.Runtime.RuntimeServices.EqualityOperator(originItem[0], "monkey") && owner.isSpray
					|| neighbourIsMonkey && owner.isSpray
					|| Boo.Lang.Runtime.RuntimeServices.EqualityOperator(neighbour[0], "bananabunch")
					|| Boo.Lang.Runtime.RuntimeServices.EqualityOperator(neighbour[0], "spray")
					|| Boo.Lang.Runtime.RuntimeServices.EqualityOperator(originItem[0], "bananabunch") && !neighbourIsMonkey && !neighbourIsDynamite
					|| Boo.Lang.Runtime.RuntimeServices.EqualityOperator(originItem[0], "spray") && !neighbourIsMonkey && !neighbourIsDynamite;
			}

			/// <summary>
			/// Cells the owner reports as already in its destroy list are skipped. Each scan visits
			/// eight distinct positions, so one scan adds no duplicates.
			/// </summary>
			private void addPossibility(float x, float y, UnityScript.Lang.Array item)
			{
				if (!owner.checkIfInDestroyList((int)x, (int)y))
				{
					owner.arPossibility.Push((object)new object[]{new Vector2(x, y), item});
				}
			}
		}
	}
	[System.Serializable]
	internal sealed class tutoNextStepGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal mapGenerator self;

		public tutoNextStepGenerator(mapGenerator self_)
		{
			self = self_;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new tutoNextStepEnumerator(self);
		}

		[System.Serializable]
		internal sealed class tutoNextStepEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal GameObject arrows;


			internal Vector3 tapsTutoYPosi;

			internal mapGenerator self;

			public tutoNextStepEnumerator(mapGenerator self_)
			{
				self = self_;
			}

			/// <summary>
			/// The first call disables input and moves the tap prompt to y 1.2. It then removes any
			/// "arrow" object, advances tutoPhase, and resets the chain count and banana total
			/// before deciding what comes next.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state) {
				case 1:
					return false;
				case 2:
					Object.Destroy(self.currentBubble);
					break;
				case 3:
					self.monkeyRepellent = false;
					self.tutoPhase = 0;
					self.move = true;
					self.allDisable = false;
					return false;
				case 4:
					self.StartCoroutine(self.tutorial(string.Empty));
					YieldDefault(1);
					return false;
				default:
					self.allDisable = true;
					self.move = false;
					iTween.Stop(self.tapToContinue);
					tapsTutoYPosi = self.tapToContinue.transform.position;
					tapsTutoYPosi.y = 1.2f;
					self.tapToContinue.transform.position = tapsTutoYPosi;
					arrows = GameObject.Find("arrow");
					if (arrows)
					{
						Object.Destroy(arrows);
					}
					self.tutoPhase++;
					self.main.clearData();
					self.nbItemInChain = 0;
					self.main.totalBanana = 0;
					// The bubble slides out only when autoNextStep is not 1 and a bubble exists.
					// After 0.5 seconds, case 2 destroys it. A position other than "down" or "up"
					// leaves the bubble still, but it is destroyed anyway.
					if (self.autoNextStep != 1 && self.currentBubble != null)
					{
						if (self.popupTutoPosition == "down")
						{
							iTween.MoveTo(self.currentBubble, iTween.Hash("y", -0.2f, "easeType", "easeOutSine", "time", 0.3f));
						}
						else
						{
							if (self.popupTutoPosition == "up")
							{
								iTween.MoveTo(self.currentBubble, iTween.Hash("y", 1.15f, "easeType", "easeOutSine", "time", 0.3f));
							}
						}
						return Yield(2, new WaitForSeconds(0.5f));
					}
					break;
				}
				// The monkeyCheese tutorial ends at phase 4 whatever tutoLength is. Control comes
				// back at once and the start text is not shown.
				if (self.tutoPhase == 4 && self.currentTutoName == "monkeyCheese")
				{
					self.modeTutorial = false;
					self.move = true;
					self.allDisable = false;
					return false;
				}
				// While phases remain, the destroy list and monkey grid are emptied. After 0.5
				// seconds, case 4 starts the owner's tutorial coroutine with an empty string and
				// finishes.
				if (self.tutoPhase < self.tutoLength)
				{
					self.arDestroy.Clear();
					self.monkeyInGrid.Clear();
					return Yield(4, new WaitForSeconds(0.5f));
				}
				// Past the last phase, the tutorial name is cleared and the start text is told to
				// init. Only after the 3-second wait does case 3 give control back and reset
				// tutoPhase to 0.
				if (self.currentTutoName == "blast")
				{
					Object.Destroy(self.pointiller);
				}
				self.currentTutoName = string.Empty;
				self.modeTutorial = false;
				self.startText.gameObject.SendMessage("init");
				return Yield(3, new WaitForSeconds(3));
			}
		}
	}
	[System.Serializable]
	internal sealed partial class showTutorialStepGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal mapGenerator self_;

		public showTutorialStepGenerator(mapGenerator self_)
		{
			this.self_ = self_;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new showTutorialStepEnumerator(self_);
		}

		[System.Serializable]
		internal sealed partial class showTutorialStepEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal string ayh;

			internal Hashtable ayi;

			internal string ayj;

			internal string ayk;

			internal UnityScript.Lang.Array ayl;

			internal string aym;

			internal string ayn;

			internal string ayo;

			internal string ayp;

			internal string ayq;

			internal string ayr;

			internal string ays;

			internal float ayt;

			internal float ayu;

			internal Transform ayv;

			internal System.Collections.IEnumerator ayw;

			internal UnityScript.Lang.Array ayx;

			internal Hashtable ayy;

			internal int ayz;

			internal string aza;

			internal UnityScript.Lang.Array azb;

			internal string azc;

			internal string azd;

			internal GameObject aze;

			internal int azf;

			internal int azg;

			internal string azh;

			internal int azi;

			internal string azj;

			internal UnityScript.Lang.Array azk;

			internal string azl;

			internal string azm;

			internal int azn;

			internal int azo;

			internal GameObject azp;

			internal Vector3 azq;

			internal GameObject azr;

			internal GameObject azs;

			internal Transform azt;

			internal System.Collections.IEnumerator azu;

			internal mapGenerator self_;

			public showTutorialStepEnumerator(mapGenerator self_)
			{
				this.self_ = self_;
			}

			/// <summary>
			/// This stays null until the first MoveNext, so the owner's enumerator is created
			/// lazily, once per enumerator.
			/// </summary>
			private System.Collections.IEnumerator steps;

			// Runs the live twin, showTutorialStep(), one step per MoveNext.
			public override bool MoveNext()
			{
				if (steps == null)
					steps = self_.showTutorialStep();
				// Each inner value is passed on as Current with state 2. When the inner enumerator
				// runs out, this one finishes as well.
				if (steps.MoveNext())
					return Yield(2, steps.Current);
				YieldDefault(1);
				return false;
			}
		}
	}

}
