/*
 * Loads the game's configuration at startup and keeps it on a persistent object whose public
 * fields and tables other scripts read. Start waits until the localization manager reports loaded,
 * then reads the tutorial and game-parameter XML text assets from Resources. getAllTutorial parses
 * the tutorial document into hashtables and then calls XMLdata. XMLdata parses the game parameters
 * and per-level settings, then starts preloadAllGameObject, which loads prefabs and textures and
 * finally switches to the "intro" scene. Because these steps chain in this fixed order, the intro
 * scene only loads after both documents have been parsed. arrangeNumber is a standalone helper
 * that formats digit strings with commas.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class parameterManager : MonoBehaviour {
	
  /// <summary>
  /// Found by object name in Start. It must report loaded before parsing starts, because tutorial
  /// texts and boss fruit names are stored already localized.
  /// </summary>
  private localizationManager locaManager;
  public bool getDataOnline = false ;
		public string url;
		public string urlTutorial;
    /// <summary>
    /// Raw text of the game-parameter XML, filled in Start and parsed by XMLdata.
    /// </summary>
    public string data;
    /// <summary>
    /// Raw text of the tutorial XML, filled in Start and parsed by getAllTutorial.
    /// </summary>
    private string dataTutorial;
		/// <summary>
		/// Created in Start just before getAllTutorial runs, and used by both parse methods.
		/// </summary>
		private XMLParser parser;

    /// <summary>
    /// These scalars through scorePerItem come from attributes of the first parameter element under
    /// allParameter.
    /// </summary>
    public float bossBaseTime ;
		public int baseTurn ;
		public float dropMonkey;
		public float dropWild;
		public float dropDynamite;
		public float dropCheese;
		public int pirateTurn;
		public int maxMonkeyInGrid ;
		public int turnMonkeyPop;
    public int scorePerItem;
		
		/// <summary>
		/// These four values are stored as the raw attribute text rather than converted to bool, so
		/// readers compare strings.
		/// </summary>
		public string enableChainCombo;
		public string enableWildLootCollection ;
		public string killAllMonkeyAfterRewarded;
		public string modeChainBoss;

  public int nbMonkeyPerTurnMonkeyPop;
		public int monkeyKillPerHearth;
		public int shapeOrColor ;
		public int nbDoublonWinPerPirate ;
		public int clearingDoubloon;
		
		/// <summary>
		/// Score, XP and banana rewards, each parsed as an int from the same parameter element.
		/// </summary>
		public int matchPoint ;
		public int matchXP ;
		public int comboPoint ;
		public int comboXP ;
    public int comboBanana;
		public int monkeyPoint;
		public int monkeyXP;
		public int monkeyBanana;
		public int bossPoint ;
		public int bossXP;
		public int clearingPoint ;
		public int clearingXP;
    public int clearingBanana;
	
    /// <summary>
    /// doubloonAtStart comes from the parameter element, while lifePoint comes from the gameLevel
    /// element.
    /// </summary>
    public int doubloonAtStart ;
		public int lifePoint ;
		
		public float goBackTime;
		/// <summary>
		/// One entry per difficulty step, pushed in order by XMLdata. Index a here and in
		/// tabColorDifficulty both describe step a.
		/// </summary>
		private Array tabTypeDifficulty = new Array() ;
		private Array tabColorDifficulty = new Array() ;
		/// <summary>
		/// Number of difficulty steps. It bounds the valid ids for getTypeDifficulty and
		/// getColorDifficulty.
		/// </summary>
		public int nbStepDifficulty;
		/// <summary>
		/// Keys are "lvl0" up to "lvlN-1". Each value is a Hashtable of that level's settings built
		/// in XMLdata.
		/// </summary>
		public Hashtable hashLevel = new Hashtable();
		/// <summary>
		/// Messages from the messageList attribute, split on '|'. The entries stay strings.
		/// </summary>
		public Array tabMessage = new Array();
    /// <summary>
    /// These arrays start as comma-separated strings in the XML, and XMLdata converts them to int
    /// entries in place.
    /// </summary>
    public Array tabBanana = new Array();
    public Array tabPaintCoolDown = new Array() ;
		public Array tabShuffleCoolDown = new Array() ;
		public Array tabArmorCoolDown = new Array() ;
    public Array tabBonusBananaAverageLine = new Array() ;
    /// <summary>
    /// After XMLdata runs, each entry is itself an Array: an int first field followed by string
    /// fields.
    /// </summary>
    public Array tabLevelDifficult = new Array() ;
    public string blastCoolDownLinked ;
    /// <summary>
    /// XMLdata only ever sets this to true, when the attribute is exactly "true"; otherwise it
    /// keeps its current value.
    /// </summary>
    public bool predefinedPaintColor = false ;
		public int predefinedPaintColorId ;

    public Array tabArmorDuration = new Array() ;
		
		
    public bool canPlayLockedLevel = false ;
		
		/// <summary>
		/// Keyed by each tutorial sequence's level attribute. Each value maps "phase0", "phase1"...
		/// to a Hashtable describing that phase.
		/// </summary>
		public Hashtable hashTutorial = new Hashtable() ;
    /// <summary>
    /// Maps "phase0", "phase1"... to the localized text of each tutorial-map phase.
    /// </summary>
    public Hashtable hashTutorialMap = new Hashtable();
    /// <summary>
    /// Maps a boss name to its fruit. It is filled with Hashtable.Add, so a boss name repeated
    /// across levels throws.
    /// </summary>
    public Hashtable hashBossFruit = new Hashtable() ;
    /// <summary>
    /// Maps a fruit id to its localized name. The name is null for a fruit outside the eight
    /// handled in XMLdata.
    /// </summary>
    public Hashtable hashLocaFruit = new Hashtable() ;
	
		/// <summary>
		/// All Texture2D assets under Resources "items". ob_element indexes them by texture name.
		/// </summary>
		public Object[] object_Element ;
    public Hashtable ob_element = new Hashtable() ;
	
		/// <summary>
		/// These stay null until preloadAllGameObject runs.
		/// </summary>
		public Object[] ob_monkeyItem ;
		public GameObject ob_obBulleDown ;
    public GameObject ob_obBulleUp ;
    public GameObject ob_preloadedResultScreen;
    public GameObject ob_explosion;
	  public GameObject ob_messageChainOb;
	
	  /// <summary>
	  /// The object survives scene loads, so the parsed data stays available after the intro scene
	  /// replaces the boot scene.
	  /// </summary>
	  public virtual void Awake () {
	  	DontDestroyOnLoad (this.gameObject);
	    Shader.WarmupAllShaders ();
	  }
	  
	  
	  /// <summary>
	  /// Coroutine driving the load chain. It must finish its waits before getAllTutorial, since
	  /// that method needs both locaManager and the XML text.
	  /// </summary>
	  public virtual IEnumerator Start () {
	    locaManager = (localizationManager)GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));
	    
	    // Polls once per frame until localization is ready.
	    while(!locaManager.loaded)
	      yield return null ;
  		
  		//loading local file 
			TextAsset  asset  =  (TextAsset)Resources.Load("XML/gameParameter"  ,  typeof(TextAsset));
			// Resources.Load is synchronous, so the asset is already loaded; yielding an ordinary
			// object only defers by one frame.
			yield return asset ;
			data =  asset.text;      
			// Also stores the raw parameter XML in PlayerPrefs under "gameParameter".
			PlayerPrefs.SetString("gameParameter", data);

	    TextAsset assetTuto = (TextAsset)Resources.Load("XML/tutorial", typeof(TextAsset));
	    yield return assetTuto ;
	    dataTutorial   =  assetTuto.text;      
	
	// The parser must exist before getAllTutorial, which in turn calls XMLdata, and both methods
	// parse with it.
	parser = new  XMLParser();
	
    	// Leads through XMLdata to preloadAllGameObject and finally the scene change.
    	getAllTutorial();
	  }
	
	
/// <summary>
/// Loads each prefab with a one-frame yield after it, indexes the item textures by name, then loads
/// the intro scene as the last step of startup.
/// </summary>
public virtual IEnumerator preloadAllGameObject()
{
	                   
    ob_obBulleDown = (GameObject)Resources.Load("prefabs/bulle2"  ,  typeof(GameObject));
    yield return ob_obBulleDown ;
    ob_obBulleUp = (GameObject)Resources.Load("prefabs/bulleUp"  ,  typeof(GameObject));
    yield return ob_obBulleUp ;
    ob_preloadedResultScreen = (GameObject)Resources.Load("prefabs/UI/popupEnd"  ,  typeof(GameObject));
		yield return ob_preloadedResultScreen ;
		
    ob_monkeyItem        = Resources.LoadAll("prefabsMonkey"  ,  typeof(GameObject));
    yield return ob_monkeyItem ;
    ob_explosion         = (GameObject)Resources.Load("prefabs/explosion"  ,  typeof(GameObject));
    yield return ob_explosion ;
	  object_Element       = Resources.LoadAll("items"  ,  typeof(Texture2D));
		yield return object_Element ;
		// Each loaded object is cast to Texture2D. Two textures with the same name would make Add
		// throw.
		foreach (Texture2D ob in object_Element) {
			ob_element.Add(ob.name,ob);
      }
  
		// Reached only after every load above, so scenes started from here can rely on the
		// preloaded fields.
		Application.LoadLevel("intro");
}	
	
	
//==============================================================================================================================
//  TUTORIAL
//==============================================================================================================================	
	
	
	
	public virtual void getAllTutorial () {
		// Fills hashTutorial and hashTutorialMap, then hands off to XMLdata.
		XMLNode rootNode = parser.Parse(dataTutorial);
		// The @nb attribute sets the loop count, so it must match the number of tutorialSequence
		// elements.
		int nbTuto = UnityBuiltins.parseInt(rootNode.GetValue("tutorial>0>@nb"));
		
		for(int i=0;i<nbTuto;i++){
			
			var nbPhase 	= UnityBuiltins.parseInt(rootNode.GetValue("tutorial>0>tutorialSequence>"+i+">@nb"));
			// This level value becomes the hashTutorial key, so two sequences with the same level
			// make Add throw.
			var levelPopup 	= rootNode.GetValue("tutorial>0>tutorialSequence>"+i+">@level");
			var nameTuto 	= rootNode.GetValue("tutorial>0>tutorialSequence>"+i+">@name");
		
			var allPhase = new Hashtable() ;
			
			for(int n=0;n<nbPhase;n++){
			
				var phase = new Hashtable() ;
			
				var mapPosPhase = rootNode.GetValue("tutorial>0>tutorialSequence>"+i+">phase>"+n+">map>0>_text");
				// The XML holds a localization key, and the stored value is the localized text.
				// The value becomes null if the lookup result is not a string.
				var texte = locaManager.getTextLocalized(rootNode.GetValue("tutorial>0>tutorialSequence>"+i+">phase>"+n+">texte>0>_text")) as string;
				var posPhase = rootNode.GetValue("tutorial>0>tutorialSequence>"+i+">phase>"+n+">position>0>_text");
				var preselect = rootNode.GetValue("tutorial>0>tutorialSequence>"+i+">phase>"+n+">preselect>0>_text");
				var preSelDestro = rootNode.GetValue("tutorial>0>tutorialSequence>"+i+">phase>"+n+">preselect>0>@destroy");
				var modePhase = rootNode.GetValue("tutorial>0>tutorialSequence>"+i+">phase>"+n+">mode>0>_text");
				var popup = rootNode.GetValue("tutorial>0>tutorialSequence>"+i+">phase>"+n+">popup>0>_text");
				
				var itemMode 		= "";
				// itemMode is only read for "manuel" phases; every other mode stores an empty
				// string.
				if(modePhase == "manuel")
					itemMode 	= rootNode.GetValue("tutorial>0>tutorialSequence>"+i+">phase>"+n+">mode>0>@item");
					
				var autonextstep = rootNode.GetValue("tutorial>0>tutorialSequence>"+i+">phase>"+n+">autoNextStep>0>_text");
			
				phase.Add("map",mapPosPhase);
				phase.Add("texte",texte);
				phase.Add("position",posPhase);
				phase.Add("preselect",preselect);
				phase.Add("mode",modePhase);
				phase.Add("autoNextStep",autonextstep);
				phase.Add("itemMode",itemMode);
				phase.Add("destroyPreselect",preSelDestro);
				
				// The sequence name is copied into every phase, so a phase table alone identifies
				// its tutorial.
				phase.Add("nameTuto",nameTuto);
				phase.Add("popup",popup);
				
				// Phase keys use the loop index: the third phase becomes "phase2".
				allPhase.Add("phase"+n,phase);
			}
			hashTutorial.Add(levelPopup,allPhase);
		}
		
		
		// Tutorial-map texts come from a separate tutorialMap element with its own @nb count.
		var nbPhaseMap 	= UnityBuiltins.parseInt(rootNode.GetValue("tutorialMap>0>@nb"));
		for(int nn=0;nn<nbPhaseMap;nn++){
      var textePhaseMap = locaManager.getTextLocalized(rootNode.GetValue("tutorialMap>0>texte>"+nn+">_text")) as string;
      hashTutorialMap.Add("phase"+nn,textePhaseMap);
    }
		
		
		// Parameter parsing runs only after tutorial parsing has finished.
		XMLdata();
	}
	
	
	
	
	
//==============================================================================================================================
//  GAME PARAMETER XML
//==============================================================================================================================	
	
	
	public virtual void XMLdata(){
		
		// load BATTLE parameter 
		XMLNode rootNode = parser.Parse(data);
		
		// Each of these calls reads one attribute of the first parameter element and converts it.
		doubloonAtStart = UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@doubloonAtStart"));
		bossBaseTime 	= UnityBuiltins.parseFloat(rootNode.GetValue("allParameter>0>parameter>0>@baseTimeBoss"));
		baseTurn 		= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@bossBaseTurn"));
		dropMonkey 		= UnityBuiltins.parseFloat(rootNode.GetValue("allParameter>0>parameter>0>@dropMonkey"));
		dropWild 		= UnityBuiltins.parseFloat(rootNode.GetValue("allParameter>0>parameter>0>@dropWildloot"));
		dropDynamite	= UnityBuiltins.parseFloat(rootNode.GetValue("allParameter>0>parameter>0>@dropDynamite"));
		dropCheese		= UnityBuiltins.parseFloat(rootNode.GetValue("allParameter>0>parameter>0>@dropCheese"));
		pirateTurn		= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@nbTurnBeforePirate"));
		maxMonkeyInGrid	= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@maxMonkeyInGrid"));
		turnMonkeyPop	= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@turnMonkeyPop"));
    // Parsed as a float and then truncated, so "12.7" yields 12.
    scorePerItem	= (int)UnityBuiltins.parseFloat(rootNode.GetValue("allParameter>0>parameter>0>@scorePerItem"));
		
		enableChainCombo	= rootNode.GetValue("allParameter>0>parameter>0>@chainCombo");
		enableWildLootCollection = rootNode.GetValue("allParameter>0>parameter>0>@wildLootCollection");
		killAllMonkeyAfterRewarded = rootNode.GetValue("allParameter>0>parameter>0>@killAllMonkeyAfterRewarded");
		modeChainBoss	= rootNode.GetValue("allParameter>0>parameter>0>@chainBossMode");
		
    nbMonkeyPerTurnMonkeyPop	= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@nbMonkeyPerTurnMonkeyPop"));
		monkeyKillPerHearth			= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@monkeyKillPerHearth"));
		shapeOrColor				= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@shapeOrColor"));
		nbDoublonWinPerPirate		= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@bossDoubloon"));
		clearingDoubloon			= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@clearingDoubloon"));
		
		matchPoint	= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@matchPoint"));
		matchXP 	= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@matchXP"));
		comboPoint	= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@comboPoint"));
		comboXP 	= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@comboXP"));
    comboBanana	= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@comboBanana"));
		monkeyPoint = UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@monkeyPoint"));
		monkeyXP 	= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@monkeyXP"));
		monkeyBanana 	= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@monkeyBanana"));
		bossPoint	= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@bossPoint"));
		bossXP 		= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@bossXP"));
		clearingPoint = UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@clearingPoint"));
		clearingXP = UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@clearingXP"));
		clearingBanana = UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>parameter>0>@clearingBanana"));
		
    // The step count drives the loop below, which must find that many difficulty elements.
    nbStepDifficulty 	= UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>gameDifficulty>0>@nbStep"));
    
		// Each step pushes one entry to both arrays, keeping them the same length and aligned by
		// index.
		for(int a=0;a<nbStepDifficulty;a++){
      tabTypeDifficulty.Push(     UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>gameDifficulty>0>difficulty>"+a+">@nbType")));
			tabColorDifficulty.Push(UnityBuiltins.parseInt(rootNode.GetValue("allParameter>0>gameDifficulty>0>difficulty>"+a+">@nbColor")));
		}
		
		
		// LOAD GAMELEVEL
//==============================================================================================

		var nLvl 			= UnityBuiltins.parseInt(rootNode.GetValue("gameLevel>0>@nbLevel"));
    // lifePoint is read from the gameLevel element, not from allParameter.
    lifePoint 			= UnityBuiltins.parseInt(rootNode.GetValue("gameLevel>0>@lifePoint"));
    
    // These list attributes are held as raw strings here and split into arrays further down.
    var tabLevelDiff	= rootNode.GetValue("gameLevel>0>@tabLevelDifficult");
    
		var tabBan 			= rootNode.GetValue("gameLevel>0>@tabBanana");
    var tabBonusBanAver	= rootNode.GetValue("gameLevel>0>@tabBonusBananaAverageLine");
    
		// goBackTime keeps its fraction, since it is parsed as a float.
		goBackTime			= UnityBuiltins.parseFloat(rootNode.GetValue("gameLevel>0>@goBackTime"));
    
		var tabPaintCD		= rootNode.GetValue("gameLevel>0>@paintBlastCoolDown");
		var tabShuffleCD	= rootNode.GetValue("gameLevel>0>@shuffleBlastCoolDown");
		var tabArmorCD		= rootNode.GetValue("gameLevel>0>@armorBlastCoolDown");
		var tabArmorDur		= rootNode.GetValue("gameLevel>0>@armorBlastDuration");
    // Kept as the raw attribute string.
    blastCoolDownLinked	= rootNode.GetValue("gameLevel>0>@blastCoolDownLinked");
		
		// predefinedPaintColorId is parsed even when predefinedPaintColor is not "true".
		predefinedPaintColorId		= UnityBuiltins.parseInt(rootNode.GetValue("gameLevel>0>@predefinedPaintColorId"));
		var predefinedPaintColorVar	= rootNode.GetValue("gameLevel>0>@predefinedPaintColor");
	  if(predefinedPaintColorVar == "true")  
      predefinedPaintColor = true ;

    // Read here and used by the cheat-mode check below.
    var canPlayLockedLevelVar = rootNode.GetValue("gameLevel>0>@canPlayLockedLevel");
	// Cheat mode on (stored 0) opens every level; off, or a missing key (1, as the boot scene
	// writes it), keeps the XML setting.
	if(PlayerPrefs.GetInt("cheatMode", 1) < 1)
	  canPlayLockedLevel = true ;
	else
    canPlayLockedLevel = canPlayLockedLevelVar == "true" ;
    
    
    
		// tableaux des cooldown des paint
		tabPaintCoolDown = tabPaintCD.Split(","[0]) ;
		// The list was split on commas, and this loop replaces each string with its int in place,
		// so "3,5,8" becomes 3, 5, 8.
		for(var p=0;p<tabPaintCoolDown.length;p++){
			string pp = (string)tabPaintCoolDown[p] ;
			tabPaintCoolDown[p] = UnityBuiltins.parseInt(pp);
		}
		
		// Same split-and-convert pattern for the shuffle cooldowns.
		tabShuffleCoolDown = tabShuffleCD.Split(","[0]) ;
		for(var b=0;b<tabShuffleCoolDown.length;b++){
			string bb = (string)tabShuffleCoolDown[b] ;
			tabShuffleCoolDown[b] = UnityBuiltins.parseInt(bb);
		}
		
		// Same pattern for the armor cooldowns.
		tabArmorCoolDown = tabArmorCD.Split(","[0]) ;
		for(var t=0;t<tabArmorCoolDown.length;t++){
			string tt = (string)tabArmorCoolDown[t] ;
			tabArmorCoolDown[t] = UnityBuiltins.parseInt(tt);
		}
		
		// tableaux des bananes à obtenir 
		tabBanana = tabBan.Split(","[0]) ;
		// Same pattern for the banana targets.
		for(var c=0;c<tabBanana.length;c++){
			string cc = (string)tabBanana[c] ;
			tabBanana[c] = UnityBuiltins.parseInt(cc);
		}
		
    // tableaux des bonus bananes suelement les bananes du niveau supérieur sont au dessus de la moyenne 
		tabBonusBananaAverageLine = tabBonusBanAver.Split(","[0]) ;
		// Same pattern for the bonus-banana average line.
		for(var dd=0;dd<tabBonusBananaAverageLine.length;dd++){
			string bbb = (string)tabBonusBananaAverageLine[dd] ;
			tabBonusBananaAverageLine[dd] = UnityBuiltins.parseInt(bbb);
		}
		
		
		// tableaux des tabLevelDifficult à obtenir 
		tabLevelDifficult = tabLevelDiff.Split(","[0]) ;
		// Each comma item is split again on '|'. Only the first field becomes an int, and the
		// sub-array replaces the item, so "7|a|b" becomes [7, "a", "b"].
		for(var pp=0;pp<tabLevelDifficult.length;pp++){
  		string ppp = (string)tabLevelDifficult[pp] ;
  		Array tabVarLevelDifficult = ppp.Split("|"[0]) ;
  		string lvl = (string)tabVarLevelDifficult[0] ;
			tabVarLevelDifficult[0] = UnityBuiltins.parseInt(lvl);
			tabLevelDifficult[pp] = tabVarLevelDifficult;
		}
		
		
		// Same split-and-convert pattern for the armor durations.
		tabArmorDuration = tabArmorDur.Split(","[0]) ;
		for(var gg=0;gg<tabArmorDuration.length;gg++){
			string ggg = (string)tabArmorDuration[gg] ;
			tabArmorDuration[gg] = UnityBuiltins.parseInt(ggg);
		}
		
		
		
		
		// stockage des valeurs
		for (int i = 0 ; i < nLvl ; i++){
			
      // Each level is a separate element named lvl0, lvl1... The loop reads the first element with
      // each name.
      var mapPosPoint	= rootNode.GetValue("gameLevel>0>lvl"+i+">0>@mapPos");
      var linktoPoint	= rootNode.GetValue("gameLevel>0>lvl"+i+">0>@linkto");
      var nameLevel		= rootNode.GetValue("gameLevel>0>lvl"+i+">0>@name");
      var islandPic		= rootNode.GetValue("gameLevel>0>lvl"+i+">0>@islandPicture");
      var starToUnlock	= UnityBuiltins.parseInt(rootNode.GetValue("gameLevel>0>lvl"+i+">0>@starToUnlock"));
			var mapLvl 			= rootNode.GetValue("gameLevel>0>lvl"+i+">0>_text");
			var woodMap 		= rootNode.GetValue("gameLevel>0>lvl"+i+">0>@woodMapBlockPos");
			var skullPoint 		= rootNode.GetValue("gameLevel>0>lvl"+i+">0>@pointForSkull");
			var scoreboardGoogle		= rootNode.GetValue("gameLevel>0>lvl"+i+">0>@leaderboardGoogle");
			var typeLevel		= rootNode.GetValue("gameLevel>0>lvl"+i+">0>@typeLevel");
      var turnMax			= UnityBuiltins.parseInt(rootNode.GetValue("gameLevel>0>lvl"+i+">0>@turnMax"));
      var diffic			= UnityBuiltins.parseInt(rootNode.GetValue("gameLevel>0>lvl"+i+">0>@difficulty"));
      var nbTurnBeforeMonkeyStartToPop= UnityBuiltins.parseInt(rootNode.GetValue("gameLevel>0>lvl"+i+">0>@turnBeforeMonkeyStartToPop"));
      var nbTurnBeforeDifficultyIncrementation= UnityBuiltins.parseInt(rootNode.GetValue("gameLevel>0>lvl"+i+">0>@nbTurnBeforeDifficultyIncrementation"));
      var nbTurnBeforeMonkeyPopDecrementation= UnityBuiltins.parseInt(rootNode.GetValue("gameLevel>0>lvl"+i+">0>@nbTurnBeforeMonkeyPopDecrementation"));
      // Unlike its neighbours, this value is stored as the raw string, not parsed.
      var nbTurnBeforeMonkeyPop= rootNode.GetValue("gameLevel>0>lvl"+i+">0>@nbTurnBeforeMonkeyPop");
      var nbMonkeyPerPop 		= UnityBuiltins.parseInt(rootNode.GetValue("gameLevel>0>lvl"+i+">0>@nbMonkeyPerPop"));
      var cheeseCondition		= rootNode.GetValue("gameLevel>0>lvl"+i+">0>@cheeseCondition");
      var turnBeforeChangeCheeseCondition= UnityBuiltins.parseInt(rootNode.GetValue("gameLevel>0>lvl"+i+">0>@turnBeforeChangeCheeseCondition"));
      // Parsed as a float and truncated to an int, so "35.9" yields 35.
      int chanceToObtainLootForCondition= (int)UnityBuiltins.parseFloat(rootNode.GetValue("gameLevel>0>lvl"+i+">0>@chanceToObtainLootForCondition"));
      var dropMonkeyPerLine		= rootNode.GetValue("gameLevel>0>lvl"+i+">0>@dropMonkeyPerLine");


	
      // Stored under the key "levelDifficult".
      var DiffBaseForTable		= UnityBuiltins.parseInt(rootNode.GetValue("gameLevel>0>lvl"+i+">0>@levelDifficult"));
  
      // Per-level settings table, stored in hashLevel under the same "lvl"+i key used for the
      // nameForTutorial entry.
      var jsonData		= new Hashtable();
      
          // typeLevel decides which goal key is added next. Any type not listed adds no goal key.
          jsonData.Add("typeLevel",	typeLevel);
          if(typeLevel == "collectBanana"){
            var bananaToCollect = UnityBuiltins.parseInt(rootNode.GetValue("gameLevel>0>lvl"+i+">0>@bananaToCollect"));
            jsonData.Add("bananaToCollect",	bananaToCollect);
          }
          if(typeLevel == "monkeyChase"){
            var nbMonkeyToKill = UnityBuiltins.parseInt(rootNode.GetValue("gameLevel>0>lvl"+i+">0>@nbMonkeyToKill"));
            jsonData.Add("nbMonkeyToKill",	nbMonkeyToKill);
          }
          if(typeLevel == "survival"){
            var turnToSurvive = UnityBuiltins.parseInt(rootNode.GetValue("gameLevel>0>lvl"+i+">0>@turnToSurvive"));
            jsonData.Add("turnToSurvive",	turnToSurvive);
          }
          if(typeLevel == "chain"){
            var nbChainToDo = UnityBuiltins.parseInt(rootNode.GetValue("gameLevel>0>lvl"+i+">0>@nbChainToDo"));
            var nbChainItem = UnityBuiltins.parseInt(rootNode.GetValue("gameLevel>0>lvl"+i+">0>@nbChainItem"));
            jsonData.Add("nbChainItem",	nbChainItem);
            jsonData.Add("nbChainToDo",	nbChainToDo);
          }
          // Boss levels also record the boss-to-fruit pair and the fruit's localized name in the
          // shared tables.
          if(typeLevel == "boss"){
            var bossName = rootNode.GetValue("gameLevel>0>lvl"+i+">0>@bossName");
            var fruit = rootNode.GetValue("gameLevel>0>lvl"+i+">0>@fruit");
            jsonData.Add("bossName",	bossName);
            jsonData.Add("fruit",	fruit);
            
            hashBossFruit.Add(bossName,fruit);
            
            // Stays null when the fruit matches none of the eight names below.
            string nameFruit = null ;
            if(fruit == "banana"){
            	nameFruit = locaManager.getTextLocalized("localization_53") as string;
            }else if(fruit == "dragonfruit"){
              nameFruit = locaManager.getTextLocalized("localization_54") as string;
            }else if(fruit == "grapefruit"){
              nameFruit = locaManager.getTextLocalized("localization_55") as string;
            }else if(fruit == "grapes"){
              nameFruit = locaManager.getTextLocalized("localization_56") as string;
            }else if(fruit == "mango"){
              nameFruit = locaManager.getTextLocalized("localization_57") as string;
            }else if(fruit == "pineapple"){
              nameFruit = locaManager.getTextLocalized("localization_58") as string;
            }else if(fruit == "pomegranate"){
              nameFruit = locaManager.getTextLocalized("localization_59") as string;
            }else if(fruit == "watermelon"){
              nameFruit = locaManager.getTextLocalized("localization_60") as string;
            }
            // Keyed by fruit; two boss levels with the same fruit share its name.
            hashLocaFruit[fruit] = nameFruit;
          }
        
		   	  // These keys are added for every level type.
		   	  jsonData.Add("woodMapBlockPos",woodMap);
          jsonData.Add("mapPos",	mapPosPoint);
          jsonData.Add("linkto",	linktoPoint);
          jsonData.Add("nameLevel",	nameLevel);
          jsonData.Add("islandPicture",	islandPic);
          jsonData.Add("starToUnlock",	starToUnlock);
          jsonData.Add("map",	mapLvl);
          jsonData.Add("levelDifficult",	DiffBaseForTable);
          jsonData.Add("turnMax",	turnMax);
          jsonData.Add("difficulty",	diffic);
          jsonData.Add("turnBeforeMonkeyStartToPop", nbTurnBeforeMonkeyStartToPop);
          jsonData.Add("nbTurnBeforeDifficultyIncrementation", nbTurnBeforeDifficultyIncrementation);
          jsonData.Add("nbTurnBeforeMonkeyPopDecrementation", nbTurnBeforeMonkeyPopDecrementation);
          jsonData.Add("nbTurnBeforeMonkeyPop", nbTurnBeforeMonkeyPop);
          jsonData.Add("nbMonkeyPerPop", nbMonkeyPerPop);
          jsonData.Add("cheeseCondition", cheeseCondition);
          jsonData.Add("turnBeforeChangeCheeseCondition",turnBeforeChangeCheeseCondition);
          jsonData.Add("chanceToObtainLootForCondition",chanceToObtainLootForCondition);
          jsonData.Add("dropMonkeyPerLine", dropMonkeyPerLine);
          jsonData.Add("pointForSkull", skullPoint);
          jsonData.Add("scoreboardGoogle", scoreboardGoogle);
          // Matches this level's hashLevel key.
          jsonData.Add("nameForTutorial","lvl"+i);
        
		  hashLevel.Add("lvl"+i,jsonData);
		}
    // The message list is split on '|', and its entries stay strings.
    var tabMessageVar		= rootNode.GetValue("gameLevel>0>@messageList");
		tabMessage = tabMessageVar.Split("|"[0]) ;
		
		
		// The last step of parsing; it starts the preload that ends by loading the intro scene.
		StartCoroutine (preloadAllGameObject ());
}
	
	
	
	
	/// <summary>
	/// Returns the boxed int pushed for step id, which must lie between 0 and nbStepDifficulty - 1.
	/// </summary>
	public virtual object getTypeDifficulty(int id){
	  return tabTypeDifficulty[id] ;
	}
	
	/// <summary>
	/// Same indexing as getTypeDifficulty, over the colour counts.
	/// </summary>
	public virtual object getColorDifficulty(int id){
		return tabColorDifficulty[id] ;
	}

  /// <summary>
  /// Adds thousands separators by length alone: "1234" becomes "1,234", "12345" becomes "12,345"
  /// and "123456" becomes "123,456". Strings shorter than 4 or longer than 7 characters are
  /// returned unchanged.
  /// </summary>
  public virtual string arrangeNumber( string str ){  
		if(str.Length == 4)
		  str = str.Insert(1, ",");
	  else if(str.Length == 5)
	    str = str.Insert(2, ",");
	  else if(str.Length == 6)
	    str = str.Insert(3, ",");
	  else if(str.Length == 7){
		  // For 7 characters, "1234567" becomes "1,234567" here.
		  str = str.Insert(1, ",");
	    // Index 5 counts the comma just inserted, giving "1,234,567".
	    str = str.Insert(5, ",");
  	}
	  return str ;
	}


}
