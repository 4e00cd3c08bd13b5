/*
 * Runs the board's turn cycle: each row of arMap holds, per cell, either 0 for empty or an Array
 * whose first entry is an item code, and each cell's scene object is found by the tag "x_y".
 * Handlers such as objectToDestroy, monkeyToDestroy, killAllMonkey and clearBananaBunch push [x,
 * y] entries into arDestroy and start destroyItem, which scores and empties those cells and then
 * starts fallDown. addElement refills empty cells with new codes. Tutorial checks read the counts
 * in tutoKillingList and cancel a chain that falls short by resetting the shared chain state.
 * Other methods scan the grid for remaining moves or special items, animate hearts, and handle
 * teardown and fades.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

public partial class mapGenerator : MonoBehaviour
{
	public virtual void messageChain(int id)
	{
		// The id first selects a text key in paramManager.tabMessage; the key is localized, and
		// the same id is passed on to the message coroutine.
		string str = ((string)(paramManager.tabMessage[id]));
		string messageChainAt = ((string)(locaManager.getTextLocalized(str)));
		StartCoroutine(scMessage.init(messageChainAt, id));
	}
	
	
	/// <summary>
	/// One draw for a refilled cell over the drop rates read in XMLdata, as weights: "monkey",
	/// "bananabunch", "dynamite" or "cheese" (the spray). A monkey draw while maxMonkeyInGrid
	/// monkeys are in the grid's list gives a plain "piece".
	/// </summary>
	public virtual string dropRate()
	{
		// The float overload of Random.Range includes both ends, so r lies in [0, total]. With
		// weights 2, 1, 1, 1, a draw of 2.5 passes the monkey test, fails it, and lands in the
		// banana-bunch band [2, 3).
		float r = Random.Range(0f, dropRateMonkey + dropRateBananaBunch + dropRateDynamite + dropRateCheese);
		if (r < dropRateMonkey)
			return monkeyInGrid.length < maxMonkeyInGrid ? "monkey" : "piece";
		if (r < dropRateMonkey + dropRateBananaBunch)
			return "bananabunch";
		if (r < dropRateMonkey + dropRateBananaBunch + dropRateDynamite)
			return "dynamite";
		// This is the last band, including r equal to the full total.
		return "cheese";
	}
	
	
	public virtual IEnumerator addElement()
	{
		// In tutorial mode endReloadGrid is left as it was.
		if (!modeTutorial) { endReloadGrid = false; }
		int noElementPossible;
		for (int j=0;j<heightMap;j++)
		{
			for (int i=0;i<widthMap;i++)
			{
				
				if (arMap[j] is Array jArr) {
					// Only cells holding a plain int are refilled. Cells that already hold an item
					// Array are left untouched.
					if (jArr[i] is int ) 
					{
						
						int ri = (moveScript.random(0, 101));
						// About 80 of the 101 rolls put an item in the cell. Every other empty
						// cell is set to 0 and stays empty.
						if (ri<80)
						{
							
							
							noElementPossible = (moveScript.random(10, 12));
							if (modeTutorial)
							{
								if (currentTutoName=="dynamik")
								{
									noElementPossible = (moveScript.random(10, 11));
								}
								if (currentTutoName=="bunch")
								{
									noElementPossible = (moveScript.random(10, 11));
								}
								if (currentTutoName=="monkey" || currentTutoName=="spray")
								{
									// Three of the four entries are 10, so a uniform pick over
									// this list weights the result toward 10.
									List<object> arrRand = new List<object>();
									arrRand.Add(10);
									arrRand.Add(10);
									arrRand.Add(10);
									arrRand.Add(11);
									noElementPossible = (int)arrRand[moveScript.random(0, arrRand.Count)];
								}
								if (currentTutoName=="longestLine" || currentTutoName=="monkey2")
								{
									noElementPossible = (moveScript.random(10, 10));
								}
								if (currentTutoName=="manuel")
								{
									int ri2 = (moveScript.random(0, 101));
									///////Dynamik
									int tutoNbKilling = int.Parse(((string)(tutoKillingList[0])));
									int tutoNbShape = int.Parse(((string)(tutoKillingList[1])));
									// The bands run on one roll. If a band's extra test fails, the
									// roll does not satisfy any later band's range and falls
									// through to the default draw.
									if (ri2<35 && nbItemInChain>=6 && !isDynamite && tutoNbKilling>=20)
									{
										noElementPossible = (moveScript.random(12, 13));
									}
									else if (ri2>=35 && ri2<65 && !isDynamite && tutoNbShape>0)
									{
										noElementPossible = UnityEngine.Random.Range(10, 13);
									}
									else if (ri2>=65 && ri2<70 && !isDynamite && !isChainCombo)
									{
										noElementPossible = (moveScript.random(12, 13));
									}
									
									else 
									{
										noElementPossible = (moveScript.random(10, 12));
									}
								}
								if (currentTutoName=="swig")
								{
									int ri3 = (moveScript.random(0, 101));
									if (ri3<5)
									{
										noElementPossible = (moveScript.random(11, 12));
									}	
									else 
									{
										noElementPossible = (moveScript.random(10, 13));
									}
								}
								if (currentTutoName == "blast") {
									int ri3 = (moveScript.random(0, 101));
									if (ri3 < 5) {
										noElementPossible = (moveScript.random(11, 12));
									} else {
										noElementPossible = (moveScript.random(10, 11));
									}
								}
							}
							else// mode normal
							{
								
								
								// One roll from 0 to 100 chooses a band: below 6, 6 to 15, 16 to
								// 20, 21 to 23, or the default. For example, a roll of 3 with
								// nbItemInChain of 4 fails the first band's chain test, matches no
								// other range, and takes the default draw.
								int ri2 = (moveScript.random(0, 101));
								///////Dynamik
								if (ri2<6 && nbItemInChain>=6 && !isDynamite)
								{
									noElementPossible = (moveScript.random(12, 13));
								}
								///////Monkey
								else if (ri2>=6 && ri2<16 && !isDynamite)
								{
									// Unity's integer Random.Range excludes its maximum, so this
									// yields 10, 11 or 12.
									noElementPossible = UnityEngine.Random.Range(10, 13);
								}
								///////Combo
								else if (ri2>=16 && ri2<21 && !isDynamite && !isChainCombo)
								{
									noElementPossible = (moveScript.random(12, 13));
								}
								///////Objet Rare
								else if (ri2>=21 && ri2<24 && !isDynamite)
								{
									noElementPossible = (moveScript.random(13, 15));
								}
								else 
								{
									noElementPossible = (moveScript.random(10, 12));
								}
							}
							
							
							// The top-left 2×2 corner always gets code 0.
							if (j<=1 && i<=1) { noElementPossible = 0; }
							// Row 0 skips this neighbourhood check.
							if (j>0) { checkArounditem(new Vector2(i, j), noElementPossible); }
							///////////////// mode Boss Pirate quand il est chargé:quand il arrive, on pioche des bananeraines dans le coup.
							if (isBossAction)
							{
								// During a boss action, a 25 in 101 roll overrides the chosen code
								// with 0.
								int riBoss = (moveScript.random(0, 101));
								if (riBoss<25)
								{
									noElementPossible = 0;
								}
							}
							// Yielding once per filled cell spreads the refill over several
							// frames.
							yield return 0;
							
							// Each filled cell becomes a fresh Array whose first entry is the
							// code. This is the shape that destroyItem and the grid scans read
							// back through index 0.
							Array newElement = new Array();
							newElement.Push(noElementPossible);
							jArr[i] = newElement;
							
						}
						else
						{
							
							jArr[i] = 0;
							
						}
					}
				}
			}
		}
		
		// "blockMouse" is sent to fondu only after the whole grid pass has finished and a further
		// 0.2 seconds have passed.
		yield return new WaitForSeconds(0.2f);
		fondu.SendMessage("blockMouse");
	}
	
	
	
	public virtual int setMultiplier(int nb)
	{
		// The bands are 0 to 4 → 0, 5 to 9 → 2, 10 to 14 → 3, 15 to 19 → 4, 20 to 24 → 5, and 25
		// or more → 10. For example, 12 gives 3, and any negative count gives 0.
		if (nb>=5 && nb<10)
		{
			return 2;
		}
		else if (nb>=10 && nb<15)
		{
			return 3;
		}
		else if (nb>=15 && nb<20)
		{
			return 4;
		}
		else if (nb>=20 && nb<25)
		{
			return 5;
		}
		else if (nb>=25)
		{
			return 10;
		}
		else 
		{
			return 0;
		}
	}
	
	
	public virtual void printAr()
	{
		for (int k=0; k<heightMap; k++)
		{
			print(arMap[k] + "\n");
		}
	}
	
	
	public virtual bool checkIfTutoComplete()
	{
		if (modeTutorial)
		{
			// Only the "manuel" tutorial mode is checked, and never the "blast" lesson. Every
			// other case returns false without changing state.
			if (tutoMode=="manuel" && currentTutoName!="blast")
			{
				
				if (!(tutoKillingList==null))
				{
					if (tutoKillingList.length > 0)
					{
						string strNbItem = ((string)(tutoKillingList[0]));
						string strNbShape = ((string)(tutoKillingList[1]));
						string strNbColor = ((string)(tutoKillingList[2]));
						
						int tutoNbKilling = int.Parse(strNbItem);
						int tutoNbShape = int.Parse(strNbShape);
						int tutoNbColor = int.Parse(strNbColor);
						
						// With no shape or colour goal, only the chain length matters.
						if (tutoNbShape==0 && tutoNbColor==0)
						{
							if (arDestroy.length < tutoNbKilling)
							{
								///cancel chaine
								if ((tutoNbKilling == 100) && isMonkey)
								{
									
									return true;
								}
								// Cancelling resets the banana total, the chain count and the
								// queued cells, then plays the cancel sound and sets move to true
								// again.
								main.totalBanana = 0;
								this.nbItemInChain = 0;
								arDestroy.Clear();
								this.clearPossibility();
								this.playSound("connectCancel");
								this.move = true;
								
								return false;
								
							}
							else
							{
								
								return true;
							}
						}
						else
						{
							
							
							// The "color" and "shape" keys are counters. Each distinct colour or
							// type seen is added as its own key, so repeats are not counted again.
							Hashtable hashTuto = new Hashtable();
							hashTuto.Add("color", 0);
							hashTuto.Add("shape", 0);
							
							int monColor=0;
							int monShape=0;
							
							for(int z=0; z<arDestroy.length; z++)
							{
								Array currentPos = toArray(arDestroy[z]);
								
								// Each queued cell must still have a tagged scene object with an
								// elementScript, or this lookup fails.
								GameObject currentItem = GameObject.FindWithTag(currentPos[0]+"_"+currentPos[1]);
								elementScript currentScript = ((elementScript)(currentItem.GetComponent(typeof(elementScript))));
								
								//////////// PArties couleur
								if (!hashTuto.Contains(currentScript.myColor))
								{
									hashTuto.Add(currentScript.myColor, 0);
									monColor = (int)hashTuto["color"];
									hashTuto["color"] = monColor+1;
								}
								
								
								//////////// partie Shape
								if (!hashTuto.Contains(currentScript.myType))
								{
									hashTuto.Add(currentScript.myType, 0);
									monShape = (int)hashTuto["shape"];
									hashTuto["shape"] = monShape+1;
								}
							
							}
							
							monColor = (int)hashTuto["color"];
							monShape = (int)hashTuto["shape"];
							
							
							
							
							// For example, a chain of red diamond, red coconut and blue diamond
							// counts 2 colours and 2 shapes, which meets a goal of 2 shapes and 1
							// colour.
							if (monShape >= tutoNbShape && monColor >= tutoNbColor)
							{
								return true;
							}
							else
							{
								main.totalBanana = 0;
								this.nbItemInChain = 0;
								arDestroy.Clear();
								this.clearPossibility();
								this.playSound("connectCancel");
								this.move = true;
								return false;
							}
							
						} 
					}
					else 
					{
						return false;
					}
				}
				else 
				{
					return false;
				}
			}
			else
			{
				return false;
			}		
		}
		else
		{
			return false;
		}
		
		
		
	}
	
	
	public virtual IEnumerator destroyItem()
	{
		
		endReloadGrid = false;
		
		int nbItemDestroy=0;
		// The chain size is kept in nbItemInLastChain before the live counter is reset for the
		// next chain.
		nbItemInLastChain = nbItemInChain;
		nbItemInChain = 0;
		move = false;
		
		
		
		
		
		// check if Check tuto
		if (modeTutorial)
		{
			if (tutoMode=="manuel")
			{
				string strNbItem = ((string)(tutoKillingList[0]));
				string strNbShape = ((string)(tutoKillingList[1]));
				string strNbColor = ((string)(tutoKillingList[2]));
				
				int tutoNbKilling = int.Parse(strNbItem);
				int tutoNbShape = int.Parse(strNbShape);
				int tutoNbColor = int.Parse(strNbColor);
				
				// Here a goal of 100 or more, or any shape or colour goal, never cancels the
				// chain. Otherwise the chain is cancelled before anything is destroyed, and the
				// coroutine ends.
				if (arDestroy.length < tutoNbKilling && tutoNbShape==0 && tutoNbColor==0 && tutoNbKilling < 100)
				{
					///cancel chaine
					main.totalBanana = 0;
					this.nbItemInChain = 0;
					arDestroy.Clear();
					this.clearPossibility();
					this.playSound("connectCancel");
					this.move = true;
					yield break;
				}
				else
				{
					
					gameContainer.BroadcastMessage("fadeMe", false);
					
				}
				
			}
		}
		
		
		Hashtable hashDestroyedItemShape = new Hashtable();
		Hashtable hashDestroyedItemColor = new Hashtable();
		bool wildlootOnChain = false;
		bool cheeseOnChain = false;
		int nbMonkeyInChain = 0;
		
		bool bonusDestroyWithDynamite=false;
		
		// A short chain still goes ahead when a monkey, dynamite, steal or boss action started it.
		// Nothing is destroyed once dead is set.
		if ((arDestroy.length>=minChainLength || isMonkey || isDynamite || isStole || isBossAction) && !dead)
		{
			clearPossibility();
			
			if (isMonkey) { monkeyOnScreen--; }
			
			///////////////   Comptage xp
			if (arDestroy.length > 3)
			{
				xpWin += matchXP;
			}
			for (int i=0;i<arDestroy.length;i++)
			{
				bool dontDestroyIt = false;
				if (dead)
				{
					break;
				}
				// The count rises before the empty-cell check, so a queued cell that is already 0
				// still counts toward the record length and the full-clear test.
				nbItemDestroy++;
				
				Array dataOb = toArray(arDestroy[i]);
				int xLine = ((int)(dataOb[0]));
				int yLine = ((int)(dataOb[1]));
				
				if (!object.Equals(((Array)(arMap[yLine]))[xLine], 0))
				{
					Array item = (Array)(((Array)(arMap[yLine]))[xLine]);
					int itemCode = ((int)(item[0]));
					
					GameObject ob = GameObject.FindWithTag((xLine)+"_"+(yLine));
					
					if (isChainCombo)
					{
						// In combo mode, every destroyed cell also triggers a banana rain at its
						// position.
						bananaRain(1, new Vector2(ob.transform.position.x, ob.transform.position.y), true);
					}
					
					
					
					// if not a monkey or a banana object
					if (itemCode<10)
					{
						
						Array arItem = itemConversion(item);
						
						
						// The key is built from itemConversion's entries [1] and [0] joined by an
						// underscore. itemInChain must already hold an int for that key, or the
						// unboxing cast fails.
						string destroyedItem = arItem[1] + "_" + arItem[0];
						
						updateCondition(destroyedItem, new Vector2(ob.transform.position.x, ob.transform.position.y));
						
						int nbDestroy = ((int)(itemInChain[destroyedItem]));
						
						nbDestroy++;
						
						itemInChain[destroyedItem] = nbDestroy;
						
						
						if (!hashDestroyedItemShape.ContainsKey(arItem[1]))
						{
							hashDestroyedItemShape.Add(arItem[1], 1);
						}
						else
						{
							int shapeCount = ((int)(hashDestroyedItemShape[arItem[1]]));
							shapeCount++;
							hashDestroyedItemShape[arItem[1]] = shapeCount;
						}
						
						if (!hashDestroyedItemColor.ContainsKey(arItem[0]))
						{
							hashDestroyedItemColor.Add(arItem[0], 1);
						}
						else
						{
							int colorCount = ((int)(hashDestroyedItemColor[arItem[0]]));
							colorCount++;
							hashDestroyedItemColor[arItem[0]] = colorCount;
						}
						// Each regular item adds main.elementScore to this turn's score.
						scoreForThisTurn = scoreForThisTurn + main.elementScore;
						
					}
					///// if a monkey
					else if (itemCode==10)
					{
						for (int j=0;j<monkeyInGrid.length;j++)
						{
							Array currentMonkey = toArray(monkeyInGrid[j]);
							
							// The monkey's entry in monkeyInGrid is matched by coordinates and
							// removed from the list.
							if ((xLine == ((int)(currentMonkey[0]))) && (yLine == ((int)(currentMonkey[1]))))
							{
								if (isSpray)
								{
									// Under spray, a monkey is removed only when cheeseDisable is
									// off. Otherwise it stays on the grid and plays animation 4.
									if (!cheeseDisable)
									{
										nbMonkeyInChain++;
										monkeyOnScreen--;
										totalMonkeyKill ++;
										if (monkeyOnScreen<0) { monkeyOnScreen=0; }
										monkeyInGrid.Splice(j, 1);
									}
									else
									{
										dontDestroyIt = true;
										ob.BroadcastMessage("setAnimation", 4);
									}
								}
								else
								{
									monkeyOnScreen--;
									totalMonkeyKill ++;
									
									if (monkeyOnScreen<0) { monkeyOnScreen=0; }
									
									monkeyInGrid.Splice(j, 1);
									
								}
								
								
								// totalMonkeyKill/2 is integer division done before the float
								// conversion, so 5 kills give 2. Fewer than 2 kills give 0, which
								// the next line raises to 1.
								float incScoreMonkey = totalMonkeyKill/2;
								if (!(incScoreMonkey>=1)) {incScoreMonkey=1;}
								
								// killAllMonkey sets isAllMonkeyKill, which suppresses this
								// per-monkey score and XP.
								if (!isAllMonkeyKill) {
									
									scoreForThisTurn = (int)(scoreForThisTurn + Mathf.Floor(monkeyPoint * incScoreMonkey));
									xpWin += monkeyXP;
								}
								
								
							}
							
						}
					}
						///// if a wildLoot
					else if (itemCode==11)
					{
						bunchOnScreen--;
						wildlootOnChain = true;
						// Removing a bunch or spray as part of a dynamite action sets
						// bonusDestroyWithDynamite.
						if (isDynamite) {
							bonusDestroyWithDynamite = true;
						}
					}
					
					//explose
					else if (itemCode==12)
					{
						// explosion
						if (!dinamyteDisable)
						{
							Vector3 posShinyEffect = ob.transform.position;
							// The explosion is placed 10 units further along z than the item.
							posShinyEffect.z = posShinyEffect.z + 10;
							
							GameObject shinyEffect = Instantiate(explosion, posShinyEffect, Quaternion.identity);
						}
						
					}
					
					///// if a spray
					else if (itemCode==13)
					{
						sprayOnScreen--;
						cheeseOnChain = true;
						if (isDynamite) {
							bonusDestroyWithDynamite = true;
						}
					}
					
					
					if (!dontDestroyIt)
					{
						
						((Array)(arMap[yLine]))[xLine] = 0;
						
						if (ob)
						{
							
							if (isBossAction) { fx_bossAttack(ob.transform.position); }
							
							
							// Non-monkey items turn into a banana loaded from a resource path that
							// depends on prefixResolution. Monkeys and every item hit in a boss
							// action get "die" instead.
							if (itemCode != 10 && !isBossAction) ob.SendMessage("transformInBanana", ("Items" + prefixResolution + "/bananaloot"));
							else ob.SendMessage("die");
						}
						
					}
				}
				
				// Each queued entry waits 0.04 seconds, so long chains take visibly longer.
				yield return new WaitForSeconds(0.04f);
			}
			
			
			// The stored longest-line record is updated and reported only outside tutorials, when
			// no pirate is present, and only for chains that beat it.
			if ((nbItemDestroy >= minChainLength) && !modeTutorial && nbItemDestroy > PlayerPrefs.GetInt("longestline") && !pirateHere)
			{
				PlayerPrefs.SetInt("longestline", nbItemDestroy);
				StartCoroutine(HFmanager.reportLine(nbItemDestroy));
			}
			
			
			// Reaching the grid's cell count counts as a full clear. The launchBalloon coroutine
			// is awaited, followed by a 2-second pause, before the grid falls.
			if (nbItemDestroy >= (heightMap * widthMap))
			{
				allCleared ++;
				
				if (boatGoBack) { currentPirateTurn++; }
				
				if (hashDestroyedItemColor.Count >= 3)
				{
					hashDestroyedItemColor.Clear();
				}
				
				yield return StartCoroutine("launchBalloon");
				yield return new WaitForSeconds(2.0f);
				
				
				
				
			}
			// Short chains in the first three levels start the help bubble.
			if (nbItemDestroy<10 && !isMonkey && !modeTutorial)
			{
				if (nameLevel=="lvl1" || nameLevel=="lvl2" || nameLevel=="lvl3")
				{
					StartCoroutine(main.showBulleAide());
				}
			}
			if (pirateHere && !isBossAction)
			{
				updateRewardItem();
			}
			
			
			
			if (hashDestroyedItemShape.Contains("diamond"))
			{
				int nbInHashDiamond = ((int)(hashDestroyedItemShape["diamond"]));
				if (nbInHashDiamond >= 5)
				{
					hashDestroyedItemShape.Clear();
				}
			}
			if (hashDestroyedItemShape.Contains("coconut"))
			{
				int nbInHashCoconut = ((int)(hashDestroyedItemShape["coconut"]));
				if (nbInHashCoconut >= 6)
				{
					hashDestroyedItemShape.Clear();
				}
			}
			
			if (!dead)
			{
				yield return new WaitForEndOfFrame();
				// fallDown starts one frame end later, and only if the player is not dead.
				StartCoroutine(fallDown());
			}
			
		}
		else
		{
			// A rejected chain plays the cancel sound and sets move to true again. Its queued
			// cells are dropped by the clear below.
			clearPossibility();
			this.playSound("connectCancel");
			this.move = true;
		}
		
		// Every path except the tutorial cancel reaches this clear; that cancel empties arDestroy
		// itself before it stops.
		arDestroy.Clear();
	}
	
	
	public virtual IEnumerator noMoreMove()
	{
		bool possible = false;
		for (int a=0; a<heightMap; a++)
		{
			for(int b=0;b<widthMap;b++)
			{
				// Empty cells and monkeys (code 10) are never used as the start of a move.
				if (!object.Equals(((Array)(arMap[a]))[b], 0))
				{
					if (!object.Equals(((Array)(((Array)(arMap[a]))[b]))[0], 10))
					{
						// checkAround fills arPossibility with entries whose first element is a
						// matching cell's Vector2.
						yield return StartCoroutine(checkAround(new Vector2(b, a), false));
						
						if (arPossibility.length > 0)
						{
							// The neighbour list is copied and arPossibility is cleared, because
							// the nested checkAround below fills arPossibility again.
							Array arPossible = new Array();
							for (int z=0; z<arPossibility.length; z++)
							{
								arPossible.Push(arPossibility[z]);
							}
							arPossibility.Clear();
							
							for (int i=0;i<arPossible.length;i++)
							{
								Array arDataItem = toArray(arPossible[i]);
								Vector2 itemMatch = (Vector2)(arDataItem[0]);
								
								yield return StartCoroutine(checkAround(itemMatch, false));
								
								if (arPossibility.length > 0)
								{
									for (int j=0;j<arPossibility.length;j++)
									{
										Array arDataItem2 = toArray(arPossibility[j]);
										Vector2 itemMatch2 = (Vector2)(arDataItem2[0]);
										
										// A neighbour of a neighbour that is not the starting cell
										// means three linked cells exist.
										if ((itemMatch2.x != b) || (itemMatch2.y != a))
										{
											// Setting every loop index to its limit, together with
											// the break, ends all the loops at once.
											a = heightMap;
											b = widthMap;
											i = arPossible.length;
											possible = true;
											break;
										}
									}
								}
							}
						}
					}
					
					
					
				}
			}
			// movePossible is rewritten after every row. It ends false only when the last row
			// finishes with no match found.
			if (!possible && a == heightMap - 1)
			{
				movePossible = false;
			}
			else
			{
				movePossible = true;
			}
		}
	}
	
	
	public virtual void objectToDestroy(Array ar)
	{
		
		move = false;
		// Each call queues one [x, y] entry and starts a separate destroyItem coroutine.
		arDestroy.Push(ar);
		
		StartCoroutine(destroyItem());
	}
	
	public virtual void monkeyToDestroy(Array ar)
	{
		move = false;
		arDestroy.Push(ar);
		isMonkey = true;
		
		// mode normal
		if (!modeTutorial)
		{
			nbMonkeyKillInGame++;
			StartCoroutine(destroyItem());
		}
		else // mode tuto
		{
			// In the tutorial the entry stays queued and main.clearAction runs instead of
			// destroyItem.
			StartCoroutine(main.clearAction());
			
		}
		
	}
	
	
	
	public virtual IEnumerator setLife()
	{
		// The heart objects are named heart1 to heart3.
		for (int i=1; i<4;i++)
		{
			
			GameObject lifeOb = GameObject.Find("heart" + i);
			
			Vector3 originalSize = lifeOb.transform.localScale;
			
			// Hearts with an index up to life show emptyHeart.
			if (i <= life)
			{
				
				lifeOb.GetComponent<GUITexture>().texture = emptyHeart;
			}
			else
			{
				// Only the first heart above life that is not already showing heart is animated,
				// because of the break below. It is moved to z 3002 and scaled by 4, tweened back
				// down over 0.2 seconds, then set to z 2998 at its original scale.
				if (lifeOb.GetComponent<GUITexture>().texture != heart)
				{
					
					lifeOb.GetComponent<GUITexture>().texture = heart;
					
					Vector3 tempPos = new Vector3(0,0,0);
					tempPos = lifeOb.transform.localPosition;
					tempPos.z = 3002;
					lifeOb.transform.localPosition = tempPos;
					
					Vector3 tempScale = new Vector3(0,0,0);
					tempScale = lifeOb.transform.localScale;
					tempScale.x = lifeOb.transform.localScale.x * 4;
					lifeOb.transform.localScale = tempScale;
					tempScale.y = lifeOb.transform.localScale.y * 4;
					lifeOb.transform.localScale = tempScale;
					
					iTween.ScaleTo(lifeOb, iTween.Hash("x",lifeOb.transform.localScale.x/4, "y",lifeOb.transform.localScale.y/4, "easeType","linear", "time",0.2f));
					
					yield return new WaitForSeconds(0.2f);
					iTween.Stop(lifeOb);
					
					Vector3 tempPosEnd = new Vector3(0,0,0);
					tempPosEnd = lifeOb.transform.localPosition;
					tempPosEnd.z = 2998;
					lifeOb.transform.localPosition = tempPosEnd;
					
					lifeOb.transform.localScale = originalSize;
					lifeOb.GetComponent<GUITexture>().texture = heart;
					break;
				}
			}
		}
	}
	
	
	public virtual bool bananaBunchOnGrid()
	{
		
		for(int a=0; a<heightMap; a++)
		{
			for(int b=0; b<widthMap; b++)
			{
				if (!object.Equals(((Array)(arMap[a]))[b], 0))
				{
					// The scan runs row by row. The first cell with code 11 decides the result: if
					// it has a tagged object, its position goes to dynamikArrow, it gets "yoyo",
					// and the result is true.
					if (((Array)(((Array)(arMap[a]))[b]))[0] is int e)
					{
						if ( e == 11 )
						{
							GameObject combo = GameObject.FindWithTag(b+"_"+a);
							if (combo)
							{
								dynamikArrow = combo.transform.position;
								combo.SendMessage("yoyo");
								return true;
							}
							else 
							{
								// If that first match has no scene object, the result is false
								// without looking at later cells.
								return false;
							}
						}
						
					}
				}
			}
		}
		
		return false;
	} 
	
	public virtual bool dynamiteOnGrid()
	{
		for(int a=0; a<heightMap; a++)
		{
			for(int b=0; b<widthMap; b++)
			{
				if (!object.Equals(((Array)(arMap[a]))[b], 0))
				{
					if (((Array)(((Array)(arMap[a]))[b]))[0] is int e)
					{
						// This follows the same scan rule as bananaBunchOnGrid, for code 12.
						if ( e == 12 )
						{
							GameObject combo = GameObject.FindWithTag(b+"_"+a);
							if (combo)
							{
								
								dynamikArrow = combo.transform.position;
								combo.SendMessage("yoyo");
								return true;
							}
							else 
							{
								return false;
							}
						}
						
					}
				}
			}
		}
		return false;
	}
	
	public virtual bool cheeseOnGrid()
	{
		
		for(int a=0; a<heightMap; a++)
		{
			for(int b=0; b<widthMap; b++)
			{
				if (!object.Equals(((Array)(arMap[a]))[b], 0))
				{
					if (((Array)(((Array)(arMap[a]))[b]))[0] is int e)
					{
						// This follows the same scan rule as bananaBunchOnGrid, for code 13.
						if ( e == 13 )
						{
							GameObject combo = GameObject.FindWithTag(b+"_"+a);
							if (combo)
							{
								dynamikArrow = combo.transform.position;
								combo.SendMessage("yoyo");
								return true;
							}
							else 
							{
								return false;
							}
						}
						
					}
				}
			}
		}
		
		return false;
	}
	
	
	
	public virtual bool itsAMonkey(int xx, int yy)
	{
		// The arguments are column then row, while arMap is indexed row first.
		if (!object.Equals(((Array)(arMap[yy]))[xx], 0))
		{
			if (object.Equals(((Array)(((Array)(arMap[yy]))[xx]))[0], 10))
			{
				return true;
			}
		}
		return false;
	}
	
	public virtual bool itsAWildLoot(int xx, int yy)
	{
		if (!object.Equals(((Array)(arMap[yy]))[xx], 0))
		{
			if (object.Equals(((Array)(((Array)(arMap[yy]))[xx]))[0], 11))
			{
				return true;
			}
		}
		return false;
	}
	
	
	
	public virtual void clearBananaBunch()
	{
		
		
		for(int a=0; a<heightMap; a++)
		{
			for(int b=0; b<widthMap; b++)
			{
				// Empty cells hold 0, not an Array, so the conditional access skips them.
				if ( ((((Array)(arMap[a]))[b]) as Array)?[0] is int e )
				{
					if ( e == 11 )
					{
						arDestroy.Push(new Array(b, a));
					}
					
				}
			}
		}
		if (arDestroy.length > 0)
		{
			// isStole lets destroyItem accept these cells even when fewer than minChainLength are
			// queued.
			isStole = true;
			StartCoroutine(destroyItem());
		}
		else
		{
			isStole = false;
		}
	}
	
	public virtual void setBananaNumberOnMonkey(bool  @bool)
	{
		
		for (int i=0; i<monkeyInGrid.length; i++)
		{
			Array currentMonkey = toArray(monkeyInGrid[i]);
			
			int curentXX = (int)(currentMonkey[0]);
			int curentYY = (int)(currentMonkey[1]);
			
			GameObject monkeyOb = GameObject.FindWithTag(curentXX+"_"+curentYY);
			
			foreach (Transform t in monkeyOb.transform)
			{
				if (t.name == "nbBanana")
				{
					GUIText getT = t.GetComponent<GUIText>();
					// The label must hold an integer string, or int.Parse throws. Halving uses
					// integer division, so 5 becomes 2, and doubling afterwards gives 4.
					int nbBanana = int.Parse(getT.text);
					if (@bool)
					{
						nbBanana = (nbBanana*2);
					}
					else
					{
						nbBanana = (nbBanana/2);
					}
					getT.text = "" + nbBanana;
					foreach (Transform t2 in t)
					{
						if (t2.name == "ombreNbBanana")
						{
							GUIText getT2 = t2.GetComponent<GUIText>();
							// The shadow label under nbBanana is kept equal to the main label.
							getT2.text = "" + nbBanana;
						}
					}
				}
			}
		}
	}
	
	public virtual void clearLevel()
	{
		bunchOnScreen = 0;
		monkeyOnScreen = 0;
		// The counters, monkey list and queue are reset, but arMap keeps its contents. Only the
		// tagged scene objects are sent "die".
		monkeyInGrid.Clear();
		arDestroy.Clear();
		for(int a=0;a<heightMap;a++)
		{
			for(int b=0;b<widthMap;b++)
			{
				GameObject destroyIt = GameObject.FindWithTag(b+"_"+a);
				if (destroyIt)
				{
					destroyIt.SendMessage("die");
				}
			}
		}
	}
	
	
	public virtual IEnumerator scorePosted(bool b)
	{
		yield return new WaitForSeconds(1.0f);
		fondu.SendMessage("fadeIn", "loader");
	}
	
	public virtual void loseGame()
	{
		
		// Unused assets are released before the fade to "loader" starts.
		Resources.UnloadUnusedAssets();
		
		
		fondu.SendMessage("fadeIn", "loader");
	}
	
	public virtual void postOnGC(bool b)
	{
		print("post on GC done");
	}
	
	public virtual void hitByMonkey()
	{
		playSound("loseLife");
	}
	
	public virtual void checkIfSaver()
	{
	}
	
	public virtual void killAllMonkey(int nb)
	{
		move = false;
		isMonkey = true;
		isAllMonkeyKill = true;
		int nbMax;
		
		// An nb of 0 means every monkey. Otherwise nbMax is the smaller of nb and the monkey
		// count: with 5 monkeys, nb 3 queues 3 and nb 8 queues 5.
		if (nb==0)
		{
			nbMax = monkeyInGrid.length;
		}
		else
		{
			nbMax = nb;
			if (nb>=monkeyInGrid.length)
			{
				nbMax = monkeyInGrid.length;
			}
		}
		
		
		for (int i=0; i<nbMax; i++)
		{
			// Monkeys are taken in list order from the front of monkeyInGrid.
			Array currentMonkey = toArray(monkeyInGrid[i]);
			
			
			int curentXX = (int)(currentMonkey[0]);
			int curentYY = (int)(currentMonkey[1]);
			
			
			arDestroy.Push(new Array(curentXX, curentYY));
		}
		
		
		
		StartCoroutine(destroyItem());
	}
	
	public virtual Array selectOneMonkey()
	{
		// move and isMonkey are set even when no monkey exists and null is returned.
		move = false;
		isMonkey = true;
		
		if (monkeyInGrid.length > 0)
		{
			// The integer Random.Range excludes its maximum, so the index is always in range.
			int rand = UnityEngine.Random.Range(0, monkeyInGrid.length);
			Array currentMonkey = toArray(monkeyInGrid[rand]);
			
			return currentMonkey;
		}
		else
		{
			return null;
		}
		
	}
	
	
	
}
