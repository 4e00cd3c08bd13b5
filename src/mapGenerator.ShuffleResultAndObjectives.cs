/*
 * Runs the grid's end-of-turn and end-of-game flow. A coroutine shuffles randomly chosen columns,
 * and per-mode objective counters start the result screen once a goal is met or the turns run out.
 * It also keeps the countdown until monkeys next pop and the cheese condition that turns matches
 * of one item-colour pair into cheese. Each cell is stored twice: as an item array in arMap,
 * indexed [row][column], and as a GameObject whose name and tag are "column_row". shuffle rewrites
 * both together so later lookups by tag find the moved cells. resultScreen sets endGameDone on its
 * first call, so whichever check triggers it first decides win or loss, and any later call returns
 * at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Array = UnityScript.Lang.Array;

public partial class mapGenerator : MonoBehaviour {
	
	/// <summary>
	/// Shuffles the cells of 2, 3 or 4 distinct columns among themselves, for lvl 0, 1 or 2. Any
	/// other lvl picks no columns, so nothing moves, but the animation and the end-of-move checks
	/// still run.
	/// </summary>
	public virtual IEnumerator shuffle(int lvl){
		clearPossibility();
		
		nbBlastUsedInGame++;
		
		allDisable = true;
		
		var level = lvl;//0 --> 2
		Array col = new Array(0,1,2,3,4);
		Array arCol = new Array();
		int rand;
		// One slot per column id 0 to 4. Only the chosen columns are filled, each with its
		// reshuffled [item, GameObject] pairs.
		Array allAr = new Array(new object[5]);
		
		var anime = Instantiate(Resources.Load("prefabs/blastAnimation/shuffleAnimation",typeof(GameObject)), new Vector3(1.5f,0.5f,0), Quaternion.identity) as GameObject;

		
		//choice between 0 and 2 for number of item to shuffle
		if(level == 0){
			// Each pick splices the chosen entry out of col, so the same column is never picked
			// twice.
			rand = Random.Range(0,col.length);
			arCol.Push(col[rand]);
			col.Splice(rand,1);
			rand = Random.Range(0,col.length);
			arCol.Push(col[rand]);
		}else if(level == 1){
			rand = Random.Range(0,col.length);
			arCol.Push(col[rand]);
			col.Splice(rand,1);
			rand = Random.Range(0,col.length);
			arCol.Push(col[rand]);
			col.Splice(rand,1);
			rand = Random.Range(0,col.length);
			arCol.Push(col[rand]);
		}else if(level == 2){
			rand = Random.Range(0,col.length);
			arCol.Push(col[rand]);
			col.Splice(rand,1);
			rand = Random.Range(0,col.length);
			arCol.Push(col[rand]);
			col.Splice(rand,1);
			rand = Random.Range(0,col.length);
			arCol.Push(col[rand]);
			col.Splice(rand,1);
			rand = Random.Range(0,col.length);
			arCol.Push(col[rand]);
		}
		
		//create an array with all item and there associate columns
		Array tempShuffle = new Array();
		// Pools every [item, GameObject] pair of the chosen columns. For lvl 0 with a grid height
		// of 6, that is 12 pairs.
		for(var j=0;j<arCol.length;j++){
			for(var i=0;i<heightMap;i++){
				Array item = (Array)((Array)arMap[i])[(int)arCol[j]];
				GameObject name = GameObject.FindWithTag(arCol[j]+"_"+i);
				tempShuffle.Push(new Array(item,name));
			}
		}
		
		//create columns with item gotten in previous loop
		for(var k=0;k<arCol.length;k++){
			var idCol = (int)arCol[k];
			if(allAr[idCol] == null){
				Array ar = new Array();
				allAr[idCol] = ar;
			}
			
			Array arColAdded = (Array)allAr[idCol];
			// Draws heightMap pairs at random without replacement for each column. The pool holds
			// exactly arCol.length times heightMap pairs, so it is empty after the last column,
			// and a cell may land in any chosen column.
			for(var l=0;l<heightMap;l++){
				var randItem = Random.Range(0,tempShuffle.length);
				Array itemSelected = (Array)tempShuffle[randItem];
				Array it = (Array)itemSelected[0];
				GameObject na = (GameObject)itemSelected[1];
				arColAdded.Push(itemSelected);
				tempShuffle.Splice(randItem,1);
			}
			allAr[idCol] = arColAdded;
		}
		
		playSound("shuffle");
		
		
		yield return new WaitForSeconds(0.2f);
		//replace columns in the grid
		for(var m=0;m<arCol.length;m++){
			var idCol2 = (int)arCol[m];
			Array colEnd = (Array)allAr[idCol2];
			for(var n=0;n<heightMap;n++){
				Array arEnd = (Array)colEnd[n];
				Array itEnd = (Array)arEnd[0];
				GameObject naEnd = (GameObject)arEnd[1];
				var strNameEnd = naEnd.name;
				// The name still holds the cell's position before the shuffle: "3_1" gives oldX 3
				// and oldY 1. The object is renamed only at the end of this iteration.
				Array oldPos = new Array(strNameEnd.Split("_"[0]));
				Array arTrace = itemConversion(itEnd);
				string oldXText = (string)oldPos[0];
				string oldYText = (string)oldPos[1];
				int oldX = UnityScript.Lang.UnityBuiltins.parseInt(oldXText);
				int oldY = UnityScript.Lang.UnityBuiltins.parseInt(oldYText);
				// Equals compares the boxed first entry with a boxed int, so only an int 10
				// matches. For such cells, the matching monkeyInGrid entry is replaced by the new
				// column and row, and that new entry is also pushed to monkeyToChange.
				if(Equals(itEnd[0], 10)){
					for(var nb=0;nb<monkeyInGrid.length;nb++){
						Array monkeyCell = toArray(monkeyInGrid[nb]);
						int monkeyX = System.Convert.ToInt32(monkeyCell[0]);
						int monkeyY = System.Convert.ToInt32(monkeyCell[1]);
						if(oldX == monkeyX && oldY == monkeyY){
							Array newPos = new Array(idCol2,n,0);
							monkeyInGrid[nb] = newPos;
							monkeyToChange.push(newPos);
							break;
						}
					}
				}
				// Local target of the cell's centre. With spacingElementX 1, column 2 lands at x
				// 2.5.
				float x = spacingElementX/2 + spacingElementX*idCol2;
				float y = spacingElementY/2 + spacingElementY*n;
				iTween.MoveTo(naEnd,iTween.Hash("x",x,"y",y, "easeType","EaseOutSine","islocal",true, "time",0.5f));	
					
				((Array)arMap[n])[idCol2] = itEnd;
				// The model, name and tag change at once while the tween is still running, so
				// FindWithTag finds the cell at its new place straight away.
				naEnd.name = idCol2+"_"+n;
				naEnd.tag = idCol2+"_"+n;
			}
			
		}
		
		updateMonkeyAnimation();
		yield return new WaitForSeconds(0.6f);
		
		
		main.clearData();
		
		// Waits for the noMoreMove coroutine to finish before movePossible is tested.
		yield return StartCoroutine("noMoreMove");
		
		// The game is lost with "move" when no move is possible, no cheese is held, and either
		// painting is off or all blasts are disabled. On that path allDisable stays true.
		if((!movePossible && !main.paintEnable && nbCheese <=0)||(!movePossible && allBlastDisabled && nbCheese <=0)){
			var obNoMore = (GameObject)Instantiate(nomore,new Vector3(0.5f,0.55f,2000),Quaternion.identity);
			obNoMore.SendMessage("init",locaManager.getTextLocalized("localization_190"));
			StartCoroutine(resultScreen(false,"move"));
			yield break;
		}
		
		allDisable = false;
	}
	
	/// <summary>
	/// Plays the win animation (b true) or the loss animation, then opens the result popup and
	/// hands it the score data.
	/// </summary>
	public virtual IEnumerator resultScreen(bool b, string dieType){
		
		if(endGameDone == true){
			yield break;
		}
		
		musicPlayer.SendMessage("fadeSound");
		
		// endGameDone is set before the first yield, so a second call in the same frame already
		// stops at the check above.
		endGameDone = true;
		allDisable = true;
		

		while(endReloadGrid == false && dieType != "move") yield return null;
		

				
		float averageLineLength;
		int totalLineAverage = 0;
		for (var i=0; i < tabAllLengthChainDone.length; i++) {
			int chainLength = System.Convert.ToInt32(tabAllLengthChainDone[i]);
			totalLineAverage += chainLength;
		}
		// Integer division: the sum and count are ints, so the fraction is dropped before the
		// float assignment, e.g. chains of 3, 4 and 4 give 11/3 = 3, not 3.67. With no chains
		// recorded the average is 0.
		averageLineLength = tabAllLengthChainDone.length > 0 ? totalLineAverage / tabAllLengthChainDone.length : 0;
		var averageRounded = Mathf.FloorToInt(averageLineLength);
		
		// Only the value 25 is lowered to 24 before averageRounded indexes
		// tabBonusBananaAverageLine at the end.
		if(averageRounded == 25) averageRounded = 24;
		
		
		Array freeSlot = new Array();
		for(var k=0;k<widthMap;k++){
			for(var l=0;l<heightMap;l++){
				// Tags are "column_row"; here k walks the columns and l the rows, so this collects
				// every cell of the grid.
				freeSlot.Push(GameObject.FindWithTag(k+"_"+l));
			}
		}
		
		pauseTime();
		
		if(!b){
		
			// On a loss the container shakes for 2 seconds. After 1.5 seconds every cell drops one
			// unit in world y, one cell every 0.05 seconds in random order.
			iTween.ShakePosition(gameContainer, iTween.Hash("x",0.02f,"y",0.02f,"easeType","linear","islocal",true, "time",2));
			
			yield return new WaitForSeconds(1.5f);
			
			//animation lose(swap the grid)
			while(freeSlot.length >0){
				var ra2 = Random.Range(0,freeSlot.length);
				GameObject ob2 = (GameObject)freeSlot[ra2];
				iTween.MoveTo(ob2,iTween.Hash("y",ob2.transform.position.y-1,"easeType","EaseInSine","time",0.3f));
				freeSlot.Splice(ra2,1);
				yield return new WaitForSeconds(0.05f);
				
			}
		}else{ //animation win
			
			// On a win one effect is chosen once for the whole grid: fade out, fly off or shrink
			// to zero. Cells start 0.05 seconds apart in random order.
			var randAnim = Random.Range(0,3);
			
			while(freeSlot.length >0){
				int ra = Random.Range(0,freeSlot.length);
				GameObject ob = (GameObject)freeSlot[ra];
				if(randAnim == 0){
					iTween.FadeTo(ob,iTween.Hash("alpha",0f,"easeType","linear", "time",0.3f));
					freeSlot.Splice(ra,1);
					yield return new WaitForSeconds(0.05f);
				}else if(randAnim == 1){
	 				// Sends the cell to a random local point just beyond ±1 on both axes. For
	 				// example, xx 0.3 with polarity 0 gives -1.3, and with polarity 1 gives 1.3.
	 				var xx = Random.Range(0.2f,0.5f);
					var yy = Random.Range(0.2f,0.5f);
					var rPolariteX = Random.Range(0,2);
					var rPolariteY = Random.Range(0,2);
					if(rPolariteX == 0){
						xx = -1-xx;
					}else{
						xx = 1+xx;
					}
					if(rPolariteY == 0){
						yy = -1-yy;
					}else{
						yy = 1+yy;
					}
					iTween.MoveTo(ob,iTween.Hash("x",xx,"y",yy,"easeType","EaseInSine","islocal",true,"time",2));
					freeSlot.Splice(ra,1);
					yield return new WaitForSeconds(0.05f);
				}else if(randAnim == 2){
					iTween.ScaleTo(ob,iTween.Hash("x",0f, "y",0f, "easeType","EaseOutSine", "time",0.3f));
					freeSlot.Splice(ra,1);
					yield return new WaitForSeconds(0.05f);
				}
			}
		}
		
		if(b){
			playSound("win");
		}else{
			playSound("gameLose");
		}
		
		yield return new WaitForSeconds(1);
		var resultPopup = (GameObject)Instantiate(preloadedResultScreen,new Vector3(0.5f,0.5f,0),Quaternion.identity);
		
		// A GameObject is not a yield instruction, so yielding it just resumes the coroutine one
		// frame later.
		yield return resultPopup;
		
		popupEnd scPopup = resultPopup.GetComponent<popupEnd>();
		
		// A negative totalTurn is not passed on as it stands. In boss levels its magnitude minus
		// turnInBossMode is used, floored at 0, so -7 with turnInBossMode 3 gives 4. Other level
		// types pass 0.
		if(totalTurn < 0){
			if(typeLevel == "boss"){
				totalTurn = (totalTurn*-1)-turnInBossMode;
				if(totalTurn < 0) totalTurn = 0;
			}else totalTurn = 0;
		}
		
		Resources.UnloadUnusedAssets();
		
		StartCoroutine(scPopup.storeScore(b,totalTurn,main.banana,pointForSkull,System.Convert.ToInt32(paramManager.tabBonusBananaAverageLine[averageRounded]),(Array)paramManager.tabLevelDifficult[System.Convert.ToInt32(hashLevel["levelDifficult"])],this,dieType,nbMonkeyKillInGame,allCleared,nbBlastUsedInGame,idLevelGoogle));
	}
	
	
	/// <summary>
	/// Sets how many turns remain before monkeys pop. A pending turnBeforeMonkeyStartToPop is used
	/// once and then cleared. After that, the wait is drawn from tabPopMonkey [min, max]; the +1
	/// makes max reachable, so [2, 4] gives 2, 3 or 4. A max of 1 or less forces a wait of 1.
	/// </summary>
	public virtual void setMonkeyPop(){
		int mini = System.Convert.ToInt32(tabPopMonkey[0]);
		int maxi = System.Convert.ToInt32(tabPopMonkey[1]);
		
		if(turnBeforeMonkeyStartToPop > 0){
			nbTurnBeforeMonkeyPop = turnBeforeMonkeyStartToPop;
			turnBeforeMonkeyStartToPop = 0;
		}else{
			if(maxi > 1){	
				nbTurnBeforeMonkeyPop = Random.Range(mini,maxi+1);
			}else{
				nbTurnBeforeMonkeyPop = 1;
			}
		}
	}
	
	/// <summary>
	/// Narrows the pop interval by lowering each bound by one, never below 1, then draws a new
	/// wait. For example, [3, 5] becomes [2, 4], while [1, 2] becomes [1, 1] and so always gives 1.
	/// It also reloads the decrement period from hashLevel and restarts its turn counter.
	/// </summary>
	public virtual void updateMonkeyPop(){
	    nbTurnBeforeMonkeyPopDecrementation = System.Convert.ToInt32(hashLevel["nbTurnBeforeMonkeyPopDecrementation"]);
	    currentTurnForMonkeyDecrementation = 0;
 		
		int mini = System.Convert.ToInt32(tabPopMonkey[0]);
		int maxi = System.Convert.ToInt32(tabPopMonkey[1]);
		
		if(maxi > 1) maxi--;
		if(mini > 1) mini--;
		
		tabPopMonkey[0] = mini;
		tabPopMonkey[1] = maxi;

		setMonkeyPop();
	}
	
	
	/// <summary>
	/// Grows the turn label as fewer turns remain; callers use it only below 3. In survival, 2, 1
	/// and 0 turns left give scales of about 1.13, 1.27 and 1.4. In other modes, totalTurn 2, 1 and
	/// 0 give about 1.17, 1.33 and 1.5.
	/// </summary>
	public virtual void scaleTurnText(GameObject ob){
		float scaleValue;
		float scaleMax;
		if(typeLevel == "survival"){
			scaleValue = 0.4f;
			scaleMax = 1 + scaleValue/3 * (3 - (totalTurnToSurvive - turn)); //size for text 1 to 2 with a multiple of x in relation of play passing
		}else{
			scaleValue = 0.5f;
			scaleMax = 1+scaleValue/3 * (3 - totalTurn);
		}
		iTween.ScaleTo(ob, iTween.Hash("x",scaleMax,"y",scaleMax, "easeType","easeOutElastic", "time",0.6f));
	}
	
	public virtual void updateTurn(){
		
		// Once totalTurn is negative, further calls change nothing.
		if(totalTurn < 0)return;
	
		totalTurn -= 1;
		
		// Running out of turns loses only if the objective isn't met. If it is met, the label
		// updates below are skipped because totalTurn is negative.
		if(totalTurn < 0 && objectifCompleted == false){
			StartCoroutine(resultScreen(false,"turn"));
			return;
		}
		
		// Survival levels have no branch here; updateSurvival shows their progress.
		if(typeLevel == "collectBanana"){
			if(totalTurn >= 0){
				txtTurnLeft.text = ""+totalTurn;
				txtTurnLeftShadow.text =  txtTurnLeft.text;
				if(totalTurn < 3) scaleTurnText(txtTurnLeft.gameObject.transform.parent.gameObject);
			}
		}else if(typeLevel == "monkeyChase"){
			if(totalTurn >= 0){
				txtTurnLeftKill.text = ""+totalTurn;
				txtTurnLeftKillShadow.text = txtTurnLeftKill.text;
				if(totalTurn < 3) scaleTurnText(txtTurnLeftKill.gameObject.transform.parent.gameObject);
			}
		}else if(typeLevel == "chain"){
			if(totalTurn >= 0){
				txtTurnLeftChain.text = ""+totalTurn;
				txtTurnLeftChainShadow.text = txtTurnLeftChain.text;
				if(totalTurn < 3) scaleTurnText(txtTurnLeftChain.gameObject.transform.parent.gameObject);
			}
		}
	}
	
	public virtual void updateSurvival(){
		//survival
		if(typeLevel == "survival"){
			// Reaching the goal wins, and the label shows the goal on both sides, so a turn count
			// past it is never displayed.
			if(turn >= totalTurnToSurvive){
				objectifCompleted = true;
				txtTotalTurnSurvival.text = totalTurnToSurvive+"/"+totalTurnToSurvive;
				txtTurnLeftSurvivalShadow.text = txtTotalTurnSurvival.text;
				StartCoroutine(resultScreen(true,""));
			}else{
				txtTotalTurnSurvival.text = turn+"/"+totalTurnToSurvive;
				txtTurnLeftSurvivalShadow.text = txtTotalTurnSurvival.text;
				if(totalTurnToSurvive - turn < 3) scaleTurnText(txtTotalTurnSurvival.gameObject.transform.parent.gameObject);
			}
		}
	}
	
	public virtual void checkBananaCollect(){
		if(typeLevel == "collectBanana" && main.banana >= totalBananaToCollect){
			objectifCompleted = true;
			StartCoroutine(resultScreen(true,""));
		}
	}
	
	/// <summary>
	/// Reaching the target here only sets objectifCompleted and refreshes the label. The win screen
	/// is started by checkBananaCollect.
	/// </summary>
	public virtual void updateBananaCollect(int b){
		//collect banana
		if(typeLevel == "collectBanana"){
			if(b >= totalBananaToCollect){
				objectifCompleted = true;
				txtTotalBananaCollected.text = paramManager.arrangeNumber(""+b)+"/"+paramManager.arrangeNumber(totalBananaToCollect+"");
			}
			txtTotalBananaCollected.text = paramManager.arrangeNumber(""+b)+"/"+paramManager.arrangeNumber(totalBananaToCollect+"");
		}
	}
		
	public virtual void updateMonkeyKill(){
		//monkey kill
		if(typeLevel == "monkeyChase"){
			currentMonkeyKill++;
			// Every kill at or past totalKill calls resultScreen again. After the first call these
			// return at once because of endGameDone.
			if(currentMonkeyKill >= totalKill){
				objectifCompleted = true;
				txtTotalKill.text = totalKill+"/"+totalKill;
				StartCoroutine(resultScreen(true,""));
			}else{
				txtTotalKill.text = currentMonkeyKill+"/"+totalKill;
			}
		}
	}
		
	public virtual void updateChain(int n){
		
		// Only chains of at least nbItemForChain items count toward the goal.
		if(typeLevel == "chain" && n >= nbItemForChain){	
			currentChain++;
			if(currentChain >= totalChainToDo){
				objectifCompleted = true;
				txtTotalChain.text = totalChainToDo+"/"+totalChainToDo;
				StartCoroutine(resultScreen(true,""));
			}else{
				txtTotalChain.text = currentChain+"/"+totalChainToDo;
			}
		}
	}
	
	public virtual void setCheeseCondition(){
			
		// cheeseCondition holds three '|'-separated integers: the minimum and maximum number of
		// matches per cheese, and the cheese cap.
		Array arTemp = new Array(cheeseCondition.Split("|"[0]));
		
		string str1 = (string)arTemp[0];
		string str2 = (string)arTemp[1];
		string str3 = (string)arTemp[2];
		
		int conditionMin = UnityScript.Lang.UnityBuiltins.parseInt(str1);
		int conditionMax = UnityScript.Lang.UnityBuiltins.parseInt(str2);
		int cheeseCap = UnityScript.Lang.UnityBuiltins.parseInt(str3);
		
		
		// The integer Random.Range excludes its maximum, so the +1 makes conditionMax reachable.
		// For example, "3|5|2" draws 3, 4 or 5.
		nbForCondition = Random.Range(conditionMin,conditionMax+1);
		
		maxCheese = cheeseCap;
		
		var randColor = Random.Range(0,colorID);
		var randType = Random.Range(0,typeID);
		string coNa = colorName[randColor];
		string itNa = itemName[randType];
		string coTy = itNa+"_"+coNa;
		
		// Redraws until the item-colour pair differs from the current condition, so each call sets
		// a new target.
		while(coTy == currentCheeseCondition){
			randColor = Random.Range(0,colorID);
			randType = Random.Range(0,typeID);
			coNa = colorName[randColor];
			itNa = itemName[randType];
			coTy = itNa+"_"+coNa;
		}
		
		currentCheeseCondition = coTy;
		typeCondition = randType;
		colorCondition = randColor;
		
		btPaintTex.texture = tabPaintBtColor[colorCondition];
		
		
		string conditionName = itNa+"_"+coNa;
		texObCondition.texture = (Texture)obElement[conditionName];
		
		txtObCondition.text = currentNbForCondition+"/"+nbForCondition;
		
		// A positive cap shows "held/cap"; a cap of zero or less shows "x" followed by the count.
		if(maxCheese > 0){
			txtNbCheese.text = nbCheese+"/"+maxCheese;
			txtNbCheeseShadow.text = txtNbCheese.text;
		}else{
			txtNbCheese.text = "x"+nbCheese;
			txtNbCheeseShadow.text = txtNbCheese.text;
		}
	}
	
	/// <summary>
	/// Adds n cheese, which may be negative. At zero or less the icon and text are hidden. With a
	/// cap, a count at or above the cap returns without touching the text, so the label keeps its
	/// old value. Below the cap, a faded condition icon is restored.
	/// </summary>
	public virtual void updateCheeseNumber(int n){
		if(maxCheese > 0){
			nbCheese += n;
			if(nbCheese <= 0){
				texCheeseCloche.enabled = false;
				txtNbCheese.text = "";
				txtNbCheeseShadow.text = "";
			}else{
				texCheeseCloche.enabled = true;
				if(nbCheese < maxCheese){
					if(conditionCheeseFaded){
						iTween.FadeTo(obCheeseCondition,iTween.Hash("alpha",1, "easeType","linear","islocal",true, "time",0.1f));
						conditionCheeseFaded = false;
					}
					txtNbCheese.text = nbCheese+"/"+maxCheese;
					txtNbCheeseShadow.text = txtNbCheese.text;
				}else{
					return;
				}
			}
		}else{
			nbCheese += n;
			if(nbCheese <= 0){
				texCheeseCloche.enabled = false;
				txtNbCheese.text = "";
				txtNbCheeseShadow.text = "";
			}else{
				texCheeseCloche.enabled = true;
				txtNbCheese.text = "x"+nbCheese;
				txtNbCheeseShadow.text = txtNbCheese.text;
			}
		}
	}
	
	/// <summary>
	/// Counts matches of the current item-colour pair, except in the tutorial level "lvl1". Every
	/// nbForCondition matches give one cheese and reset the counter, so with 3 the third match
	/// gives cheese and shows 0/3.
	/// </summary>
	public virtual void updateCondition (string s, Vector2 pos){
		if(s == currentCheeseCondition && nameForTuto != "lvl1"){
			// At the cap, the count is clamped, the condition icon fades to 0.3 alpha, and the
			// match is not counted. A maxCheese of -1 skips this branch, so that value acts as
			// having no cap.
			if(nbCheese >= maxCheese && maxCheese != -1){
				nbCheese = maxCheese;
				iTween.FadeTo(obCheeseCondition,iTween.Hash("alpha",0.3f, "easeType","linear","islocal",true, "time",0.1f));
				conditionCheeseFaded = true;
			}else{
				if(conditionCheeseFaded){
					iTween.FadeTo(obCheeseCondition,iTween.Hash("alpha",1, "easeType","linear","islocal",true, "time",0.1f));
					conditionCheeseFaded = false;
				}
				currentNbForCondition += 1;
				if(currentNbForCondition >= nbForCondition){
					// With a cap, cheese is granted only below it, and the icon fades as soon as
					// the cap is reached.
					if(maxCheese > 0){
						if(nbCheese < maxCheese){
							nbCheese++;
							StartCoroutine(main.getAcheese(pos));
							texCheeseCloche.enabled = true;
							cheeseGainThisTurn = true;
						}
						
						txtNbCheese.text = nbCheese+"/"+maxCheese;
						txtNbCheeseShadow.text = txtNbCheese.text;
						
						if(nbCheese >= maxCheese){
							iTween.FadeTo(obCheeseCondition,iTween.Hash("alpha",0.3f, "easeType","linear","islocal",true, "time",0.1f));
							conditionCheeseFaded = true;
						}
					}else{
						nbCheese++;
						StartCoroutine(main.getAcheese(pos));
						texCheeseCloche.enabled = true;
						txtNbCheese.text = "x"+nbCheese;
						txtNbCheeseShadow.text = txtNbCheese.text;
						cheeseGainThisTurn = true;
					}

					currentNbForCondition = 0;
				}
				txtObCondition.text = currentNbForCondition+"/"+nbForCondition;
			}
				
		}
	}
}
