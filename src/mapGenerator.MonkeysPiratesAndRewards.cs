/*
 * Places monkeys on the match grid and runs the pirate boss encounter: its three collect-goals,
 * its arrival countdown and the hit sequence when goals are met. Monkey placement and the goals
 * share arMap, whose cells are arrays of [colour, type, …]; a colour under 10 marks a cell a
 * monkey may take, and monkeyPop writes colour 10 into the cell it takes. While no pirate is
 * present, setPirateTurn counts turns down and at zero starts bossAnimation. showBoss calls
 * setRewarded to draw the goals, and updateRewardItem compares itemInChain counts against them.
 * When every goal is met it starts rewardDone, which costs the boss a life, redraws goals through
 * setRewarded and ends the encounter on the third hit. The flags inMonkeyPop, allMonkeyKill, move,
 * allDisable and pirateHere are read and written across these coroutines.
 */
using UnityEngine;
using System.Collections;
using System;
using Array = UnityScript.Lang.Array;
using Random = UnityEngine.Random;

public partial class mapGenerator : MonoBehaviour {
	
	/// <summary>
	/// Returns [row, column] of a free cell for the boss's monkey, or null when no row has a free
	/// cell. It rebuilds hashFreePlaceForMonkey with one key per row, holding null or the list of
	/// columns whose colour is under 10.
	/// </summary>
	public virtual int[] listEmptyPlaceForMonkeyRobert(){
	hashFreePlaceForMonkey.Clear();
			for(int i=0;i<heightMap;i++){
				hashFreePlaceForMonkey.Add(i+"",null);
				for(int j=0;j<widthMap;j++){	
					int colorItem = Convert.ToInt32(((arMap[i] as Array)[j] as Array)[0]);
					
					Array temp=null;
					if(colorItem <10){						
						if(hashFreePlaceForMonkey[i+""]==null){ 
							temp = new Array();
							temp.Push(j);
							hashFreePlaceForMonkey[i+""]=temp;		
						}
						else{
							temp = (hashFreePlaceForMonkey[i+""]as Array);
							temp.Push(j);
							hashFreePlaceForMonkey[i+""]  =temp;
						}	
					}
				}
			}
		
		// Because the table was just cleared and refilled with keys "0" to heightMap-1, Count
		// equals heightMap, and listCoordValidMap ends up as the ascending indices of rows that
		// have at least one free cell.
		int chosenRow = 0;
		Array listCoordValidMap = new Array();
		for(int p=0;p<hashFreePlaceForMonkey.Count;p++){
			if(hashFreePlaceForMonkey[p+""]!=null)
				listCoordValidMap.Push(p);
		}
		if(listCoordValidMap.length == 0){
			return null;
		}
		float r = Random.Range(0f,100f);	
		// Fixed per-row thresholds: the one in row 4 is 1 and every other one is 0, and a valid
		// row index is used directly as the index here.
		Array arPercentChance = new Array(0f,0f,0f,0f,1f);
		// Scans valid rows from the highest index down and keeps the first whose threshold r
		// reaches; the k==0 clause makes the lowest valid row the fallback. Example: valid rows
		// [0,2,4] give row 4 when r>=1, which is about 99 draws in 100, otherwise row 2, whose
		// threshold 0 always passes.
		for(int k = listCoordValidMap.length - 1; k>=0; k--){
			float percentForThisLine = Convert.ToSingle(arPercentChance[Convert.ToInt32(listCoordValidMap[k])]);
			if(r>=percentForThisLine || (!(r>=percentForThisLine) && k==0)){
				chosenRow = Convert.ToInt32(listCoordValidMap[k]);
				break;
			}
		}
		
		Array coordMap = (hashFreePlaceForMonkey[chosenRow+""]as Array);
		if(coordMap == null || coordMap.length < 1){
			return null;
		}
		else{
			// The integer Random.Range excludes its maximum, so randIndex always falls inside the
			// row's list of free columns.
			int randIndex = Random.Range(0,coordMap.length);
			int column = Convert.ToInt32(coordMap[randIndex]);
			
			return new int[]{chosenRow,column};
		}
	}
	
	/// <summary>
	/// Builds the same row table as listEmptyPlaceForMonkeyRobert. The row choice differs only in
	/// taking its per-row thresholds from dropRateMonkeyPerLine, indexed by row number.
	/// </summary>
	public virtual int[] listEmptyPlaceForMonkey(){
	hashFreePlaceForMonkey.Clear();
			for(int i=0;i<heightMap;i++){
				hashFreePlaceForMonkey.Add(i+"",null);
				for(int j=0;j<widthMap;j++){	
					int colorItem = Convert.ToInt32(((arMap[i] as Array)[j] as Array)[0]);
					
					Array temp=null;
					if(colorItem <10){						
						if(hashFreePlaceForMonkey[i+""]==null){ 
							temp = new Array();
							temp.Push(j);
							hashFreePlaceForMonkey[i+""]=temp;		
						}
						else{
							temp = (hashFreePlaceForMonkey[i+""]as Array);
							temp.Push(j);
							hashFreePlaceForMonkey[i+""]  =temp;
						}	
					}
				}
			}
		

		int chosenRow = 0;
		float r = Random.Range(0f,100f);
		Array listCoordValidMap = new Array();
		for(int p=0;p<hashFreePlaceForMonkey.Count;p++){
			if(hashFreePlaceForMonkey[p+""]!=null)
				listCoordValidMap.Push(p);
		}
		if(listCoordValidMap.length == 0){
			return null;
		}
		// With thresholds [0,30,60] and valid rows 0 to 2, r=45 skips row 2 (45<60) and picks row
		// 1. Any r below 30 reaches row 0 through the k==0 fallback.
		for(int k = listCoordValidMap.length - 1; k>=0; k--){
			float percentForThisLine = Convert.ToSingle(dropRateMonkeyPerLine[Convert.ToInt32(listCoordValidMap[k])]);
			if(r>=percentForThisLine || (!(r>=percentForThisLine) && k==0)){
				chosenRow = Convert.ToInt32(listCoordValidMap[k]);
				break;
			}
		}
		
		Array coordMap = (hashFreePlaceForMonkey[chosenRow+""]as Array);
		if(coordMap == null || coordMap.length < 1){
			return null;
		}
		else{
			int randIndex = Random.Range(0,coordMap.length);
			int column = Convert.ToInt32(coordMap[randIndex]);
			
			return new int[]{chosenRow,column};
		}
	}
	
	/// <summary>
	/// Spawns the popApparition prefab at v's x and y with z forced to 0. monkeyPop uses it to mark
	/// a boss-driven monkey appearance.
	/// </summary>
	public virtual void fx_bossAttack(Vector3 v){
		GameObject apparition = (GameObject)Instantiate(Resources.Load("prefabs/popApparition",typeof(GameObject)),new Vector3(v.x,v.y,0),Quaternion.identity);
	}
	
	/// <summary>
	/// Turns a grid cell into a monkey cell. Passing a=10 and b=10 asks for a random free cell; any
	/// other pair is taken as column a, row b.
	/// </summary>
	public virtual IEnumerator monkeyPop(int a, int b, bool isBoss){
		
		if(dead || currentTutoName == "monkeyCheese") yield break;
	
		int xx;
		int yy;
		if(a==10 && b==10){			
			int[] arCoord = null;
			if(isBoss){
				arCoord = listEmptyPlaceForMonkeyRobert();
			}
			else{
				arCoord = listEmptyPlaceForMonkey();
			}
				
			// No free cell anywhere ends the coroutine before any flag or tile is touched.
			if(arCoord==null)
				yield break;
				
			// The pickers return [row, column], so index 1 is the column and index 0 the row.
			xx = arCoord[1];
			yy = arCoord[0];
		}
		else{
			xx=a;
			yy=b;
		}
		
		// Stays true until the pop ends or is abandoned, and both exits below clear it.
		inMonkeyPop = true;
		int lastColor = Convert.ToInt32(((arMap[yy] as Array)[xx] as Array)[0]);
		int lastItem = Convert.ToInt32(((arMap[yy] as Array)[xx] as Array)[1]);		
		// Grid tiles are found by a tag of the form column_row. The tile is dimmed to alpha 0.3 as
		// a warning while the pop is pending.
		GameObject obLast = GameObject.FindWithTag(xx+"_"+yy);		
		Color dimmed = obLast.GetComponent<GUITexture>().color;
		dimmed.a = 0.3f;
		obLast.GetComponent<GUITexture>().color = dimmed;	
		
		// Records where the tile stands now, so a fall or refill during the wait can be detected
		// below.
		Vector3 coordObLast = obLast.transform.position;			
		
		bool notFree = false;
		
		// With monkeyTurnBased at 0 the pop waits one second, then checks whether the cell is
		// queued for destruction. Otherwise no wait happens and a pending kill-all request is
		// dropped.
		if(monkeyTurnBased == 0){
			yield return new WaitForSeconds(1);
			notFree = checkIfInDestroyList(xx,yy);
		}
		else{
			allMonkeyKill=false;
		}
		
		
		// The pop is abandoned if the tile vanished, is about to be destroyed, a kill-all was
		// requested, it moved vertically, or its cell compares equal to 0. The tile is then set to
		// alpha 0.5 and both flags are reset.
		if((obLast == null)
		|| notFree
		|| allMonkeyKill
		|| ((obLast.transform.position.y != coordObLast.y || Equals((arMap[yy] as Array)[xx], 0)))){
		
			if((obLast != null)){
				Color restored = obLast.GetComponent<GUITexture>().color;
				restored.a = 0.5f;
				obLast.GetComponent<GUITexture>().color = restored;	
			}
			inMonkeyPop = false;
			allMonkeyKill=false;
			yield break;
		}
		
		allMonkeyKill=false;		
		int colorItem =10;
		// The integer Random.Range(1,3) yields 1 or 2, and 2 is remapped to 4, so a monkey cell
		// has type 1 or 4 and loads monkeyItem[0] or monkeyItem[3].
		int typeItem =Random.Range(1,3);
		
		if(typeItem==2)typeItem=4;
		
		// Writing colour 10 takes the cell out of the free lists, since the pickers accept only
		// colours under 10.
		clearPossibility();
		((arMap[yy] as Array)[xx] as Array)[0]=colorItem;
		((arMap[yy] as Array)[xx] as Array)[1]=typeItem;
		((arMap[yy] as Array)[xx] as Array)[2]=0;
		
		// The third value of the pushed entry starts at 0.
		monkeyInGrid.Push(new int[]{xx,yy,0});
		
		
		main.check();
				
		Array item = ((arMap[yy] as Array)[xx] as Array);		
		Array arItem = itemConversion(item);
				
		float x = spacingElementX/2 + spacingElementX*xx ;
		float y = spacingElementY/2+ spacingElementY*yy ;
		playSound("monkeyLaugh");
		GameObject obToLoad = (GameObject)monkeyItem[typeItem-1];		

		// The monkey prefab is spawned at the tile's position and parented to it, while the tile's
		// own texture is hidden at alpha 0.
		Vector3 posMonkey = obLast.transform.position;
		Color hidden = obLast.GetComponent<GUITexture>().color;
		hidden.a = 0;
		obLast.GetComponent<GUITexture>().color = hidden;
		obLast.SendMessage("init");
		
		if(robertHere)fx_bossAttack(posMonkey);
		
		GameObject typeMonkey = (GameObject)Instantiate(obToLoad, posMonkey, Quaternion.identity);
		typeMonkey.BroadcastMessage("setAnimation",3);	
		typeMonkey.transform.parent = obLast.transform;
		monkeyOnScreen++;
		
		obLast.SendMessage("setNeeded",1);
		// && binds tighter than ||, so a child named "plank" always matches and only a "bonus"
		// child needs a GUITexture. Matched children are renamed "monkey" and hidden.
		foreach(Transform child in obLast.transform) {			
			// A bonus tile's plank was renamed "bonus" (its multiplier text is a GUIText of that name).
			if(child.name == "plank" || child.name == "bonus" && child.GetComponent<GUITexture>() != null){
				child.name = "monkey";
				child.GetComponent<GUITexture>().enabled = false;
			}			
		}
		
		// Restarts the monkey pop timer from this moment and resets totalPause.
		startTimerMonkeyPop = Time.time;
				
		inMonkeyPop = false;
		totalPause =0;
				
	}
	
	public virtual void launchTutoShop() {	
	}
	
	/// <summary>
	/// Draws up to three collect-goals as [itemName_colourName key, goal count, item, colour] and
	/// shows them in the obRewardElement slots.
	/// </summary>
	public virtual void setRewarded() {
		
		arReward.Clear();
		Array coloredFruitAssim = new Array();
		Array itemAssim = new Array();
				
		for(int x=0;x<colorID;x++){
			coloredFruitAssim.Push(colorName[x]);
		}
		for(int x=0;x<typeID;x++){
			itemAssim.Push(itemName[x]);
		}	
		
		Array lastReward = null;
		
		for(int i=0;i<3;i++){			
			if(coloredFruitAssim.length == 0 && itemAssim.length == 0){
				break;
			}
			int alea1=Random.Range(0,coloredFruitAssim.length);
			int alea2=Random.Range(0,itemAssim.length);
			// Random.Range with an int maximum already excludes length, so these clamps only
			// change an index when its pool is empty.
			if(alea1>coloredFruitAssim.length-1)alea1=coloredFruitAssim.length-1;			
			if(alea2>itemAssim.length-1)alea2=itemAssim.length-1;
			
			string rewardColor = (string)coloredFruitAssim[alea1];
			// A drawn name leaves its pool only while more than one remains, so the last colour or
			// item can be drawn again.
			if(coloredFruitAssim.length>1)coloredFruitAssim.Splice(alea1, 1, new object[0]);			
			string rewardItem = (string)itemAssim[alea2];
			if(itemAssim.length>1)itemAssim.Splice(alea2, 1, new object[0]);
			
			// nbRnd and rndMinus are both nbBossKill+(nbKillBoss+1)*2, so the goal lies in [base,
			// base+nbKillBoss). Example with nbBossKill 0: nbKillBoss 0 gives 2 (Range(2,2)
			// returns 2), 1 gives 4, and 2 gives 6 or 7.
			int nbRnd = (nbBossKill+(nbKillBoss+1)*2);			
			int rndMinus = (nbBossKill+(nbKillBoss+1)*2);
			if(rndMinus <1)rndMinus=1;			
			int goalCount = Random.Range(rndMinus,nbRnd+nbKillBoss) ;
			string rewardKey = rewardItem+"_"+rewardColor;
			
			bool checkIfExist = false;
			if(arReward.length == 0)checkIfExist = true;
			else{
			lastReward = (arReward[arReward.length-1]as Array);
			}
			// Only the previously pushed goal is compared, so a key equal to it is dropped, but
			// one matching an earlier goal can still be added.
			if(checkIfExist || !Equals(lastReward[0], rewardKey))arReward.Push(new Array(rewardKey,goalCount,rewardItem,rewardColor));
			
		}
		
		// Slot ar shows the texture stored under the goal's key in obElement and a "0/goal"
		// counter, with its tick hidden.
		for(int ar=0; ar<arReward.length;ar++){
			Array reward = (arReward[ar]as Array);
			Texture2D rewardTexture = (obElement[reward[0]] as Texture2D);
			
			obRewardElement[ar].GetComponent<GUITexture>().enabled = true;
			obRewardElement[ar].GetComponent<GUITexture>().texture = rewardTexture;
			foreach(Transform child in obRewardElement[ar].transform){ 							
				if(child.name == "nb" || child.name == "ombreNb") {
					child.GetComponent<GUIText>().enabled = true;
					child.GetComponent<GUIText>().text = "0/"+reward[1];  
				}
				else if(child.name == "valid"){
					child.GetComponent<GUITexture>().enabled = false;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Refreshes each goal's counter from itemInChain, capped at the goal, and ticks it when met.
	/// When every goal is met and life is above 0, it starts rewardDone; with no goals, 0&gt;=0
	/// also starts it.
	/// </summary>
	public virtual void updateRewardItem() {
		
		int goalsReached=0;
		
		for(int i=0;i<arReward.length;i++){
			
			Array reward = (arReward[i]as Array);
			
			int nbEl = Convert.ToInt32(itemInChain[reward[0]]);
			int nbGoal = Convert.ToInt32(reward[1]);
			if(nbEl >=nbGoal){
				nbEl=nbGoal;
				goalsReached++;
			} 
			foreach(Transform g in obRewardElement[i].transform){ 							
				if(g.name == "nb" || g.name == "ombreNb"){
					g.GetComponent<GUIText>().text=nbEl+"/"+nbGoal;  
				}
				else if(g.name == "valid" && nbEl >= nbGoal){
					g.GetComponent<GUITexture>().enabled = true;
				}
			}
			
		}
		
		if(goalsReached>=arReward.length && life>0){
			 StartCoroutine(rewardDone());
		}
		
	}
	
	public virtual IEnumerator showBoss() {
		
		allDisable =false;
		setRewarded();
		startTimerMonkeyPop = Time.time;
	
		if(dead==false)	{			
			// Slides the pirate bar to local y 0 over 0.3 s and waits for it before marking the
			// pirate present and, outside the boss tutorial, letting play move.
			iTween.MoveTo(obPirateBar,iTween.Hash("y",0,"easeType","easeOutSine" ,"islocal", true,"time",0.30f)); 
			yield return new WaitForSeconds(0.30f);  
			pirateHere=true;			
			if(!isTutoBoss)move=true;
			shipArrived = false;
		}	
		
		// When the banana bunch was stolen, the boss power flags are raised and this coroutine
		// waits for clearBananaBunch to finish.
		if(stoleBananaBunch){
			bossPowerInit = true;
			stoleBanana = true;
			yield return StartCoroutine("clearBananaBunch");
		}
		
		if(modeTutorial && currentTutoName == "boss")StartCoroutine(tutoNextStep());
	}
	
	/// <summary>
	/// Runs only while no pirate is present: each call removes one turn, and reaching zero resets
	/// life to 3 and frenzyPoint to 0 before starting the boss animation.
	/// </summary>
	public virtual IEnumerator setPirateTurn() {
		
		if(!pirateHere){			
			clearHashtable();			
			currentPirateTurn=currentPirateTurn-1;
			
			float xStart = 0.1f;						
			float xArrive = 0.78f;
				
			if(currentPirateTurn<= 0 && !dead){				
				move=false;
				yield return new WaitForSeconds(0.30f);  
				frenzyPoint=0;
				life=3;
				 StartCoroutine(setLife());
				 StartCoroutine(bossAnimation());
				yield break;
			}
			
			float xDist = xArrive - xStart;
			float p = xDist / pirateTurn;
			float t = pirateTurn - currentPirateTurn;
			// Position along the bar from 0.1 to 0.78. Example: pirateTurn 10 with 7 turns left
			// gives 0.1+3*0.068=0.304.
			float ratioMove = xStart + t*p;
			
			// The arrival sound plays once, the first time three or fewer turns remain, and the
			// ship animation then changes at 2 and at 1 turns left.
			if(currentPirateTurn <= 3  && !shipArrived){
				bateau.SendMessage("playSound","arrive");
				shipArrived=true;
			}
			if(currentPirateTurn == 2 && shipArrived)bateau.SendMessage("setAnimation",1);
			else if(currentPirateTurn == 1 && shipArrived)bateau.SendMessage("setAnimation",3);
		}
	}
	
	/// <summary>
	/// One boss hit per completed goal set: nbKillBoss rises, life drops, and the ship animation
	/// shows the damage.
	/// </summary>
	public virtual IEnumerator rewardDone() {
		
		if(!pirateHere)yield break;
		
		if(flame)Destroy(flame);
		nbKillBoss++;
		
		life = life-1;
		
		allDisable=true;
		if(nbKillBoss==1){			
			bateau.SendMessage("setAnimation",1);
		}else if(nbKillBoss == 2){			
			bateau.SendMessage("setAnimation",2);
		}
		
		// The third hit ends the fight. nbKillBoss is raised again to 4, so a later call no longer
		// matches 3 or the earlier cases.
		if(nbKillBoss == 3){
			 move=false;
			 objectifCompleted =true;
			 bossKilled=true;
			nbKillBoss++;
			bossAction("none");
			if(isTutorial==1)nbBossKill=nbBossKill+1;
			obPirateBar.BroadcastMessage("setAnimation",1,SendMessageOptions.DontRequireReceiver);
			
			canonObject.SendMessage("init");
			yield return new WaitForSeconds(1.5f);
			bateau.SendMessage("setAnimation",3);
			yield return new WaitForSeconds(0.7f);
			playSound("loseLife");
			 StartCoroutine(setLife());
			yield return new WaitForSeconds( 0.3f);
			bateau.SendMessage("playSound","leave");
			iTween.MoveTo(bateau,iTween.Hash("x",-0.2f,"easeType","EaseInOutSine"  , "time",7));
			
			
			iTween.MoveTo(obPirateBar,iTween.Hash("y",0.3f,"easeType","easeOutSine" ,"islocal", true,"time",0.30f)); 
		
			// The lifetime pirate kill count is saved under PlayerPrefs key "pirateKill" and shown
			// in both the text and its shadow.
			nbPirateKill++;
			PlayerPrefs.SetInt("pirateKill",nbPirateKill);
			txtPirateKill.text =nbPirateKill+"";
			ombrePirateKill.text =nbPirateKill+"";	
			
			additionnalTimeForPirate=0;
			frenzyPoint=0;
			Vector3 scale = obTimeBar.localScale;	
			scale.x= 0;
			obTimeBar.localScale =scale;
			
			totalPause=0;
			killAllMonkey(0);
			currentTurnBeforeMonkey = 0;
			pauseTime();
			launchBalloon();
			musicPlayer.SendMessage("fadeSound");
			
			yield return new WaitForSeconds(5);
					
			popupBossText.SetActiveRecursively(true);
			popupBoss scPopupBoss = (popupBossText.GetComponent(typeof(popupBoss))as popupBoss);
			scPopupBoss.setContent("bossEnd","","","","",eliteBool,fruit);	
			playSound("gainFruit");
		 iTween.MoveTo(popupBossText,iTween.Hash("y",0,"easeType","easeOutSine"  ,"time",0.30f)); 
			
			
		 	// Clearing pirateHere makes later rewardDone calls return at once and lets
		 	// setPirateTurn count down again.
		 	pirateHere=false;
		 	yield break;
		}
		else{
			 move=false;
		}
		// Any hit short of the third clears the hashtable, waits 2.2 s for the cannon, removes a
		// heart and draws fresh goals through setRewarded.
		clearHashtable();
		canonObject.SendMessage("init");
		yield return new WaitForSeconds(2.2f);		
		playSound("loseLife");
		 StartCoroutine(setLife());
		 setRewarded();
			
		if(nbKillBoss == 2) smoke.GetComponent<ParticleEmitter>().emit = true;
		// The monkeys are killed once the chain's own turn (its refill, the monkeys' strikes) is
		// over, as resultScreen waits: the kill empties cells that the turn's move check reads.
		while(endReloadGrid == false) yield return null;
		// The setting is compared as the string "true". In the kill branch, move is left false
		// here.
		if(killAllMonkeyAfterRewarded == "true"){
			
				startTimerMonkeyPop = Time.time;
				
				inMonkeyPop = false;
				totalPause =0;
				killAllMonkey(monkeyKillPerHearth);
				currentTurnBeforeMonkey = 0;
			
		}
		else
			move=true;
		
		allDisable =false;
	}
	
	public virtual void activeCharm(string type, int power, bool enable) {	
	}
	
	public virtual void initBlast(string type) {
	}
	
	public virtual void itemUsed(string type, int power) {
	}
	
	/// <summary>
	/// Adds d doubloons. Without animation, only a negative d is applied; with animation, the
	/// counter climbs one step every 0.035 s and the total is stored at the end. Example: d=5 takes
	/// five steps of about 0.175 s, then nbDoublon rises by 5.
	/// </summary>
	public virtual IEnumerator setDoublon(int d, bool animation) {			
	
		int nb = 0;
	
		if(d != 0 && animation){
			doublon.SendMessage("yoyo");
		}
		GUIText obOmbre = null;		
		if(!animation){
			if(d <0) nb=d;					
			nbDoublon =nbDoublon+nb;
			txtDoublon.GetComponent<GUIText>().text =string.Empty+nbDoublon;
			foreach(Transform ombre in txtDoublon.transform) {
				obOmbre = ombre.GetComponent<GUIText>();
				obOmbre.GetComponent<GUIText>().text =string.Empty+nbDoublon;
			}
			yield break;		
		} 
		
		// A d of 0 or below skips this loop, leaving nb at 0, so an animated call with such a d
		// changes nothing.
		while(nb < d){
			nb=nb+1;
			if(d==1) nb=d;
			
			txtDoublon.GetComponent<GUIText>().text =string.Empty+(nbDoublon+nb);
			foreach(Transform ombre in txtDoublon.transform) {
				obOmbre = ombre.GetComponent<GUIText>();
				obOmbre.GetComponent<GUIText>().text =string.Empty+(nbDoublon+nb);
			}
			yield return new WaitForSeconds(0.035f);
		}
		
		nbDoublon =nbDoublon+nb;
		
		if(d != 0 && animation){
			this.doublon.SendMessage("init");
		}
		
	}
	
	/// <summary>
	/// Spawns 15 balloons at random x in 0.05–0.98, starting from y between -0.7 and -1.4.
	/// </summary>
	public virtual void launchBalloon() {
		for(int k = 0; k<15; k++){
			Vector3 pos = new Vector3(Random.Range(0.05f,0.98f),  -0.7f -Random.Range(0f,0.7f),0);			
			GameObject ob = (GameObject)Instantiate(Resources.Load("prefabs/ballon2",typeof(GameObject)),pos,Quaternion.identity);
			foreach(Transform t in ob.transform) {
				Vector3 position = t.position;
				// Each balloon's children get their own z, 290+20k, running from 290 for the first
				// to 570 for the fifteenth.
				position.z = 290+(k*20);
				t.position = position;
			}
		}
	}
	
	public virtual void bananaRain(int nb, Vector2 pos, bool world) {
	}	
}
