/*
 * Declares the shared state of a Unity MonoBehaviour partial class. The state covers grid size and
 * spacing, UI text and texture references, audio sources and clips, drop rates, turn and timer
 * counters, scoring accumulators, tutorial progress and boss-related flags. Only fields are
 * declared here. Because the class is partial, methods in other parts of the same class read and
 * write these fields. Unity serializes the public fields and they are usually wired or tuned in
 * the Inspector. The private fields start at their C# defaults or at the initializers given.
 */
using UnityEngine;
using System.Collections;

public partial class mapGenerator : MonoBehaviour {
	/// <summary>
	/// This field is private and has no initializer, so it is null until code in the class assigns
	/// it. Unity does not serialize private fields unless they are marked for it, so this reference
	/// cannot come from the Inspector.
	/// </summary>
	private achievementManager HFmanager;

	/// <summary>
	/// Unity serializes public reference fields like this one, and they are set by dragging an
	/// object onto the component in the Inspector. If left unset, the field stays null at runtime,
	/// and any member access on it throws a NullReferenceException.
	/// </summary>
	public mainScript main;
	
	//Script 
	private localizationManager locaManager;
	private parameterManager paramManager;
	
	//Level Infos
	public GameObject levelInfo;
	/// <summary>
	/// These legacy GUIText and GUITexture fields are each an independent reference. Each one stays
	/// null unless it is wired in the Inspector.
	/// </summary>
	public GUIText txt_levelInfo;
	public GUIText txt_objectifInfo;
	public GUIText txt_turnInfo;
	public GUITexture icon_info;
	public GUIText txt_chainInfo;
	public GUITexture icon_fondinfo;
	
	//Loading
	public GameObject fadeBoss;
	public GameObject loading;
	
	//Map
	public int heightMap;
	/// <summary>
	/// These public ints have no initializer, so they default to 0. Their working values come from
	/// the serialized scene data.
	/// </summary>
	public int widthMap;
	public string[] colorName;
	
	public string[] itemName;
	public string[] monkeyName;
	
	/// <summary>
	/// These private counts have no initializer, so they start at 0. Only code inside this class
	/// can change them.
	/// </summary>
	private int nbItem;
    private int nbColor;	
	
	//Position and translation
	public float spacingElementX;
	public float spacingElementY;
	public GameObject element;
	
	//General 
	public int minChainLength;
	private GameObject gameContainer;
	/// <summary>
	/// It starts true. Because it is private, the Inspector does not show it, so only code in this
	/// class can change it.
	/// </summary>
	private bool animateGridFall = true;
	
	//Map generation Array
	private UnityScript.Lang.Array arMap ;
	/// <summary>
	/// UnityScript.Lang.Array is the untyped dynamic array from the UnityScript runtime. Its
	/// elements come back as object and must be cast when read from C#.
	/// </summary>
	private UnityScript.Lang.Array arMapBi = new UnityScript.Lang.Array();
	/// <summary>
	/// These arrays are public and created when the component is constructed. Any script holding a
	/// reference to this component can read them or add to them without a null check.
	/// </summary>
	public UnityScript.Lang.Array arPossibility = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array arDestroy = new UnityScript.Lang.Array();
	
	//Difficulty
	private int difficulty;
	
	//Locked or not
	public bool move;
	/// <summary>
	/// These on-screen counters are private ints, so they all start at 0.
	/// </summary>
	private int monkeyOnScreen;
	private int bunchOnScreen;
	private int dynamiteOnScreen;
	private int sprayOnScreen;
	private bool isMonkey;
	
	/// <summary>
	/// It is created empty when the component is constructed, so it can be iterated before anything
	/// is added to it.
	/// </summary>
	private UnityScript.Lang.Array monkeyInGrid = new UnityScript.Lang.Array();
	
	//Pirate Turn
	public int pirateTurn;
	public int currentPirateTurn;
	public GUIText txtPirateTurn;
	
	//Turn compteur
	public int turn;
	
	//temporaire color ID
	private int colorID = 2;
	private int typeID = 1;
	
	//Chain
	public int nbItemInChain;
	public int nbItemInLastChain;
	
	//Life 
	public int life = 3;
	
	//dynamite infos
	public int areaDynamiteEffect;

	public Texture2D emptyHeart;
	public Texture2D heart;

	//Audio Source
	public AudioSource fxPlayer;
	public AudioSource musicPlayer;
	public AudioSource monkeyPlayer;
	public AudioClip basicMusic;
	public AudioClip bossMusic;

	//Sound FX
	public AudioClip[] soundFXlist;
	public AudioClip[] monkeySoundList;
	public AudioClip[] monkeyEatList;
	public AudioClip[] monkeyBossSound;
	
	//TimeBar
	public Texture2D timeBarGFX;
	public float timeForPirate;
	public GameObject frenzy;
	
	public Transform obTimeBar;
	
	public float frenzyPoint;
	public GameObject obPirateBar;
	public GameObject obRewardBar;
	public GameObject obRewardContainer;
	public GameObject[] obRewardElement;
	
	//time in game
	private float timeInGame;
	private float startTime;
	
	private float initScaleBar;
	private float initScaleMeche;
	
	//id item in chain
	private Hashtable itemInChain = new Hashtable();
	
	//pirate in grid
	public bool pirateHere;
	
	private bool isDynamite;
	public bool isSpray;
	
	/// <summary>
	/// It is created empty at construction.
	/// </summary>
	private UnityScript.Lang.Array arReward = new UnityScript.Lang.Array();
	
	//Ship
	public bool dead;
	public GameObject bateau;
	
	private Vector3 initShipPos;
	private Vector3 initShipSize;
	
	//pirate kill
	public int nbPirateKill;
	public GUIText txtPirateKill;
	public GUIText ombrePirateKill;

	//score value
	public int elementScore = 10;
	public bool isChainCombo;
	public UnityScript.Lang.Array addedElements = new UnityScript.Lang.Array();

	//main Cam
	public Camera camera3D;
	
	private int nbChainCombo;
	
	//pop doublon
	public GameObject doublon;
	public GameObject txtDoublon;
	public int nbDoublon;
	private GameObject fondu;

	private GameObject monkeyEntrance;
	private GameObject explosion;
	
	public GameObject skull;
	/// <summary>
	/// This plain object array has no initializer, so it is null until assigned. Its elements need
	/// a cast before use.
	/// </summary>
	private object[] monkeyItem;
	
	public GameObject help;
	private  bool helpHere;
	
	private string prefixResolution = "";

	//Active special monkey
	private bool monkeyTrap;
	private int monkeyTrapTurn;
	
	private bool shipArrived;
	
	private bool monkeyRepellent;
	private int turnRepellent;

	//PauseGame
	private float pauseTimer;
	private float totalPause;
	private float totalPauseBlast;
	private bool paused;
	
	//Tuto Mode
	private int tutoPhase;
	private TextAsset txtAsset;
	
	private GameObject currentBubble;	
	
	public bool tutoAction;
	
	public int isTutorial;
	public string tutoMode;
	
	private UnityScript.Lang.Array tutoKillingList;
	/// <summary>
	/// It holds the text "false" as a string, not as a bool, so any test against it must compare
	/// exact text. The condition strings declared further down follow the same pattern but start
	/// null.
	/// </summary>
	private string destroyTutoItem = "false";
	/// <summary>
	/// These private ints are set to 7, 4 and 3. They are not serialized, so changing them means
	/// editing these initializers.
	/// </summary>
	private int tutoLength = 7;
	private int tutoBossLength = 4;
	private int tutoShopLength = 3;
	/// <summary>
	/// Both phase counters start at 1 rather than 0. currentPhaseShop is public, so its serialized
	/// value can replace the 1, while currentPhaseBoss always begins at 1.
	/// </summary>
	public int currentPhaseShop = 1;
	private int currentPhaseBoss = 1;
	
	//Check Combo End
	private bool comboEnd;
	
	//LifeSaver
	public GameObject lifeSaver;
	public GameObject screenLifeSaver;
	public GameObject bkgLifeSaver;
	public GameObject obLifeSaver;
	public int nbLifeSaver;
	
	private  bool lifeSaverUsed;
	public bool isDead;
	
	//Save time
	public float saverTime;
	private float startDeadTime;
	
	//Meche Canon
	public GameObject mecheCanon;
	public GameObject flameCanon;
	public GameObject boutMeche;
	private GameObject flame;
	
	//Boss
	private int currentBoss;
	/// <summary>
	/// nbBossKill starts at 1, not 0. A scene value can override it because the field is public.
	/// </summary>
	public int nbBossKill = 1;
	
	//Dinamyte special
	private  bool dinamyteDisable;
	
	//Wild Loot
	private bool stoleBananaBunch;
	private bool isStole;
	
	//Cheese Normal
	private bool cheeseDisable;
	
	//Thunder Fx
	private GameObject thunder;
		
	//Boss special
	private bool doubleMonkeyMove;
	private bool doubleMonkeyBanana;
	private bool bigChain;
	
	//Monkey PopUp
	public GameObject pirateFace;
	/// <summary>
	/// It is private and fixed at 20, so only this initializer or code in the class can change it.
	/// </summary>
	private int nbDoublonWinPerPirate = 20;
	
	//Drop rate
	public float dropRateMonkey = 80f;
	public float dropRateBananaBunch = 10f;
	public float dropRateDynamite = 5f;
	public float dropRateCheese = 5f;
	
	//monkey in Grid
	public int maxMonkey = 5;
	
	//Blast Time Bar
	private  float baseTimeBlast = 5f;
	private  float currentTimeBlast;
	private float initTimeBlast;
	public bool inBlast;
	public string currentBlastInAction;
	
	//Extra Turn
	private int additionnalTimeForPirate;
	
	//LifeSaver popup
	public GameObject popupBuySaver;
	/// <summary>
	/// priceSaver is created empty. The three price texts and three buy buttons that follow are
	/// separate references, each wired on its own.
	/// </summary>
	public UnityScript.Lang.Array priceSaver = new UnityScript.Lang.Array();
	public bool saved;
	public GameObject txtPrice1;
	public GameObject txtPrice2;
	public GameObject txtPrice3;
	public GameObject btBuy1;
	public GameObject btBuy2;
	public GameObject btBuy3;
	private int nbDoubloonAtStart;
	private int nbDoubloonWin;
	
	//Popup PAUSE
	public GameObject popupPause;
	
	//deadAfterTurn
	private bool deadAfterTurn;
	public GameObject tapToContinue;

	//boss attack
	public GameObject currentMonkeyBoss;
	private AssetBundle assetBoss;
	
	//Tuto
	private int tutoBoss;
	private int tutoShop;
	private int tutoWildloot;
	private int tutoDynamite;
	private int tutoCheese;
	private bool isTutoBoss;
	public bool isTutoShop;
	private bool isTutoWildloot;
	private bool isTutoCheese;
	private bool isTutoDynamite;
	
	public int allCleared;
	
	/// <summary>
	/// It is created empty at construction, like most of the untyped arrays in this class.
	/// </summary>
	private UnityScript.Lang.Array tempArMonkeyInGrid = new UnityScript.Lang.Array();
	
	//banana anim on bar
	public GameObject bananaUI;
	
	//boss infos
	private UnityScript.Lang.Array monkeyBossName = new UnityScript.Lang.Array();
	/// <summary>
	/// Both boss info arrays are created empty, so code can add entries to them without creating
	/// them first.
	/// </summary>
	private UnityScript.Lang.Array monkeyBossDescr = new UnityScript.Lang.Array();
	
	public int autoNextStep;
	
	//nb powers win 
	private int nbBlast;
	private int nbCharm;
	
	//manicules
	private UnityScript.Lang.Array listName = new UnityScript.Lang.Array();
	
	//infos toolbar
	public GUIText txtSaver1;
	public GUIText txtSaver2;
	public GUIText txtSaver3;
	public GUIText saveme;
	
	//Popup Pause
	public GUIText txtQuit;
	public GUIText txtNO;
	public GUIText txtYES;
	
	//achievement
	public UnityScript.Lang.Array currentAchieviementDone = new UnityScript.Lang.Array();
	public int totalMonkeyKill;
	
	//Affiche Combo in game
	private string textCombo;
	
	//Turn increase
	private Vector3 dynamikArrow;
	private bool turnIncrease;
	
	private bool bossPowerInit;
	public GameObject popupBossText;
	
	//XP gain
	private float xpWin;
	
	//pointCalcul
	private int scoreForThisTurn;
	private int bananaForThisTurn;
	
	private int matchPoint;
	private int matchXP;
	
	private int comboPoint;
	private int comboXP;
	private int comboBanana;
	
	private float comboBonusMultiplier;
	
	private int monkeyPoint;
	private int monkeyXP;
	private int monkeyBanana;
	
	private int bossPoint;
	private int bossXP;
	
	private int clearingPoint;
	private int clearingXP;
	private int clearingDoubloon;
	private int clearingBanana;
	
	private int scoreItem;
	
	private bool stoleBanana;
	
	private bool optionDisabled;
	
	private int nbKillBoss;
	
	private int maxMonkeyInGrid;
	private int monkeyTurnBased;
	
	/// <summary>
	/// timerMonkeyPop starts at 10f and turnMonkeyPop at 2. The matching start-time and
	/// current-turn fields start at 0.
	/// </summary>
	private float timerMonkeyPop = 10f;
	private float startTimerMonkeyPop;
	private int turnMonkeyPop = 2;
	private int currentTurnBeforeMonkey;
	private bool inMonkeyPop;
	
	//result screen
	public GameObject battleResult;
	
	//shop
	public GameObject shop;
	
	//Bonus Clearing
	private bool allMonkeyKill;
	
	//condition complete objectif
	private string enableChainCombo;
	private string enableWildLootCollection;
	private string killAllMonkeyAfterRewarded;
	
	//no monkey pop
	private bool noPop;
	
	public GameObject canonObject;
	
	//frenzy mode bonus
	public GUIText frenzyBonusText;
	public GUIText frenzyBonusOmbreText;
	
	public GameObject smoke;
	
	//Clearing if all monkey killed
	private bool isAllMonkeyKill;
	
	//retry level mode
	private int pointAtSessionStart;
	private int bananaAtSessionStart;
	
	private int difficultyAtStart;
	
	private string modeChainBoss;
	public bool allDisable;
	
	public GameObject plusLeft;
	public GameObject plusRight;
	
	/// <summary>
	/// It starts at 2, while the two ints after it start at 0.
	/// </summary>
	private int shapeOrColor = 2;
	private int monkeyKillPerHearth;
	private int nbMonkeyPerTurnMonkeyPop;
	
	//PossibiliyVerification
	private bool movePossible = true;

	//monkeyboss icon
	public Texture2D[] bananaIconList;

	public GameObject barrel;
	public Texture2D texBarrelG;
	public Texture2D texBarrelD;
	
	//multiplier
	public bool eliteBool;
	public GUITexture elite;
	
	private bool multiplierInGrid;
	public int multiplierPower;
	public int totalMultiplier;
	public bool multiplierGetted;
	public string txtScoreMultiplier;

	//start level
	public GUIText startText;
	public GUIText startOmbre;
	
	
	//rework chained
	private bool boatGoBack;
	
	public GameObject monkeyCost;

	private bool shopAutoOpen = true;
	
	private string textNomore;
	public GameObject nomore;

	public GameObject heartObject;
	public GUIText txtLife;	
	public GUIText txtLifeShadow;	

	public GUITexture texCheeseCloche;
	public GameObject obCheeseCondition;
	public GameObject obCheeseConditionCloche;
	public GUITexture texObCondition;
	public GUIText txtObCondition;
	
	public GUIText txtNbCheese;
	public GUIText txtNbCheeseShadow;
	public int nbCheese;
	private int maxCheese;

	public int totalTurn;
	private int totalTurnUnchanged;

	//BlockLooting
	public GameObject blocBananaCollect;
	public GUIText txtTurnLeft;
	public GUIText txtTurnLeftShadow;
	public GUIText txtTotalBananaCollected;
	public GUIText txtcurrentBananaCollected;
	private Vector3 posBlocBananaCollect;
	
	public int totalBananaToCollect;
	
	public GameObject blocKill;
	public GUIText txtTurnLeftKill;
	public GUIText txtTurnLeftKillShadow;
	public GUIText txtTotalKill;
	public GUIText txtcurrentKill;
	private Vector3 posBlocKill;
	
	public int totalKill;
	public int currentMonkeyKill;
	
	public GameObject blocChain;
	public GUIText txtTurnLeftChain;
	public GUIText txtTurnLeftChainShadow;
	public GUIText txtTotalChain;
	public GUIText txtItemChain;
	public GUIText txtcurrentChain;
	private Vector3 posBlocChain;
	
	public int totalChainToDo;
	public int currentChain;
	public int nbItemForChain;
	
	public GameObject blocSurvival;
	public GUIText txtCurrentTurnSurvival;
	public GUIText txtTotalTurnSurvival;
	public GUIText txtTurnLeftSurvivalShadow;
	
	private Vector3 posBlocSurvival;
	
	public int totalTurnToSurvive;
	
	/// <summary>
	/// pv is private and starts at 4.
	/// </summary>
	private int pv = 4;
	
	//type Level
	public string typeLevel;
	
	//Skull for level data
	private string pointForSkull;
	
	//New turn decrementation
	private int nbTurnBeforeDifficultyIncrementation;
	
	private int nbTurnBeforeMonkeyPopDecrementation;
	private int nbTurnBeforeMonkeyPop;
	/// <summary>
	/// tabPopMonkey has no initializer and stays null until assigned, as do dropRateMonkeyPerLine
	/// and the public tabBanana.
	/// </summary>
	private UnityScript.Lang.Array tabPopMonkey;
	private int nbMonkeyPerPop;
	
	//Cheese condition
	private string cheeseCondition;
	
	private string dropMonkeyPerLine;
	
	private int currentTurnForMonkeyDecrementation;
	private int currentTurnForDifficulty;
	
	private string currentCheeseCondition;
	
	private int nbForCondition;
	private int currentNbForCondition;
	
	private int turnBeforeMonkeyStartToPop;
	
	private int turnBeforeChangeCheeseCondition;
	private int currentTurnBeforeChangeCondition;
	
	private float chanceToObtainLootForCondition;
	
	//type condition
	private int typeCondition;
	private int colorCondition;
	
	private UnityScript.Lang.Array dropRateMonkeyPerLine;
	
	//MODE
	public string currentBossMode;
	
	public UnityScript.Lang.Array tabBanana;
	
	/// <summary>
	/// It is created empty at construction, unlike hashLevel and hashTutorial, which stay null
	/// until assigned.
	/// </summary>
	private Hashtable hashFreePlaceForMonkey = new Hashtable();
	
	public bool objectifCompleted;

	//lifeSaver
	private bool conditionCheeseFaded;
	
	public string map_level;
	private Hashtable hashLevel;
	
	private int bunchForNextScreen;
	
	/// <summary>
	/// It is created empty. The four total counters after it start at 0.
	/// </summary>
	private UnityScript.Lang.Array tabAllLengthChainDone = new UnityScript.Lang.Array();
	private int totalGoodChain;
	private int totalExcellentChain;
	private int totalAmazingChain;
	private int totalAhoyChain;
	
	//battle result
	private bool endGameDone;
	
	//monkey change
	private UnityScript.Lang.Array monkeyToChange = new UnityScript.Lang.Array();
	/// <summary>
	/// monkeyToChange and hashMonkeyToChange are both created empty, so lookups and additions work
	/// right away.
	/// </summary>
	private Hashtable hashMonkeyToChange = new Hashtable();
	
	private bool bossKilled;
	
	//name For Tuto
	private string nameForTuto;
	
	//tutorial infos
	public bool modeTutorial;
	private Hashtable hashTutorial;
	
	public Hashtable currentTutoHash;
	public string currentTutoName;
	
	private string popupTutoPosition;

	public Texture2D[] tabPaintBtColor;
	public GUITexture btPaintTex;

	private bool cheeseGainThisTurn;

	//UnlockAchievement
	public int nbMonkeyKillInGame;
	public int nbAhoyInGame;
	public int nbBlastUsedInGame;
	
	//monkey kill from boss;
	private Texture2D fruit;
	
	/// <summary>
	/// turnBeforeBossAttack is fixed at 3, and currentTurnBeforeBossAttack starts at 0.
	/// </summary>
	private int turnBeforeBossAttack = 3;
	private int currentTurnBeforeBossAttack;
	
	public bool allBlastDisabled;
	
	//Permanent Monkey
	private bool robertHere;
	public bool ivoryHere;
	public bool hectorHere;
	
	private int turnInBossMode;

	/// <summary>
	/// endReloadGrid is public and defaults to true, and a scene value can override it.
	/// </summary>
	public bool endReloadGrid = true;
	
	//Monkey launch effect
	private bool isBossAction;
	private bool bossAttackInGrid;
	
	private GameObject monkeyHead;
	
	//Boss Battle Animation
	private GameObject preloadedBossAnimation;
	
	//result screen
	private GameObject preloadedResultScreen;
	
	//text feedback combo
	public GameObject messageChainOb;
	private messageInfo3D scMessage;
	
	//tutorial bubble
	private GameObject obBulleDown;
	private GameObject obBulleUp;
	
	//Hashtable pour les items présent dans la Grid
	private Hashtable obElement;

	//tuto monkey feed
	private bool monkeyTutoFeed;
	
	//Launch Effect
	public GameObject pointiller;

	//Hashtable grid to destroy animation performance
	private Hashtable hashGridObject = new Hashtable();
	
	/// <summary>
	/// launchable is public and defaults to false. firstLaunchDone is private and also starts
	/// false.
	/// </summary>
	public bool launchable;
	private bool firstLaunchDone;
	
	public bool onTutoResetChain;
	
	//migration google play
	private string nameLevel;
	/// <summary>
	/// Both strings start null, since neither has an initializer.
	/// </summary>
	private string idLevelGoogle;

	 
}
