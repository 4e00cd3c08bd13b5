/*
 * Drives a collection screen with three views: a grid of boss buttons unlocked by saved level
 * progress, a detail sheet for one chosen boss, and a smoothie page whose fruit icons light up
 * from saved flags. Start finds the localization and parameter managers by object name and builds
 * the initial state from PlayerPrefs through checkAndSetBoss and setReceipt. Update turns matching
 * mouse press/release pairs and the Escape key into coroutines. buttonAnimation picks its action
 * from the pressed object's name, slides panels with iTween, and sets onSheetBoss and
 * onSmoothiePage, which later Escape presses read to decide where to return.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class piratepedia : MonoBehaviour
{
	private localizationManager locaManager;
	private parameterManager paramManager;
	private Array monkeyBossNameSplitted = new Array();
	private Array monkeyBossName = new Array();
	private Array monkeyBossDescr = new Array();
	public GameObject decoPage1;
	public GameObject decoPage2;
	private Vector3 initPosDecoPage1;
	private Vector3 initPosDecoPage2;
	public GameObject decoFruitPage1;
	public GameObject decoFruitPage2;
	public GameObject decoFruitPage3;
	public GameObject decoFruitPage4;
	private Vector3 initPosDecoFruitPage1;
	private Vector3 initPosDecoFruitPage2;
	private Vector3 initPosDecoFruitPage3;
	private Vector3 initPosDecoFruitPage4;
	public GUIText titleText;
	public GUIText[] textNameList;
	public GUITexture[] bossButtonList;
	public Texture2D[] bossPedia;
	public Texture2D[] islandPedia;
	public GUITexture banana;
	public GUITexture dragonfruit;
	public GUITexture grapefruit;
	public GUITexture grapes;
	public GUITexture mango;
	public GUITexture pineapple;
	public GUITexture pomegranate;
	public GUITexture watermelon;
	public GUITexture smoothieOff;
	public GUITexture smoothieOn;
	private Vector3 sizeBtBoss;
	private Vector3 sizeBtBack;
	private Vector3 sizeBtClose;
	private Vector3 sizeBtSmoothie;
	/// <summary>
	/// True while buttonAnimation runs; Update ignores new presses and Escape while it is set.
	/// </summary>
	private bool inAnimation;
	/// <summary>
	/// One flag per boss button, same index as bossButtonList: set to 1 when the press lands on an
	/// unlocked button, cleared on release or whenever buttonAnimation starts.
	/// </summary>
	private Array onBossButton = new Array(new object[]{0, 0, 0, 0, 0, 0, 0, 0});
	public GUITexture sheetBossHead;
	public GUITexture sheetBossIsland;
	public GUIText sheetBossName;
	public GUIText sheetBossDescr;
	public GUIText sheetBossAbility;
	public GUITexture sheetBossFruit;
	public GUIText sheetBossNomFruit;
	private int currentId;
	private Texture2D currentPortrait;
	public GameObject allBtBoss;
	public GameObject sheet;
	public GameObject smoothie;
	public GameObject btBack;
	public GameObject btSmoothie;
	public GameObject btClose;
	/// <summary>
	/// The onBack/onClose/onSmoothie flags pair a press with a release, so a button fires only when
	/// both happen over it.
	/// </summary>
	private bool onSmoothie;
	private bool onBack;
	private bool onClose;
	/// <summary>
	/// Set once the boss sheet has slid in, cleared when leaving it; Escape uses it to go back to
	/// the grid.
	/// </summary>
	private bool onSheetBoss;
	private bool onSmoothiePage;
	public Texture2D texBtSmoothie;
	public Texture2D texBtBoss;
	public GameObject fondu;
	public AudioClip clickSound;
	public AudioClip clickBack;
	public AudioClip clickSwitch;
	public AudioClip[] crySound;
	private Vector3 sizePortrait;
	
	/// <summary>
	/// Awake runs before Start, so every button starts locked (black shade, "???" label) and
	/// checkAndSetBoss then unlocks only the earned ones.
	/// </summary>
	public virtual void Awake()
	{
		for (int i = 0; i < bossButtonList.Length; i++)
		{
			setShade(bossButtonList[i], 0);
			textNameList[i].text = "???";
		}
	}
	
	public virtual void Start()
	{
		smoothieOn.enabled = false;
		paramManager = (parameterManager) GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));
		locaManager = (localizationManager) GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));
		PlayerPrefs.SetInt("comeFrom", 3);
		// Moves the back button above the visible viewport range so it stays hidden until a boss
		// sheet opens.
		setPositionY(btBack, 1.5f);
		// Scales are saved before any tween so buttonAnimation can restore them after stopping its
		// ping-pong scale mid-cycle.
		sizeBtBack = btBack.transform.localScale;
		sizeBtClose = btClose.transform.localScale;
		sizePortrait = sheetBossHead.transform.localScale;
		sizeBtSmoothie = btSmoothie.transform.localScale;
		titleText.text = (string) locaManager.getTextLocalized("localization_61");
		initPosDecoPage1 = decoPage1.transform.localPosition;
		initPosDecoPage2 = decoPage2.transform.localPosition;
		// Initial x positions are stored first and the decorations are then collapsed to x 0, so
		// showDecoPage(true) below slides them out to their layout positions.
		setLocalPositionX(decoPage2, 0);
		setLocalPositionX(decoPage1, 0);
		initPosDecoFruitPage1 = decoFruitPage1.transform.localPosition;
		initPosDecoFruitPage2 = decoFruitPage2.transform.localPosition;
		initPosDecoFruitPage3 = decoFruitPage3.transform.localPosition;
		initPosDecoFruitPage4 = decoFruitPage4.transform.localPosition;
		setLocalPositionX(decoFruitPage4, 0);
		setLocalPositionX(decoFruitPage3, 0);
		setLocalPositionX(decoFruitPage2, 0);
		setLocalPositionX(decoFruitPage1, 0);
		// Needs locaManager, so it has to run after the lookups above.
		checkAndSetBoss();
		setReceipt();
		fondu.SendMessage("fadeOut");
		showDecoPage(true);
		showDecoPageFruit(false);
	}
	
	/// <summary>
	/// Sets red, green and blue to one grey level, keeping alpha; Update treats a red value of 0.2
	/// or less as a locked button.
	/// </summary>
	private static void setShade(GUITexture texture, float value)
	{
		Color color = texture.color;
		color.r = color.g = color.b = value;
		texture.color = color;
	}
	
	/// <summary>
	/// Transform positions are copied, edited and written back because a component of the returned
	/// Vector3 copy can't be assigned in place.
	/// </summary>
	private static void setPositionY(GameObject go, float y)
	{
		Vector3 position = go.transform.position;
		position.y = y;
		go.transform.position = position;
	}
	
	private static void setLocalPositionX(GameObject go, float x)
	{
		Vector3 position = go.transform.localPosition;
		position.x = x;
		go.transform.localPosition = position;
	}
	
	/// <summary>
	/// true slides both page decorations to the x saved in Start, false pulls them back to local x
	/// 0; each move takes 0.3 seconds.
	/// </summary>
	public virtual void showDecoPage(bool b)
	{
		if (b)
		{
			iTween.MoveTo(decoPage1, iTween.Hash(new object[]{"x", initPosDecoPage1.x, "easeType", "EaseOutSine", "islocal", true, "time", 0.3f}));
			iTween.MoveTo(decoPage2, iTween.Hash(new object[]{"x", initPosDecoPage2.x, "easeType", "EaseOutSine", "islocal", true, "time", 0.3f}));
		}
		else
		{
			iTween.MoveTo(decoPage1, iTween.Hash(new object[]{"x", 0, "easeType", "EaseOutSine", "islocal", true, "time", 0.3f}));
			iTween.MoveTo(decoPage2, iTween.Hash(new object[]{"x", 0, "easeType", "EaseOutSine", "islocal", true, "time", 0.3f}));
		}
	}
	
	/// <summary>
	/// Same slide as showDecoPage for the four fruit-page decorations.
	/// </summary>
	public virtual void showDecoPageFruit(bool b)
	{
		if (b)
		{
			iTween.MoveTo(decoFruitPage1, iTween.Hash(new object[]{"x", initPosDecoFruitPage1.x, "easeType", "EaseOutSine", "islocal", true, "time", 0.3f}));
			iTween.MoveTo(decoFruitPage2, iTween.Hash(new object[]{"x", initPosDecoFruitPage2.x, "easeType", "EaseOutSine", "islocal", true, "time", 0.3f}));
			iTween.MoveTo(decoFruitPage3, iTween.Hash(new object[]{"x", initPosDecoFruitPage3.x, "easeType", "EaseOutSine", "islocal", true, "time", 0.3f}));
			iTween.MoveTo(decoFruitPage4, iTween.Hash(new object[]{"x", initPosDecoFruitPage4.x, "easeType", "EaseOutSine", "islocal", true, "time", 0.3f}));
		}
		else
		{
			iTween.MoveTo(decoFruitPage1, iTween.Hash(new object[]{"x", 0, "easeType", "EaseOutSine", "islocal", true, "time", 0.3f}));
			iTween.MoveTo(decoFruitPage2, iTween.Hash(new object[]{"x", 0, "easeType", "EaseOutSine", "islocal", true, "time", 0.3f}));
			iTween.MoveTo(decoFruitPage3, iTween.Hash(new object[]{"x", 0, "easeType", "EaseOutSine", "islocal", true, "time", 0.3f}));
			iTween.MoveTo(decoFruitPage4, iTween.Hash(new object[]{"x", 0, "easeType", "EaseOutSine", "islocal", true, "time", 0.3f}));
		}
	}
	
	/// <summary>
	/// Counts the boss levels with at least one saved star but does not track which ones were
	/// beaten.
	/// </summary>
	public virtual void checkAndSetBoss()
	{
		int bossesBeaten = 0;
		if (PlayerPrefs.GetInt("star_lvl12") > 0)
		{
			bossesBeaten++;
		}
		
		if (PlayerPrefs.GetInt("star_lvl24") > 0)
		{
			bossesBeaten++;
		}
		
		if (PlayerPrefs.GetInt("star_lvl35") > 0)
		{
			bossesBeaten++;
		}
		
		if (PlayerPrefs.GetInt("star_lvl46") > 0)
		{
			bossesBeaten++;
		}
		
		if (PlayerPrefs.GetInt("star_lvl57") > 0)
		{
			bossesBeaten++;
		}
		
		if (PlayerPrefs.GetInt("star_lvl68") > 0)
		{
			bossesBeaten++;
		}
		
		if (PlayerPrefs.GetInt("star_lvl79") > 0)
		{
			bossesBeaten++;
		}
		
		if (PlayerPrefs.GetInt("star_lvl89") > 0)
		{
			bossesBeaten++;
		}
		
		// The count unlocks buttons from index 0 upward: if only star_lvl24 and star_lvl46 are
		// set, bossesBeaten is 2 and buttons 0 and 1 get shade 0.5 and their names.
		for (int i = 0; i < bossesBeaten; i++)
		{
			setShade(bossButtonList[i], 0.5f);
			textNameList[i].text = (string) locaManager.monkeyBossNameSplitted[i];
		}
	}
	
	/// <summary>
	/// Each fruit with a positive saved value swaps its icon to the matching "_on" texture from
	/// Resources; fruits not collected keep their inspector texture.
	/// </summary>
	public virtual void setReceipt()
	{
		int fruitCount = 0;
		if (PlayerPrefs.GetInt("banana") > 0)
		{
			fruitCount++;
			banana.texture = (Texture2D) Resources.Load("pedia_fruit/assets_smoothie/banana_on", typeof(Texture2D));
		}
		
		if (PlayerPrefs.GetInt("dragonfruit") > 0)
		{
			fruitCount++;
			dragonfruit.texture = (Texture2D) Resources.Load("pedia_fruit/assets_smoothie/dragonfruit_on", typeof(Texture2D));
		}
		
		if (PlayerPrefs.GetInt("grapefruit") > 0)
		{
			fruitCount++;
			grapefruit.texture = (Texture2D) Resources.Load("pedia_fruit/assets_smoothie/grapefruit_on", typeof(Texture2D));
		}
		
		if (PlayerPrefs.GetInt("grapes") > 0)
		{
			fruitCount++;
			grapes.texture = (Texture2D) Resources.Load("pedia_fruit/assets_smoothie/grapes_on", typeof(Texture2D));
		}
		
		if (PlayerPrefs.GetInt("mango") > 0)
		{
			fruitCount++;
			mango.texture = (Texture2D) Resources.Load("pedia_fruit/assets_smoothie/mango_on", typeof(Texture2D));
		}
		
		if (PlayerPrefs.GetInt("pineapple") > 0)
		{
			fruitCount++;
			pineapple.texture = (Texture2D) Resources.Load("pedia_fruit/assets_smoothie/pineapple_on", typeof(Texture2D));
		}
		
		if (PlayerPrefs.GetInt("pomegranate") > 0)
		{
			fruitCount++;
			pomegranate.texture = (Texture2D) Resources.Load("pedia_fruit/assets_smoothie/pomegranate_on", typeof(Texture2D));
		}
		
		if (PlayerPrefs.GetInt("watermelon") > 0)
		{
			fruitCount++;
			watermelon.texture = (Texture2D) Resources.Load("pedia_fruit/assets_smoothie/watermelon_on", typeof(Texture2D));
		}
		
		// The finished smoothie is shown only when all eight fruit flags are positive.
		if (fruitCount == 8)
		{
			smoothieOn.enabled = true;
			smoothieOff.enabled = false;
		}
	}
	
	/// <summary>
	/// A press only arms a button; the action starts on release, and only if the pointer is still
	/// over the same button.
	/// </summary>
	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(0) && !inAnimation)
		{
			for (int i = 0; i < Extensions.get_length(bossButtonList); i++)
			{
				GUITexture bossButton = bossButtonList[i];
				if (bossButton.HitTest(Input.mousePosition))
				{
					// Locked buttons have shade 0 and unlocked ones 0.5, so this threshold stops
					// locked bosses from being armed.
					if (!(bossButtonList[i].color.r <= 0.2f))
					{
						onBossButton[i] = 1;
					}
				}
			}
			
			// The else-if chain arms at most one of back, close and smoothie per press.
			if (btBack.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBack)
			{
				onBack = true;
			}
			else if (btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onClose)
			{
				onClose = true;
			}
			else if (btSmoothie.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onSmoothie)
			{
				onSmoothie = true;
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			// Release is handled even during an animation, but nothing can be armed then because
			// presses are ignored and buttonAnimation clears the boss flags.
			for (int j = 0; j < Extensions.get_length(bossButtonList); j++)
			{
				GUITexture bossButton = bossButtonList[j];
				if (bossButton.HitTest(Input.mousePosition) && RuntimeServices.EqualityOperator(onBossButton[j], 1))
				{
					// Captured before the press animation so the button can be restored to this
					// scale once the shrink tween is stopped.
					sizeBtBoss = bossButtonList[j].transform.localScale;
					onBossButton[j] = 0;
					StartCoroutine(buttonAnimation(bossButton.gameObject, j));
					// Brings the back button into view for the boss sheet that is about to open.
					setPositionY(btBack, 0.94f);
				}
			}
			
			if (btBack.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBack)
			{
				StartCoroutine(buttonAnimation(btBack, 0));
				onBack = false;
			}
			else if (btClose.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onClose)
			{
				StartCoroutine(buttonAnimation(btClose, 0));
				onClose = false;
			}
			else if (btSmoothie.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onSmoothie)
			{
				StartCoroutine(buttonAnimation(btSmoothie, 0));
				onSmoothie = false;
			}
		}
		
		// Escape closes the screen from the grid, or returns to the grid from the smoothie page or
		// boss sheet; these return coroutines don't set inAnimation.
		if (Input.GetKeyDown(KeyCode.Escape) && !inAnimation && !onSmoothiePage && !onSheetBoss)
		{
			StartCoroutine(buttonAnimation(btClose, 0));
		}
		else if (Input.GetKeyDown(KeyCode.Escape) && !inAnimation && onSmoothiePage)
		{
			StartCoroutine(gotoMainPageFromSmoothie(btSmoothie));
		}
		else if (Input.GetKeyDown(KeyCode.Escape) && !inAnimation && onSheetBoss)
		{
			StartCoroutine(gotoMainPageFromBoss(btBack));
		}
	}
	
	/// <summary>
	/// Dispatches on bt.name: "btBack" returns from the sheet, "btClose" fades out toward "intro",
	/// "fruit" toggles the smoothie page, and any other name is treated as a boss button at index
	/// id.
	/// </summary>
	public virtual System.Collections.IEnumerator buttonAnimation(GameObject bt, int id)
	{
		inAnimation = true;
		// Sounds play only when the saved sfx value is 0; the animation and page change still run
		// otherwise.
		int sound = PlayerPrefs.GetInt("sfx");
		if (sound == 0)
		{
			if (bt.name != "btBack" && bt.name != "fruit" && bt.name != "btClose")
			{
				playSound("click");
			}
			else if (bt.name == "fruit")
			{
				GetComponent<AudioSource>().PlayOneShot(clickSwitch);
			}
			else if (bt.name == "btClose")
			{
				GetComponent<AudioSource>().PlayOneShot(clickBack);
			}
			else
			{
				playSound("back");
			}
		}
		
		for (int e = 0; e < Extensions.get_length(bossButtonList); e++)
		{
			onBossButton[e] = 0;
		}
		
		// Shrinks to 80% and back in 0.1 s steps; after 0.2 s the tween is stopped and the saved
		// scale is written back, because stopping can leave the button part-shrunk.
		iTween.ScaleTo(bt, iTween.Hash(new object[]{"x", bt.transform.localScale.x * 0.8f, "y", bt.transform.localScale.y * 0.8f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f}));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(bt);
		if (bt.name != "btBack")
		{
			if (bt.name != "btClose" && bt.name != "fruit")
			{
				// Fills the sheet from index-matched arrays: bossPedia, islandPedia and the
				// localization lists must all follow the same boss order as bossButtonList.
				bt.transform.localScale = sizeBtBoss;
				currentId = id;
				currentPortrait = bossPedia[id];
				sheetBossHead.texture = currentPortrait;
				sheetBossIsland.texture = islandPedia[id];
				sheetBossName.text = (string) locaManager.monkeyBossNameSplitted[id];
				sheetBossDescr.text = (string) locaManager.monkeyBossDescr[id];
				sheetBossAbility.text = (string) locaManager.monkeyBossAbility[id];
				string bossId = (string) locaManager.monkeyBossID[id];
				// The fruit is found in two steps, boss ID to fruit key and fruit key to localized
				// name; the same key also names the fruit texture in Resources.
				string fruitNameId = (string) paramManager.hashBossFruit[bossId];
				sheetBossNomFruit.text = (string) paramManager.hashLocaFruit[fruitNameId];
				sheetBossFruit.texture = (Texture2D) Resources.Load("pedia_fruit/" + fruitNameId, typeof(Texture2D));
				iTween.MoveTo(allBtBoss, iTween.Hash(new object[]{"x", -1.5f, "easeType", "EaseOutSine", "time", 0.3f}));
				iTween.MoveTo(sheet, iTween.Hash(new object[]{"x", 0.5f, "easeType", "EaseOutSine", "time", 0.3f}));
				showDecoPage(false);
				// The cry plays after the 0.3 s slide, and onSheetBoss is set only once the sheet
				// is in place.
				yield return new WaitForSeconds(0.3f);
				GetComponent<AudioSource>().PlayOneShot(crySound[id]);
				onSheetBoss = true;
			}
			else if (bt.name == "btClose")
			{
				bt.transform.localScale = sizeBtClose;
				fondu.SendMessage("fadeIn", "intro");
			}
			else if (bt.name == "fruit")
			{
				bt.transform.localScale = sizeBtSmoothie;
				if (!onSmoothiePage)
				{
					// From the grid only the buttons and smoothie panel move; from an open boss
					// sheet the sheet is also pushed off, the back button hidden and onSheetBoss
					// cleared.
					if (!onSheetBoss)
					{
						iTween.MoveTo(allBtBoss, iTween.Hash(new object[]{"x", 2, "easeType", "EaseOutSine", "time", 0.3f}));
						iTween.MoveTo(smoothie, iTween.Hash(new object[]{"x", 0.5f, "easeType", "EaseOutSine", "time", 0.3f}));
					}
					else
					{
						setPositionY(btBack, 1.5f);
						onSheetBoss = false;
						iTween.MoveTo(sheet, iTween.Hash(new object[]{"x", 2, "easeType", "EaseOutSine", "time", 0.15f}));
						iTween.MoveTo(allBtBoss, iTween.Hash(new object[]{"x", 2, "easeType", "EaseOutSine", "time", 0.3f}));
						iTween.MoveTo(smoothie, iTween.Hash(new object[]{"x", 0.5f, "easeType", "EaseOutSine", "time", 0.3f}));
					}
					
					showDecoPage(false);
					yield return new WaitForSeconds(0.3f);
					showDecoPageFruit(true);
					titleText.text = (string) locaManager.getTextLocalized("localization_62");
					// The smoothie button's texture swaps so that the same button leads back to
					// the bosses.
					bt.GetComponent<GUITexture>().texture = texBtBoss;
					onSmoothiePage = true;
				}
				else
				{
					showDecoPageFruit(false);
					iTween.MoveTo(allBtBoss, iTween.Hash(new object[]{"x", 0.5f, "easeType", "EaseOutSine", "time", 0.3f}));
					iTween.MoveTo(smoothie, iTween.Hash(new object[]{"x", -2, "easeType", "EaseOutSine", "time", 0.3f}));
					yield return new WaitForSeconds(0.3f);
					showDecoPage(true);
					titleText.text = (string) locaManager.getTextLocalized("localization_61");
					bt.GetComponent<GUITexture>().texture = texBtSmoothie;
					onSmoothiePage = false;
				}
			}
		}
		else
		{
			// Back from the sheet: hides the back button again and slides the grid in, the same
			// steps as gotoMainPageFromBoss.
			bt.transform.localScale = sizeBtBack;
			setPositionY(bt, 1.5f);
			showDecoPageFruit(false);
			iTween.MoveTo(sheet, iTween.Hash(new object[]{"x", 2, "easeType", "EaseOutSine", "time", 0.3f}));
			iTween.MoveTo(allBtBoss, iTween.Hash(new object[]{"x", 0.5f, "easeType", "EaseOutSine", "time", 0.3f}));
			yield return new WaitForSeconds(0.3f);
			showDecoPage(true);
			onSheetBoss = false;
		}
		
		inAnimation = false;
	}
	
	/// <summary>
	/// Escape path back from the boss sheet; it repeats the back-button branch of buttonAnimation
	/// without sound or press animation.
	/// </summary>
	public virtual System.Collections.IEnumerator gotoMainPageFromBoss(GameObject bt)
	{
		bt.transform.localScale = sizeBtBack;
		setPositionY(bt, 1.5f);
		showDecoPageFruit(false);
		iTween.MoveTo(sheet, iTween.Hash(new object[]{"x", 2, "easeType", "EaseOutSine", "time", 0.3f}));
		iTween.MoveTo(allBtBoss, iTween.Hash(new object[]{"x", 0.5f, "easeType", "EaseOutSine", "time", 0.3f}));
		yield return new WaitForSeconds(0.3f);
		showDecoPage(true);
		onSheetBoss = false;
	}
	
	/// <summary>
	/// Escape path back from the smoothie page, the same as the second half of the fruit toggle: it
	/// restores the title text and the smoothie texture on bt.
	/// </summary>
	public virtual System.Collections.IEnumerator gotoMainPageFromSmoothie(GameObject bt)
	{
		showDecoPageFruit(false);
		iTween.MoveTo(allBtBoss, iTween.Hash(new object[]{"x", 0.5f, "easeType", "EaseOutSine", "time", 0.3f}));
		iTween.MoveTo(smoothie, iTween.Hash(new object[]{"x", -2, "easeType", "EaseOutSine", "time", 0.3f}));
		yield return new WaitForSeconds(0.3f);
		showDecoPage(true);
		titleText.text = (string) locaManager.getTextLocalized("localization_61");
		bt.GetComponent<GUITexture>().texture = texBtSmoothie;
		onSmoothiePage = false;
	}
	
	/// <summary>
	/// Writes every localized boss name into the labels, including the locked ones.
	/// </summary>
	public virtual void setName()
	{
		for (int i = 0; i < locaManager.monkeyBossNameSplitted.length; i++)
		{
			textNameList[i].text = (string) locaManager.monkeyBossNameSplitted[i];
		}
	}
	
	/// <summary>
	/// Splits on '|' and rejoins the pieces with newlines: the first piece is added without a
	/// separator and each later one gets "\n" in front, so "a|b|c" becomes three lines, while text
	/// without '|' is returned unchanged.
	/// </summary>
	public virtual string textSplitter(string t)
	{
		Array strSplitted = (Array) t.Split("|"[0]);
		string strReady = null;
		string result;
		if (strSplitted.length > 1)
		{
			for (int i = 0; i < strSplitted.length; i++)
			{
				string str = (string) strSplitted[i];
				if (i > 0)
				{
					strReady = RuntimeServices.op_Addition(strReady, RuntimeServices.op_Addition("\n", str));
				}
				else
				{
					strReady = RuntimeServices.op_Addition(strReady, str);
				}
			}
			
			result = strReady;
		}
		else
		{
			result = t;
		}
		
		return result;
	}
	
	/// <summary>
	/// "click" plays clickSound; any other id plays clickBack.
	/// </summary>
	public virtual void playSound(string id)
	{
		if (id == "click")
		{
			GetComponent<AudioSource>().PlayOneShot(clickSound);
		}
		else
		{
			GetComponent<AudioSource>().PlayOneShot(clickBack);
		}
	}
	
	public virtual void Main()
	{
	}
}
