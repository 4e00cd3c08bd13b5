/*
 * End-of-level results popup: storeScore receives a finished level's outcome and fills in the win
 * or lose texts. It counts each score line up on screen, works out the final score and the star
 * count, and saves bests and running totals in PlayerPrefs. It also reports achievement progress.
 * Update turns mouse press/release pairs over the popup's buttons into calls to buttonAnimation,
 * which plays a click, then either asks the "fondu" object to fade to another screen or opens the
 * info bubble. The shared inAnimation flag shuts off input while counters or button presses
 * animate. Awake must run before storeScore, because it caches scales and looks up the managers.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
	
[Serializable]
public class popupEnd : MonoBehaviour
{	
	#region variables privates
	private mapGenerator generatorScript;
	/// <summary>
	/// Looked up in Awake, from the main camera and from objects named localizationManager and
	/// achievementManager; storeScore and the info bubble read texts and report progress through
	/// them.
	/// </summary>
	private mainScript main;
	private localizationManager locaManager;
	private achievementManager achievManager;
	#endregion	

	#region variables publiques
	/// <summary>
	/// Seconds each counter in coroutineAnimator takes to reach its target, whatever the target's
	/// size, because the step per second is the target divided by this value.
	/// </summary>
	public float timerIncremente = 0.2f;
	
	/// <summary>
	/// Awake parks this panel at local y 1, and storeScore slides it to local y 0 over 0.3 seconds.
	/// </summary>
	public GameObject content;
	public GameObject blocBananaPoint;
	public GameObject blocTurnPoint;
	public GameObject blocAveragePoint;
	
	public GameObject fade;
	public Hashtable hashScore = new Hashtable ();
	
	/// <summary>
	/// Portraits get a smaller scale on boss levels, where a boss head texture is loaded into them,
	/// and a larger one otherwise.
	/// </summary>
	public GameObject portraitWin;
	public GameObject portraitLose;
	
	public GameObject popRate;

	//STORE//	
	public GUIText txtBanana;
	public GUIText txtBananaOmbre;
	
	public GUIText txtMoveLeft;
	public GUIText txtMoveLeftOmbre;
	
	public GUIText txtEfficiency;
	public GUIText txtEfficiencyOmbre;
	
	public GUIText txtTotalScore;
	public GUIText txtTotalScoreOmbre;
	
	public GUIText txtEtat;
	public GUIText txtEtatOmbre;
	
	public GUIText txtEtatLose;
	public GUIText txtEtatLoseOmbre;
	
	public GUIText message;
	
	public GUIText txtMultiplicateur;
	
	//BOSS//
	public GUIText txtBossLeft;
	public GUIText txtBossLeftOmbre;
	
	//BUTTON
	public GUITexture stars;
	public GameObject btLoot;
	public GameObject btQuit;
	public GameObject btRetry;
	public GameObject btRate;
	
	public GameObject btInfoBanana;
	public GameObject btInfoTurn;
	public GameObject btInfoEfficiency;
	public GameObject bulleInfo;
	public GUIText txtBulleInfo;
	/// <summary>
	/// Press flags: one is set on mouse down over its button and cleared on mouse up over the same
	/// button, so an action runs only when both press and release land on it.
	/// </summary>
	private bool onInfoBanana = false;
	private bool onInfoTurn = false;
	private bool onInfoEfficiency = false;
	/// <summary>
	/// True while the info bubble is shown; a release that hits no button closes it.
	/// </summary>
	private bool bulleInfoHere = false;
	/// <summary>
	/// Full bubble scale, cached in Awake, since setInfoScore shrinks the bubble to zero before
	/// growing it back to this size.
	/// </summary>
	private Vector3 sizeBulle;
	private bool onRate = false;
	private bool onLoot = false;
	private bool onQuit = false;
	private bool onRetry = false;
	
	//SON//
	public AudioClip clicSound;
	public AudioClip starSound;
	public AudioClip scoreSound;
	
	private GameObject fondu;
	/// <summary>
	/// While true, Update ignores all mouse input; storeScore sets it while the counters run, and
	/// buttonAnimation sets it for each click.
	/// </summary>
	private bool inAnimation = false;
	#endregion	
	//END//

	//GAME//
	public Texture2D[] tabStar;
	private string strLevelDifficulty;

	#region visual group
	public GameObject winBloc;
	public GameObject loseBloc;
	
	public GameObject bananaMode;
	public GameObject killMode;
	public GameObject bossMode;
	public GUITexture[] hearthBoss;
	public GUITexture headBoss;
	public GameObject chainMode;
	public GameObject surviveMode;
	/// <summary>
	/// Three star objects that Awake shrinks to zero; storeScore grows the first nbStar of them in
	/// index order.
	/// </summary>
	public GameObject[] starList;
	private Vector3 starSize;
	
	private Vector3 popRatePosition;
	#endregion
	#region variables privates
	private string typeL;
	/// <summary>
	/// Set when the finished level is "lvl89"; it makes the loot button lead to "storyEnd" instead
	/// of "map".
	/// </summary>
	private bool gameFinish = false;
	
	private bool isGarlemex;
	#endregion
	//END//

	public virtual void Awake(){

		// Scales and positions are cached before anything is hidden or moved, so later code can
		// restore them.
		sizeBulle=bulleInfo.transform.localScale;
	
		popRatePosition = popRate.transform.localPosition;
		// The rate popup is lifted 0.5 above its resting spot and deactivated; the original spot
		// stays in popRatePosition.
		popRate.transform.localPosition = new Vector3(popRate.transform.localPosition.x,popRate.transform.localPosition.y+0.5f,popRate.transform.localPosition.z);
		starSize = starList[0].transform.localScale;
		// Collapsed stars stay invisible until the end of storeScore scales them back to starSize.
		starList[2].transform.localScale = new Vector3(0, 0, starList[2].transform.localScale.z);
		starList[1].transform.localScale = new Vector3(0, 0, starList[1].transform.localScale.z);
		starList[0].transform.localScale = new Vector3(0, 0, starList[0].transform.localScale.z);
		popRate.SetActive(false);
		fondu = GameObject.Find ("fondu");
		// Puts the content above its shown position, so the MoveTo in storeScore can slide it in.
		content.transform.localPosition = new Vector3(content.transform.localPosition.x, 1, content.transform.localPosition.z);		

		//get managers
		main = (mainScript) Camera.main.GetComponent(typeof(mainScript));
		locaManager = (localizationManager)GameObject.Find("localizationManager").GetComponent(typeof (localizationManager));
		achievManager = (achievementManager)GameObject.Find("achievementManager").GetComponent(typeof (achievementManager));		
		//END
	}
	
	public virtual void Start () {
		// The flag depends only on whether an object named "garlemex" exists when Start runs.
		if (GameObject.Find("garlemex")) {
			isGarlemex = true;
		}
	}
	
	public virtual void setPopRate(int s){
	}  
	
	/// <summary>
	/// Coroutine that shows the result: etat is win or lose, pointForSkull holds the '|'-separated
	/// star thresholds, and tabMultiplicateur holds the multiplier and the difficulty text key. The
	/// steps run strictly in order, because each counter is awaited before the next one starts.
	/// </summary>
	public virtual IEnumerator  storeScore(bool etat, int totalTurnLeft, int banana, string pointForSkull, int totalLineAverage, UnityScript.Lang.Array tabMultiplicateur, mapGenerator sc, string dieType, int nbMonkeyKillInGame, int allCleared, int nbBlastUsedInGame, string idLeaderboardGoogle) {
		//INIT//
		inAnimation =true;
		// Splits on the '|' char; for example "5000|8000" gives entries for the 2-star and 3-star
		// thresholds, which the loop below turns into ints.
		UnityScript.Lang.Array tabSkull = new UnityScript.Lang.Array(pointForSkull.Split(("|")[0]));
		// The level id comes from PlayerPrefs and keys the saved stars and scores, while the level
		// type comes from the map generator and picks the layout.
		string currentLevel = PlayerPrefs.GetString("typeLevel");
		typeL = sc.typeLevel;
		
		//Le premier element du tableau des multiplicateurs est le multiplicateur de l'etoile//
		int multiplicateur = Convert.ToInt32(tabMultiplicateur[0]);
		//Le second element est le nom du mode de difficulte//
		strLevelDifficulty = (string)locaManager.getTextLocalized((string)tabMultiplicateur[1]);
		
		// Replaces each string entry in place with its parsed int, so the later (int) casts on
		// tabSkull work.
		for(int i=0;i<tabSkull.length;i++){
			tabSkull[i] = UnityScript.Lang.UnityBuiltins.parseInt((string)tabSkull[i]);
		}
		
		//ETAT = LEVEL WIN//
		if (etat) { 
			// Win: only the loot button stays among the end buttons; quit, retry, the lose block
			// and the death message are hidden.
			txtEtat.text = (string)locaManager.getTextLocalized("localization_39");
			txtEtatOmbre.text = txtEtat.text;
			
			message.enabled = false;
			btQuit.SetActiveRecursively(false);
			btRetry.SetActiveRecursively(false);
			loseBloc.SetActiveRecursively(false);
			
			if (sc.typeLevel == "boss") {
			//LOAD PORTRAIT BOSS//
				portraitWin.GetComponent<GUITexture>().texture=(Texture2D) Resources.Load("heads_V_D/"+sc.currentBossMode+"_V", typeof(Texture2D));
				portraitWin.transform.localScale = new Vector3(0.45f, 0.317f,0f);
			}else{
				portraitWin.transform.localScale = new Vector3(0.56f,0.39f,0);
			}
			
			if(sc.typeLevel == "survival"){
				// Survival wins hide the turn-left block and give the banana and average blocks
				// fixed local heights.
				blocBananaPoint.transform.localPosition = new Vector3(blocBananaPoint.transform.localPosition.x, 0.075f, blocBananaPoint.transform.localPosition.z);
				blocAveragePoint.transform.localPosition = new Vector3(blocAveragePoint.transform.localPosition.x, 0.011f, blocAveragePoint.transform.localPosition.z);
				blocTurnPoint.SetActive(false);
			}
			
			if(currentLevel == "lvl89"){
				// Also persisted as "gameFinish" = 1, beyond the flag used by buttonAnimation.
				gameFinish = true;
				PlayerPrefs.SetInt("gameFinish", 1);
			}
		} 
		
		//ETAT = LEVEL LOSE//
		else { 
			// Lose: loot, the win block and the star texture are hidden, and a message for the
			// cause of death is shown.
			txtEtatLose.text = (string)locaManager.getTextLocalized("localization_40");
			txtEtatLoseOmbre.text = txtEtatLose.text;
			
			if (sc.typeLevel == "boss") {
			//LOAD PORTRAIT BOSS//
				portraitLose.GetComponent<GUITexture>().texture=(Texture2D) Resources.Load("heads_V_D/"+sc.currentBossMode+"_D", typeof(Texture2D));
				portraitLose.transform.localScale = new Vector3(0.45f, 0.317f, 0f);
			}else{
				portraitLose.transform.localScale = new Vector3(0.56f,0.39f,0);
			}
			
			btLoot.SetActiveRecursively(false);
			
			winBloc.SetActiveRecursively(false);
			stars.enabled = false;
			
			//DIE TYPE//
			if(dieType == "move"){
				// A dieType other than "move", "life" or "turn" leaves the message text as it was.
				message.text = textSplitter((string)locaManager.getTextLocalized("localization_41"));
			}else if(dieType == "life"){
				message.text = textSplitter((string)locaManager.getTextLocalized("localization_42"));
			}else if(dieType == "turn"){
				message.text = textSplitter((string)locaManager.getTextLocalized("localization_43"));
			}
		
		//VISUAL GROUP
		
		switch (sc.typeLevel) {
		// Still inside the lose branch, so objective progress is shown only for failed levels.
		// Each mode's block is switched on and its children are matched by name, with the "Ombre"
		// copy getting the same text.
		case "collectBanana":
			bananaMode.SetActiveRecursively(true);
			foreach (Transform ban in bananaMode.transform) {
	    		if (ban.name == "txtTotalBanana") {
					ban.GetComponent<GUIText>().text = "/"+sc.totalBananaToCollect+string.Empty;
				}else if (ban.name == "txtTotalBananaOmbre") {
					ban.GetComponent<GUIText>().text = "/"+sc.totalBananaToCollect+string.Empty;
				}else if (ban.name == "txtCurrentBanana") {
					ban.GetComponent<GUIText>().text = main.banana+string.Empty;
				}else if (ban.name == "txtCurrentBananaOmbre"){
					ban.GetComponent<GUIText>().text = main.banana+string.Empty;
				}
			}
			break;
		case "monkeyChase":
			killMode.SetActiveRecursively(true);
			
			foreach (Transform ban in killMode.transform) {
	    		if (ban.name == "txtTotalMonkey") {
					ban.GetComponent<GUIText>().text = "/"+sc.totalKill+string.Empty;
				}else if (ban.name == "txtCurrentMonkey"){
					ban.GetComponent<GUIText>().text = sc.currentMonkeyKill+string.Empty;
				}else if(ban.name == "txtCurrentMonkeyOmbre"){
					ban.GetComponent<GUIText>().text = sc.currentMonkeyKill+string.Empty;
				}else if (ban.name == "txtTotalMonkeyOmbre") {
					ban.GetComponent<GUIText>().text = "/"+sc.totalKill+string.Empty;
				}
			}
			
			break;
		case "chain":
			chainMode.SetActiveRecursively(true);
			
			foreach (Transform ban in chainMode.transform) {
	    		if (ban.name == "txtTotalChain") {
					ban.GetComponent<GUIText>().text = "/"+sc.totalChainToDo+string.Empty;
				}else if (ban.name == "txtCurrentChain") {
					ban.GetComponent<GUIText>().text = sc.currentChain+string.Empty;
				}else if (ban.name == "txtCurrentChainOmbre") {
					ban.GetComponent<GUIText>().text = sc.currentChain+string.Empty;
				}else if (ban.name == "txtTotalChainOmbre") {
					ban.GetComponent<GUIText>().text = "/"+sc.totalChainToDo+string.Empty;
				}
			}
			break;
		case "survival":
			surviveMode.SetActiveRecursively(true);
			
			foreach (Transform ban in surviveMode.transform) {
	    		if (ban.name == "txtTotalSurvive") {
					ban.GetComponent<GUIText>().text = "/"+sc.totalTurnToSurvive+string.Empty;
				}else if(ban.name == "txtTotalSurviveOmbre") {
					ban.GetComponent<GUIText>().text = "/"+sc.totalTurnToSurvive+string.Empty;
				}else if (ban.name == "txtCurrentSurvive") {
					ban.GetComponent<GUIText>().text = sc.turn+string.Empty;
				}else if(ban.name == "txtCurrentSurviveOmbre") {
					ban.GetComponent<GUIText>().text = sc.turn+string.Empty;
				}
			}
			break;
		case "boss":
			bossMode.SetActiveRecursively(true);
			
			// Boss progress is 3 minus the boss's remaining life; for example, life 1 shows "2/3".
			txtBossLeft.text=(3-sc.life)+"/3";
			txtBossLeftOmbre.text = txtBossLeft.text;
			// The first 3-life hearts are lit and the rest are turned off; with life 1, hearts 0
			// and 1 are on.
			for (int i =0; i < hearthBoss.Length ; i++) {
				if (i < 3-sc.life) {
					hearthBoss[i].enabled = true;
				}else{
					hearthBoss[i].enabled = false;
				}
			}
		break;
		}
		}
		
		//SHOW THE CONTENT
		iTween.FadeTo(this.fade, iTween.Hash("alpha", 0.4f, "easeType", "linear", "time", 0.3f));
		// The panel drops in while the backdrop fades, and counting starts at once.
		iTween.MoveTo(content, iTween.Hash("y", 0, "easeType", "linear", "islocal", true, "time", 0.3f));
		// A looping score sound plays only on a win and is stopped once the total has been
		// counted.
		if (etat) {
			GetComponent<AudioSource>().clip = scoreSound ;
			GetComponent<AudioSource>().loop =true ;
			GetComponent<AudioSource>().Play();
		}
		// Each yield return StartCoroutine waits for its counter to finish, so the lines count up
		// one after another.
		yield return StartCoroutine(coroutineAnimator(banana, timerIncremente, string.Empty,txtBanana,txtBananaOmbre));
		
		//TOTAL TURN LEFT BONUS//
		if(totalTurnLeft<0) totalTurnLeft=0;
		// The lifetime banana total and the banana achievements are updated on a loss as well as a
		// win.
		int nbTotalBanana = PlayerPrefs.GetInt("nbTotalBanana");			
		nbTotalBanana += banana;		
		PlayerPrefs.SetInt("nbTotalBanana", nbTotalBanana);
		
		// Each tier of the banana achievement gets the same amount; the other groups below do the
		// same.
		achievManager.setAchievementProgress (new UnityScript.Lang.Array("bananagrabber_1",banana));
		achievManager.setAchievementProgress (new UnityScript.Lang.Array("bananagrabber_2",banana));
		achievManager.setAchievementProgress (new UnityScript.Lang.Array("bananagrabber_3",banana));
		achievManager.setAchievementOneShot(new UnityScript.Lang.Array("bananagrabber",banana));

		// Kill, clear and blast achievements are reported only when their count is positive.
		if(nbMonkeyKillInGame >0){
			int nbMonkeyKill = PlayerPrefs.GetInt("nbMonkeyKill");
			nbMonkeyKill += nbMonkeyKillInGame;	
			PlayerPrefs.SetInt("nbMonkeyKill", nbMonkeyKill);
			
			achievManager.setAchievementProgress (new UnityScript.Lang.Array("monkey_hunter_1",nbMonkeyKillInGame));
			achievManager.setAchievementProgress (new UnityScript.Lang.Array("monkey_hunter_2",nbMonkeyKillInGame));
			achievManager.setAchievementProgress (new UnityScript.Lang.Array("monkey_hunter_3",nbMonkeyKillInGame));
			achievManager.setAchievementOneShot (new UnityScript.Lang.Array("monkey_hunter",nbMonkeyKillInGame));
		}

		if(allCleared >0){
		//ACHIEVEMENT
			achievManager.setAchievementProgress (new UnityScript.Lang.Array("thestrategist_1",allCleared));
			achievManager.setAchievementProgress (new UnityScript.Lang.Array("thestrategist_2",allCleared));
			achievManager.setAchievementProgress (new UnityScript.Lang.Array("thestrategist_3",allCleared));
			achievManager.setAchievementOneShot (new UnityScript.Lang.Array("thestrategist",allCleared));
			achievManager.setAchievementOneShot (new UnityScript.Lang.Array("firstahoy",allCleared));
		}
		
		if(nbBlastUsedInGame >0){
		//ACHIEVEMENT
			achievManager.setAchievementProgress (new UnityScript.Lang.Array("blastuser_1",nbBlastUsedInGame));
			achievManager.setAchievementProgress (new UnityScript.Lang.Array("blastuser_2",nbBlastUsedInGame));
			achievManager.setAchievementProgress (new UnityScript.Lang.Array("blastuser_3",nbBlastUsedInGame));
		}		
		
		// Each remaining turn is worth 1000, capped at 5000: 3 turns give 3000 and 7 give 5000,
		// and negative counts were set to 0 above.
		int scoreTurnLeft = totalTurnLeft * 1000;
		if(scoreTurnLeft > 5000) scoreTurnLeft = 5000;
		yield return StartCoroutine(coroutineAnimator(scoreTurnLeft, timerIncremente, string.Empty,txtMoveLeft,txtMoveLeftOmbre));
		
		yield return StartCoroutine(coroutineAnimator(totalLineAverage, timerIncremente, string.Empty,txtEfficiency,txtEfficiencyOmbre));
		
		// Example: 120 bananas, 3000 turn points and 450 efficiency with multiplier 2 give
		// (120+3000+450)*2 = 7140.
		int resultat = (banana+scoreTurnLeft+totalLineAverage)*multiplicateur;
		yield return StartCoroutine(coroutineAnimator(resultat, timerIncremente, string.Empty,txtTotalScore,txtTotalScoreOmbre));
		txtMultiplicateur.text = strLevelDifficulty+"(x"+multiplicateur+")";
		
		if (etat) {
			GetComponent<AudioSource>().loop =false ;
			GetComponent<AudioSource>().Stop();
			// Thresholds from pointForSkull: reaching star2 earns 2 stars and reaching star3 earns
			// 3; anything below star2 still earns 1.
			int star2 = (int)tabSkull[0];
			int star3 = (int)tabSkull[1];
			int nbStar = 0;
			print("star2 = "+star2+" star3 = "+star3+" my score = "+resultat);
			// With star2 5000 and star3 8000, the 7140 above falls in the middle band and earns 2
			// stars.
			if (resultat < star2) {
				nbStar = 1;
			}else if (resultat >= star2 && resultat < star3) {
				nbStar = 2;
			}else if (resultat >= star3) {
				nbStar = 3;
			}
			// The explorer and perfectionist checks and setPopRate all read the stored star count
			// before it is overwritten below, so they see the level's state from before this run.
			if(PlayerPrefs.GetInt("star_"+currentLevel) <= 0){
				achievManager.setAchievementProgress (new UnityScript.Lang.Array("explorer_1",1));
				achievManager.setAchievementProgress (new UnityScript.Lang.Array("explorer_2",1));
				achievManager.setAchievementProgress (new UnityScript.Lang.Array("explorer_3",1));
			}
			
			if(PlayerPrefs.GetInt("star_"+currentLevel) < 3 && nbStar == 3){
				achievManager.setAchievementProgress (new UnityScript.Lang.Array("perfectionist_1",1));
				achievManager.setAchievementProgress (new UnityScript.Lang.Array("perfectionist_2",1));
				achievManager.setAchievementProgress (new UnityScript.Lang.Array("perfectionist_3",1));
			}

			setPopRate(PlayerPrefs.GetInt("star_"+currentLevel));

			int maxStarOnThisLevel = PlayerPrefs.GetInt("star_"+currentLevel);
			int bestScoreOnThisLevel = PlayerPrefs.GetInt("score_"+currentLevel);
			// The score and stars are saved only when they beat the stored values, so a weaker
			// replay never lowers them.
			if (bestScoreOnThisLevel < resultat) {
				PlayerPrefs.SetInt("score_"+currentLevel, resultat);
			}
			if (maxStarOnThisLevel < nbStar) {
				PlayerPrefs.SetInt("star_"+currentLevel, nbStar);
			}
			
			yield return new WaitForFixedUpdate();			
			// Input is re-enabled before the stars animate, so buttons work while the stars grow.
			inAnimation = false;
			// Each star plays a sound and grows elastically, 0.4 seconds after the previous one.
			for (int i = 0; i < nbStar ; i++) {
				GetComponent<AudioSource>().PlayOneShot(starSound);
				iTween.ScaleTo(starList[i], iTween.Hash("x", starSize.x, "y", starSize.y, "easeType", "easeOutElastic", "islocal", true, "time", 1));
	  			yield return new WaitForSeconds(0.4f);
			}
		}else{
			// A loss has no stars, so input is re-enabled right after the total.
			inAnimation = false;
		}
	}
	
	/// <summary>
	/// Buttons are tested in a fixed order and only the first hit counts; press sets a flag, and
	/// release runs buttonAnimation.
	/// </summary>
	public virtual void  Update (){
		if(!inAnimation){
			if(Input.GetMouseButtonDown(0)){
				//CHECK PRESS BUTTON
				if(btLoot.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onLoot && btLoot.active)
				{
					onLoot = true;
				}else if(btQuit.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onQuit && btQuit.active)
				{
					onQuit = true;
				}else if(btRetry.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onRetry && btRetry.active)
				{
					onRetry = true;
				}else if(btRate.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onRate && btRate.active)
				{
					onRate = true;
				}else if(btInfoBanana.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onInfoBanana)
				{
					onInfoBanana = true;
				}else if(btInfoTurn.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onInfoTurn)
				{
					onInfoTurn = true;
				}else if(btInfoEfficiency.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onInfoEfficiency)
				{
					onInfoEfficiency = true;
				}
				//END
			}else if(Input.GetMouseButtonUp(0)){
				//RELEASE
				if(btLoot.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onLoot)
				{
					// A release runs the action only if the same button's press flag was set; the
					// flag is cleared first.
					onLoot = false;
					StartCoroutine(buttonAnimation(btLoot));
				}else if(btQuit.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onQuit)
				{
					onQuit = false;
					StartCoroutine(buttonAnimation(btQuit));
				}else if(btRetry.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onRetry)
				{
					onRetry = false;
					StartCoroutine(buttonAnimation(btRetry));
				}else if(btRate.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onRate)
				{
					onRate = false;
					StartCoroutine(buttonAnimation(btRate));
				}else if(btInfoBanana.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onInfoBanana)
				{
					StartCoroutine(buttonAnimation(btInfoBanana));
					onInfoBanana = false;
				}else if(btInfoTurn.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onInfoTurn)
				{
					StartCoroutine(buttonAnimation(btInfoTurn));
					onInfoTurn = false;
				}else if(btInfoEfficiency.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onInfoEfficiency)
				{
					StartCoroutine(buttonAnimation(btInfoEfficiency));
					onInfoEfficiency = false;
				}else if(bulleInfoHere){
					closeBulleInfo();
				}
				//END
			}
		}
	}
	//END UPDATE//
	
	public virtual void closeBulleInfo(){
		// Stops any running scale tween, parks the bubble at local y 8 and restores its full size
		// for the next opening.
		iTween.Stop(bulleInfo);
		bulleInfo.transform.localPosition = new Vector3(bulleInfo.transform.localPosition.x, 8, bulleInfo.transform.localPosition.z);
		bulleInfo.transform.localScale = sizeBulle;
		bulleInfoHere=false;
	}
	
	/// <summary>
	/// Shows the explanation for one score line, with the bubble at the height of that line's info
	/// button; ids other than the three shown keep the previous text and position.
	/// </summary>
	public virtual void setInfoScore(string id){
		if(bulleInfoHere)closeBulleInfo();
	
		// The bubble starts at zero scale, so ScaleTo can grow it elastically to sizeBulle.
		bulleInfo.transform.localScale =Vector3.zero;

		if(id == "banana"){
			txtBulleInfo.text=textSplitter((string)locaManager.getTextLocalized("localization_195"));
			bulleInfo.transform.position=new Vector3(bulleInfo.transform.position.x,btInfoBanana.transform.position.y,bulleInfo.transform.position.z);
		}else if(id == "turn"){
			txtBulleInfo.text=textSplitter((string)locaManager.getTextLocalized("localization_196"));
			bulleInfo.transform.position=new Vector3(bulleInfo.transform.position.x,btInfoTurn.transform.position.y,bulleInfo.transform.position.z);
		}else if(id == "efficiency"){
			txtBulleInfo.text=textSplitter((string)locaManager.getTextLocalized("localization_197"));
			bulleInfo.transform.position=new Vector3(bulleInfo.transform.position.x,btInfoEfficiency.transform.position.y,bulleInfo.transform.position.z);
		}
		iTween.ScaleTo(bulleInfo, iTween.Hash("x", sizeBulle.x, "y", sizeBulle.y, "easeType", "easeOutElastic", "time", 0.8f));
		bulleInfoHere=true;
	}
	
	/// <summary>
	/// Counts a text pair from 0 up to d, showing whole numbers with txtToAdd in front. When d is 0
	/// or negative, the loop never runs and the texts keep what they had.
	/// </summary>
	public virtual IEnumerator coroutineAnimator(float d, float t, string txtToAdd, GUIText textField, GUIText shadowTextField) {
		float current = 0;
		// Example: d 3000 with t 0.2 gives 15000 per second, so the count reaches 3000 in about
		// 0.2 seconds of frame time.
		float incrementPerSecond = d / t;
		while (current < d) {
			current += incrementPerSecond * Time.deltaTime;
			// The clamp makes the last value shown exactly d, even when a step overshoots.
			if (current > d) current = d;
			textField.text = txtToAdd+string.Empty+Mathf.Floor(current); 
			shadowTextField.text = txtToAdd+string.Empty+Mathf.Floor(current); 
			yield return new WaitForFixedUpdate ();
		}
	}
	 
	/// <summary>
	/// Click feedback, then the action for the button, picked by GameObject name; input stays
	/// blocked for the whole sequence.
	/// </summary>
	public virtual IEnumerator buttonAnimation(GameObject bt){
		Vector3 temp = bt.transform.localScale;
		inAnimation = true;
		GetComponent<AudioSource>().PlayOneShot(clicSound);
		// Ping-pongs between full size and 80% every 0.1 seconds; after 0.2 seconds the tween is
		// stopped and the saved scale restored, so the button never stays shrunk.
		iTween.ScaleTo(bt, iTween.Hash("x", bt.transform.localScale.x*0.8f, "y", bt.transform.localScale.y*0.8f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(bt);
		bt.transform.localScale = temp;

		if (bt.name == "bt_loot") {
			if (!gameFinish) {
				// Scene changes go through a "fadeIn" message to the object found as "fondu" in
				// Awake.
				fondu.SendMessage("fadeIn","map");	
			}else{
				fondu.SendMessage("fadeIn","storyEnd");	
			}
		}else if (bt.name == "bt_retry") {
			fondu.SendMessage("fadeIn","game");
		}else if (bt.name == "bt_quit") {
			fondu.SendMessage("fadeIn","map");
		}else if (bt.name == "info0") {
			setInfoScore("banana");
		}else if (bt.name == "info1") {
			setInfoScore("turn");
		}else if (bt.name == "info2") {
			setInfoScore("efficiency");
		}
		
		inAnimation = false;
	}
	
	/// <summary>
	/// Turns '|' separators into line breaks: "a|b|c" becomes "a\nb\nc", while text with no '|'
	/// (one part) is returned unchanged.
	/// </summary>
	public virtual string textSplitter(string t){
		UnityScript.Lang.Array tempTxt = new UnityScript.Lang.Array(t.Split(("|")[0]));
		// Starting from null works, because C# string concatenation treats null as empty, so the
		// first += yields just the first part.
		string txt = null;
		string oText;
		if(tempTxt.length > 1){
			for(var i=0; i<tempTxt.length;i++){
				string ajout = (string)tempTxt[i];
				if (i > 0) {
					txt += "\n" + ajout;
				}else{
					txt += ajout;
				}
			}
			oText = txt;
		}else{
			oText = t;
		}
		return oText;
	}
}
