/*
 * Handles the chain of selected grid cells and the monkeys on the grid. The chain lives in the
 * shared arDestroy list, whose entries are arrays with x at index 0 and y at index 1, and
 * nbItemInChain is kept in step with its length by every method here except the disabled-dynamite
 * branch. A cell's GameObject is found by the tag "x_y", and the line drawn for chain entry i is
 * the object named "lineRenderer" plus i. Callers add to the chain, step back, cut it at an index
 * or fade its lines. The moveMonkey coroutine then makes monkeys in row 0 attack the heart.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class mapGenerator : MonoBehaviour
{
	public virtual void updateMonkeyAnimation()
	{
		// Every queued monkey gets animation 3 once, then the queue is emptied so the next call
		// starts fresh.
		for (int q = 0; q < monkeyToChange.length; q++)
		{
			object entry = monkeyToChange[q];
			if (!(entry is Array))
			{
				entry = RuntimeServices.Coerce(entry, typeof(Array));
			}
			Array monkey = (Array)entry;
			int x = RuntimeServices.UnboxInt32(monkey[0]);
			int y = RuntimeServices.UnboxInt32(monkey[1]);
			// The tag is built as x, an underscore, then y, so the monkey at x 3, y 5 is found by
			// the tag "3_5".
			GameObject obItem = GameObject.FindWithTag(RuntimeServices.op_Addition(RuntimeServices.op_Addition(x, "_"), y));
			obItem.BroadcastMessage("setAnimation", 3);
		}
		monkeyToChange.Clear();
	}

	public virtual IEnumerator moveMonkey()
	{
		for (int i = 0; i < monkeyInGrid.length; i++)
		{
			object entry = monkeyInGrid[i];
			if (!(entry is Array))
			{
				entry = RuntimeServices.Coerce(entry, typeof(Array));
			}
			Array currentMonkey = (Array)entry;
			// Index 2 of a monkey entry holds its remaining move count.
			int nbMove = RuntimeServices.UnboxInt32(currentMonkey[2]);
			int x = RuntimeServices.UnboxInt32(currentMonkey[0]);
			int y = RuntimeServices.UnboxInt32(currentMonkey[1]);
			GameObject obItem = GameObject.FindWithTag(RuntimeServices.op_Addition(RuntimeServices.op_Addition(x, "_"), y));
			// A monkey in row 0 that still has moves attacks: it tweens to the heart, shakes the
			// board, returns and takes life.
			if (y == 0 && nbMove >= 1)
			{
				obItem.BroadcastMessage("setAnimation", 1);
				// The start is saved in local space, which is why the return tween passes islocal
				// true.
				Vector3 oldPos = obItem.transform.localPosition;
				iTween.MoveTo(obItem, iTween.Hash(new object[]
				{
					"x", 
					this.heartObject.transform.position.x, 
					"y", 
					this.heartObject.transform.position.y, 
					"easeType", 
					"linear", 
					"time", 
					0.2f
				}));
				// The 0.25 s wait outlasts the 0.2 s tween, so the monkey reaches the heart before
				// the shake starts.
				yield return new WaitForSeconds(0.25f);
				iTween.ShakePosition(this.gameContainer, iTween.Hash(new object[]
				{
					"x", 
					0.02f, 
					"y", 
					0.02f, 
					"easeType", 
					"linear", 
					"time", 
					0.5f
				}));
				iTween.MoveTo(obItem, iTween.Hash(new object[]
				{
					"x", 
					oldPos.x, 
					"y", 
					oldPos.y, 
					"easeType", 
					"linear", 
					"islocal", 
					true, 
					"time", 
					0.2f
				}));
				this.hitByMonkey();
				if (!this.main.invulnerable)
				{
					if (this.hectorHere)
					{
						// With hectorHere a hit costs 2 instead of 1, and the clamp keeps life at
						// zero or above: pv 1 with hectorHere gives -1, stored as 0.
						this.pv -= 2;
					}
					else
					{
						this.pv--;
					}
					if (this.pv < 0)
					{
						this.pv = 0;
					}
					// Adding the empty string turns the number into text, and the shadow copies
					// the same text.
					this.txtLife.text = RuntimeServices.op_Addition(this.pv, string.Empty);
					this.txtLifeShadow.text = this.txtLife.text;
				}
				yield return new WaitForSeconds(0.4f);
			}
			else if (y == 0 && nbMove <= 0)
			{
				obItem.BroadcastMessage("setAnimation", 1);
				int rSound = UnityEngine.Random.Range(0, 2);
				if (rSound == 0)
				{
					this.playSound("angry1");
				}
				else
				{
					this.playSound("angry2");
				}
				// A row 0 monkey without moves plays an angry sound, and its entry is rewritten
				// with y 0 and move count 1, so the next moveMonkey pass takes the attack branch.
				monkeyInGrid[i] = new int[]
				{
					x, 
					0, 
					1
				};
			}
			else if (y > 0)
			{
				obItem.BroadcastMessage("setAnimation", 3);
			}
		}
	}

	/// <summary>
	/// Same steps as itemToDestroy: append the cell and return the new chain length, so a chain of
	/// 2 returns 3.
	/// </summary>
	public virtual int checkIfInDestroy(Array ar)
	{
		this.playSound("connect");
		this.arDestroy.Push(ar);
		this.nbItemInChain++;
		return this.nbItemInChain;
	}

	public virtual int itemToDestroy(Array ar)
	{
		this.playSound("connect");
		this.arDestroy.Push(ar);
		this.nbItemInChain++;
		return this.nbItemInChain;
	}

	public virtual void itemToDynamite(Array ar)
	{
		// Setting these flags before the blast lets the rest of the class know that a dynamite
		// destruction is under way.
		this.move = false;
		this.isDynamite = true;
		int x = RuntimeServices.UnboxInt32(ar[0]);
		int y = RuntimeServices.UnboxInt32(ar[1]);
		if (!this.dinamyteDisable)
		{
			this.playSound("explosion");
			iTween.ShakePosition(this.gameContainer, iTween.Hash(new object[]
			{
				"x", 
				0.03f, 
				"y", 
				0.03f, 
				"easeType", 
				"linear", 
				"islocal", 
				true, 
				"time", 
				0.5f
			}));
			// Adds the square of side 2 times areaDynamiteEffect plus 1, clipped to the map: area
			// 1 at (0,0) adds only the 4 cells from (0,0) to (1,1).
			for (int i = x - this.areaDynamiteEffect; i <= x + this.areaDynamiteEffect; i++)
			{
				for (int j = y - this.areaDynamiteEffect; j <= y + this.areaDynamiteEffect; j++)
				{
					if (i >= 0 && i < this.widthMap && j >= 0 && j < this.heightMap)
					{
						this.arDestroy.Push(new int[]
						{
							i, 
							j
						});
						this.nbItemInChain++;
					}
				}
			}
		}
		else
		{
			// Here only the dynamite cell is queued, and nbItemInChain is not increased.
			this.arDestroy.Push(new int[]
			{
				x, 
				y
			});
		}
		// destroyItem is started in both branches, after the dynamite count drops by one.
		this.dynamiteOnScreen--;
		this.StartCoroutine(this.destroyItem());
	}

	public virtual void monkeyAround()
	{
		for (int i = 0; i < monkeyInGrid.length; i++)
		{
			object entry = monkeyInGrid[i];
			if (!(entry is Array))
			{
				entry = RuntimeServices.Coerce(entry, typeof(Array));
			}
			Array monkey = (Array)entry;
			int x = RuntimeServices.UnboxInt32(monkey[0]);
			int y = RuntimeServices.UnboxInt32(monkey[1]);
			// Scans the 3x3 block around the monkey, its own cell included. If any of those cells
			// is in arDestroy, the monkey's own three-element entry is appended.
			for (int j = x - 1; j <= x + 1; j++)
			{
				for (int k = y - 1; k <= y + 1; k++)
				{
					if (j >= 0 && j < this.widthMap && k >= 0 && k < this.heightMap)
					{
						for (int l = 0; l < arDestroy.length; l++)
						{
							object destroyEntry = arDestroy[l];
							if (!(destroyEntry is Array))
							{
								destroyEntry = RuntimeServices.Coerce(destroyEntry, typeof(Array));
							}
							Array item = (Array)destroyEntry;
							int itemX = RuntimeServices.UnboxInt32(item[0]);
							int itemY = RuntimeServices.UnboxInt32(item[1]);
							if (itemX == j && itemY == k)
							{
								// The membership test stops a monkey that touches several chained
								// cells from being pushed more than once, even though the list
								// grows during the loop.
								if (!this.checkIfInDestroyList(x, y))
								{
									this.arDestroy.Push(monkey);
									this.nbItemInChain++;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns a [type, variant, extra] entry into a [name, sub-name, extra] entry. Types below 10
	/// look up colorName and itemName, type 10 keeps the numeric variant, and types 11 to 13 use
	/// fixed names. Above 13, slots 0 and 1 are left unset.
	/// </summary>
	public virtual Array itemConversion(Array item)
	{
		Array converted = new Array(2);
		int type = RuntimeServices.UnboxInt32(item[0]);
		int variant = RuntimeServices.UnboxInt32(item[1]);
		int extra = RuntimeServices.UnboxInt32(item[2]);
		if (type < 10)
		{
			converted[0] = this.colorName[type];
			converted[1] = this.itemName[variant];
		}
		else
		{
			if (type == 10)
			{
				converted[0] = "monkey";
				converted[1] = variant;
			}
			else
			{
				if (type == 11)
				{
					converted[0] = "bananabunch";
					converted[1] = string.Empty;
				}
				else
				{
					if (type == 12)
					{
						converted[0] = "dynamite";
						converted[1] = "dyn";
					}
					else
					{
						if (type == 13)
						{
							converted[0] = "spray";
							converted[1] = string.Empty;
						}
					}
				}
			}
		}
		converted[2] = extra;
		return converted;
	}

	public virtual bool checkIfLastDestroy(int x, int y)
	{
		bool result;
		// Compares with the second-to-last entry, so arDestroy needs at least two items. For chain
		// (1,1),(1,2), a move to (1,1) pops (1,2) and shrinks the count.
		if (RuntimeServices.EqualityOperator((arDestroy[arDestroy.length - 2] as Array)[0], x) && RuntimeServices.EqualityOperator((arDestroy[arDestroy.length - 2] as Array)[1], y))
		{
			arDestroy.pop();
			this.playSound("connectBack");
			this.nbItemInChain--;
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public virtual bool checkIfInDestroyList(int x, int y)
	{
		for (int i = 0; i < arDestroy.length; i++)
		{
			// A linear search that matches on coordinates only.
			if (RuntimeServices.EqualityOperator((arDestroy[i] as Array)[0], x) && RuntimeServices.EqualityOperator((arDestroy[i] as Array)[1], y))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Cuts the chain after index id, destroys the lines of the removed entries and counts the wild
	/// loot among them. With length 5 and id 1, entries 2 to 4 go and nbItemInChain becomes 2.
	/// </summary>
	public virtual int updateArDestroy(int id)
	{
		int wildCount = 0;
		for (int i = id + 1; i < arDestroy.length; i++)
		{
			GameObject line = GameObject.Find(RuntimeServices.op_Addition("lineRenderer", i));
			object entry = arDestroy[i];
			if (!(entry is Array))
			{
				entry = RuntimeServices.Coerce(entry, typeof(Array));
			}
			Array item = (Array)entry;
			if (this.itsAWildLoot(RuntimeServices.UnboxInt32(item[0]), RuntimeServices.UnboxInt32(item[1])))
			{
				wildCount++;
			}
			if (line != null)
			{
				global::UnityEngine.Object.Destroy(line);
			}
		}
		arDestroy.Splice(id + 1, arDestroy.length - (id + 1));
		this.nbItemInChain = id + 1;
		return wildCount;
	}

	public virtual IEnumerator updateFadeLine(int id)
	{
		// Stops the tweens on lines faded earlier and restores them to full opacity.
		for (int i = 0; i < this.main.lineFaded.length; i++)
		{
			object entry = this.main.lineFaded[i];
			if (!(entry is GameObject))
			{
				entry = RuntimeServices.Coerce(entry, typeof(GameObject));
			}
			GameObject obToFade = (GameObject)entry;
			iTween.Stop(obToFade);
			Color color = obToFade.GetComponent<Renderer>().material.color;
			color.a = 1f;
			obToFade.GetComponent<Renderer>().material.color = color;
		}
		// Waits one fixed update before clearing the faded list and gathering lines past id into
		// it.
		yield return new WaitForFixedUpdate();
		this.main.lineFaded.Clear();
		for (int j = id + 1; j < this.arDestroy.length; j++)
		{
			GameObject lineToDestroy = GameObject.Find(RuntimeServices.op_Addition("lineRenderer", j));
			if (lineToDestroy != null)
			{
				this.main.lineFaded.Push(lineToDestroy);
			}
		}
	}

	public virtual void fadeLine(int id)
	{
		// Unlike updateFadeLine, this only collects the lines past id; nothing is tweened or
		// restored.
		this.main.lineFaded.Clear();
		for (int i = id + 1; i < arDestroy.length; i++)
		{
			GameObject line = GameObject.Find(RuntimeServices.op_Addition("lineRenderer", i));
			if (line != null)
			{
				this.main.lineFaded.Push(line);
			}
		}
	}

	/// <summary>
	/// Same search as checkIfInDestroyList, but it returns the chain index, or -1 when the cell is
	/// absent.
	/// </summary>
	public virtual int checkIfInDestroyListWithID(int x, int y)
	{
		for (int i = 0; i < arDestroy.length; i++)
		{
			if (RuntimeServices.EqualityOperator((arDestroy[i] as Array)[0], x) && RuntimeServices.EqualityOperator((arDestroy[i] as Array)[1], y))
			{
				return i;
			}
		}
		return -1;
	}
}
