/*
 * Sets up one level when the scene starts and runs the boss attacks for it. Start takes the
 * level's settings table from paramManager, using the "typeLevel" key stored in PlayerPrefs, and
 * fills the fields and objective text for the level's mode. It moves the objective blocks that the
 * mode doesn't use, chooses a tutorial phase, and then starts the initGame and bossSpecialAttack
 * coroutines. bossSpecialAttack reads currentBossMode and a turn counter to pick an attack. The
 * attacks use bossFaceAnimation, bossMoveMonkey and paintAnimation, and they mark their progress
 * in the shared flags bossAttackInGrid, isBossAction and allDisable.
 */
using UnityEngine;
using System.Collections;

public partial class mapGenerator : MonoBehaviour 
{
	public virtual void Start()
	{
		// GameObject.Find looks objects up by name. If any of these objects is missing from the
		// scene, the GetComponent call on null throws, and the rest of Start never runs.
		paramManager = GameObject.Find("parameterManager").GetComponent(typeof(parameterManager)) as parameterManager;
		locaManager = GameObject.Find("localizationManager").GetComponent(typeof(localizationManager)) as localizationManager;
		HFmanager = GameObject.Find("achievementManager").GetComponent(typeof(achievementManager)) as achievementManager;
		scMessage = messageChainOb.GetComponent(typeof(messageInfo3D)) as messageInfo3D;
		
		XMLdata();
		
		// These PlayerPrefs values are written before any of the level's data is read. So the
		// session's score starts at 0 whatever the last level left behind.
		PlayerPrefs.SetInt("score", 0);
		PlayerPrefs.SetInt("comeFrom", 1);
		
		isTutorial = 1;
		tutoBoss = 1;
		tutoShop = 1;
		tutoWildloot = 1;
		tutoCheese = 1;
		tutoDynamite = 1;
		
		prefixResolution = "";
		
		initScaleBar = obTimeBar.localScale.x;
		initScaleMeche = mecheCanon.transform.localScale.x;
		
		arMap = new UnityScript.Lang.Array(heightMap);
		nbItem = itemName.Length;
		nbColor = colorName.Length;
		
		initHashtable();
		
		pointAtSessionStart = 0;
		bananaAtSessionStart = 0;
		difficultyAtStart = 0;
		
		popupPause.SetActiveRecursively(false);
		popupBossText.SetActiveRecursively(false);
		
		nbDoublon = PlayerPrefs.GetInt("doublon");
		// Keeps the doubloon count read at load time. nbDoublon itself may then change during the
		// level.
		nbDoubloonAtStart = nbDoublon;
		nbPirateKill = PlayerPrefs.GetInt("pirateKill");
		txtPirateKill.text = nbPirateKill + "";
		ombrePirateKill.text = nbPirateKill + "";
		
		txtLife.text = pv + "";
		txtLifeShadow.text = txtLife.text;
		
		nameLevel = PlayerPrefs.GetString("typeLevel");
		// Hashtable returns null for a key it doesn't hold. So an unknown "typeLevel" value makes
		// hashLevel null, and the next line throws.
		hashLevel = (Hashtable)paramManager.hashLevel[nameLevel];
		nameForTuto = (string)hashLevel["nameForTutorial"];
		
		if (nameForTuto == "lvl1" || nameForTuto == "lvl2" || nameForTuto == "lvl3")
		{
			// Transform.position is a struct copy, so the code must read it, edit x and write it
			// back. On the three early tutorial levels this moves both cheese objects to x = -1
			// and leaves y and z as they were.
			Vector3 cheesePos = obCheeseCondition.transform.position;
			cheesePos.x = -1;
			obCheeseCondition.transform.position = cheesePos;
			
			Vector3 clochePos = obCheeseConditionCloche.transform.position;
			clochePos.x = -1;
			obCheeseConditionCloche.transform.position = clochePos;
		}
		
		typeLevel = (string)hashLevel["typeLevel"];
		map_level = (string)hashLevel["map"];
		// Convert.ToInt32 parses the string values kept in the table. A key that is absent yields
		// null, which this converts to 0.
		difficulty = System.Convert.ToInt32(hashLevel["difficulty"]);
		pointForSkull = (string)hashLevel["pointForSkull"];
		idLevelGoogle = (string)hashLevel["scoreboardGoogle"];
		
		if (typeLevel == "boss")
		{
			string fruitName = (string)hashLevel["fruit"];
			fruit = Resources.Load("pedia_fruit/" + fruitName, typeof(Texture2D)) as Texture2D;
		}
		
		turnBeforeMonkeyStartToPop = System.Convert.ToInt32(hashLevel["turnBeforeMonkeyStartToPop"]);
		nbTurnBeforeDifficultyIncrementation = System.Convert.ToInt32(hashLevel["nbTurnBeforeDifficultyIncrementation"]);
		nbTurnBeforeMonkeyPopDecrementation = System.Convert.ToInt32(hashLevel["nbTurnBeforeMonkeyPopDecrementation"]);
		// The decrement threshold becomes an absolute turn number by adding the start turn. For
		// example, a start of 5 and a setting of 10 give 15.
		nbTurnBeforeMonkeyPopDecrementation += turnBeforeMonkeyStartToPop;
		
		string popMonkey = (string)hashLevel["nbTurnBeforeMonkeyPop"];
		// The setting must read "min|max". Each of the first two parts is parsed to an int in
		// place, so "2|4" becomes [2, 4].
		tabPopMonkey = new UnityScript.Lang.Array(popMonkey.Split('|'));
		string popMin = (string)tabPopMonkey[0];
		string popMax = (string)tabPopMonkey[1];
		tabPopMonkey[0] = UnityScript.Lang.UnityBuiltins.parseInt(popMin);
		tabPopMonkey[1] = UnityScript.Lang.UnityBuiltins.parseInt(popMax);
		
		nbMonkeyPerPop = System.Convert.ToInt32(hashLevel["nbMonkeyPerPop"]);
		cheeseCondition = (string)hashLevel["cheeseCondition"];
		turnBeforeChangeCheeseCondition = System.Convert.ToInt32(hashLevel["turnBeforeChangeCheeseCondition"]);
		chanceToObtainLootForCondition = System.Convert.ToSingle(hashLevel["chanceToObtainLootForCondition"]);
		
		dropMonkeyPerLine = (string)hashLevel["dropMonkeyPerLine"];
		// A comma list of per-line drop rates is turned into floats in place, so "0.1,0.5" becomes
		// [0.1, 0.5].
		dropRateMonkeyPerLine = new UnityScript.Lang.Array(dropMonkeyPerLine.Split(','));
		for (int f = 0; f < dropRateMonkeyPerLine.length; f++)
		{
			string rate = (string)dropRateMonkeyPerLine[f];
			dropRateMonkeyPerLine[f] = UnityScript.Lang.UnityBuiltins.parseFloat(rate);
		}
		
		txt_levelInfo.text = locaManager.getTextLocalized("localization_167") + " " + hashLevel["nameLevel"];
		
		posBlocBananaCollect = blocBananaCollect.transform.position;
		posBlocKill = blocKill.transform.position;
		
		totalTurn = System.Convert.ToInt32(hashLevel["turnMax"]);
		// Keeps the level's first turn limit. Survival levels overwrite it below with
		// turnToSurvive.
		totalTurnUnchanged = totalTurn;
		
		// The boat object stays active only on boss levels.
		if (typeLevel != "boss")
			bateau.SetActiveRecursively(false);
		
		// Each mode fills its own counters and text, then sets y = 1.2 on every objective block it
		// doesn't use. The mode's own block keeps its position, while boss levels and unknown
		// modes move all four blocks.
		if (typeLevel == "collectBanana")
		{
			icon_info.texture = Resources.Load("new_element_ingame_UI/icon_bananachase", typeof(Texture2D)) as Texture2D;
			totalBananaToCollect = System.Convert.ToInt32(hashLevel["bananaToCollect"]);
			// In this mode the target number goes through paramManager.arrangeNumber before it is
			// shown. The counts in the other modes are printed as they are.
			txtTotalBananaCollected.text = "0/" + paramManager.arrangeNumber(totalBananaToCollect + "");
			txtTurnLeft.text = "" + totalTurn;
			txtTurnLeftShadow.text = txtTurnLeft.text;
			txt_objectifInfo.text = "x" + paramManager.arrangeNumber(totalBananaToCollect + "");
			txt_turnInfo.text = "x" + totalTurn;
			
			placeBlocY(blocKill.transform, 1.2f);
			placeBlocY(blocChain.transform, 1.2f);
			placeBlocY(blocSurvival.transform, 1.2f);
		}
		else if (typeLevel == "monkeyChase")
		{
			icon_info.texture = Resources.Load("new_element_ingame_UI/icon_feedmonkeys", typeof(Texture2D)) as Texture2D;
			totalKill = System.Convert.ToInt32(hashLevel["nbMonkeyToKill"]);
			txtTotalKill.text = "0/" + totalKill;
			txtTurnLeftKill.text = "" + totalTurn;
			txtTurnLeftKillShadow.text = txtTurnLeftKill.text;
			txt_objectifInfo.text = "x" + totalKill;
			txt_turnInfo.text = "x" + totalTurn;
			
			placeBlocY(blocBananaCollect.transform, 1.2f);
			placeBlocY(blocChain.transform, 1.2f);
			placeBlocY(blocSurvival.transform, 1.2f);
		}
		else if (typeLevel == "chain")
		{
			icon_info.texture = Resources.Load("new_element_ingame_UI/icon_chain_without_pastille", typeof(Texture2D)) as Texture2D;
			totalChainToDo = System.Convert.ToInt32(hashLevel["nbChainToDo"]);
			nbItemForChain = System.Convert.ToInt32(hashLevel["nbChainItem"]);
			txtTotalChain.text = "0/" + totalChainToDo;
			txtTurnLeftChain.text = "" + totalTurn;
			txtTurnLeftChainShadow.text = txtTurnLeftChain.text;
			txtItemChain.text = "" + nbItemForChain;
			icon_fondinfo.enabled = true;
			txt_objectifInfo.text = "x" + totalChainToDo;
			txt_turnInfo.text = "x" + totalTurn;
			txt_chainInfo.text = "" + nbItemForChain;
			
			placeBlocY(blocBananaCollect.transform, 1.2f);
			placeBlocY(blocKill.transform, 1.2f);
			placeBlocY(blocSurvival.transform, 1.2f);
		}
		else if (typeLevel == "survival")
		{
			icon_info.texture = Resources.Load("new_element_ingame_UI/icon_survival", typeof(Texture2D)) as Texture2D;
			totalTurnToSurvive = System.Convert.ToInt32(hashLevel["turnToSurvive"]);
			totalTurnUnchanged = totalTurnToSurvive;
			txtTotalTurnSurvival.text = "0/" + totalTurnToSurvive;
			txtTurnLeftSurvivalShadow.text = txtTotalTurnSurvival.text;
			txt_objectifInfo.text = "x" + totalTurnToSurvive;
			// Survival has no turn limit to show, so the turn field shows a dash.
			txt_turnInfo.text = "-";
			
			placeBlocY(blocBananaCollect.transform, 1.2f);
			placeBlocY(blocChain.transform, 1.2f);
			placeBlocY(blocKill.transform, 1.2f);
		}
		else if (typeLevel == "boss")
		{
			placeBlocY(blocBananaCollect.transform, 1.2f);
			placeBlocY(blocKill.transform, 1.2f);
			placeBlocY(blocChain.transform, 1.2f);
			placeBlocY(blocSurvival.transform, 1.2f);
			
			// The boss name picks the case in bossSpecialAttack, and bossFaceAnimation uses it as
			// the sound name.
			currentBossMode = (string)hashLevel["bossName"];
			currentPirateTurn = 0;
			// The pirate-turn routine starts only on boss levels, after currentPirateTurn has been
			// reset to 0.
			StartCoroutine(setPirateTurn());
		}
		else
		{
			placeBlocY(blocBananaCollect.transform, 1.2f);
			placeBlocY(blocKill.transform, 1.2f);
			placeBlocY(blocChain.transform, 1.2f);
			placeBlocY(blocSurvival.transform, 1.2f);
		}
		
		// The tutorial table for this level is read at the phase in tutoPhase. The blast tutorial
		// is dropped when none of the shuffle, armor or paint keys exist in PlayerPrefs. Whenever
		// no tutorial runs, pointiller is destroyed.
		if (paramManager.hashTutorial.ContainsKey(nameForTuto))
		{
			print("tutorial disponible");
			hashTutorial = (Hashtable)paramManager.hashTutorial[nameForTuto];
			currentTutoHash = (Hashtable)hashTutorial["phase" + tutoPhase];
			currentTutoName = (string)currentTutoHash["nameTuto"];
			
			if (currentTutoName == "blast" && !PlayerPrefs.HasKey("shuffle") && !PlayerPrefs.HasKey("armor") && !PlayerPrefs.HasKey("paint"))
			{
				currentTutoName = "";
				Destroy(pointiller);
			}
			else
				modeTutorial = true;
		}
		else
			Destroy(pointiller);
		
		// Both coroutines start in the same frame. Neither is waited on here.
		StartCoroutine(initGame());
		StartCoroutine(bossSpecialAttack());
	}
	
	/// <summary>
	/// Sets only the world y of a transform and keeps its x and z.
	/// </summary>
	private void placeBlocY(Transform bloc, float y)
	{
		Vector3 blocPos = bloc.position;
		blocPos.y = y;
		bloc.position = blocPos;
	}
	
#region tout ce qui concerne le boss et ses attaques
	
	/// <summary>
	/// The face leaves its parent so that the x and y tweens act in world space: it moves to (0.5,
	/// 0.5) and grows to 3x. After 0.15s it settles at 2x with a bounce while fadeBoss dims to
	/// alpha 0.3. The boss sound and animation 1 then hold for 1.5s. At the end the face is put
	/// back under obPirateBar before its local move home, because "islocal" needs that parent. The
	/// caller resumes after about 2.0s, while the last 0.3s tweens are still running.
	/// </summary>
	public virtual IEnumerator bossFaceAnimation()
	{
		Vector3 posInitial = pirateFace.transform.localPosition;
		Vector3 scaleInitial = pirateFace.transform.localScale;
		
		pirateFace.transform.parent = null;
		
		iTween.MoveTo(pirateFace,
		iTween.Hash("x",0.5f , "y",0.5f, "easeType","EaseInSine", "time",0.3f));
		
		iTween.ScaleTo(pirateFace,
		iTween.Hash("x",pirateFace.transform.localScale.x * 3 , "y",pirateFace.transform.localScale.y * 3, "easeType","linear", "time",0.15f));
		
		yield return new WaitForSeconds(0.15f);
		
		iTween.FadeTo(fadeBoss,
		iTween.Hash("alpha",0.3f, "easeType","linear", "time",0.2f));
		
		iTween.ScaleTo(pirateFace,
		iTween.Hash("x",scaleInitial.x * 2 , "y",scaleInitial.y * 2, "easeType","bounce", "time",0.15f));
		
		yield return new WaitForSeconds(0.15f);
		
		playSound(currentBossMode);
		
		pirateFace.BroadcastMessage("setAnimation",1);
		
		yield return new WaitForSeconds(1.5f);
		
		iTween.FadeTo(fadeBoss,
		iTween.Hash("alpha",0f, "easeType","linear", "time",0.2f));
		
		pirateFace.transform.parent = obPirateBar.transform;
		
		iTween.MoveTo(pirateFace,
		iTween.Hash("x",posInitial.x , "y",posInitial.y, "easeType","EaseOutSine", "islocal",true, "time",0.3f));
		
		iTween.ScaleTo(pirateFace,
		iTween.Hash("x",scaleInitial.x, "y",scaleInitial.y, "easeType","EaseOutSine", "time",0.3f));
		
		yield return new WaitForSeconds(0.2f);
	}
	
	/// <summary>
	/// The counter runs only when this is called. An attack fires once currentTurnBeforeBossAttack
	/// reaches turnBeforeBossAttack, and the counter is then reset to 1. With a threshold of 3 the
	/// count goes 1, 2, 3, so the boss attacks on every third call after a reset.
	/// </summary>
	public virtual IEnumerator bossSpecialAttack()
	{	
		switch(currentBossMode)
		{
			//attaque de morgan : tir de paintizer
			case "monkey_morgan":
			
			if (currentTurnBeforeBossAttack >= turnBeforeBossAttack)
			{
				StartCoroutine(paint(0,true));
				currentTurnBeforeBossAttack = 1;
			}
			else
				currentTurnBeforeBossAttack++;
				
			break;
			//attaque de anne : malus
			//voir le script main pour le listing des malus ou bonus.
			case "monkey_anne":
			
			// Anne counts turns only while at least one of shuffle, paint or armor is enabled. If
			// all three are disabled, her counter stays where it is.
			if(!main.levelShuffleDisable || !main.levelPaintDisable || !main.levelArmorDisable)
			{
				if (currentTurnBeforeBossAttack >= turnBeforeBossAttack)
					{
						// Only Anne's case waits for the face animation to finish before its
						// effect applies. The other attacks start their coroutines without
						// waiting.
						yield return StartCoroutine(bossFaceAnimation());
						
						main.anneMalusCoolDown();
						currentTurnBeforeBossAttack = 1;
					}
					else
						currentTurnBeforeBossAttack++;	
			}
			
				
				break;
				
			case "monkey_robert":
			
				robertHere = true;
				
				break;
				
			//attaque de white : déplacement de monkey
			case "monkey_white":
			
			if (currentTurnBeforeBossAttack >= turnBeforeBossAttack)
				{
					// The flag is raised before the search for a target. bossMoveMonkey clears it
					// again when it finds no free cell.
					bossAttackInGrid = true;
					StartCoroutine(bossMoveMonkey());
					currentTurnBeforeBossAttack = 1;
				}
				else
					currentTurnBeforeBossAttack++;	
					
				break;
				
			case "monkey_ivory":
			
				ivoryHere = true;
				
				break;
				
			//attaque de hector : déplacement de monkey
			case "monkey_hector":
			
			if (currentTurnBeforeBossAttack >= turnBeforeBossAttack)
				{
					bossAttackInGrid = true;
					StartCoroutine(bossMoveMonkey());
					currentTurnBeforeBossAttack = 1;
				}
				else
					currentTurnBeforeBossAttack++;	
			
			// Hector sets hectorHere on every call, whether or not he attacked that turn.
			hectorHere = true;
			
			break;
				
			//attaque de O'malley : peinture de monkey
			case "monkey_Omalley":
				
				if (currentTurnBeforeBossAttack >= turnBeforeBossAttack)
				{
					StartCoroutine(paintMonkey());
					currentTurnBeforeBossAttack = 1;
				}
				else
					currentTurnBeforeBossAttack++;	
				
				break;
				
		}
	}
	
	
	//attaque de hector et de white. listing des cases libres au-dessus des monkey
	public virtual IEnumerator bossMoveMonkey()
	{
		// Rows start at 1 so that i-1 is never below 0. For each monkey, the cell at row i-1 is
		// recorded only when it isn't also a monkey. For example, monkeys at rows 3 and 4 of
		// column 2 add only (2, 2).
		UnityScript.Lang.Array monkeySlot = new UnityScript.Lang.Array();
		
		for(int j = 0 ; j< widthMap ; j++)
		{
			for(int i = 1 ; i< heightMap ; i++)
			{
				bool isM = itsAMonkey(j,i);
				if (isM == true)
				{
					bool isM2 = itsAMonkey(j,i-1);
					if(isM2 == false)
					{
						monkeySlot.Push(new UnityScript.Lang.Array(j,(i-1)));
					}
				}
			}
		}
		
		// With no free cell the attack does nothing, no face animation is played, and the turn
		// ends as any other.
		if(monkeySlot.length > 0)
		{
			yield return StartCoroutine(bossFaceAnimation());
		
			// Random.Range with int arguments excludes its maximum, so the index falls in
			// 0..length-1.
			UnityScript.Lang.Array randMonkey = monkeySlot[Random.Range(0,monkeySlot.length)] as UnityScript.Lang.Array;
		
			// isBossAction is set before objectToDestroy receives the chosen cell.
			isBossAction = true;
		
			objectToDestroy(randMonkey);
		}
		else
		{
			bossAttackInGrid = false;
			yield break;
		}
	}

	// deplacement des blasters
	public virtual IEnumerator paintAnimation(string c, Vector3 pos, int type)
	{
		// allDisable stays true while the animation plays and goes back to false at the end. Any
		// type value other than 0, 1 or 2 skips every branch and clears it at once.
		allDisable = true;
		
		// The start point moves one column to the left. With x = 5 and a spacing of 1, the
		// animation starts at 4, and every pos.x below is this shifted value.
		pos.x = pos.x-spacingElementX;
	
		GameObject anime = Instantiate( Resources.Load("prefabs/blastAnimation/paintAnimation_" + c,typeof(GameObject)) as GameObject , pos , Quaternion.identity) as GameObject;
		
		if(type == 0)
		{
		// Type 0 sweeps across the cell in 0.5s. In the example it runs from 4 to 6.
		iTween.MoveTo(anime,
		iTween.Hash("x",pos.x+(spacingElementX*2) , "easeType","EaseOutSine", "time",0.5f));
		
		yield return new WaitForSeconds(0.5f);
		
		Destroy(anime);
		
		
		}
		else if(type == 1)
		{
		iTween.MoveTo(anime,
		iTween.Hash("x",pos.x+(spacingElementX*2) , "easeType","EaseOutSine", "time",0.5f));
		
		yield return new WaitForSeconds(0.5f);
		
		// Type 1 first makes the same sweep, then jumps to the cell's own column one row above it.
		// It then falls to one row below, so with y = 3 it moves from 4 to 2.
		Vector3 animePos = anime.transform.position;
		animePos.x = pos.x + spacingElementX;
		animePos.y = pos.y + spacingElementY;
		anime.transform.position = animePos;
		
		
		iTween.MoveTo(anime,
		iTween.Hash("y",pos.y + spacingElementY - (spacingElementY*2), "easeType","EaseOutSine", "time",0.5f));
		
		yield return new WaitForSeconds(0.5f);
		
		Destroy(anime);
		
		}
		
		else if(type == 2)
		{
			
		// Type 2 starts at the cell's bottom-left corner. It moves right, up, left and down around
		// the cell, taking 1.0s in all.
		Vector3 animeStart = anime.transform.position;
		animeStart.y = pos.y - spacingElementY;
		anime.transform.position = animeStart;
		
		
		iTween.MoveTo(anime,
		iTween.Hash("x",pos.x+(spacingElementX*2) , "easeType","EaseOutSine", "time",0.3f));
		
		yield return new WaitForSeconds(0.3f);
				
		iTween.MoveTo(anime,
		iTween.Hash("y",anime.transform.position.y + (spacingElementY*2) , "easeType","EaseOutSine", "time",0.2f));
		
		yield return new WaitForSeconds(0.2f);
				
		iTween.MoveTo(anime,
		iTween.Hash("x",pos.x , "easeType","EaseOutSine", "time",0.3f));
		
		yield return new WaitForSeconds(0.3f);
		
		iTween.MoveTo(anime,
		iTween.Hash("y",pos.y - spacingElementY , "easeType","EaseOutSine", "time",0.2f));
		
		yield return new WaitForSeconds(0.2f);
		
		Destroy(anime);
				
		}
		
		allDisable = false;
	}
	
#endregion
}
