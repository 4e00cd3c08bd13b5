/*
 * Runs the in-level touch interaction for a tile-chaining board whose grid, rules, sounds and
 * tutorial state live in mapGenerator. Each frame, Update first routes presses and releases to the
 * pause menu, quit confirmation, cheese bell, option slots and three power buttons. A press only
 * sets an "on…" flag, and a release on the same button starts buttonAnimation, whose switch on the
 * button's GameObject name performs the action. Otherwise a drag turns the pointer into grid
 * indices, feeds each accepted tile to the generator (itemToDestroy, checkAround,
 * checkIfLastDestroy, fast-back rewinds) and draws one LineRenderer segment per link. Releasing
 * calls clearAction, which pays out bananas and lets the generator destroy the chain. The paint,
 * shuffle and armor powers have per-turn cooldown gauges set up in Awake from PlayerPrefs and
 * parameterManager, advanced by updateCoolDown and emptied by resetABlast or resetAllBlast after
 * use.
 */
using UnityEngine;
using UnityScript.Lang;

using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Almost all fields are either Inspector references to scene objects or per-chain state that
/// clearData and clearAction put back to its starting values between chains.
/// </summary>
[System.Serializable] public class mainScript : MonoBehaviour
{
	/// <summary>
	/// The board owner: chain lists, tutorial flags, sound playback, map size and the
	/// dead/disabled/move switches that gate Update are all read from or written to this reference.
	/// </summary>
	public mapGenerator generatorScript;

	/// <summary>
	/// Found by name in Awake; it supplies the cooldown and armor-duration tables, the fast-back
	/// dwell time and the linked-cooldown switch.
	/// </summary>
	private parameterManager paramManager;

	/// <summary>
	/// Default line material, restored by clearLine at the end of each chain.
	/// </summary>
	public Material lineMaterial;
	/// <summary>
	/// drawLine uses this for a segment whose end differs from its start in both x and y, i.e. a
	/// diagonal link.
	/// </summary>
	public Material longLineMaterial;
	/// <summary>
	/// Used for the whole line while a spray tile is in the chain, or while a chain level's target
	/// length is met.
	/// </summary>
	public Material lineMaterialSpray;

	/// <summary>
	/// Emits only while the chain is at or above the target length on a chain level; clearAction
	/// switches it off.
	/// </summary>
	public ParticleEmitter particleGold;
	
	/// <summary>
	/// Set by the first press of a tap-to-continue step in an auto tutorial; the matching release
	/// consumes it and advances the tutorial.
	/// </summary>
	private bool onTap = false;
	public GameObject BTtapToContinue;
	
	/// <summary>
	/// Public so other code can arm a tutorial tap; the release that consumes the tap clears it
	/// again.
	/// </summary>
	public bool tapPossible = false;

	public GameObject btClosePause;
	public GameObject btMenuPause;
	public GameObject btHelpPause;
	public GameObject btReplayPause;
	
	/// <summary>
	/// True once the help screen has been opened from the pause menu; while set, releases on the
	/// pause-menu buttons are ignored.
	/// </summary>
	public bool onHelp  = false;
	
	public  GameObject btPause;
	
	public GUITexture cheeseCloche;
	
	public GameObject bulleCloche;
	public GameObject bulleAide;
	
	public GameObject cheeseSmoke;
	
	/// <summary>
	/// These two flags keep the bell bubble and the help bubble from showing together: each
	/// bubble's coroutine waits while the other flag is set.
	/// </summary>
	private bool bulleClocheHere = false;
	private bool bulleAideHere = false;
	
	private bool onCloche = false;
	
	private bool onBuy1 = false;
	private bool onBuy2 = false;
	private bool onBuy3 = false;

	/// <summary>
	/// Press flags: each is set when a press lands on its button and is checked on release, so an
	/// action fires only when press and release both hit the same button.
	/// </summary>
	private bool onPause = false; 
	private bool onClosePause = false;
	
	private bool onMenuPause = false;
	private bool onHelpPause = false;
	private bool onReplayPause = false;
	
	private bool onYES = false;
	private bool onNO = false;

	/// <summary>
	/// Scales recorded in Start; buttonAnimation restores scale from its own captured copy, not
	/// from these.
	/// </summary>
	private Vector3 initSizeBtBuy;
	private Vector3 initSizeBtHelp;
	private Vector3 initSizeBtMenu;
	private Vector3 initSizeBtYesNo;
	private Vector3 initSizeBtPause;
	private Vector3 initSizeBtClosePause;

	/// <summary>
	/// Material given to each new straight segment; changeLineColor swaps it and recolors existing
	/// segments, clearLine resets it.
	/// </summary>
	private Material currentLineMaterial;
	
	/// <summary>
	/// Two entries read as floats: [0] is the cell width and [1] the cell height in the game
	/// container's local space, used to turn the pointer into grid indices.
	/// </summary>
	private Array spacingElement;
	/// <summary>
	/// True while a drag is in progress; set on press, cleared by clearAction, clearData,
	/// giveCheese and the dynamite start.
	/// </summary>
	public  bool  slide = false;	
	private GameObject gameContainer;
	private GameObject element;
	
	private  LineRenderer lineRenderer;
	/// <summary>
	/// drawLine state: 0 means the next point only becomes the line's anchor, 1 means each further
	/// point adds a segment from the previous point.
	/// </summary>
	private int lineLength = 0;
	
	private Array arSelectedItem = new Array();
	
	/// <summary>
	/// Last grid cell the drag processed; (-1,-1) means none, so the first cell touched always
	/// counts as a new cell.
	/// </summary>
	public Vector2 oldCoord = new Vector2(-1, -1);
	/// <summary>
	/// (-10,-10) is the marker for "no chain started yet"; Update compares against it to decide
	/// whether a tile is the chain's start or an extension.
	/// </summary>
	private Vector2 slideOrigine = new Vector2(-10, -10);
	
	private GameObject obLineRenderer;

	private GameObject containerLineRenderer;

	/// <summary>
	/// End point of the last segment drawn; the next segment starts here.
	/// </summary>
	private Vector3 lastVector;
	private bool  move = true;
	
	/// <summary>
	/// Bananas earned in this level; setBananaStack and giveBananaCombo add to it and setBananaText
	/// animates the label towards it.
	/// </summary>
	public int banana = 0;
	private int bananaStack = 0;
	/// <summary>
	/// Number of banana-bunch tiles in the current chain; each one adds 50 bananas to the payout
	/// (two bunches add 100).
	/// </summary>
	private int totalBananaBunch = 0;
	
	/// <summary>
	/// Kept equal to bananaStack by the "+= (bananaStack - totalBanana)" steps in Update, and
	/// decremented on a backtrack.
	/// </summary>
	public int totalBanana = 0;
	private int life = 3;
	
	public GameObject txtBanana;
	public GameObject UIbanana;
	private GameObject obTxtBanana;
	
	public GameObject txtScore;
	public int score = 0;
	public int elementScore = 10;
	
	public GameObject circle;
	
	private int gainBanana = 0;
	
	public int bonusBanana = 0;
	
	public GameObject cheeseGiven;
	public GameObject bananaGiven;
	
	public GameObject obBananaGain;
	
	public Transform bananaIcon;
	
	/// <summary>
	/// Maximum viewport distance between pointer and tile centre for a tile to be taken; entering a
	/// cell's rectangle alone is not enough.
	/// </summary>
	public float elementDiameter;
	
	/// <summary>
	/// These record what the most recently added tile carried (spray, bonus, bunch) so that a
	/// one-step backtrack can undo exactly that effect.
	/// </summary>
	private  bool lastIsAspray = false;
	private 	bool lastIsBonus = false;
	private  bool lastIsBananabunch = false;
	
	private int lastBananaGain = 0;
	
	/// <summary>
	/// Makes the blocked-input branch of Update start clearAction only once; nothing in this class
	/// sets it back to false.
	/// </summary>
	private bool sceneCleared = false;
	
	public GUITexture btOption1;
	public GUITexture btOption2;
	
	private string option1;
	private string option2;
	
	public Texture2D emptyOption;

	/// <summary>
	/// 0 means no option slot pressed; 1 or 2 is the slot the current press landed on.
	/// </summary>
	private int onOption = 0;
	private bool onLifeSaver = false;
	
	public GameObject lifeSaver;
	
	public int divideBananaNumber = 0;
	
	private string prefixResolution;
	
	private bool option1Usable = false;
	private bool option2Usable = false;
	
	private int powerCharm1;
	private int powerCharm2;
	private int powerBlast1;
	private int powerBlast2;
	
	private int disabledOption;
	
	public GameObject help;
	
	public GameObject btBuySaverPause;
	
	/// <summary>
	/// True while the quit confirmation is up; it stops presses on the pause-menu buttons until
	/// sureScreen(false) hides the popup.
	/// </summary>
	private bool sureToQuit = false;
	public GameObject popSure;
	public GameObject btYES;
	public GameObject btNO;
	
	/// <summary>
	/// Set by check(); the next frame in which the pointer stays in the same cell reruns
	/// checkAround on that cell and clears it.
	/// </summary>
	private bool reCheckAround = false;
	
	/// <summary>
	/// totalMultiplier is the sum of bonusPower over bonus tiles in the chain; clearAction hands it
	/// to the generator only when the chain reaches nbItemForChain.
	/// </summary>
	private bool multiplierInChain = false;
	private int totalMultiplier = 0;
	
	private int lastMultiplier = 0;

	public GameObject btPaint;
	private bool onPaint = false;
	
	public GameObject btShuffle;
	private bool onShuffle = false;
	
	public GameObject btArmor;
	private bool onArmor = false;
	
	/// <summary>
	/// Power levels default to 1 and are replaced by the stored PlayerPrefs level; they index the
	/// parameterManager tables.
	/// </summary>
	private int levelPaint = 1;
	private int levelShuffle = 1;
	private int levelArmor = 1;
	
	/// <summary>
	/// True when the power was never stored in PlayerPrefs; its gauge is moved out of view and its
	/// button never accepts a press.
	/// </summary>
	public  bool levelPaintDisable = false;
	public bool levelShuffleDisable = false;
	public  bool levelArmorDisable = false;
	
	/// <summary>
	/// Turns a power's gauge needs to fill, read from parameterManager for the power's level.
	/// </summary>
	private int totalTurnPaint = 0;
	private int totalTurnShuffle = 0;
	private int totalTurnArmor = 0;
	
	public GameObject coolDownPaint;
	public GameObject coolDownShuffle;
	public GameObject coolDownArmor;
	
	public GameObject fondCooldownShuffle;
	public GameObject fondCooldownPaint;
	public GameObject fondCooldownArmor;
	
	/// <summary>
	/// True when the gauge is full and the power may be used; resetABlast, resetAllBlast and
	/// anneMalusCoolDown clear it, updateCoolDown sets it again.
	/// </summary>
	public bool paintEnable = true;
	public bool shuffleEnable = true;
	public bool armorEnable = true;
	
	public GUITexture gfxShuffle;
	public GUITexture gfxArmor;
	public GUITexture gfxPaint;
	
	/// <summary>
	/// Shared turn counter used only when coolDownLinked is set; the three per-power counters are
	/// used otherwise.
	/// </summary>
	private int currentTurnForCoolDown = 100;
	private int currentTurnForCoolDownPaint = 100;
	private int currentTurnForCoolDownShuffle = 100;
	private int currentTurnForCoolDownArmor = 100;
	
	/// <summary>
	/// 1 / totalTurn for each power, so counter × ratio is the gauge's y-scale: with 5 turns, after
	/// 2 turns the gauge is 2 × 0.2 = 0.4 high.
	/// </summary>
	private float ratioScaleCoolDownPaint;
	private float ratioScaleCoolDownShuffle;
	private float ratioScaleCoolDownArmor;
	
	/// <summary>
	/// Seconds the pointer must rest on an earlier chain tile before the chain is rewound to it;
	/// overwritten from paramManager in Awake.
	/// </summary>
	private float timerForFastBack = 1;
	/// <summary>
	/// Time.time at which the current fast-back dwell started; restarted whenever the target
	/// changes or is cancelled.
	/// </summary>
	private float initTimerForFastBack;
	/// <summary>
	/// True while a rewind target is chosen and its part of the line is blinking.
	/// </summary>
	private bool fastBack = false;
	
	/// <summary>
	/// Index in the generator's destroy list of the current rewind target; -1 means none, so any
	/// chain tile becomes a new target.
	/// </summary>
	private int prevIdFastBack = -1;
	private bool fastBackValidate = false;
	
	private int currentTurnArmor;
	/// <summary>
	/// Turns of invulnerability left; set by armorBlast and counted down by updateArmorBlast.
	/// </summary>
	private int totalTurnLeftArmor;
	
	public GameObject armorHearth;
	public GUIText armorHearthTxt;
	public GUIText armorHearthTxtOmbre;
	
	public bool invulnerable = false;
	
	/// <summary>
	/// Line segments blinking during a pending rewind; checkForFastBack iterates it right after
	/// generatorScript.fadeLine returns, and clearFadeLine restores their alpha and empties it.
	/// </summary>
	public Array lineFaded = new Array();
	/// <summary>
	/// True only when the parameter string is exactly "true"; then one shared counter fills all
	/// three gauges and using any power empties all of them.
	/// </summary>
	private bool coolDownLinked;	
	
	/// <summary>
	/// True while the line shows the gold state for a chain level; it makes the goldIn and goldOut
	/// sounds play once per crossing of the target length.
	/// </summary>
	private  bool chainColored = false;
	
	/// <summary>
	/// True from the moment the pause button is released (or Escape is pressed) until other code
	/// closes the pause popup; it stops the drag code and blocks a second pause.
	/// </summary>
	public  bool pauseOpen = false;
	

	private  GameObject cheeseGot;

	/// <summary>
	/// True during buttonAnimation; Update treats it like a dead or disabled game and ignores
	/// input.
	/// </summary>
	private bool inAnimation = false;
	
	/// <summary>
	/// Sets up the three power gauges from saved levels and parameter tables; runs before Start,
	/// and the parameterManager object must exist in the scene or the GetComponent call throws.
	/// </summary>
	public void Awake()
	{
		
		// Removes any object named "music" that is already in the scene.
		GameObject ob = GameObject.Find("music");
		if(ob) Destroy(ob);
		
		// Both popups start inactive; the help button release and sureScreen(true) activate them.
		help.SetActiveRecursively(false);
	popSure.SetActiveRecursively(false);
		
		paramManager = (parameterManager)GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));
		timerForFastBack = paramManager.goBackTime;
		
		// Only the exact string "true" links the cooldowns; any other value keeps them
		// independent.
		if(paramManager.blastCoolDownLinked == "true") coolDownLinked = true;
		
		// A missing "shuffle" key means the power is locked: it is flagged disabled and its
		// gauge's parent is moved to y = 100, far from the 0–1 range the other GUI positions here
		// use.
		if(!PlayerPrefs.HasKey("shuffle"))
		{
			levelShuffleDisable = true;
			shuffleEnable = false;
			
			Vector3 coolTemp = coolDownShuffle.transform.parent.gameObject.transform.position;
			coolTemp.y = 100;
			coolDownShuffle.transform.parent.gameObject.transform.position = coolTemp;
			
		}else{

			// An unlocked power gets its stored level, a full gauge (y-scale 1) and a visible
			// icon.
			levelShuffle = PlayerPrefs.GetInt("shuffle");
			
			Vector3 sizeTemp = coolDownShuffle.transform.localScale;
			sizeTemp.y = 1;
			coolDownShuffle.transform.localScale = sizeTemp;
			gfxShuffle.enabled = true;

		}
		
		if(!PlayerPrefs.HasKey("paint"))
		{
			levelPaintDisable = true;
			paintEnable = false;
			
			Vector3 coolTemp = coolDownPaint.transform.parent.gameObject.transform.position;
			coolTemp.y = 100;
			coolDownPaint.transform.parent.gameObject.transform.position = coolTemp;
			
		}else{

			levelPaint = PlayerPrefs.GetInt("paint");
			
			Vector3 sizeTemp = coolDownPaint.transform.localScale;
			sizeTemp.y = 1;
			coolDownPaint.transform.localScale = sizeTemp;
			gfxPaint.enabled = true;

		}
		
		if(!PlayerPrefs.HasKey("armor"))
		{
			levelArmorDisable = true;
			armorEnable = false;
			
			Vector3 coolTemp = coolDownArmor.transform.parent.gameObject.transform.position;
			coolTemp.y = 100;
			coolDownArmor.transform.parent.gameObject.transform.position = coolTemp;
			
		}else{
			levelArmor = PlayerPrefs.GetInt("armor");
			
			Vector3 sizeTemp = coolDownArmor.transform.localScale;
			sizeTemp.y = 1;
			coolDownArmor.transform.localScale = sizeTemp;
			gfxArmor.enabled = true;
		}
		
		// Each table must have an entry at every stored level, and a locked power still reads
		// index 1 because its level stays at the default.
		totalTurnPaint = System.Convert.ToInt32(paramManager.tabPaintCoolDown[levelPaint]);
		
		totalTurnShuffle = System.Convert.ToInt32(paramManager.tabShuffleCoolDown[levelShuffle]);
		totalTurnArmor = System.Convert.ToInt32(paramManager.tabArmorCoolDown[levelArmor]);
		
		// These ratios turn a turn count into a gauge height; see the worked example on the ratio
		// fields.
		ratioScaleCoolDownPaint = 1.0f / totalTurnPaint;
		ratioScaleCoolDownShuffle = 1.0f / totalTurnShuffle;
		ratioScaleCoolDownArmor = 1.0f / totalTurnArmor;
		
		// All gauges and their backgrounds fade out over 0.3 s because every unlocked power starts
		// ready.
		iTween.FadeTo(fondCooldownPaint, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.3f));
		iTween.FadeTo(coolDownPaint, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.3f));
		iTween.FadeTo(fondCooldownShuffle, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.3f));
		iTween.FadeTo(coolDownShuffle, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.3f));
		iTween.FadeTo(fondCooldownArmor, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.3f));
		iTween.FadeTo(coolDownArmor, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.3f));
		
	
		// Counters start at their totals so, with the enable flags already true, every unlocked
		// power can be used on the first turn.
		currentTurnForCoolDownPaint = totalTurnPaint;
		currentTurnForCoolDownShuffle = totalTurnShuffle;
		currentTurnForCoolDownArmor = totalTurnArmor;
		
		// Prefab later instantiated by getAcheese.
		cheeseGot = (GameObject)Resources.Load ("prefabs/cheeseGot", typeof(GameObject));	
		
	}
	
	
	/// <summary>
	/// Hides the option slots, records button scales, reads the option strings and zeroes the
	/// banana and score labels, including their child shadow labels.
	/// </summary>
	public void Start()
	{
		prefixResolution = GetPrefixResolution.getPrefix();
		
		// Option slots are made transparent and textureless; a used option 1 is hidden the same
		// way in Update.
		Color c  = btOption1.color;
		c.a = 0;
		btOption1.color = c;
		btOption1.texture = null;
		
		c  = btOption2.color;
		c.a = 0;
		btOption2.color = c;
		btOption2.texture = null;	
		
		// The no button's scale stands for both yes and no.
		initSizeBtHelp = btHelpPause.transform.localScale;
		initSizeBtMenu = btMenuPause.transform.localScale;
		initSizeBtYesNo = btNO.transform.localScale;
		initSizeBtPause = btPause.transform.localScale;
		initSizeBtClosePause = btClosePause.transform.localScale;
		
		option1 = PlayerPrefs.GetString("option1");
		option2 = PlayerPrefs.GetString("option2");

		 Array arOption1 = option1.Split("|"[0]);
		 Array arOption2 = option2.Split("|"[0]);
		 
		 currentLineMaterial = lineMaterial;
		 
		 GUIText gui;
		 gui = null;
		 
		// Child GUITexts act as shadow copies of the label, so every text update in this class
		// writes the parent and each child.
		UIbanana.GetComponent<GUIText>().text = "0";
		foreach (Transform t in UIbanana.transform) {
 		  gui = t.GetComponent<GUIText>();	
		  t.GetComponent<GUIText>().text = "0";
		}
		
		 txtScore.GetComponent<GUIText>().text = "0";
		 foreach (Transform t in txtScore.transform) {
 		  gui = t.GetComponent<GUIText>();	
		  t.GetComponent<GUIText>().text = "0";
		}
		
		// The heart is shown only while armorBlast's invulnerability lasts.
		armorHearth.SetActiveRecursively(false);
		
	}
	
	/// <summary>
	/// Counts one turn of armor down; it does nothing unless invulnerable. With a duration of 3,
	/// armorBlast shows 3, the next two calls show 2 and 1, and the third call reaches 0, ends
	/// invulnerability and hides the heart.
	/// </summary>
	public void updateArmorBlast()
	{
	
		if(!invulnerable) return;

		totalTurnLeftArmor --;
		
		

		if(totalTurnLeftArmor <= 0)
		{
			invulnerable = false;
			armorHearth.SetActiveRecursively(false);
			
		}else{
		
		 armorHearthTxt.text = totalTurnLeftArmor+"";
			 armorHearthTxtOmbre.text = armorHearthTxt.text;
		}
		

		
	}

	/// <summary>
	/// Plays the armor effect at the centre of the viewport (0.5, 0.5) with its sound; the spawned
	/// object is not kept.
	/// </summary>
	public void showArmor()
	{
		GameObject ob = (GameObject)Instantiate((GameObject)Resources.Load("prefabs/blastAnimation/armorAnimation", typeof(GameObject)), new Vector3(0.5f, 0.5f, 0), Quaternion.identity);
		
		generatorScript.playSound("blast_heart");
	}
	
	/// <summary>
	/// Starts invulnerability, counts one more blast used in the game and shows the heart with the
	/// turn count from tabArmorDuration for levels 0 to 2.
	/// </summary>
	public void armorBlast()
	{
		invulnerable = true;
		
		generatorScript.nbBlastUsedInGame ++;
		
		armorHearth.SetActiveRecursively(true);
		
		// For levels 0, 1 and 2 this reads the matching table entry; any other level leaves
		// totalTurnLeftArmor unchanged.
		if(levelArmor == 0)
			totalTurnLeftArmor = System.Convert.ToInt32(paramManager.tabArmorDuration[0]);
		else if(levelArmor == 1)
			totalTurnLeftArmor = System.Convert.ToInt32(paramManager.tabArmorDuration[1]);
		else if(levelArmor == 2)
			totalTurnLeftArmor = System.Convert.ToInt32(paramManager.tabArmorDuration[2]);
		
		armorHearthTxt.text = totalTurnLeftArmor+"";
		 armorHearthTxtOmbre.text = armorHearthTxt.text;
	
	}
	
	/// <summary>
	/// Empties one power's gauge after use: the power is disabled, its counter goes to 0, the gauge
	/// drops to zero height at once, its background fades to half alpha and the button dims to 0.3
	/// until updateCoolDown refills it. An unknown name does nothing.
	/// </summary>
	public void resetABlast(string s)
	{		
		switch(s)
		{
		
		case "paint":
			paintEnable = false;
			currentTurnForCoolDownPaint = 0;
			Vector3 paintScale = coolDownPaint.transform.localScale;
			paintScale.y = 0;
			coolDownPaint.transform.localScale = paintScale;
			
			iTween.FadeTo(fondCooldownPaint, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
			iTween.FadeTo(coolDownPaint, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
			iTween.FadeTo(btPaint, iTween.Hash("alpha", 0.3f, "easeType","EaseOutSine","time", 0.2f));
		break;
		
		case "shuffle":
			shuffleEnable = false;
			currentTurnForCoolDownShuffle = 0;
			
			Vector3 shuffleScale = coolDownShuffle.transform.localScale;
			shuffleScale.y = 0;
			coolDownShuffle.transform.localScale = shuffleScale;
			
			iTween.FadeTo(fondCooldownShuffle, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
			iTween.FadeTo(coolDownShuffle, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
			iTween.FadeTo(btShuffle, iTween.Hash("alpha", 0.3f, "easeType","EaseOutSine","time", 0.2f));
		break;
		
		case "armor":
			armorEnable = false;
			currentTurnForCoolDownArmor = 0;
			
			Vector3 armorScale = coolDownArmor.transform.localScale;
			armorScale.y = 0;
			coolDownArmor.transform.localScale = armorScale;
			
			iTween.FadeTo(fondCooldownArmor, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
			iTween.FadeTo(coolDownArmor, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
			iTween.FadeTo(btArmor, iTween.Hash("alpha", 0.3f, "easeType","EaseOutSine","time", 0.2f));
		break;}
	}

	
	/// <summary>
	/// Takes three turns of progress from one random unlocked power that has at least 3 turns built
	/// up, disables it and plays the generator's attack effect just above its button. Example: a
	/// paint gauge with total 5 and counter 5 drops to 2 and animates to 2 × 0.2 = 0.4 height.
	/// </summary>
	public void anneMalusCoolDown()
	{
		Array availableBlastBrokenGodFlavour = new Array();
		
		// The ">= 3" test keeps the counter from going negative after the subtraction below.
		if(!levelPaintDisable && currentTurnForCoolDownPaint >= 3) availableBlastBrokenGodFlavour.Push("paint");
		if(!levelShuffleDisable && currentTurnForCoolDownShuffle >= 3) availableBlastBrokenGodFlavour.Push("shuffle");
		if(!levelArmorDisable && currentTurnForCoolDownArmor >= 3) availableBlastBrokenGodFlavour.Push("armor");
	
		if(availableBlastBrokenGodFlavour.length > 0)
		{
				int rand;
				
				// Random.Range with integers excludes the upper bound, so the index is always
				// within the list.
				if(availableBlastBrokenGodFlavour.length == 1) rand = 0;
				else	rand = Random.Range(0, availableBlastBrokenGodFlavour.length);
				string affectedType = (string)availableBlastBrokenGodFlavour[rand];
				
				Vector3 pos;
				
				if(affectedType == "paint")
				{
					currentTurnForCoolDownPaint-=3;
					paintEnable = false;
					
					float size = currentTurnForCoolDownPaint * ratioScaleCoolDownPaint;
					
				
					iTween.FadeTo(fondCooldownPaint, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
					iTween.FadeTo(coolDownPaint, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
					iTween.FadeTo(btPaint, iTween.Hash("alpha", 0.3f, "easeType","EaseOutSine","time", 0.2f));
					
					iTween.ScaleTo(coolDownPaint, iTween.Hash("y", size, "easeType","EaseOutSine","time", 0.3f));
					
					pos = btPaint.transform.position;
					// The effect is placed 0.01 above the button's position.
					pos.y += 0.01f;
					generatorScript.fx_bossAttack(pos);
					
				}else if(affectedType == "shuffle")
				{
					
					currentTurnForCoolDownShuffle-=3;
					shuffleEnable = false;
					
					float size = currentTurnForCoolDownShuffle * ratioScaleCoolDownShuffle;
				
					iTween.FadeTo(fondCooldownShuffle, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
					iTween.FadeTo(coolDownShuffle, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
					iTween.FadeTo(btShuffle, iTween.Hash("alpha", 0.3f, "easeType","EaseOutSine","time", 0.2f));
					
					iTween.ScaleTo(coolDownShuffle, iTween.Hash("y", size, "easeType","EaseOutSine","time", 0.3f));
					
					pos = btShuffle.transform.position;
					pos.y += 0.01f;
					generatorScript.fx_bossAttack(pos);
					
				}else if(affectedType == "armor")
				{
					
					currentTurnForCoolDownArmor-=3;
					armorEnable = false;
					
					float size = currentTurnForCoolDownArmor * ratioScaleCoolDownArmor;
					
					iTween.FadeTo(fondCooldownArmor, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
					iTween.FadeTo(coolDownArmor, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
					iTween.FadeTo(btArmor, iTween.Hash("alpha", 0.3f, "easeType","EaseOutSine","time", 0.2f));
					
					iTween.ScaleTo(coolDownArmor, iTween.Hash("y", size, "easeType","EaseOutSine","time", 0.3f));
					
					pos = btArmor.transform.position;
					pos.y += 0.01f;
					generatorScript.fx_bossAttack(pos);
				}
			
		}
	
	}
	
	/// <summary>
	/// Empties every gauge at once; it is used after any power when cooldowns are linked. Gauges
	/// are set to zero height directly, without the fades resetABlast runs.
	/// </summary>
	public void resetAllBlast()
	{
		
		if(coolDownLinked) currentTurnForCoolDown = 0;
		else{
		
		currentTurnForCoolDownPaint = 0;
		currentTurnForCoolDownShuffle = 0;
		currentTurnForCoolDownArmor = 0;
	
		}
		
		paintEnable = false;
		shuffleEnable = false;
		armorEnable = false;
		
		Vector3 armorScale = coolDownArmor.transform.localScale;
		armorScale.y = 0;
		coolDownArmor.transform.localScale = armorScale;
		
		Vector3 shuffleScale = coolDownShuffle.transform.localScale;
		shuffleScale.y = 0;
		coolDownShuffle.transform.localScale = shuffleScale;
		
		Vector3 paintScale = coolDownPaint.transform.localScale;
		paintScale.y = 0;
		coolDownPaint.transform.localScale = paintScale;
		
	
	}
	
	/// <summary>
	/// Advances the gauges by one turn unless the generator has disabled all blasts. Each unlocked
	/// gauge is scaled to counter × ratio, capped at 1; on reaching its total the power is enabled,
	/// its gauge and background fade out and its button returns to alpha 0.5.
	/// </summary>
	public void updateCoolDown()
	{
		if(generatorScript.allBlastDisabled)	return;
		
		// Linked mode: one counter drives all gauges, so with totals 4 (paint) and 6 (shuffle),
		// after 4 turns paint is ready while shuffle stands at 4/6 ≈ 0.67.
		if(coolDownLinked)
		{
			// The shared counter is not capped; the ">=" tests below still treat any value at or
			// above a total as full.
			currentTurnForCoolDown ++;
							if(!levelPaintDisable){
				
						  		float size = currentTurnForCoolDown * ratioScaleCoolDownPaint;
								
								if(currentTurnForCoolDown >= totalTurnPaint)
								{
									size = 1;
									paintEnable = true;
									
									iTween.FadeTo(fondCooldownPaint, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.2f));
									iTween.FadeTo(coolDownPaint, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.2f));
									iTween.FadeTo(btPaint, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
								}
								
								iTween.ScaleTo(coolDownPaint, iTween.Hash("y", size, "easeType","EaseOutSine","time", 0.3f));
							}
							
							if(!levelShuffleDisable){
				
						  		float size = currentTurnForCoolDown * ratioScaleCoolDownShuffle;
								
								if(currentTurnForCoolDown >= totalTurnShuffle)
								{
									size = 1;
									shuffleEnable = true;
									
									iTween.FadeTo(fondCooldownShuffle, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.2f));
									iTween.FadeTo(coolDownShuffle, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.2f));
									iTween.FadeTo(btShuffle, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
								}
								
								iTween.ScaleTo(coolDownShuffle, iTween.Hash("y", size, "easeType","EaseOutSine","time", 0.3f));
							}
							
							if(!levelArmorDisable){
				
						  		float size = currentTurnForCoolDown * ratioScaleCoolDownArmor;
								
								if(currentTurnForCoolDown >= totalTurnArmor)
								{
									size = 1;
									armorEnable = true;
									
									iTween.FadeTo(fondCooldownArmor, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.2f));
									iTween.FadeTo(coolDownArmor, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.2f));
									iTween.FadeTo(btArmor, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
								}
								
								iTween.ScaleTo(coolDownArmor, iTween.Hash("y", size, "easeType","EaseOutSine","time", 0.3f));
							}
						
			
		}else{
			
			// Independent mode: each counter stops at its own total, so a full gauge stays at
			// exactly 1.
			if(currentTurnForCoolDownPaint < totalTurnPaint) currentTurnForCoolDownPaint ++;
			if(currentTurnForCoolDownShuffle < totalTurnShuffle) currentTurnForCoolDownShuffle ++;
			if(currentTurnForCoolDownArmor < totalTurnArmor) currentTurnForCoolDownArmor ++;
				
				
							if(!levelPaintDisable){
				
						  		float size = currentTurnForCoolDownPaint * ratioScaleCoolDownPaint;
								
								if(currentTurnForCoolDownPaint >= totalTurnPaint)
								{
									size = 1;
									paintEnable = true;
									
									iTween.FadeTo(fondCooldownPaint, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.2f));
									iTween.FadeTo(coolDownPaint, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.2f));
									iTween.FadeTo(btPaint, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
								}
								
								iTween.ScaleTo(coolDownPaint, iTween.Hash("y", size, "easeType","EaseOutSine","time", 0.3f));
							}
							
							if(!levelShuffleDisable){
				
						  		float size = currentTurnForCoolDownShuffle * ratioScaleCoolDownShuffle;
								
								if(currentTurnForCoolDownShuffle >= totalTurnShuffle)
								{
									size = 1;
									shuffleEnable = true;
									
									iTween.FadeTo(fondCooldownShuffle, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.2f));
									iTween.FadeTo(coolDownShuffle, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.2f));
									iTween.FadeTo(btShuffle, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
								}
								
								iTween.ScaleTo(coolDownShuffle, iTween.Hash("y", size, "easeType","EaseOutSine","time", 0.3f));
							}
							
							if(!levelArmorDisable){
				
						  		float size = currentTurnForCoolDownArmor * ratioScaleCoolDownArmor;
								
								if(currentTurnForCoolDownArmor >= totalTurnArmor)
								{
									size = 1;
									armorEnable = true;
									
									iTween.FadeTo(fondCooldownArmor, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.2f));
									iTween.FadeTo(coolDownArmor, iTween.Hash("alpha", 0, "easeType","EaseOutSine","time", 0.2f));
									iTween.FadeTo(btArmor, iTween.Hash("alpha", 0.5f, "easeType","EaseOutSine","time", 0.2f));
								}
								
								iTween.ScaleTo(coolDownArmor, iTween.Hash("y", size, "easeType","EaseOutSine","time", 0.3f));
							}	
			
		}
		
		
		
	}

	/// <summary>
	/// Builds the board before any drag can happen; Update's drag code depends on gameContainer,
	/// spacingElement and the LineRenderer set here.
	/// </summary>
	public void initGame()
	{
		
		element = generatorScript.getElement();
		
		string mapString = "";
 		if(generatorScript.modeTutorial){ mapString = (string)generatorScript.currentTutoHash["map"];}
		
		
		// A map_level longer than 4 characters selects a custom map; in tutorial mode the
		// tutorial's own map string is used instead when it is longer than 1 character, and a
		// generated map otherwise.
		if(generatorScript.map_level.Length > 4)
		{
			if(!generatorScript.modeTutorial) gameContainer = generatorScript.customStartMap(generatorScript.map_level);
			else if(generatorScript.modeTutorial && mapString.Length > 1) gameContainer = generatorScript.customStartMap(mapString);
			else if(generatorScript.modeTutorial && mapString.Length <= 1) gameContainer = generatorScript.generateArMap();
		}else{

			gameContainer = generatorScript.generateArMap();	
		}
			
			
		spacingElement = generatorScript.getSpacingElement();
		lineRenderer = (LineRenderer)gameObject.GetComponent(typeof(LineRenderer));
		
		
	}
	
	/// <summary>
	/// Drops the current chain's bookkeeping without destroying any tiles and hides the banana
	/// preview by moving it to x = -100; the line is cleared only when isTutorial is non-zero.
	/// </summary>
	public void clearData()
	{
		
		if(obTxtBanana)
		{
			Vector3 txtPos = obTxtBanana.transform.position;
			txtPos.x = -100;
			obTxtBanana.transform.position = txtPos;
			obTxtBanana = null;
		}
		
	circle.transform.position = new Vector3(100, 100, 100);
	if(generatorScript.isTutorial != 0) clearLine();
	
	slide = false;

	slideOrigine = new Vector2(-10, -10);
	// The generator's list of possible next tiles is emptied along with the local counters.
	generatorScript.arPossibility.Clear();
	lineLength = 0;
		totalBananaBunch = 0;
		totalMultiplier = 0;
		gainBanana = 0;
		chainColored = false;

	generatorScript.isSpray = false;
	
	multiplierInChain = false;
	lastIsAspray = false;
	
	oldCoord.x = -1;
	oldCoord.y = -1;
	
	prevIdFastBack = -1;
		
  }
	
	/// <summary>
	/// Ends a chain on release, or once when input becomes blocked. In a manual tutorial step the
	/// payout and destruction depend on the step being complete; otherwise bananas are paid out,
	/// the multiplier is handed over and the generator destroys the chain before all drag state is
	/// reset.
	/// </summary>
	public IEnumerator clearAction()
	{
		
		
		bool tutoDone = true;
		 if(generatorScript.modeTutorial && generatorScript.tutoMode == "manuel")
		 {
			 
			 // Outside a manual tutorial tutoDone stays true, so the payout below always happens.
			 tutoDone = generatorScript.checkIfTutoComplete();
			
			 
			 if(tutoDone)
			 {
				 
				  GameObject arrow1 = GameObject.Find("arrow");
				if(arrow1) Destroy(arrow1);
			 }
		 }
		 
		
		circle.transform.position = new Vector3(100, 100, 100);
		
		clearLine();
  
	
	
		if(tutoDone)
		{
			// The kill flag makes setBananaStack pay out instead of updating the preview; the
			// position argument is not used in that path.
			setBananaStack(new Vector3(-10, -10, -10), true);
			
		}else if(obTxtBanana){
			
			Vector3 txtPos = obTxtBanana.transform.position;
			txtPos.x = -100;
			obTxtBanana.transform.position = txtPos;
			obTxtBanana = null;
		}
	
	
	
		
		// The multiplier counts only when the chain reaches its target length and holds at least
		// one bonus.
		if(generatorScript.nbItemInChain >= generatorScript.nbItemForChain)
			if(totalMultiplier > 0)  generatorScript.totalMultiplier = totalMultiplier;

		// The state below is reset only after destroyItem finishes, because this coroutine waits
		// on it; a completed manual tutorial step triggers destruction even with an empty chain.
		if(generatorScript.nbItemInChain > 0 || (generatorScript.modeTutorial && generatorScript.tutoMode == "manuel" && tutoDone == true)) yield return StartCoroutine(generatorScript.destroyItem());

slide = false;
	slideOrigine = new Vector2(-10, -10);
		
		totalMultiplier =0;
		lineLength = 0;
		totalBananaBunch = 0;
		
		gainBanana = 0;
		
		chainColored = false;
		
		multiplierInChain = false;
		
		generatorScript.isSpray = false;
	
		lastIsAspray = false;
		
		oldCoord.x = -1;
		oldCoord.y = -1;
		
		prevIdFastBack = -1;
		
		
		// Reset of the generator's candidate tiles and the gold particles closes the chain
		// completely.
		generatorScript.clearPossibility();
		particleGold.emit = false;

	}
	
	public void disableOptionButton(int id)
	{

	}
	
	public void enableOptionButton()
	{
		
	}
	
	/// <summary>
	/// Pops the bell bubble in with an elastic scale, keeps it for 1.5 s, then moves it to y = -0.4
	/// to hide it. It waits while the help bubble is up; the caller sets bulleClocheHere after
	/// starting it and this coroutine clears it at the end.
	/// </summary>
	public IEnumerator showBulleCloche()
	{
		while(bulleAideHere) yield return 0;
		
		Vector3 initSizeBulle = bulleCloche.transform.localScale;
		bulleCloche.transform.localScale = Vector3.zero;
		
		Vector3 bullePos = bulleCloche.transform.position;
		bullePos.y = 0.12f;
		bulleCloche.transform.position = bullePos;
		
		iTween.ScaleTo(bulleCloche, iTween.Hash("x", initSizeBulle.x, "y", initSizeBulle.y, "easeType", "EaseOutElastic","time", 0.8f));
		
		
		yield return new WaitForSeconds(1.5f);
		
		bullePos = bulleCloche.transform.position;
		bullePos.y = -0.4f;
		bulleCloche.transform.position = bullePos;
		bulleClocheHere = false;
		
	}
	
	/// <summary>
	/// Same pattern as the bell bubble, but it sets bulleAideHere itself and stays for 2.5 s; it
	/// waits while the bell bubble is up.
	/// </summary>
	public IEnumerator showBulleAide()
	{
		while(bulleClocheHere) yield return 0;
		bulleAideHere = true;
		
		Vector3 initSizeBulle = bulleAide.transform.localScale;
		bulleAide.transform.localScale = Vector3.zero; 
		Vector3 bullePos = bulleAide.transform.position;
		bullePos.y = 0.009f;
		bulleAide.transform.position = bullePos;
		
		iTween.ScaleTo(bulleAide, iTween.Hash("x", initSizeBulle.x, "y", initSizeBulle.y, "easeType", "EaseOutElastic","time", 0.8f));
		
		yield return new WaitForSeconds(2.5f);
		
		bullePos = bulleAide.transform.position;
		bullePos.y = -0.4f;
		bulleAide.transform.position = bullePos;
		bulleAideHere = false;
		
	}


	/// <summary>
	/// Per-frame input handling: the pause button is dimmed when input is blocked, then presses,
	/// releases and Escape are routed when the generator allows movement, and finally the drag is
	/// tracked while slide is set and the pause popup is closed.
	/// </summary>
	public void Update()
	{
	
		
		
			// Blocked input (dead, disabled or a button animating) dims the pause button to 0.3
			// unless the pause popup is open; otherwise a dimmed button is brought back to 0.5.
			if(generatorScript.dead || generatorScript.allDisable || inAnimation)
		{
			if(btPause.GetComponent<GUITexture>().color.a > 0.4f && pauseOpen == false){
			
			Color c = btPause.GetComponent<GUITexture>().color;
			c.a = 0.3f;
			btPause.GetComponent<GUITexture>().color = c;
			
			}
		
		}
		else if(btPause.GetComponent<GUITexture>().color.a < 0.4f && generatorScript.dead == false && generatorScript.allDisable == false && inAnimation == false)
		{
			
			Color c = btPause.GetComponent<GUITexture>().color;
			c.a = 0.5f;
			btPause.GetComponent<GUITexture>().color = c;
		}
		
		// Everything below needs live input; the matching else at the end starts clearAction once
		// when input is blocked.
		if(!generatorScript.dead && !generatorScript.allDisable && !inAnimation)
		{
	
			if(generatorScript.move == true)
			{
				
				// Escape opens the pause popup like a tap on the pause button, but only when it is
				// not already open; it also marks the game dead so the board ignores drags.
				if(Input.GetKeyDown(KeyCode.Escape))
				{
					
					if(!pauseOpen)
					{
					generatorScript.playSound("click");
					
					
					generatorScript.isDead = true;
					pauseOpen = true;
						
						StartCoroutine(buttonAnimation(btPause));
					
					return;
					}
					
				}
				
				// Press handling: the checks run in order and each hit returns, so the first
				// matching target wins and a press on a button never starts a drag.
				if(Input.GetMouseButtonDown(0))
				{
					
					if(generatorScript.onTutoResetChain) return;
					
					if(generatorScript.launchable)	return;
					
					// In an auto tutorial step the first press only arms onTap; after that,
					// presses outside the tap-to-continue button are ignored in that step.
					if(tapPossible && generatorScript.modeTutorial && !generatorScript.tutoAction &&  generatorScript.tutoMode == "auto" && generatorScript.autoNextStep != 1 && !onTap)
				   {
					   onTap = true;
						return;
					   
				   }else if(!BTtapToContinue.GetComponent<GUITexture>().HitTest(Input.mousePosition) && generatorScript.modeTutorial && !generatorScript.tutoAction && generatorScript.tutoMode == "auto" && generatorScript.autoNextStep != 1) return;
					 
					// The bell takes presses only outside the tutorial and while the player holds
					// cheese.
					if(cheeseCloche.HitTest(Input.mousePosition) && !onCloche  && generatorScript.nbCheese > 0 && !generatorScript.modeTutorial)
					{
						
						onCloche = true;
						return;
					}
					
					 
					 
					// Option slots take presses only when isTutorial is 1 and no blast is running.
					if(btOption1.HitTest(Input.mousePosition) && generatorScript.isTutorial == 1 && !generatorScript.inBlast)
					{
						onOption = 1;
						
						return;

					}
					
					if(btOption2.HitTest(Input.mousePosition) && generatorScript.isTutorial == 1 && !generatorScript.inBlast)
					{
						onOption = 2;
						
						return;

					}
					
					//Pause screen
					if(btPause.GetComponent<GUITexture>().HitTest(Input.mousePosition)  && !onPause && !pauseOpen)
					{
						onPause = true;
						
					
						
						return;
					}
					
					if(btClosePause.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onClosePause && !sureToQuit)
					{			
						onClosePause = true;
						
						return;
					}
					
					if(btMenuPause.GetComponent<GUITexture>().HitTest(Input.mousePosition)  && !onMenuPause && !sureToQuit)
					{
						onMenuPause = true;
						
						return;
					}
					
					if(btReplayPause.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onReplayPause && !sureToQuit)
					{
						onReplayPause = true;
						
						return;
					}
					
					if(btHelpPause.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onHelpPause && !sureToQuit)
					{
						onHelpPause = true;
						
						return;
					}
					
					
					// A power takes a press only if it is unlocked, its gauge is full, no popup or
					// press is in progress and, in the tutorial, only during the "blast" step.
					if(btShuffle.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !pauseOpen && !onHelpPause && !sureToQuit && !onShuffle && shuffleEnable && !levelShuffleDisable)
					if(!generatorScript.modeTutorial || (generatorScript.modeTutorial && generatorScript.currentTutoName == "blast"))
					{
						onShuffle = true;
						return;
					}
					
					if(btPaint.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !pauseOpen && !onHelpPause && !sureToQuit && !onPaint && paintEnable && !levelPaintDisable)
					if(!generatorScript.modeTutorial || (generatorScript.modeTutorial && generatorScript.currentTutoName == "blast"))
					{
						onPaint = true;
						return;
					}
					
					if(btArmor.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !pauseOpen && !onHelpPause && !sureToQuit && !onArmor && armorEnable && !levelArmorDisable)
					if(!generatorScript.modeTutorial || (generatorScript.modeTutorial && generatorScript.currentTutoName == "blast"))
					{
						onArmor = true;
						return;
					}
					
					
					if(btYES.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onYES)
					{
						onYES = true;
						
						return;
					}
					
					if(btNO.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onNO)
					{
						
						onNO = true;
						
						return;
					}


					//tuto reset chain
					if(generatorScript.modeTutorial && generatorScript.tutoMode == "manuel" && generatorScript.autoNextStep == 0 && generatorScript.currentTutoName == "blast") return;

					// isDead is also set when the pause popup opens, so this stops a drag from
					// starting under the popup.
					if(generatorScript.isDead)	return;

					// Any line left from an earlier chain is removed before a fresh container is
					// created for this drag.
					slide = true;
					
					GameObject oldContainer = GameObject.Find("containerLineRenderer");
					
						if(oldContainer)
						{
							Destroy(containerLineRenderer);
							clearLine();
						}
						
						containerLineRenderer = new GameObject();
						containerLineRenderer.name = "containerLineRenderer";
				}
				else if(Input.GetMouseButtonUp(0))
				{
					
					// Release handling, again in priority order: a tutorial chain reset, a pending
					// launch, a tutorial tap, the bell, option 1, pause, the powers, the pause
					// menu, yes/no, and finally the end of the chain.
					if(generatorScript.onTutoResetChain)
					{
						// Releasing during a tutorial reset-chain animation removes the animation
						// object and moves the tutorial on.
						GameObject tuto = GameObject.Find("TUTO_ANIMATION");
						Destroy(tuto);
						
						generatorScript.onTutoResetChain = false;
						
						StartCoroutine(generatorScript.tutoNextStep());
						return;
					}
					
					
					if(generatorScript.launchable == true)
					{
						
						StartCoroutine(generatorScript.launchIt());
						
						return;
					}
					
					// Completes an auto tutorial tap armed by the press: the line is removed and
					// the tutorial advances.
					if(tapPossible && generatorScript.modeTutorial && !generatorScript.tutoAction &&  generatorScript.tutoMode == "auto" && generatorScript.autoNextStep != 1 && onTap)
				    {
									generatorScript.playSound("touchScreen");
									GameObject containerLineDestroy = GameObject.Find("containerLineRenderer");
				
									if(containerLineDestroy)
									{
										Destroy(containerLineRenderer);
										clearLine();
									}
						
						lineLength = 0;
					    onTap = false;
						tapPossible = false;
						
						StartCoroutine(generatorScript.tutoNextStep());
						
						return;
				    }
					
					
					// The bubble opens only when this release matches a press on the bell
					// (onCloche) and the bubble is not already up.
					if(cheeseCloche.HitTest(Input.mousePosition) && !bulleClocheHere && !generatorScript.modeTutorial && onCloche && generatorScript.nbCheese > 0)
					{
						
						StartCoroutine(showBulleCloche());
						bulleClocheHere = true;
						onCloche = false;
						return;
					}
					
					
					// Only option 1 has a release action; a release anywhere else, or after
					// pressing option 2, just clears onOption and falls through to the checks
					// below.
					if(onOption != 0)
					{
						if(btOption1.HitTest(Input.mousePosition) &&  onOption == 1 && PlayerPrefs.GetInt("tutoShop") == 1)
						{
							
							// A saved option string of 1 character or less counts as empty, so
							// nothing is used but the release is still consumed.
							if(option1.Length > 1)
							{
								generatorScript.itemUsed(option1, powerBlast1);
								
								option1 = "";
								
								Color c  = btOption1.color;
								c.a = 0;
								btOption1.color = c;
								btOption1.texture = null;
								
								// After use the plusLeft marker is moved to x = 0.914.
								Vector3 plusPos = generatorScript.plusLeft.transform.position;
								plusPos.x = 0.914f;
								generatorScript.plusLeft.transform.position = plusPos;
								
								
							}
							
							return;
						}

						
						onOption = 0;
					}
					
					
					
					//Pause screen
					if(btPause.GetComponent<GUITexture>().HitTest(Input.mousePosition)  && onPause  && !pauseOpen)
					{
						generatorScript.playSound("click");
						
						onPause = false;
						pauseOpen = true;
						generatorScript.isDead = true;
						
						StartCoroutine(buttonAnimation(btPause));
						
						
						
						return;
						
					}
					
					
					if(btShuffle.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onShuffle)
						{
						
							onShuffle = false;
							generatorScript.playSound("click");
							
							StartCoroutine(buttonAnimation(btShuffle));
							
							return;
						}
						
						if(btPaint.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onPaint)
						{
						
							onPaint = false;
							generatorScript.playSound("click");
							
							StartCoroutine(buttonAnimation(btPaint));
							
							return;
						}
						
						if(btArmor.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onArmor)
						{
						
						onArmor = false;
						generatorScript.playSound("click");
						
						StartCoroutine(buttonAnimation(btArmor));
						
						return;
						}
						
						
						// The pause-menu releases are ignored while the help screen is open.
						if(btClosePause.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onClosePause && !onHelp)
						{			
							onClosePause = false;
							
							generatorScript.playSound("closePause");
							StartCoroutine(buttonAnimation(btClosePause));
							
							return;
						}
						
						if(btMenuPause.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onMenuPause && !onHelp)
						{
							generatorScript.playSound("click");
							onMenuPause = false;
							
							// sureToQuit is set before the animation, so pause-menu buttons stop
							// taking presses while the confirmation popup slides in.
							sureToQuit = true;
							StartCoroutine(buttonAnimation(btMenuPause));
							
							return;
						}
						
						if(btReplayPause.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onReplayPause && !onHelp)
						{
							generatorScript.playSound("click");
							onReplayPause = false;
							
							StartCoroutine(buttonAnimation(btReplayPause));
							
							return;
						}
						
						if(btHelpPause.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onHelpPause && !onHelp)
						{
							generatorScript.playSound("click");
							help.SetActiveRecursively(true);
							
							onHelp  = true;
							
							StartCoroutine(buttonAnimation(btHelpPause));
							return;
						}

						if(btYES.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onYES)
						{
							generatorScript.playSound("confirmButton");
							onYES = false;
							StartCoroutine(buttonAnimation(btYES));
							
							return;
						}
				
						if(btNO.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onNO)
						{
							generatorScript.playSound("cancelButton");
							onNO = false; 
							StartCoroutine(buttonAnimation(btNO));
							
							return;
						}
						
						// Any other release cancels a pending rewind and ends the chain, except
						// when the game is paused or dead or in the tutorial's "blast" step.
						fastBack = false;
						
						if(generatorScript.isDead || generatorScript.currentTutoName == "blast")	return;
						
						StartCoroutine(clearAction());
						
						
						
						
				}
			}
			
			if(pauseOpen) return;
		
			// Drag tracking: the pointer is mapped to a grid cell and work is done only when it
			// enters a different cell, apart from the same-cell upkeep in the else branch.
			if(slide == true)
			{
				
				
				
				// Screen position goes to viewport space, then into the game container's local
				// space, where cells are laid out at spacingElement steps.
				Vector2 posOnMap = Camera.main.ScreenToViewportPoint(Input.mousePosition);
				
				Vector2 coord = gameContainer.transform.InverseTransformPoint(posOnMap);
				
				
				float stepWidth = System.Convert.ToSingle(spacingElement[0]);
				float stepHeight = System.Convert.ToSingle(spacingElement[1]);
				
				// Casting truncates towards zero: with a cell width of 0.1 a local x of 0.37 gives
				// column 3. Out-of-range values are clamped, so the pointer beyond the board maps
				// to the nearest edge cell.
				int idx = (int)(coord.x / stepWidth);
				int idy = (int)(coord.y / stepHeight);
				
				if(idx < 0) idx = 0;	else if(idx >= generatorScript.widthMap) idx = generatorScript.widthMap - 1;
				
				if(idy < 0) idy = 0; else if(idy >= generatorScript.heightMap) idy = generatorScript.heightMap - 1;
				
			
				
			
			
				
				// oldCoord is not moved onto a rewind target, so while the pointer rests on one
				// this block runs every frame and the dwell timer below is retested.
				if(idx != oldCoord.x || idy != oldCoord.y )
				{
					

					// Tiles are GameObjects named "x_y", such as "3_5"; a cell with no such object
					// is skipped.
					GameObject ob = GameObject.Find(idx+"_"+idy);
					
					if(!ob) return;
					
					// A tile whose alpha lies strictly between 0.2 and 0.4 is dimmed and cannot be
					// selected.
					if(ob.GetComponent<GUITexture>().color.a < 0.4f && ob.GetComponent<GUITexture>().color.a > 0.2f) return;
					
					// This viewport distance is compared with elementDiameter below, so the
					// pointer must be near the tile centre, not just inside its cell.
					float dist = Vector2.Distance(ob.transform.position, posOnMap);
					
					int bananaNeeded = 0;
					
					bool isBananaBunch = false;
					bool isDynamite = false;
					bool isSpray = false;
					bool isBonus = false;
					int bonusPower = 0;
					
					if(ob)
					{
						
						elementScript tileScript = (elementScript)ob.GetComponent(typeof(elementScript));
					
					 	// Child object names mark what the tile holds: "monkey" (costs cheese),
					 	// "bananaGain" (bunch, whose value is written straight into gainBanana),
					 	// "dynamite", "spray" and "bonus" (with its power).
					 	foreach (Transform t in ob.transform) {
						
						
 						  if(t.name == "monkey") bananaNeeded = tileScript.bananaNeeded; else if(t.name == "bananaGain") {gainBanana = tileScript.bananaNeeded; isBananaBunch = true;} else if(t.name == "dynamite") isDynamite = true; else if(t.name == "spray") isSpray = true; else if(t.name == "bonus") {bonusPower = tileScript.bonusPower; isBonus = true;}
						
						}
					
					}else{
						oldCoord.x = idx;
						oldCoord.y = idy;
						return;
					}
					

					  if(dist <= elementDiameter)
					  {

							  // Tile centre in world space at the near clip plane; line points are
							  // built from this and then flattened to z = 0 by drawLine.
							  Vector3 newCoord = Camera.main.ViewportToWorldPoint(new Vector3(ob.transform.position.x,ob.transform.position.y, Camera.main.nearClipPlane));
					
					
					// Still at the sentinel origin, so this tile starts the chain.
					if(slideOrigine == new Vector2(-10, -10))
					{
						// A monkey tile is paid for rather than joined: with enough cheese a price
						// popup appears and giveCheese spends it and ends the drag.
						if(bananaNeeded > 0)
						{
							Vector3 pos = ob.transform.position;
							pos.z = 800;
							pos.y += 0.09f;
							
							GameObject obMonkeyCost = null;
							monkeyPrice priceMonkey = null;
							// Cheese is compared with the monkey's cost, e.g. holding 4 cheese
							// lets a monkey that needs 3 be fed.
							if(generatorScript.nbCheese >= bananaNeeded)
							{
								
								obMonkeyCost = (GameObject)Instantiate(generatorScript.monkeyCost, pos, Quaternion.identity);
								priceMonkey = (monkeyPrice)obMonkeyCost.GetComponent(typeof(monkeyPrice));
								
								StartCoroutine(priceMonkey.init(bananaNeeded, true));
							
								StartCoroutine(giveCheese(bananaNeeded, ob, idx, idy));
								
							}else{
								
								// Not enough cheese: the price popup shows in its refused form, a
								// cancel sound plays and the monkey gets animation 5.
								obMonkeyCost = (GameObject)Instantiate(generatorScript.monkeyCost, pos, Quaternion.identity);
								priceMonkey = (monkeyPrice)obMonkeyCost.GetComponent(typeof(monkeyPrice));
								
								StartCoroutine(priceMonkey.init(bananaNeeded, false));
								
								generatorScript.playSound("connectCancel");
								
								ob.BroadcastMessage("setAnimation", 5);
							}
							
		          					  // The origin is set either way, so moving on from a monkey
		          					  // is handled as an extension attempt rather than a new
		          					  // start.
		          					  slideOrigine = new Vector2(idx, idy);
						
						// A dynamite tile, like a monkey, is only acted on as the start: it blows
						// up the cells around it (itemToDynamite queues them and destroys them).
						// The blast stops input, so the release never clears the drag: it ends here.
						}else if(isDynamite){
							generatorScript.itemToDynamite(new int[]{idx, idy});
							slide = false;
						}else{
	
							  // A normal start: the marker circle moves onto the tile, lineLength
							  // is 0 so drawLine only stores the anchor, and the generator checks
							  // the tile's neighbours.
							  circle.transform.position = new Vector3(ob.transform.position.x,ob.transform.position.y, 20);
						
							slideOrigine = new Vector2(idx, idy);
							
							drawLine(newCoord);
							
							StartCoroutine(generatorScript.checkAround(new Vector2(idx, idy), true));
							
							oldCoord.x = idx;
							oldCoord.y = idy;
							
							// Start tiles apply their content like any other link: a bunch counts,
							// a spray recolors the whole line, a bonus adds its power.
							if(isBananaBunch) totalBananaBunch ++;
							else if(isSpray){ 
								 							 
								generatorScript.isSpray = true;
								
								changeLineColor(lineMaterialSpray);
								
								lastIsAspray = true;
							}
							else if(isBonus)
							{
								totalMultiplier += bonusPower;
								lastMultiplier = bonusPower;
								
								
							}
							
							// The generator's return value becomes bananaStack, and the next step
							// copies it into totalBanana: with totalBanana 2 and a return of 3, 2
							// + (3 - 2) = 3.
							bananaStack = generatorScript.itemToDestroy(new int[]{idx, idy});
							
							totalBanana += (bananaStack - totalBanana);
							

						}
					}
					
					
					else if(generatorScript.checkIfPossible(new Vector2(idx,idy)))
					{
						
						// An extension the generator accepts cancels any pending rewind, and the
						// last* flags are cleared so they describe only this new tile.
						prevIdFastBack = -1;
							if(lineFaded.length > 0)
							clearFadeLine();	
					fastBack = false;
						
				lastIsBonus = false;
lastIsAspray = false;
				lastIsBananabunch = false;
							  
							
							circle.transform.position = new Vector3(ob.transform.position.x,ob.transform.position.y, 20);
							
							bananaStack = generatorScript.itemToDestroy(new int[]{idx, idy});
																
						    
						    // A bunch marks this tile for undo; any other tile sets gainBanana
						    // back to 0.
						    if(isBananaBunch)
						    {
								totalBananaBunch ++;
								lastIsBananabunch = true;
							}
						    else gainBanana = 0;
							
						    
						    
							if(isSpray)
							{
								
								generatorScript.isSpray = true;
								
								changeLineColor(lineMaterialSpray);
								
								lastIsAspray = true;
							}
							else if(isBonus)
							{
							
								
								totalMultiplier += bonusPower;
								lastMultiplier = bonusPower;
								lastIsBonus = true;
								
							}
							

							totalBanana += (bananaStack - totalBanana);
							
							
							// lineLength is already 1 here, so this adds a segment from the
							// previous tile's centre to this one.
							drawLine(newCoord);
							
							StartCoroutine(generatorScript.checkAround(new Vector2(idx, idy), true));
							
							oldCoord.x = idx;
							oldCoord.y = idy;
							
							
							// The banana preview appears only from 3 tiles on, matching the payout
							// threshold in setBananaStack.
							if(generatorScript.nbItemInChain >= 3) setBananaStack(posOnMap, false);
							
							// On chain levels the line turns gold at the target length; the sound
							// and particles start only on the first crossing, tracked by
							// chainColored.
							if(generatorScript.nbItemInChain >= generatorScript.nbItemForChain && generatorScript.typeLevel == "chain")
							{
								changeLineColor(lineMaterialSpray);
								
								if(!chainColored)
								{
									generatorScript.playSound("goldIn");
									particleGold.emit = true;
								}

								chainColored = true;
								
								
							}
							
							
					}
					else 
	{			
						// A backtrack: when the chain has more than one tile and the generator
						// accepts this tile via checkIfLastDestroy, the last link is undone.
						// Otherwise the tile may be an earlier chain tile and checkForFastBack
						// handles a possible rewind.
						if(generatorScript.nbItemInChain > 1)
						if(generatorScript.checkIfLastDestroy(idx, idy))
						{
							  // Stepping back cancels any rewind in progress and restores the
							  // blinking segments.
							  prevIdFastBack = -1;
							  clearFadeLine();
						fastBack = false;
							
							circle.transform.position = new Vector3(ob.transform.position.x,ob.transform.position.y, 20);
							StartCoroutine(generatorScript.checkAround(new Vector2(idx, idy), true));
							
							oldCoord.x = idx;
							oldCoord.y = idy;
							
							//destroy Line blabla
							GameObject destroyThis = GameObject.Find("lineRenderer"+generatorScript.nbItemInChain);
							Destroy(destroyThis);
							
							// drawLine names a segment "lineRenderer" + (chain length − 1) when
							// created, so the Find above hits the removed link only if
							// nbItemInChain has already dropped by one. Decrementing lineLength
							// from 1 to 0 makes the next drawLine store this tile as the anchor
							// instead of drawing.
							lineLength --;
							
							drawLine(newCoord);
							
							totalBanana -= 1;
							
							// Only the effects of the tile just removed are undone, using the
							// flags set when it was added.
							if(lastIsAspray)
							{
								generatorScript.isSpray = false;
								changeLineColor(lineMaterial);
								
								lastIsAspray = false;
							}
							
							if(lastIsBananabunch)
							{
								totalBananaBunch --;
								lastIsBananabunch = false;
								lastBananaGain = 0;
							}
							
							if(lastIsBonus)
							{
								totalMultiplier -= lastMultiplier;
								lastMultiplier = 0;
								lastIsBonus = false;
							}
							
						
							
							// The flags are rebuilt from the tile now at the chain's end so a
							// second step back can undo it too; bonusPower comes from this same
							// tile's scan above.
							foreach (Transform t in ob.transform)
							{
								
								if(t.name == "spray")
								{
									lastIsAspray = true;
									
									generatorScript.isSpray = true;
								
									changeLineColor(lineMaterialSpray);
								
									
								}else if(t.name == "bonus")
								{
									lastIsBonus = true;
									lastMultiplier = bonusPower;
									
								}else if(t.name == "bananaGain") lastIsBananabunch = true;
								

							}
							// After a backtrack bananaStack follows the generator's chain length.
							bananaStack = generatorScript.nbItemInChain;
							
							
						}else 	StartCoroutine(checkForFastBack(idx, idy));
						
						
						// A rewind is pending: once the pointer has stayed on the target for
						// timerForFastBack seconds the chain is cut back to it. Example: with 1 s,
						// a target set at 3.2 s is taken in the first frame at or after 4.2 s.
						if(fastBack == true)
						{
							if(Time.time - initTimerForFastBack >= timerForFastBack)
							{
								
							// The generator shortens the chain to the target and returns how many
							// bunches were removed, which are taken off totalBananaBunch below
							// (not going below 0).
							int	bunchesRemoved = generatorScript.updateArDestroy(prevIdFastBack);
							
						
							lineFaded.Clear();
							// The line restarts from the target tile: lineLength 0 makes drawLine
							// store it as the new anchor.
							lineLength = 0;	
							
							fastBackValidate = true;
							slideOrigine = new Vector2(idx, idy);
							oldCoord.x = idx;
							oldCoord.y = idy;
							
								Vector3 newCoord2 = Camera.main.ViewportToWorldPoint(new Vector3(ob.transform.position.x,ob.transform.position.y, Camera.main.nearClipPlane));
							drawLine(newCoord2);
							
							
							StartCoroutine(generatorScript.checkAround(new Vector2(idx, idy), true));
							
							
							circle.transform.position = new Vector3(ob.transform.position.x,ob.transform.position.y, 20);
								
								 totalBananaBunch -= bunchesRemoved;
								if(totalBananaBunch < 0) totalBananaBunch = 0;
						
							prevIdFastBack = -1;
								fastBack = false;
							}else{
								
								// Before the time is up, moving to a tile outside the chain or
								// back to the chain's end cancels the rewind and restarts the
								// timer; another chain tile becomes the new target through
								// checkForFastBack.
								int idInDestroyList = generatorScript.checkIfInDestroyListWithID(idx, idy);
								
								if(idInDestroyList < 0)
								{
									clearFadeLine();
									
									initTimerForFastBack = Time.time;
									prevIdFastBack = -1;
									fastBack = false;
								}else if(idx == oldCoord.x && idy == oldCoord.y){
									clearFadeLine();
									
									initTimerForFastBack = Time.time;
									prevIdFastBack = -1;
									fastBack = false;
								}
								else	StartCoroutine(checkForFastBack(idx, idy));
							}
						
						}
						
						
						// After any change the gold state is brought back in line with the chain
						// length, so a backtrack below the target turns it off with the goldOut
						// sound.
						if(generatorScript.nbItemInChain < generatorScript.nbItemForChain && chainColored && generatorScript.typeLevel == "chain")
							{
								changeLineColor(lineMaterial);
								generatorScript.playSound("goldOut");
								particleGold.emit = false;
								
								chainColored = false;
								
							
							}else if(generatorScript.nbItemInChain >= generatorScript.nbItemForChain && generatorScript.typeLevel == "chain")
							{
								changeLineColor(lineMaterialSpray);
								
								chainColored = true;
							}
						
				    	 
				     
					 
					}
					
					} //dist
					
				}else{
					
					
					// Same cell as last frame: a requested recheck runs once, and the rest keeps a
					// pending rewind and the banana preview up to date.
					if(reCheckAround){ StartCoroutine(generatorScript.checkAround(new Vector2(idx, idy), true)); reCheckAround = false;}
				
				
				
					// A pending rewind is cancelled when the pointer sits on the chain's end cell
					// again; these indices are computed without the clamping used above.
					if(fastBack)
					{
						
							Vector2 posOnMap2 = Camera.main.ScreenToViewportPoint(Input.mousePosition);
				
							Vector2 coord2 = gameContainer.transform.InverseTransformPoint(posOnMap2);
				
				
							float stepWidth2 = System.Convert.ToSingle(spacingElement[0]);
							float stepHeight2 = System.Convert.ToSingle(spacingElement[1]);
							
							int idx2 = (int)(coord2.x / stepWidth2);
							int idy2 = (int)(coord2.y / stepHeight2);
							
						 if(idx2 == oldCoord.x && idy2 == oldCoord.y)
						 {
							 clearFadeLine();
							 
							initTimerForFastBack = Time.time;
							prevIdFastBack = -1;
							fastBack = false;
						 }
						
					}
					
					
					// The preview follows the pointer from 3 tiles on and is moved off-screen (x =
					// -100) below that.
					if(generatorScript.nbItemInChain >= 3) setBananaStack(posOnMap, false);
					else if(obTxtBanana)
					{
						Vector3 txtPos = obTxtBanana.transform.position;
						txtPos.x = -100;
						obTxtBanana.transform.position = txtPos;
						obTxtBanana = null;
					}
					
				}
			
				}
			}else{
				
				// Runs when input is blocked; sceneCleared limits it to one clearAction call.
				if(!sceneCleared)
				{	 
					 StartCoroutine(clearAction());
					 sceneCleared = true;
				 	
				}
				
			}

	}
	
	/// <summary>
	/// Stops the blink tween on each faded segment, restores full alpha and empties the list on the
	/// last pass; null entries are skipped, and an empty list is left as it is.
	/// </summary>
	public void clearFadeLine()
	{
		 for (int i = 0; i < lineFaded.length ; i++)
		 {
			 
			   GameObject obToFade = (GameObject)lineFaded[i];
				if(obToFade != null)
				{
				iTween.Stop(obToFade);
				Color c = obToFade.GetComponent<Renderer>().material.color;
				c.a = 1;
				obToFade.GetComponent<Renderer>().material.color = c;
				}
				
				if(i == lineFaded.length-1)
					lineFaded.Clear();
		 }

	}
	
	/// <summary>
	/// Chooses or changes the rewind target. Only a chain tile whose index differs from the current
	/// target does anything: the affected part of the line starts blinking, the dwell timer
	/// restarts and the index is stored. A tile outside the chain only restarts the timer.
	/// </summary>
	public IEnumerator checkForFastBack(int x, int y)
	{
		int idInDestroyList = generatorScript.checkIfInDestroyListWithID(x, y);
		
		if(idInDestroyList >= 0 && prevIdFastBack != idInDestroyList)
		{
			
			// When a rewind is already pending, the generator updates the faded set first and this
			// coroutine waits for it before restarting the blink.
			if(fastBack)
			{
				yield return StartCoroutine(generatorScript.updateFadeLine(idInDestroyList));
				updateFade();
				
				initTimerForFastBack = Time.time;
				fastBack = true;
				prevIdFastBack = idInDestroyList;
				
			}else{
				
				
				generatorScript.fadeLine(idInDestroyList);
				
				for(int i = 0; i < lineFaded.length; i++)
				{
		 			GameObject obToFade = (GameObject)lineFaded[i];
					// Blink: alpha 0.3 with a 0.1 s linear ping-pong, repeating until
					// clearFadeLine stops it.
					iTween.FadeTo(obToFade, iTween.Hash("alpha", 0.3f, "easeType", "linear", "loopType","pingPong","time", 0.1f));
				}
				
				initTimerForFastBack = Time.time;
				fastBack = true;
				prevIdFastBack = idInDestroyList;
				
			}
			
		}else if(idInDestroyList < 0)
		{
			initTimerForFastBack = Time.time;
		}
	}
	
	/// <summary>
	/// Reapplies the rewind blink to every segment currently in lineFaded.
	/// </summary>
	public void updateFade()	
	{

		for(int i = 0; i < lineFaded.length; i++)
		{
 			GameObject obToFade = (GameObject)lineFaded[i];
			iTween.FadeTo(obToFade, iTween.Hash("alpha", 0.3f, "easeType", "linear", "loopType","pingPong","time", 0.1f));
		}
	}
	
	
	/// <summary>
	/// Asks for checkAround to be rerun on the current cell in the next frame the pointer stays in
	/// the same cell during a drag.
	/// </summary>
	public void  check()
	{
		reCheckAround = true;
	}
	
	/// <summary>
	/// Pulses a button to 80% scale for 0.2 s, restores its exact scale, then runs the action
	/// chosen by the button's GameObject name. inAnimation blocks Update input meanwhile, and a
	/// name with no case only gets the pulse.
	/// </summary>
	public IEnumerator buttonAnimation(GameObject bt)
	{
	
		Vector3 size = bt.transform.localScale;
		
		inAnimation = true;
		
		iTween.ScaleTo(bt.gameObject, iTween.Hash("x", bt.transform.localScale.x * 0.8f, "y", bt.transform.localScale.y * 0.8f, "easeType", "linear","loopType","pingPong","time", 0.1f));

		yield return new WaitForSeconds(0.2f);
		
		iTween.Stop(bt);

		bt.transform.localScale = size;
		
		switch(bt.name)
		{
		
			// Each power starts its effect, moves the tutorial on in its "blast" step, then
			// empties either all gauges (linked) or its own.
			case "bt_shuffle":
				StartCoroutine(generatorScript.shuffle(levelShuffle));
				if(generatorScript.currentTutoName == "blast") StartCoroutine(generatorScript.tutoNextStep());
				
				if(coolDownLinked)	resetAllBlast();
				else 	resetABlast("shuffle");
			break;
			
			case "bt_armor":
				
				// The armor case only plays showArmor here; armorBlast is not called from this
				// method.
				showArmor();
				
				
				if(generatorScript.currentTutoName == "blast") StartCoroutine(generatorScript.tutoNextStep());
				
				if(coolDownLinked)	resetAllBlast();
				else 	resetABlast("armor");
			break;
			
			case "bt_paint":
				StartCoroutine(generatorScript.paint(levelPaint, false));
				
			if(generatorScript.currentTutoName == "blast")	StartCoroutine(generatorScript.tutoNextStep());
				
				if(coolDownLinked)	resetAllBlast();
				else 	resetABlast("paint");
			break;

			// The help screen is already active from the release handler; here the pause popup is
			// hidden and the help panel slides in.
			case "bt_help":
					generatorScript.playSound("popupApparition");
					
					generatorScript.hidePopupPause();
					helpScreen();
					
					onHelpPause = false;
			break;
			
			// pauseOpen and isDead were set on release; this pauses time and shows the popup.
			case "pause":
					
					generatorScript.playSound("popupApparition");
					
					generatorScript.pauseTime();
					generatorScript.activePopupPause();
			break;
			
			case "closePause":
					StartCoroutine(generatorScript.closePopupPause());
			break;
			
			// allDisable blocks all input before the "fondu" object fades in with the "game"
			// argument.
			case "btReplay":
					generatorScript.allDisable = true;
					GameObject.Find("fondu").SendMessage("fadeIn", "game");
			break;
			
			case "btMenu":
					generatorScript.playSound("popupApparition");
					
					StartCoroutine(sureScreen(true));
			break;
			
			// Confirmed quit: movement is stopped before the generator quits the game.
			case "bt_yes":
					generatorScript.playSound("confirmPopup");
					generatorScript.move = false;
					generatorScript.quitGame();
					
			break;
			
			case "bt_no":
					generatorScript.playSound("cancelPopup");
					StartCoroutine(sureScreen(false));
			break;
			
			case "close":
					generatorScript.playSound("closePopup");
			break;
		}
		
		inAnimation = false;
		
		

	}
	
	/// <summary>
	/// Shows the quit confirmation by activating it and bouncing it to y = 0, or hides it by
	/// sliding to y = 1.3 over 0.4 s. sureToQuit is cleared and the popup deactivated only after
	/// that wait, so pause-menu presses stay blocked until it is gone.
	/// </summary>
	public IEnumerator sureScreen(bool show)
	{
		
		if(show)
		{
			popSure.SetActiveRecursively(true);
			iTween.MoveTo(popSure, iTween.Hash("y", 0, "easeType", "easeOutBounce","time", 0.8f));
			
		}else{
			
			
			iTween.MoveTo(popSure, iTween.Hash("y", 1.3f, "easeType", "easeOutSine","time", 0.4f));
			yield return new WaitForSeconds(0.4f);
			sureToQuit = false;
			popSure.SetActiveRecursively(false);
			
		}
	}
	
	/// <summary>
	/// Bounces the help panel to y = 0; the panel must already be active, as the help release does.
	/// </summary>
	public void helpScreen()
	{
		iTween.MoveTo(help, iTween.Hash("y", 0, "easeType", "easeOutBounce","time", 0.8f));
	}
	
	
	/// <summary>
	/// Puts the default material back and destroys the current line with all its segments;
	/// lineLength is reset by the callers, not here.
	/// </summary>
	public void clearLine()
	{
		currentLineMaterial = lineMaterial;
		
		if(containerLineRenderer != null) Destroy(containerLineRenderer);
		
	}
	
	/// <summary>
	/// Recolors every existing segment and makes the material the default for new straight
	/// segments; diagonal segments are overwritten as well.
	/// </summary>
	public void changeLineColor(Material m)
	{
		currentLineMaterial = m;
		
		if (containerLineRenderer)
		{
			foreach (Transform t in containerLineRenderer.transform) {
							LineRenderer segment = (LineRenderer)t.GetComponent(typeof(LineRenderer));

  				 	 segment.material = currentLineMaterial;
		 	}
		}
	}
	
	/// <summary>
	/// Adds one point to the chain line. With lineLength 0 the point only becomes the anchor and
	/// lineLength turns 1; with lineLength 1 each call adds a 6-wide segment from the previous
	/// point and makes this point the new start. The container is created on demand.
	/// </summary>
	public void drawLine(Vector3 point)
	{
		
		
		point.z = 0;
		
		if(!containerLineRenderer)
		{
			containerLineRenderer = new GameObject();
			containerLineRenderer.name = "containerLineRenderer";
		}
		
		if(lineLength == 0)
		{
			lastVector = point;
			lineLength ++;
		}
		
		else if(lineLength == 1)
		{
			obLineRenderer = new GameObject();
			obLineRenderer.transform.parent = containerLineRenderer.transform;
			
				// The name encodes the chain length minus one so the backtrack in Update can find
				// and destroy this exact segment.
				obLineRenderer.name = "lineRenderer"+(generatorScript.nbItemInChain - 1);
			
			LineRenderer lineR = (LineRenderer)obLineRenderer.AddComponent(typeof(LineRenderer));
			
			lineR.SetWidth(6, 6);
			// A link from (0,0) to (1,1) differs in both axes and gets the diagonal material;
			// (0,0) to (1,0) uses the current material.
			if(lastVector.x != point.x && lastVector.y != point.y)	lineR.material = longLineMaterial;
			else lineR.material = currentLineMaterial;
			
			lineR.SetVertexCount(2);
		
			lineR.SetPosition(0, lastVector);
			lineR.SetPosition(1, point);
			
			lastVector = point;
 
		}
		
	}
	
	
	/// <summary>
	/// Either pays out the chain's bananas (kill) or shows the preview above the pointer. Nothing
	/// happens for an empty chain.
	/// </summary>
	public void setBananaStack(Vector3 pos, bool kill)
	{
		
		if((generatorScript.nbItemInChain - 1) < 0) return;
		
		float stepHeight = System.Convert.ToSingle(spacingElement[1]);
		
		int bananaGainNumber = 0;
		int bananaAmulti = 0;
		
		// tabBanana is indexed by chain length minus one, so a 5-tile chain reads tabBanana[4].
		int bananaTotal = System.Convert.ToInt32(generatorScript.tabBanana[generatorScript.nbItemInChain-1]);
		int bananaBase = System.Convert.ToInt32(generatorScript.tabBanana[2]);
		
		
		if(kill)
		{
			
			if(obTxtBanana)
			{
				Vector3 txtPos = obTxtBanana.transform.position;
				txtPos.x = -100;
				obTxtBanana.transform.position = txtPos;
				obTxtBanana = null;
			}
			
			// Payout needs at least 3 tiles: the table value plus 50 per bunch. If tabBanana[4]
			// held 12 and two bunches were in a 5-tile chain, 12 + 100 = 112 bananas are added and
			// the gain animation shows 112.
			if(generatorScript.nbItemInChain >= 3)
			{
				banana += bananaTotal;
				
				bananaAmulti = 50 * totalBananaBunch;
					
				banana += bananaAmulti;
				
				obBananaGain.BroadcastMessage("go", (bananaTotal + bananaAmulti));
				
				setBananaText();
			}
			
			
			
			
		}else{
			
			 GUIText gui = null;
			
			if(obTxtBanana)
			{
			
				// An existing preview is hidden when the chain is under 3 tiles with no bunches;
				// otherwise it is placed 1.6 cell heights above the pointer at z = 1000.
				if(generatorScript.nbItemInChain < 3 && totalBananaBunch <= 0)
				{
					
					Vector3 txtPos = obTxtBanana.transform.position;
					txtPos.x = -100;
					obTxtBanana.transform.position = txtPos;
					obTxtBanana = null;
				}else{
					pos.z = 1000;
					pos.y += stepHeight*1.6f;
					
					obTxtBanana.transform.position = pos;
					
					// The labels are refreshed only from 3 tiles on: the count and its shadow show
					// the table value, and the multiplier labels show "+N" only when bunches add
					// something.
					if(generatorScript.nbItemInChain >= 3 )
					{
										

						bananaAmulti = 50 * totalBananaBunch;
						
						foreach (Transform t in obTxtBanana.transform) {
 						  if(t.name == "content")
		                  foreach (Transform label in t) {
 						  if(label.name == "ombreNbBanana") {label.GetComponent<GUIText>().text = ""+bananaTotal; } else if(label.name == "nbBanana") { label.GetComponent<GUIText>().text = ""+bananaTotal;} else if(label.name == "multiplier") {if(bananaAmulti > 0) label.GetComponent<GUIText>().text = "+"+bananaAmulti; else label.GetComponent<GUIText>().text = "";} else if(label.name == "multiplierOmbre") {if(bananaAmulti > 0) label.GetComponent<GUIText>().text = "+"+bananaAmulti; else label.GetComponent<GUIText>().text = "";}

								}
		}

					}
		
		
		
		}
		}else if(generatorScript.nbItemInChain >= 3 || (generatorScript.nbItemInChain == 3 && totalBananaBunch > 0))
			  {
			  	// With no preview yet, the shared txtBanana object becomes the preview once the
			  	// chain reaches 3 tiles.
			  	pos.z = 1000;
							pos.y += stepHeight*1.6f;
							
					obTxtBanana = txtBanana;
					obTxtBanana.transform.position = pos;
			  	
			  			bananaAmulti = 50 * totalBananaBunch;
						
						foreach (Transform t in obTxtBanana.transform) {
 						  if(t.name == "content")
		                  foreach (Transform label in t) {
 						  if(label.name == "ombreNbBanana") {label.GetComponent<GUIText>().text = ""+bananaTotal; } else if(label.name == "nbBanana") { label.GetComponent<GUIText>().text = ""+bananaTotal;} else if(label.name == "multiplier") {if(bananaAmulti > 0) label.GetComponent<GUIText>().text = "+"+bananaAmulti; else label.GetComponent<GUIText>().text = "";}  else if(label.name == "multiplierOmbre") {if(bananaAmulti > 0) label.GetComponent<GUIText>().text = "+"+bananaAmulti; else label.GetComponent<GUIText>().text = "";}
								}
			}

		}
		
}
	
	
	
	}
	
	/// <summary>
	/// Adds combo bananas and animates the counter up to the new total.
	/// </summary>
	public void giveBananaCombo(int amount)
	{
		banana += amount;
		
		setBananaText();
	}
	
	/// <summary>
	/// Writes the banana total to the label and its shadows directly, with no count-up.
	/// </summary>
	public void setBanana()
	{
		UIbanana.GetComponent<GUIText>().text = ""+banana;
		
				 foreach (Transform t in UIbanana.transform) {
 		  		
				GUIText bananaText = t.GetComponent<GUIText>();	
				
		  		
				bananaText.GetComponent<GUIText>().text = ""+banana;
		}
		
	}
	
	
	/// <summary>
	/// Counts the label from its current value up to banana, passing each value to the generator's
	/// updateBananaCollect. Example: label 10 and banana 13 report 10, 11, 12 and 13; the loop does
	/// not yield, so only 13 is seen on screen. A label at or above banana is just overwritten.
	/// </summary>
	public void setBananaText()
	{
		
		// The current label text is the starting point, so the label must hold a number.
		int bananaNow = UnityBuiltins.parseInt(UIbanana.GetComponent<GUIText>().text);
		
		
		if(bananaNow < banana)
		{
			bananaIcon.SendMessage("yoyo");
			
			for(int i= bananaNow; i <= banana; i++)
			{
			UIbanana.GetComponent<GUIText>().text = ""+i;
			
			generatorScript.updateBananaCollect(i);
			
			foreach (Transform t in UIbanana.transform) {
 		  		
				GUIText bananaText = t.GetComponent<GUIText>();	
				
		  		
				bananaText.GetComponent<GUIText>().text = ""+i;
		}


			}
			
		}else{
		
			UIbanana.GetComponent<GUIText>().text = ""+banana;
			
				 foreach (Transform t in UIbanana.transform) {
 		  		
				GUIText bananaText = t.GetComponent<GUIText>();	
				
		  		
				bananaText.GetComponent<GUIText>().text = ""+banana;
		}

		
		}
		
		bananaIcon.SendMessage("stopAnimation");

	}
	
	public void setScore()
	{
		
		txtScore.GetComponent<GUIText>().text = ""+score;
		
		 foreach (Transform t in txtScore.transform) {
 		  		
				GUIText scoreText = t.GetComponent<GUIText>();	
				
		  		
				scoreText.GetComponent<GUIText>().text = ""+score;
		}
		
	}
	
	/// <summary>
	/// Adds a turn's score, saves it under "score" in PlayerPrefs and counts the label up one step
	/// each 0.01 s, with a step size picked from the turn score's band.
	/// </summary>
	public IEnumerator EvaluateScore(int scoreThisTurn)
	{
		
		int oldScore = score;
		int inc;
		inc = 0;
		
		score += scoreThisTurn;
		PlayerPrefs.SetInt("score", score);
		
		txtScore.SendMessage("yoyoLoop");
		
		int incMode;
		
		incMode = 0;
		
		
		// Bands: under 200 counts by 10, under 1000 by 60, under 5000 by 100, under 10000 by 500,
		// under 50000 by 2000, otherwise by 5000. A negative turn score leaves the step at 0 and
		// the loop never runs.
		if(scoreThisTurn >= 0 && scoreThisTurn < 200) incMode = 10;
		else if(scoreThisTurn >= 200 && scoreThisTurn < 1000) incMode = 60;
		else if(scoreThisTurn >= 1000 && scoreThisTurn < 5000) incMode = 100;
		else if(scoreThisTurn >= 5000 && scoreThisTurn < 10000) incMode = 500;
		else if(scoreThisTurn >= 10000 && scoreThisTurn < 50000) incMode = 2000;
		else if(scoreThisTurn >= 50000) incMode = 5000;
		
		// For 450 points the label steps by 60 and its last step shows the old score + 480 before
		// the exact total is written below.
		while(inc < scoreThisTurn)
		{
			
			inc += incMode;
			txtScore.GetComponent<GUIText>().text = ""+(oldScore + inc);
			
			foreach (Transform ombre in txtScore.transform) {
 		  		
				GUIText obOmbre = ombre.GetComponent<GUIText>();	
				
		  		
				obOmbre.GetComponent<GUIText>().text = ""+(oldScore + inc);
		}
			
			yield return new WaitForSeconds(0.01f);
		}
		
		// The final write sets the label and shadows to the exact score whatever the last step
		// showed.
		txtScore.GetComponent<GUIText>().text = ""+score;
		
		foreach (Transform ombre in txtScore.transform) {
 		  		
				GUIText obOmbre = ombre.GetComponent<GUIText>();	
				
		  		
				obOmbre.GetComponent<GUIText>().text = ""+(score);
		}
		
		txtScore.SendMessage("init");
		
		
	}
	
	
	/// <summary>
	/// Spawns a cheese and a smoke puff at v (z 150 and 151), sends the cheese towards the
	/// "cheeseTexture" object and plays the pickup sound.
	/// </summary>
	public IEnumerator getAcheese(Vector2 v)
	{
		GameObject cheeseG = (GameObject)Instantiate(cheeseGot, new Vector3(v.x, v.y, 150), Quaternion.identity);
		GameObject smoke = (GameObject)Instantiate(cheeseSmoke, new Vector3(v.x, v.y, 151), Quaternion.identity);
		
		cheeseG.SendMessage("move", GameObject.Find("cheeseTexture").transform.position);
		
		generatorScript.playSound("getCheese");
		
		yield return new WaitForSeconds(Time.deltaTime);
	}
	
	
	
	/// <summary>
	/// Feeds a monkey: ends the drag, loops the eating animation, stops board movement and takes nb
	/// cheese one at a time, then resets the chain origin and asks the generator to remove the
	/// monkey.
	/// </summary>
	public IEnumerator giveCheeseFromGenerator (int nb, GameObject ob, int xx, int yy)
	{
		slide = false;
		
		generatorScript.playSound("monkeyEat");

		ob.BroadcastMessage("setLoopMode", true);
		ob.BroadcastMessage("setAnimation", 2);		
		generatorScript.move = false;
		
		for (int i =0; i < nb; i ++)
		{
			Vector3 pos = generatorScript.txtNbCheese.transform.position;
			pos.z = 150;
			pos.y += 0.11f;
			generatorScript.updateCheeseNumber(-1);
			// Every cheese is deducted but at most 10 fly to the monkey, and only those wait a
			// frame's time: nb = 14 means 14 deductions and 10 visible pieces.
			if(i < 10)
			{
			GameObject cheeseG = (GameObject)Instantiate(cheeseGiven, pos, Quaternion.identity);
			cheeseG.SendMessage("move", ob.transform.position);
			
		
				yield return new WaitForSeconds(Time.deltaTime);
			}
		
		}

		
		slideOrigine = new Vector2(-10, -10);
		
		generatorScript.monkeyToDestroy(new int[]{xx, yy});
		
		
		
	}
	
	/// <summary>
	/// Same feeding sequence as giveCheeseFromGenerator, except that with ivoryHere set the outcome
	/// is random.
	/// </summary>
	public IEnumerator giveCheese (int nb, GameObject ob, int xx, int yy)
	{
		slide = false;
		
		generatorScript.playSound("monkeyEat");
		
		ob.BroadcastMessage("setLoopMode", true);
		ob.BroadcastMessage("setAnimation", 2);		
		generatorScript.move = false;
		
		for (int i =0; i < nb; i ++)
		{
			Vector3 pos = generatorScript.txtNbCheese.transform.position;
			pos.z = 150;
			pos.y += 0.11f;
			generatorScript.updateCheeseNumber(-1);
			if(i < 10)
			{
			GameObject cheeseG = (GameObject)Instantiate(cheeseGiven, pos, Quaternion.identity);
			cheeseG.SendMessage("move", ob.transform.position);
			
		
				yield return new WaitForSeconds(Time.deltaTime);
			}
		
		}

		
		slideOrigine = new Vector2(-10, -10);
		
		// Random.Range(0,2) returns 0 or 1: on 0 the monkey is removed; on 1 the boss face plays,
		// the monkey is reset to animation 5 and destroyItem is started, and the cheese stays
		// spent.
		if(generatorScript.ivoryHere)
		{
			
			int rand = Random.Range(0,2);
			if(rand == 0) generatorScript.monkeyToDestroy(new int[]{xx, yy});
			else{
			yield return StartCoroutine(generatorScript.bossFaceAnimation()); 
			
			ob.BroadcastMessage("init");
			  ob.BroadcastMessage("setLoopMode", false);
			  ob.BroadcastMessage("setAnimation", 5);
			  
			  StartCoroutine(generatorScript.destroyItem());
			}
		}else{
			
				generatorScript.monkeyToDestroy(new int[]{xx, yy});
			}
		
	}
	
}
