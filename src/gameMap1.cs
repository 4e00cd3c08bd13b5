/*
 * Drives a horizontally scrolling level map. Awake reads saved progress from PlayerPrefs and the
 * level table in parameterManager, decides whether a guided step runs and how far the map may
 * scroll; Start totals stars and runs buildMap, which renames, textures and locks each island and
 * then places the boat, the view and the info panel. Update animates the water, spawns wind and
 * seagulls, and sends taps either to the GUI buttons (home, play, leaderboard, slider), to island
 * picks found by raycast, or to drag and slider scrolling with inertia, all capped at
 * maxScrollProgression. Coroutines run unlock animations, refresh the info panel and launch levels
 * with a zoom and fade, while shared flags such as inAnimation, mapBuilded, altarHere, boatBlocked
 * and the inTuto flags decide which input is accepted.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class gameMap1 : MonoBehaviour
{
	/// <summary>
	/// Looked up by name in Awake; supplies hashLevel, hashTutorialMap and the canPlayLockedLevel
	/// switch used across the class.
	/// </summary>
	private parameterManager paramManager;
	private achievementManager achievManager;
	public MotionBlur blurFX;
	public GameObject popNode;
	public GameObject new_bottom;
	public GameObject new_right;
	public GameObject cercleType;
	public GameObject boatBubble;
	private GameObject boatBubbleObject;
	public GameObject[] starsObject;
	public GameObject bulleBateau;
	public Texture2D starFull;
	public Texture2D starEmpty;
	/// <summary>
	/// Seconds Update waits after initTimerGC, while loadingScoreboard is set, before it shows the
	/// local leaderboard instead.
	/// </summary>
	public float timeGC = 5f;
	/// <summary>
	/// Base gap in seconds between wind spawns; wind() adds a random 0 to 2 seconds on top.
	/// </summary>
	public float windBaseTimer = 5f;
	public GameObject scrollBloc;
	private float initWindTime;
	private float additionnalWindTime;
	/// <summary>
	/// Base gap in seconds between seagull flights; Awake adds 0 to 5 extra seconds and each
	/// finished flight adds 0 to 10.
	/// </summary>
	public float seagulBaseTimer = 10f;
	private bool seagulHere;
	private float initSeagulTime;
	private float additionnalSeagulTime;
	public GameObject windObject;
	public GameObject seagulObject;
	private float initTimerGC;
	/// <summary>
	/// Section boundaries along x, in order. checkCurrentMap shows i + 1 when the view lies between
	/// entries i and i + 1, and the cloud barrier and scroll cap are set from these positions.
	/// </summary>
	public Transform[] tabLevelSeparateur;
	public Texture2D closeAltar;
	public GameObject btHome;
	public GameObject classement;
	public bool onClassement;
	public Texture2D texClassementClose;
	public Texture2D texClassementOpen;
	private bool classementOpen;
	private bool onHome;
	public GameObject btPlay;
	private bool onPlay;
	public Transform blocScroll;
	public GameObject btSlider;
	public GUIText txtLevel;
	private bool onSlider;
	public GUIText txtScore;
	public GUIText txtScoreOmbre;
	public Texture2D[] iconType;
	public GUITexture img_iconType;
	/// <summary>
	/// Key ("lvlN") of the level shown in the info panel; it starts as the saved level and changes
	/// in showInfo.
	/// </summary>
	private string selectedLevel;
	public GameObject bateau;
	public GameObject flecheTuto1;
	public GameObject flecheTuto2;
	public GameObject flecheTuto3;
	public GameObject water;
	public GameObject water2;
	public GameObject water3;
	public GameObject water4;
	public GameObject water5;
	public Texture2D[] stars;
	public Texture2D pastilleLock;
	public Texture2D pastilleUnlock;
	public GameObject fleche;
	private string currentTypeLevel;
	/// <summary>
	/// Base water drift per second; Update doubles it before each layer divides it again.
	/// </summary>
	private Vector2 waterScrollVector = new Vector2(0.05f, -0.01f);
	private Vector2 offsetWater;
	private int oldDist;
	private int oldPos;
	private int myDist;
	private int myPos;
	private bool scrollManuel;
	private bool scrollWithBar;
	private Vector3 init;
	private Vector3 velocity;
	private GameObject fade;
	private bool inAnimation;
	/// <summary>
	/// Level table keyed "lvl0", "lvl1" and so on; loops read "lvl" + i for i below Count, so the
	/// keys must run without gaps.
	/// </summary>
	private Hashtable hashLevel;
	private int totalStarsCollected;
	private string islandPressed;
	private Hashtable hashLinkto = new Hashtable();
	public Hashtable chemin = new Hashtable();
	private int idBateau;
	private bool mapBuilded;
	private string currentSavedLevel;
	private bool boatMoving;
	private bool altarHere;
	private float initScroll;
	/// <summary>
	/// Slider position in slider-local units, from -0.5 to 0.5; the view x is lengthScroll *
	/// (lissage + 0.5), so 0 gives 64.5 and -0.5 gives 0.
	/// </summary>
	private float lissage = -0.5f;
	/// <summary>
	/// Smoothed view position during a free drag and its inertia.
	/// </summary>
	private Vector3 lissageMap;
	private float lissageMapAuto;
	private float zVelocity;
	private float xAmortiVelocity;
	private float inDragX;
	private float oldPosX;
	private Vector3 posEnd;
	/// <summary>
	/// World width of the map; free scrolling clamps the view x to 0 through this value.
	/// </summary>
	private float lengthScroll = 129;
	/// <summary>
	/// Signed leftover speed after a drag or slider release; each frame it is divided by 1.1 and
	/// flipped and halved at an edge.
	/// </summary>
	private float magnitude;
	/// <summary>
	/// Farthest view x allowed; set 2 units short of a separator by the barrier code, or to
	/// lengthScroll when locked levels are playable.
	/// </summary>
	private float maxScrollProgression;
	private bool modeTutorial;
	/// <summary>
	/// Chooses the bubble text: hashTutorialMap key "phase" + phaseTuto.
	/// </summary>
	private int phaseTuto;
	private GameObject currentBubble;
	private bool inTuto1;
	private bool inTuto2;
	private bool inTuto3;
	private bool inTuto4;
	private bool inTuto5;
	private int nbLevelDone;
	private int nbStars;
	private int threeStars;
	private bool showingAchievement;
	private float xVelocity;
	/// <summary>
	/// SmoothDamp time for the launch zoom.
	/// </summary>
	private float smoothTime = 1;
	private bool inZoom;
	private GameObject list;
	private bool boatBlocked;
	public int nbBossKilled;
	/// <summary>
	/// "libre" after a free drag or "slider" after a slider drag; chooses which inertia branch
	/// Update runs once the pointer is released.
	/// </summary>
	private string lastTypeScroll;
	private bool loadingScoreboard;
	public GameObject barriereNuage;
	public AudioClip[] sound;
	private Vector3 initMapClicPosition;
	private bool mapClicked;
	/// <summary>
	/// Queue of "lvlN" names waiting for the unlock animation; animationUnlockLevel walks and
	/// clears it.
	/// </summary>
	private UnityScript.Lang.Array tabLevelToUnlock = new UnityScript.Lang.Array();
	/// <summary>
	/// Loaded from the saved "pos_nuage" index; checkBossKilled compares it with each stage number,
	/// and its else branches store a separator x in it.
	/// </summary>
	private int lastPosXNuage;
	private bool boatBubbleHere;
	private int selectedAnimationBoat;
	private bool levelLaunched;
	/// <summary>
	/// View position stored by boatPosition; the unlock animation pans back to it.
	/// </summary>
	private Vector3 initPosCamera;
	private bool inUnlockAnimation;
	private bool inNuageAnimation;
	private string idLeaderboardGoogle;

	public virtual void Awake()
	{
		// Both managers are found by object name, so they must exist in the scene before this
		// Awake runs, or the GetComponent call on a null result throws.
		paramManager = (parameterManager)GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));
		achievManager = (achievementManager)GameObject.Find("achievementManager").GetComponent(typeof(achievementManager));
		hashLevel = paramManager.hashLevel;
		currentSavedLevel = PlayerPrefs.GetString("currentSavedLevel");
		// A guided step starts only at four checkpoints, each with canPlayLockedLevel off: stage 0
		// after starring lvl1 while lvl2 has none; stage 1 after starring lvl4 while the lvl5
		// altar is unused; stage 2 after starring lvl7; stage 3 after starring lvl12. The stage is
		// the saved tutoMapDone value, and setTuto reads it again.
		if (currentSavedLevel == "lvl1" && PlayerPrefs.GetInt("star_lvl1") > 0 && PlayerPrefs.GetInt("star_lvl2") == 0 && PlayerPrefs.GetInt("tutoMapDone") == 0 && !paramManager.canPlayLockedLevel)
		{
			modeTutorial = true;
		}
		else if (currentSavedLevel == "lvl4" && PlayerPrefs.GetInt("star_lvl4") > 0 && PlayerPrefs.GetInt("tutoMapDone") == 1 && PlayerPrefs.GetInt("lvl5_altar") == 0 && !paramManager.canPlayLockedLevel)
		{
			modeTutorial = true;
		}
		else
		{
			if (currentSavedLevel == "lvl7" && PlayerPrefs.GetInt("star_lvl7") > 0 && PlayerPrefs.GetInt("tutoMapDone") == 2 && !paramManager.canPlayLockedLevel)
			{
				modeTutorial = true;
			}
			else
			{
				if (currentSavedLevel == "lvl12" && PlayerPrefs.GetInt("star_lvl12") > 0 && PlayerPrefs.GetInt("tutoMapDone") == 3 && !paramManager.canPlayLockedLevel)
				{
					modeTutorial = true;
				}
			}
		}
		lastPosXNuage = PlayerPrefs.GetInt("pos_nuage");
		selectedLevel = currentSavedLevel;
		// With locked levels allowed the whole map scrolls and the barrier logic is skipped;
		// otherwise checkBossKilled places the barrier and the cap.
		if (paramManager.canPlayLockedLevel)
		{
			maxScrollProgression = lengthScroll;
		}
		else
		{
			checkBossKilled();
		}
		// Runs in both branches, so nbBossKilled is set even when the barrier logic is skipped.
		checkBossKilled2();
		// Drops a leftover object named "music" if one is found.
		GameObject ob = GameObject.Find("music");
		if ((bool)ob)
		{
			UnityEngine.Object.Destroy(ob);
		}
		// Starting both timers here puts the first wind 5 to 7 seconds after load and the first
		// seagull 10 to 15 seconds after load.
		initWindTime = Time.time;
		initSeagulTime = Time.time;
		additionnalWindTime = UnityEngine.Random.Range((float)0, (float)2);
		additionnalSeagulTime = UnityEngine.Random.Range((float)0, (float)5);
		// lvl0 and lvl1 are marked unlocked on every load, so buildMap and refreshMap, which only
		// queue levels still at 0, do not animate them.
		PlayerPrefs.SetInt("unlock_lvl0", 1);
		PlayerPrefs.SetInt("unlock_lvl1", 1);
		PlayerPrefs.SetInt("comeFrom", 3);
		// Int Range excludes its maximum, so this picks 0, 1 or 2; it is sent to the boat bubble
		// when the boat is tapped.
		selectedAnimationBoat = UnityEngine.Random.Range(0, 3);
	}

	public virtual void cheat()
	{
		// Writes 3 stars for star_lvl1 through star_lvl89; lvl0 is left as it was.
		for (int i = 1; i < 90; i++)
		{
			PlayerPrefs.SetInt("star_lvl" + i, 3);
		}
	}

	/// <summary>
	/// Plays a clip from the sound array by index; the code here uses indices 0 through 9, and an
	/// index past the array's end throws.
	/// </summary>
	public virtual void playSound(int id)
	{
		GetComponent<AudioSource>().PlayOneShot(sound[id]);
	}

	/// <summary>
	/// Keeps inNuageAnimation true throughout, so animationUnlockLevel waits. After 0.5 s the
	/// barrier's children get initLeave and a sound plays; 3 s later the cap and the barrier move
	/// to the separator stored in pos_nuage, which checkBossKilled has just saved.
	/// </summary>
	public virtual IEnumerator animationNuage()
	{
		inNuageAnimation = true;
		yield return (object)new WaitForSeconds(0.5f);
		barriereNuage.BroadcastMessage("initLeave");
		GetComponent<AudioSource>().PlayOneShot(sound[8]);
		yield return (object)new WaitForSeconds(3f);
		maxScrollProgression = tabLevelSeparateur[PlayerPrefs.GetInt("pos_nuage")].position.x - 2;
		Vector3 barrierPos = barriereNuage.transform.localPosition;
		barrierPos.x = tabLevelSeparateur[PlayerPrefs.GetInt("pos_nuage")].position.x;
		barriereNuage.transform.localPosition = barrierPos;
		inNuageAnimation = false;
	}

	/// <summary>
	/// Each block after the first handles one stage between consecutive boss levels (12, 24, 35,
	/// 46, 57, 68, 79). For stage k, if lastPosXNuage already equals k, the barrier and cap go
	/// straight to separator k. Otherwise the barrier is placed at separator k - 1, pos_nuage
	/// becomes k, and animationNuage moves it on. Example: lvl12 was just beaten and pos_nuage held
	/// 1, so the barrier starts at separator 1 and the cap ends at separator[2].x - 2. The blocks
	/// are separate ifs, so when several match, the later one's cap is kept.
	/// </summary>
	public virtual void checkBossKilled()
	{
		// No stars on lvl12 yet: barrier and cap at the first separator, and pos_nuage is reset to
		// 1.
		if (PlayerPrefs.GetInt("star_lvl12") < 1)
		{
			maxScrollProgression = tabLevelSeparateur[1].position.x - 2;
			Vector3 barrierPos = barriereNuage.transform.localPosition;
			barrierPos.x = tabLevelSeparateur[1].position.x;
			barriereNuage.transform.localPosition = barrierPos;
			lastPosXNuage = (int)tabLevelSeparateur[1].position.x;
			Vector3 scrollPos = scrollBloc.transform.position;
			scrollPos.y = (float)-1;
			scrollBloc.transform.position = scrollPos;
			PlayerPrefs.SetInt("pos_nuage", 1);
		}
		if (PlayerPrefs.GetInt("star_lvl12") > 0 && PlayerPrefs.GetInt("star_lvl24") < 1)
		{
			if (lastPosXNuage == 2)
			{
				maxScrollProgression = tabLevelSeparateur[2].position.x - 2;
				Vector3 barrierPos = barriereNuage.transform.localPosition;
				barrierPos.x = tabLevelSeparateur[2].position.x;
				barriereNuage.transform.localPosition = barrierPos;
			}
			else
			{
				lastPosXNuage = (int)tabLevelSeparateur[2].position.x;
				Vector3 barrierPos = barriereNuage.transform.localPosition;
				barrierPos.x = tabLevelSeparateur[1].position.x;
				barriereNuage.transform.localPosition = barrierPos;
				maxScrollProgression = tabLevelSeparateur[1].position.x - 2;
				PlayerPrefs.SetInt("pos_nuage", 2);
				StartCoroutine(animationNuage());
			}
		}
		if (PlayerPrefs.GetInt("star_lvl24") > 0 && PlayerPrefs.GetInt("star_lvl35") < 1)
		{
			if (lastPosXNuage == 3)
			{
				maxScrollProgression = tabLevelSeparateur[3].position.x - 2;
				Vector3 barrierPos = barriereNuage.transform.localPosition;
				barrierPos.x = tabLevelSeparateur[3].position.x;
				barriereNuage.transform.localPosition = barrierPos;
			}
			else
			{
				lastPosXNuage = (int)tabLevelSeparateur[3].position.x;
				Vector3 barrierPos = barriereNuage.transform.localPosition;
				barrierPos.x = tabLevelSeparateur[2].position.x;
				barriereNuage.transform.localPosition = barrierPos;
				maxScrollProgression = tabLevelSeparateur[2].position.x - 2;
				PlayerPrefs.SetInt("pos_nuage", 3);
				StartCoroutine(animationNuage());
			}
		}
		if (PlayerPrefs.GetInt("star_lvl35") > 0 && PlayerPrefs.GetInt("star_lvl46") < 1)
		{
			if (lastPosXNuage == 4)
			{
				maxScrollProgression = tabLevelSeparateur[4].position.x - 2;
				Vector3 barrierPos = barriereNuage.transform.localPosition;
				barrierPos.x = tabLevelSeparateur[4].position.x;
				barriereNuage.transform.localPosition = barrierPos;
			}
			else
			{
				lastPosXNuage = (int)tabLevelSeparateur[4].position.x;
				Vector3 barrierPos = barriereNuage.transform.localPosition;
				barrierPos.x = tabLevelSeparateur[3].position.x;
				barriereNuage.transform.localPosition = barrierPos;
				maxScrollProgression = tabLevelSeparateur[3].position.x - 2;
				PlayerPrefs.SetInt("pos_nuage", 4);
				StartCoroutine(animationNuage());
			}
		}
		if (PlayerPrefs.GetInt("star_lvl46") > 0 && PlayerPrefs.GetInt("star_lvl57") < 1)
		{
			if (lastPosXNuage == 5)
			{
				maxScrollProgression = tabLevelSeparateur[5].position.x - 2;
				Vector3 barrierPos = barriereNuage.transform.localPosition;
				barrierPos.x = tabLevelSeparateur[5].position.x;
				barriereNuage.transform.localPosition = barrierPos;
			}
			else
			{
				lastPosXNuage = (int)tabLevelSeparateur[5].position.x;
				Vector3 barrierPos = barriereNuage.transform.localPosition;
				barrierPos.x = tabLevelSeparateur[4].position.x;
				barriereNuage.transform.localPosition = barrierPos;
				maxScrollProgression = tabLevelSeparateur[4].position.x - 2;
				PlayerPrefs.SetInt("pos_nuage", 5);
				StartCoroutine(animationNuage());
			}
		}
		if (PlayerPrefs.GetInt("star_lvl57") > 0 && PlayerPrefs.GetInt("star_lvl68") < 1)
		{
			if (lastPosXNuage == 6)
			{
				maxScrollProgression = tabLevelSeparateur[6].position.x - 2;
				Vector3 barrierPos = barriereNuage.transform.localPosition;
				barrierPos.x = tabLevelSeparateur[6].position.x;
				barriereNuage.transform.localPosition = barrierPos;
			}
			else
			{
				lastPosXNuage = (int)tabLevelSeparateur[6].position.x;
				Vector3 barrierPos = barriereNuage.transform.localPosition;
				barrierPos.x = tabLevelSeparateur[5].position.x;
				barriereNuage.transform.localPosition = barrierPos;
				maxScrollProgression = tabLevelSeparateur[5].position.x - 2;
				PlayerPrefs.SetInt("pos_nuage", 6);
				StartCoroutine(animationNuage());
			}
		}
		if (PlayerPrefs.GetInt("star_lvl68") > 0 && PlayerPrefs.GetInt("star_lvl79") < 1)
		{
			if (lastPosXNuage == 7)
			{
				maxScrollProgression = tabLevelSeparateur[7].position.x - 2;
				Vector3 barrierPos = barriereNuage.transform.localPosition;
				barrierPos.x = tabLevelSeparateur[7].position.x;
				barriereNuage.transform.localPosition = barrierPos;
			}
			else
			{
				lastPosXNuage = (int)tabLevelSeparateur[7].position.x;
				Vector3 barrierPos = barriereNuage.transform.localPosition;
				barrierPos.x = tabLevelSeparateur[6].position.x;
				barriereNuage.transform.localPosition = barrierPos;
				maxScrollProgression = tabLevelSeparateur[6].position.x - 2;
				PlayerPrefs.SetInt("pos_nuage", 7);
				StartCoroutine(animationNuage());
			}
		}
		// Last stage: with lvl79 beaten there is no upper level to check, and the barrier goes to
		// separator 8.
		if (PlayerPrefs.GetInt("star_lvl79") > 0)
		{
			if (lastPosXNuage == 8)
			{
				maxScrollProgression = tabLevelSeparateur[8].position.x - 2;
				Vector3 barrierPos = barriereNuage.transform.localPosition;
				barrierPos.x = tabLevelSeparateur[8].position.x;
				barriereNuage.transform.localPosition = barrierPos;
			}
			else
			{
				lastPosXNuage = (int)tabLevelSeparateur[8].position.x;
				Vector3 barrierPos = barriereNuage.transform.localPosition;
				barrierPos.x = tabLevelSeparateur[7].position.x;
				barriereNuage.transform.localPosition = barrierPos;
				maxScrollProgression = tabLevelSeparateur[7].position.x - 2;
				PlayerPrefs.SetInt("pos_nuage", 8);
				StartCoroutine(animationNuage());
			}
		}
	}

	/// <summary>
	/// The checks run in ascending order and each one overwrites the last, so the result is the
	/// highest boss level with stars, not a count. Example: stars on lvl12 and lvl35 but not lvl24
	/// gives 3. It stays 0 when none have stars.
	/// </summary>
	public virtual void checkBossKilled2()
	{
		if (PlayerPrefs.GetInt("star_lvl12") > 0)
		{
			nbBossKilled = 1;
		}
		if (PlayerPrefs.GetInt("star_lvl24") > 0)
		{
			nbBossKilled = 2;
		}
		if (PlayerPrefs.GetInt("star_lvl35") > 0)
		{
			nbBossKilled = 3;
		}
		if (PlayerPrefs.GetInt("star_lvl46") > 0)
		{
			nbBossKilled = 4;
		}
		if (PlayerPrefs.GetInt("star_lvl57") > 0)
		{
			nbBossKilled = 5;
		}
		if (PlayerPrefs.GetInt("star_lvl68") > 0)
		{
			nbBossKilled = 6;
		}
		if (PlayerPrefs.GetInt("star_lvl79") > 0)
		{
			nbBossKilled = 7;
		}
		if (PlayerPrefs.GetInt("star_lvl89") > 0)
		{
			nbBossKilled = 8;
		}
	}

	/// <summary>
	/// Finds the section whose range [separator i, separator i + 1) holds this object's x and shows
	/// i + 1. Example: separators at 0, 20 and 40 with x at 25 show "2". Outside every range the
	/// text stays as it was.
	/// </summary>
	public virtual void checkCurrentMap()
	{
		for (int i = 0; i < tabLevelSeparateur.Length; i++)
		{
			if (i < tabLevelSeparateur.Length - 1)
			{
				if (!(transform.position.x < tabLevelSeparateur[i].position.x))
				{
					if (!(transform.position.x >= tabLevelSeparateur[i + 1].position.x))
					{
						txtLevel.text = i + 1 + string.Empty;
					}
				}
			}
		}
	}

	public virtual void Start()
	{
		// Sums star_lvl0 through star_lvlN for N = Count - 1 before buildMap runs.
		for (int i = 0; i < hashLevel.Count; i++)
		{
			totalStarsCollected += PlayerPrefs.GetInt("star_lvl" + i);
		}
		StartCoroutine(buildMap());
	}

	/// <summary>
	/// Altar dismissed without being used: boat movement and input come back, and nothing is saved.
	/// </summary>
	public virtual void altarClosed()
	{
		bateau.SendMessage("enableMove");
		boatBlocked = false;
		levelLaunched = false;
		altarHere = false;
	}

	/// <summary>
	/// Altar used: saves selectedLevel + "_altar" = 1, shows the closed altar image, stops the play
	/// button and runs refreshMap so levels linked to this altar unlock. The island must exist as
	/// "ile_" + selectedLevel.
	/// </summary>
	public virtual void altarClosedAndLock()
	{
		bateau.SendMessage("enableMove");
		boatBlocked = false;
		levelLaunched = false;
		PlayerPrefs.SetInt(selectedLevel + "_altar", 1);
		GameObject islandElement = GameObject.Find("ile_" + selectedLevel);
		foreach (Transform element in islandElement.transform)
		{
			if (element.name == "imgIsland")
			{
				element.GetComponent<Renderer>().material.mainTexture = closeAltar;
			}
		}
		btPlay.transform.parent.gameObject.SendMessage("setStop", true);
		StartCoroutine(refreshMap());
		// In guided stage 3 this ends the guided mode.
		if (inTuto3)
		{
			bateau.SendMessage("enableMove");
			inTuto3 = false;
			modeTutorial = false;
			boatBlocked = false;
		}
		altarHere = false;
	}

	/// <summary>
	/// Scans every level; those whose linkto altar has been used but which are still locked are
	/// queued, and after 1.5 s an unlock animation starts. Several matches start several
	/// animations, but each one skips entries already saved as unlocked, and the 1.5 s wait pauses
	/// the scan at each match.
	/// </summary>
	public virtual IEnumerator refreshMap()
	{
		int nb = hashLevel.Count;
		int i = 0;
		while (i < nb)
		{
			Hashtable currentIsland = (Hashtable)hashLevel["lvl" + i];
			string strVector = (string)currentIsland["mapPos"];
			string[] arVector = strVector.Split(","[0]);
			string strXX = arVector[0];
			string strYY = arVector[1];
			float xx = UnityBuiltins.parseFloat(strXX);
			float yy = UnityBuiltins.parseFloat(strYY);
			string linkto = (string)currentIsland["linkto"];
			GameObject PastilleIslandElement = GameObject.Find("lvl" + i);
			GameObject islandElement = GameObject.Find("ile_lvl" + i);
			if (PlayerPrefs.GetInt(linkto + "_altar") > 0 && PlayerPrefs.GetInt("unlock_lvl" + i) == 0)
			{
				tabLevelToUnlock.Push("lvl" + i);
				inUnlockAnimation = true;
				yield return (object)new WaitForSeconds(1.5f);
				StartCoroutine(animationUnlockLevel());
			}
			i++;
		}
	}

	/// <summary>
	/// Runs once per scene, because it renames the objects it finds. For each level it decides
	/// locked, newly opened or open, sets marker and island textures, colliders and star badges,
	/// and updates the totals nbLevelDone, nbStars and threeStars. It then places the boat and
	/// view, opens the panel for the saved level, starts any guided step and finally animates newly
	/// opened levels.
	/// </summary>
	public virtual IEnumerator buildMap()
	{
		int nb = hashLevel.Count;
		int i = 0;
		while (i < nb)
		{
			// Each entry holds "mapPos" as "x,y", "linkto" (the level that opens it, or "null"),
			// "typeLevel", "islandPicture", "nameLevel", a boxed int "starToUnlock" and
			// "woodMapBlockPos".
			Hashtable currentIsland = (Hashtable)hashLevel["lvl" + i];
			string strVector = (string)currentIsland["mapPos"];
			string[] arVector = strVector.Split(","[0]);
			string strXX = arVector[0];
			string strYY = arVector[1];
			float xx = UnityBuiltins.parseFloat(strXX);
			float yy = UnityBuiltins.parseFloat(strYY);
			string linkto = (string)currentIsland["linkto"];
			string typeLevel = (string)currentIsland["typeLevel"];
			string islandPicture = (string)currentIsland["islandPicture"];
			string islandName = (string)currentIsland["nameLevel"];
			int starToUnlock = (int)currentIsland["starToUnlock"];
			string woodMapBlockPos = (string)currentIsland["woodMapBlockPos"];
			// The island must be found before the marker is renamed: the island "lvlN" becomes
			// "ile_lvlN", and the marker "pastillelvlN" takes the name "lvlN". Raycasts, showInfo
			// and boatPosition rely on these final names.
			GameObject islandElement = GameObject.Find("lvl" + i);
			GameObject PastilleIslandElement = GameObject.Find("pastillelvl" + i);
			PastilleIslandElement.name = "lvl" + i;
			islandElement.name = "ile_lvl" + i;
			// Creates the unlock key as 0 on a first visit.
			if (!PlayerPrefs.HasKey("unlock_lvl" + i))
			{
				PlayerPrefs.SetInt("unlock_lvl" + i, 0);
			}
			// Falls back to a default island picture when the named one is not in Resources.
			Texture2D texIle = (Texture2D)Resources.Load("map/island/" + islandPicture, typeof(Texture2D));
			if ((UnityEngine.Object)texIle == (UnityEngine.Object)null)
			{
				texIle = (Texture2D)Resources.Load("map/island/mediumisland_1", typeof(Texture2D));
			}
			bool locked = false;
			// A level is open when its linkto level has stars, its linkto altar was used, linkto
			// is "null" or "lvl0", or locked levels are allowed.
			if (PlayerPrefs.GetInt("star_" + linkto) > 0 || PlayerPrefs.GetInt(linkto + "_altar") > 0 || linkto == "null" || linkto == "lvl0" || paramManager.canPlayLockedLevel)
			{
				// && binds tighter than ||, so this reads: linkto unlocked, this level not yet
				// unlocked, and either linkto has stars or its altar was used. Such a level is
				// newly opened and is drawn locked until animationUnlockLevel runs. Example: lvl2
				// linking to lvl1, with star_lvl1 = 2, unlock_lvl1 = 1 from Awake and unlock_lvl2
				// = 0, is queued.
				if (PlayerPrefs.GetInt("unlock_" + linkto) == 1 && PlayerPrefs.GetInt("unlock_lvl" + i) == 0 && PlayerPrefs.GetInt("star_" + linkto) > 0 || PlayerPrefs.GetInt("unlock_" + linkto) == 1 && PlayerPrefs.GetInt("unlock_lvl" + i) == 0 && PlayerPrefs.GetInt(linkto + "_altar") > 0)
				{
					UnityEngine.Object.Destroy(PastilleIslandElement.GetComponent(typeof(Collider)));
					foreach (Transform element in PastilleIslandElement.transform)
					{
						if (element.name == "gfxpastille")
						{
							element.GetComponent<Renderer>().material.mainTexture = pastilleLock;
							// Pushed once for each child named "gfxpastille".
							tabLevelToUnlock.Push("lvl" + i);
						}
					}
					foreach (Transform element in islandElement.transform)
					{
						if (element.name == "imgIsland")
						{
							element.GetComponent<Renderer>().material.mainTexture = texIle;
							UnityEngine.Object.Destroy(element.gameObject.GetComponent(typeof(Collider)));
						}
					}
				}
				// Newly opened levels also count as not locked for the star display below; their
				// removed colliders are added again in animationUnlockLevel.
				locked = false;
			}
			else
			{
				// Without its collider the marker cannot be hit by the raycasts in Update; the
				// island image loses its collider in the loop below.
				locked = true;
				UnityEngine.Object.Destroy(PastilleIslandElement.GetComponent(typeof(Collider)));
				foreach (Transform element in PastilleIslandElement.transform)
				{
					if (element.name == "gfxpastille")
					{
						element.GetComponent<Renderer>().material.mainTexture = pastilleLock;
					}
				}
			}
			// The "new" badge stays on every load until showInfo clears newPanel for that level.
			if (PlayerPrefs.GetInt("newPanel_lvl" + i) > 0)
			{
				GameObject newNodePop = (GameObject)UnityEngine.Object.Instantiate(new_bottom, new Vector3(PastilleIslandElement.transform.position.x, PastilleIslandElement.transform.position.y + 0.55f, (float)-9), Quaternion.identity);
				newNodePop.name = "new_lvl" + i;
			}
			foreach (Transform element in islandElement.transform)
			{
				if (element.name == "imgIsland")
				{
					element.GetComponent<Renderer>().material.mainTexture = texIle;
					if (locked)
					{
						UnityEngine.Object.Destroy(element.gameObject.GetComponent(typeof(Collider)));
					}
					// Only islands with the "shop_island" picture show the closed altar image once
					// their altar is used.
					if (islandPicture == "shop_island")
					{
						int lockedAltar = PlayerPrefs.GetInt("lvl" + i + "_altar");
						if (lockedAltar == 1)
						{
							element.GetComponent<Renderer>().material.mainTexture = closeAltar;
						}
					}
				}
				if (element.name == "nbStar")
				{
					UnityEngine.Object.Destroy(element.gameObject);
				}
				if (element.name == "stars")
				{
					if (!locked)
					{
						// Altar levels and levels without stars hide their star badge. Otherwise
						// stars[nbStar - 1] is used, so 1 to 3 stars map to indices 0 to 2.
						int nbStar = PlayerPrefs.GetInt("star_lvl" + i);
						if (nbStar > 0 && typeLevel != "altar")
						{
							if (nbStar >= 3)
							{
								threeStars++;
							}
							nbLevelDone++;
							nbStars += nbStar;
							element.GetComponent<Renderer>().material.mainTexture = stars[nbStar - 1];
						}
						else
						{
							element.GetComponent<Renderer>().enabled = false;
						}
					}
					else
					{
						element.GetComponent<Renderer>().enabled = false;
					}
				}
			}
			i++;
		}
		// The boat is placed from currentSavedLevel, which must name an existing marker.
		boatPosition();
		GameObject.Find("fondu").SendMessage("fadeOut");
		// force = true makes showInfo redraw the panel even though selectedLevel already equals
		// this level.
		StartCoroutine(showInfo(currentSavedLevel, true));
		if (modeTutorial)
		{
			setTuto();
		}
		// While this is true the home, play and leaderboard taps are ignored;
		// endShowingAchievement clears it.
		showingAchievement = achievManager.showAchievementDoneInPrevGame();
		// After 1.2 s the queued levels are animated; mapBuilded is set only at the end, so Update
		// takes no map input until then.
		if (tabLevelToUnlock.length > 0)
		{
			GetComponent<AudioSource>().PlayOneShot(sound[9]);
			inUnlockAnimation = true;
			yield return (object)new WaitForSeconds(1.2f);
			StartCoroutine(animationUnlockLevel());
		}
		mapBuilded = true;
	}

	/// <summary>
	/// Runs only when levels are queued: shows the bubble over the boat with animation 0 for 2 s,
	/// then animation 1 for 0.5 s, then hides it.
	/// </summary>
	public virtual IEnumerator bulle_bateau()
	{
		if (tabLevelToUnlock.length > 0)
		{
			bulleBateau.SendMessage("setAnimation", (object)0);
			bulleBateau.GetComponent<Renderer>().enabled = true;
			yield return (object)new WaitForSeconds((float)2);
			bulleBateau.SendMessage("setAnimation", (object)1);
			yield return (object)new WaitForSeconds(0.5f);
			bulleBateau.GetComponent<Renderer>().enabled = false;
		}
	}

	/// <summary>
	/// Waits until the barrier animation is done. For each queued name still saved as locked it
	/// pans this object to the marker, shows popNode at a third of its scale and, 0.1 s later, adds
	/// the colliders back (0.4 for the marker, 0.5 for the island), swaps in the unlocked texture
	/// and adds a "new" badge. It saves both flags and waits 1.5 s. Because the unlock flag is
	/// saved before the next entry, duplicate names are animated only once. It then pans back to
	/// initPosCamera, snaps x there and clears the queue.
	/// </summary>
	public virtual IEnumerator animationUnlockLevel()
	{
		while (inNuageAnimation)
		{
			yield return (object)null;
		}
		StartCoroutine(bulle_bateau());
		int i = 0;
		while (i < tabLevelToUnlock.length)
		{
			string key = "unlock_" + tabLevelToUnlock[i];
			if (PlayerPrefs.GetInt(key) < 1)
			{
				GameObject ob = GameObject.Find((string)tabLevelToUnlock[i]);
				GameObject islandElement = GameObject.Find("ile_" + tabLevelToUnlock[i]);
				iTween.MoveTo(gameObject, iTween.Hash("x", ob.transform.position.x, "easeType", "easeInOutSine", "time", 0.5f));
				GameObject obShine = (GameObject)UnityEngine.Object.Instantiate(popNode, new Vector3(ob.transform.position.x, ob.transform.position.y + 0.03f, -0.1f), Quaternion.identity);
				obShine.transform.localScale = obShine.transform.localScale / (float)3;
				yield return (object)new WaitForSeconds(0.1f);
				BoxCollider col = (BoxCollider)ob.AddComponent(typeof(BoxCollider));
				col.size = new Vector3(0.4f, 0.4f, 0.1f);
				foreach (Transform element in ob.transform)
				{
					if (element.name == "gfxpastille")
					{
						element.GetComponent<Renderer>().material.mainTexture = pastilleUnlock;
					}
				}
				foreach (Transform element in islandElement.transform)
				{
					if (element.name == "imgIsland")
					{
						BoxCollider colIsland = (BoxCollider)element.gameObject.AddComponent(typeof(BoxCollider));
						colIsland.size = new Vector3(0.5f, 0.5f, 0.01f);
					}
				}
				GameObject newNodePop = (GameObject)UnityEngine.Object.Instantiate(new_bottom, new Vector3(ob.transform.position.x, ob.transform.position.y + 0.55f, (float)-9), Quaternion.identity);
				newNodePop.name = "new_" + tabLevelToUnlock[i];
				PlayerPrefs.SetInt("newPanel_" + tabLevelToUnlock[i], 1);
				PlayerPrefs.SetInt("unlock_" + tabLevelToUnlock[i], 1);
				yield return (object)new WaitForSeconds(1.5f);
			}
			i++;
		}
		iTween.MoveTo(gameObject, iTween.Hash("x", initPosCamera.x, "easeType", "easeInOutSine", "time", 0.5f));
		yield return (object)new WaitForSeconds(0.5f);
		// The tween is stopped and x is set directly, so the view ends exactly at initPosCamera.x.
		iTween.Stop(gameObject);
		Vector3 cameraPos = transform.position;
		cameraPos.x = initPosCamera.x;
		transform.position = cameraPos;
		inUnlockAnimation = false;
		tabLevelToUnlock.Clear();
	}

	public virtual void endShowingAchievement()
	{
		showingAchievement = false;
	}

	/// <summary>
	/// Turns each '|' into a line break: "a|b" gives "a\nb" and "a||b" gives "a\n\nb". Text without
	/// '|' comes back unchanged; null text throws at Split.
	/// </summary>
	public virtual string textSplitter(string text)
	{
		string[] ar = text.Split("|"[0]);
		string chaineReturn = null;
		string result;
		if (ar.Length > 1)
		{
			for (int i = 0; i < ar.Length; i++)
			{
				string part = ar[i];
				if (i > 0)
				{
					chaineReturn = chaineReturn + ("\n" + part);
				}
				else
				{
					chaineReturn = chaineReturn + part;
				}
			}
			result = chaineReturn;
		}
		else
		{
			result = text;
		}
		return result;
	}

	/// <summary>
	/// Maps the saved tutoMapDone stage 0 to 3 to one inTuto flag and a phaseTuto (stage 0 keeps
	/// phaseTuto 0). Only stages 0 and 1 show a pointer arrow. The bubble is created at y 1.15 and
	/// slides to 0.96 with its close button hidden, so it is closed through closeTuto.
	/// </summary>
	public virtual void setTuto()
	{
		if (PlayerPrefs.GetInt("tutoMapDone") == 0)
		{
			inTuto1 = true;
			flecheTuto1.SetActive(true);
		}
		else
		{
			if (PlayerPrefs.GetInt("tutoMapDone") == 1)
			{
				inTuto3 = true;
				phaseTuto = 2;
				flecheTuto3.SetActive(true);
			}
			else
			{
				if (PlayerPrefs.GetInt("tutoMapDone") == 2)
				{
					inTuto4 = true;
					phaseTuto = 3;
				}
				else
				{
					if (PlayerPrefs.GetInt("tutoMapDone") == 3)
					{
						inTuto5 = true;
						phaseTuto = 4;
					}
				}
			}
		}
		currentBubble = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("prefabs/bulleUp", typeof(GameObject)), new Vector3(0.5f, 1.15f, (float)300), Quaternion.identity);
		foreach (Transform element in currentBubble.transform)
		{
			if (element.name == "texte")
			{
				GUIText bubbleText = element.GetComponent<GUIText>();
				bubbleText.text = textSplitter((string)paramManager.hashTutorialMap["phase" + phaseTuto]);
			}
			else
			{
				if (element.name == "btClose")
				{
					element.GetComponent<GUITexture>().enabled = false;
				}
			}
		}
		iTween.MoveTo(currentBubble, iTween.Hash("y", 0.96f, "easeType", "easeOutSine", "time", 0.3f));
	}

	/// <summary>
	/// Stage 1 moves on to stage 2: the bubble slides out, the boat is blocked, the arrow moves to
	/// the play button's x at y 0.248, and the phase 1 text slides back in. In stage 3 it only
	/// blocks the boat after 0.2 s. Stages 4 and 5 slide the bubble out, save tutoMapDone as 3 or 4
	/// and destroy it.
	/// </summary>
	public virtual IEnumerator closeTuto()
	{
		if (inTuto1)
		{
			flecheTuto1.SetActive(false);
			phaseTuto = 1;
			inTuto1 = false;
			inTuto2 = true;
			iTween.MoveTo(currentBubble, iTween.Hash("y", 1.15f, "easeType", "easeOutSine", "time", 0.3f));
			boatBlocked = true;
			yield return (object)new WaitForSeconds(0.3f);
			bateau.SendMessage("disableMove");
			Vector3 arrowPos = flecheTuto2.transform.position;
			arrowPos.y = 0.248f;
			flecheTuto2.transform.position = arrowPos;
			arrowPos = flecheTuto2.transform.position;
			arrowPos.x = btPlay.transform.position.x;
			flecheTuto2.transform.position = arrowPos;
			foreach (Transform element in currentBubble.transform)
			{
				if (element.name == "texte")
				{
					GUIText bubbleText = element.GetComponent<GUIText>();
					bubbleText.text = textSplitter((string)paramManager.hashTutorialMap["phase" + phaseTuto]);
				}
			}
			iTween.MoveTo(currentBubble, iTween.Hash("y", 0.96f, "easeType", "easeOutSine", "time", 0.3f));
		}
		else
		{
			if (inTuto3)
			{
				boatBlocked = true;
				yield return (object)new WaitForSeconds(0.2f);
				bateau.SendMessage("disableMove");
			}
			else
			{
				if (inTuto4)
				{
					iTween.MoveTo(currentBubble, iTween.Hash("y", 1.15f, "easeType", "easeOutSine", "time", 0.3f));
					yield return (object)new WaitForSeconds(0.3f);
					PlayerPrefs.SetInt("tutoMapDone", 3);
					UnityEngine.Object.Destroy(currentBubble);
					inTuto4 = false;
				}
				else
				{
					if (inTuto5)
					{
						iTween.MoveTo(currentBubble, iTween.Hash("y", 1.15f, "easeType", "easeOutSine", "time", 0.3f));
						yield return (object)new WaitForSeconds(0.3f);
						PlayerPrefs.SetInt("tutoMapDone", 4);
						UnityEngine.Object.Destroy(currentBubble);
						inTuto5 = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Same zoom as launchLevel, but for lvl0, and it passes "storyPanel" to the fade.
	/// </summary>
	public virtual IEnumerator launchLevelStory(string str)
	{
		bateau.SendMessage("disableMove");
		inAnimation = true;
		PlayerPrefs.SetString("typeLevel", str);
		PlayerPrefs.SetString("currentSavedLevel", str);
		GameObject island = GameObject.Find("ile_" + str);
		Vector3 pos = default(Vector3);
		foreach (Transform element in island.transform)
		{
			if (element.name == "imgIsland")
			{
				pos = element.position;
			}
		}
		GameObject fadeIn = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("prefabs/fonduIn", typeof(GameObject)), new Vector3(0.5f, 0.5f, (float)5000), Quaternion.identity);
		iTween.MoveTo(gameObject, iTween.Hash("x", pos.x, "y", pos.y - 0.32f, "easeType", "easeOutSine", "time", 0.5f));
		// Each frame the orthographic size is damped toward 1, and this object moves to 0.32 below
		// the island image. The first frame under 1.2 triggers the fade once, guarded by inZoom.
		while (Camera.main.orthographicSize > 0.9f)
		{
			float newSize = Mathf.SmoothDamp(Camera.main.orthographicSize, (float)1, ref xVelocity, smoothTime);
			Camera.main.orthographicSize = newSize;
			if (!inZoom && !(Camera.main.orthographicSize >= 1.2f))
			{
				fadeIn.SendMessage("fadeIn", (object)"storyPanel");
				inZoom = true;
			}
			yield return (object)null;
		}
	}

	/// <summary>
	/// lvl0 returns at once; launchLevelStory handles it. Other non-altar levels save the level
	/// key, zoom toward the island and pass "game" to the fade. An altar that is still unused gets
	/// the altar panel, which slides from y 1.5 to 0.5 and sets altarHere so Update ignores input;
	/// a used altar does nothing.
	/// </summary>
	public virtual IEnumerator launchLevel(string str)
	{
		if (selectedLevel == "lvl0")
		{
			yield break;
		}
		if (currentTypeLevel != "altar")
		{
			bateau.SendMessage("disableMove");
			inAnimation = true;
			PlayerPrefs.SetString("typeLevel", str);
			PlayerPrefs.SetString("currentSavedLevel", str);
			GameObject island = GameObject.Find("ile_" + str);
			Vector3 pos = default(Vector3);
			foreach (Transform element in island.transform)
			{
				if (element.name == "imgIsland")
				{
					pos = element.position;
				}
			}
			GameObject fadeIn = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("prefabs/fonduIn", typeof(GameObject)), new Vector3(0.5f, 0.5f, (float)5000), Quaternion.identity);
			iTween.MoveTo(gameObject, iTween.Hash("x", pos.x, "y", pos.y - 0.32f, "easeType", "easeOutSine", "time", 0.5f));
			while (Camera.main.orthographicSize > 0.9f)
			{
				float newSize = Mathf.SmoothDamp(Camera.main.orthographicSize, (float)1, ref xVelocity, smoothTime);
				Camera.main.orthographicSize = newSize;
				if (!inZoom && !(Camera.main.orthographicSize >= 1.2f))
				{
					fadeIn.SendMessage("fadeIn", (object)"game");
					inZoom = true;
				}
				yield return (object)null;
			}
		}
		else
		{
			if (PlayerPrefs.GetInt("" + str + "_altar") < 1)
			{
				bateau.SendMessage("disableMove");
				GameObject obAltar = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("prefabs/UI/altar", typeof(GameObject)), new Vector3(0.5f, 1.5f, (float)0), Quaternion.identity);
				obAltar.SendMessage("init", (object)modeTutorial);
				yield return (object)new WaitForSeconds(0.1f);
				iTween.MoveTo(obAltar, iTween.Hash("y", 0.5f, "easeType", "EaseOutSine", "time", 0.3f));
				altarHere = true;
				yield return (object)new WaitForSeconds(0.3f);
				playSound(3);
			}
		}
	}

	/// <summary>
	/// Moves the boat onto the saved level's marker and the arrow 0.5 above it. The view is then
	/// centred from the boat: lissage = (x + 1) / 129 - 0.5, so view x = x + 1 (boat at 30 gives
	/// lissage of about -0.26 and view 31). If that reaches the cap, the view sits 0.05 short of it
	/// and lissage is recomputed. The result is stored as initPosCamera and the slider and section
	/// label are synced.
	/// </summary>
	public virtual void boatPosition()
	{
		GameObject ob = GameObject.Find(currentSavedLevel);
		Vector3 boatPos = bateau.transform.position;
		boatPos.x = ob.transform.position.x;
		bateau.transform.position = boatPos;
		boatPos = bateau.transform.position;
		boatPos.y = ob.transform.position.y;
		bateau.transform.position = boatPos;
		Vector3 arrowPos = fleche.transform.position;
		arrowPos.x = ob.transform.position.x;
		fleche.transform.position = arrowPos;
		arrowPos = fleche.transform.position;
		arrowPos.y = 0.5f + ob.transform.position.y;
		fleche.transform.position = arrowPos;
		lissage = (bateau.transform.position.x + 1) / lengthScroll - 0.5f;
		Vector3 cameraPos = transform.position;
		cameraPos.x = lengthScroll * (lissage + 0.5f);
		transform.position = cameraPos;
		if (!(transform.position.x < maxScrollProgression))
		{
			cameraPos = transform.position;
			cameraPos.x = maxScrollProgression - 0.05f;
			transform.position = cameraPos;
			lissage = transform.position.x / lengthScroll - 0.5f;
		}
		initPosCamera = transform.position;
		Vector3 sliderPos = btSlider.transform.localPosition;
		sliderPos.x = lissage;
		btSlider.transform.localPosition = sliderPos;
		checkCurrentMap();
	}

	/// <summary>
	/// Once the base time plus the random extra has passed, spawns one wind object within 1.5 units
	/// of this object at z -5, then restarts the timer with a new extra of 0 to 2 seconds.
	/// </summary>
	public virtual void wind()
	{
		if (!(Time.time - initWindTime <= windBaseTimer + additionnalWindTime))
		{
			Vector3 tmpPos = transform.position;
			UnityEngine.Object.Instantiate(windObject, new Vector3(tmpPos.x + UnityEngine.Random.Range(-1.5f, 1.5f), tmpPos.y + UnityEngine.Random.Range(-1.5f, 1.5f), (float)-5), Quaternion.identity);
			initWindTime = Time.time;
			additionnalWindTime = UnityEngine.Random.Range((float)0, (float)2);
		}
	}

	/// <summary>
	/// Update starts this every frame; the elapsed-time check and the seagulHere flag, set before
	/// the first yield, keep it to one bird at a time. The bird starts 3 units to the left or right
	/// and 3 below, and flies 4 units across and up to y 3.5 in 2 s; a bird from the right is
	/// mirrored. Sound 5 or 6 plays, and the timer restarts only after the 2 s flight.
	/// </summary>
	public virtual IEnumerator seagul()
	{
		if (!(Time.time - initSeagulTime <= seagulBaseTimer + additionnalSeagulTime))
		{
			if (!seagulHere)
			{
				seagulHere = true;
				Vector3 posSeagul = transform.position;
				int side = UnityEngine.Random.Range(0, 2);
				GameObject obSeagul = null;
				if (side == 0)
				{
					obSeagul = (GameObject)UnityEngine.Object.Instantiate(seagulObject, new Vector3(posSeagul.x - 3, posSeagul.y - 3, (float)-7), Quaternion.identity);
					iTween.MoveTo(obSeagul, iTween.Hash("x", obSeagul.transform.position.x + 4, "y", 3.5f, "easeType", "linear", "time", 2));
				}
				else
				{
					obSeagul = (GameObject)UnityEngine.Object.Instantiate(seagulObject, new Vector3(posSeagul.x + 3, posSeagul.y - 3, (float)-7), Quaternion.identity);
					Vector3 seagulScale = obSeagul.transform.localScale;
					seagulScale.x = obSeagul.transform.localScale.x * -1;
					obSeagul.transform.localScale = seagulScale;
					iTween.MoveTo(obSeagul, iTween.Hash("x", obSeagul.transform.position.x - 4, "y", 3.5f, "easeType", "linear", "time", 2));
				}
				yield return (object)new WaitForSeconds(0.2f);
				playSound(UnityEngine.Random.Range(5, 7));
				yield return (object)new WaitForSeconds(1.8f);
				initSeagulTime = Time.time;
				additionnalSeagulTime = UnityEngine.Random.Range((float)0, (float)10);
				seagulHere = false;
				UnityEngine.Object.Destroy(obSeagul);
			}
		}
	}

	/// <summary>
	/// Plays sound 4 after 0.3 s, following the sound 0 played when the boat is sent.
	/// </summary>
	public virtual IEnumerator boatMoveSound()
	{
		yield return (object)new WaitForSeconds(0.3f);
		playSound(4);
	}

	public virtual void Update()
	{
		// The offset grows by (0.1, -0.02) per second. Each layer uses a different fraction and
		// sign so they drift apart: after 1 s water reads (0.05, -0.01) and water2 reads (-0.05,
		// 0.01).
		offsetWater += waterScrollVector * (Time.deltaTime * 2);
		water.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offsetWater / (float)2);
		water2.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", -offsetWater / (float)2);
		water3.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offsetWater / (float)4);
		water4.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", -offsetWater / (float)3);
		water5.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offsetWater / (float)4);
		wind();
		StartCoroutine(seagul());
		// Water, wind and seagulls keep running during an unlock animation; the input below does
		// not.
		if (inUnlockAnimation)
		{
			return;
		}
		if (mapBuilded && !altarHere)
		{
			// Falls back to the local leaderboard once timeGC seconds have passed while
			// loadingScoreboard is still set.
			if (loadingScoreboard && !(Time.time - initTimerGC <= timeGC))
			{
				StartCoroutine(showLeaderBoardWithoutGC());
				loadingScoreboard = false;
			}
			// Escape works like releasing the home button, except during any guided step.
			if (Input.GetKeyDown(KeyCode.Escape) && !inTuto1 && !inTuto2 && !inTuto3 && !inTuto4 && !inTuto5)
			{
				onHome = false;
				playSound(7);
				StartCoroutine(buttonAnimation(btHome));
			}
			else
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit = default(RaycastHit);
				// On press, GUI buttons are tested first and only arm an "on" flag; the action
				// runs on release over the same button. Each return ends this frame's input
				// handling.
				if (Input.GetMouseButtonDown(0) && !inAnimation)
				{
					initMapClicPosition = Input.mousePosition;
					mapClicked = true;
					if (btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onHome && !inTuto1 && !inTuto2 && !inTuto3 && !inTuto4 && !inTuto5 && !showingAchievement)
					{
						onHome = true;
						return;
					}
					if (btPlay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onPlay && !inTuto1 && !showingAchievement && !classementOpen && !boatBubbleHere)
					{
						// In guided stage 3 the play button arms only while lvl5 is selected.
						if (inTuto3)
						{
							if (selectedLevel == "lvl5")
							{
								onPlay = true;
							}
						}
						else
						{
							onPlay = true;
						}
						return;
					}
					if (classement.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onClassement && !inTuto1 && !inTuto2 && !inTuto3 && !inTuto4 && !inTuto5 && !showingAchievement && selectedLevel != "lvl0" && currentTypeLevel != "altar" && !loadingScoreboard && !boatBubbleHere)
					{
						onClassement = true;
						return;
					}
					// initScroll keeps the gap between the grab point and the slider, so the
					// slider does not jump under the pointer.
					if (btSlider.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onSlider && !inTuto1 && !inTuto2 && !inTuto3 && !inTuto4 && !inTuto5 && !classementOpen && !boatBubbleHere)
					{
						onSlider = true;
						lastTypeScroll = "slider";
						magnitude = 0;
						Vector3 ptInGui = Camera.main.ScreenToViewportPoint(Input.mousePosition);
						lissage = btSlider.transform.localPosition.x;
						initScroll = btSlider.transform.position.x - ptInGui.x;
						scrollWithBar = true;
						return;
					}
					// Ray range is 100 units. A press on the boat is ignored here, and a hit on an
					// island image becomes "lvl" + its ile ID, so the image and its marker share
					// one key. Guided stage 1 accepts only lvl2; stage 3 compares the raw collider
					// name, so only the marker named lvl5 counts.
					if (Physics.Raycast(ray, out hit, (float)100) && !inTuto2 && !boatBlocked && !boatBubbleHere)
					{
						string hitName = hit.collider.name;
						if (hitName == "gfxBateau")
						{
							return;
						}
						if (hitName == "imgIsland")
						{
							int gotID = ((ile)hit.collider.gameObject.transform.parent.gameObject.GetComponent(typeof(ile))).getID();
							hitName = "lvl" + gotID;
						}
						if (inTuto1)
						{
							if (hitName == "lvl2")
							{
								islandPressed = hitName;
							}
						}
						else if (inTuto3)
						{
							if (hit.collider.name == "lvl5")
							{
								islandPressed = hitName;
							}
						}
						else
						{
							islandPressed = hitName;
						}
					}
					else if (!inTuto1 && !inTuto2 && !inTuto3 && !classementOpen && !boatBubbleHere)
					{
						// A press on open space starts a free drag from this world point and stops
						// the boat.
						Vector3 posClick = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						lastTypeScroll = "libre";
						init = posClick;
						lissageMap = transform.position;
						magnitude = 0;
						scrollManuel = true;
						bateau.SendMessage("disableMove");
					}
				}
				else if (Input.GetMouseButtonUp(0) && !inAnimation)
				{
					// On release, any open boat bubble is closed first and the release is used up.
					mapClicked = false;
					if (boatBubbleHere)
					{
						boatBubbleHere = false;
						UnityEngine.Object.Destroy(boatBubbleObject);
						return;
					}
					if (btHome.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onHome && !inTuto1 && !inTuto2 && !inTuto3 && !inTuto4 && !inTuto5)
					{
						onHome = false;
						playSound(7);
						StartCoroutine(buttonAnimation(btHome));
						return;
					}
					if (btPlay.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onPlay && !inTuto1 && !classementOpen && !boatBubbleHere)
					{
						// A used altar resets the play flag and does nothing else.
						onPlay = false;
						if (!(currentTypeLevel == "altar" && PlayerPrefs.GetInt("" + selectedLevel + "_altar") > 0))
						{
							levelLaunched = true;
							playSound(1);
							StartCoroutine(buttonAnimation(btPlay));
						}
						return;
					}
					if (classement.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onClassement && !inTuto1 && !inTuto2 && !inTuto3 && !inTuto4 && !inTuto5 && selectedLevel != "lvl0" && currentTypeLevel != "altar" && !boatBubbleHere)
					{
						onClassement = false;
						StartCoroutine(buttonAnimation(classement));
						return;
					}
					if (btSlider.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onSlider && !inTuto1 && !inTuto2 && !inTuto3 && !inTuto4 && !inTuto5 && !classementOpen && !boatBubbleHere)
					{
						onSlider = false;
						scrollWithBar = false;
						return;
					}
					// Selection needs no drag in progress, so a released drag does not pick an
					// island. Tapping the boat opens its bubble with the animation chosen in
					// Awake.
					if (Physics.Raycast(ray, out hit, (float)100) && !boatMoving && !inTuto2 && !classementOpen && !boatBlocked && !scrollManuel && !boatBubbleHere)
					{
						string hitName = hit.collider.name;
						bool isIsland = false;
						if (hitName == "gfxBateau" && !boatBubbleHere)
						{
							boatBubbleHere = true;
							boatBubbleObject = (GameObject)UnityEngine.Object.Instantiate(boatBubble, Vector3.zero, Quaternion.identity);
							boatBubbleObject.BroadcastMessage("setAnimation", (object)selectedAnimationBoat);
							boatBubbleObject.BroadcastMessage("playSound", (object)selectedAnimationBoat);
							return;
						}
						GameObject obIslandJoin = null;
						if (hitName == "imgIsland")
						{
							int gotID = ((ile)hit.collider.gameObject.transform.parent.gameObject.GetComponent(typeof(ile))).getID();
							hitName = "lvl" + gotID;
							obIslandJoin = GameObject.Find(hitName);
							isIsland = true;
						}
						else
						{
							obIslandJoin = hit.collider.gameObject;
						}
						// Press and release must land on the same key. A different level sends the
						// boat and opens its panel; tapping the island image of the selected level
						// launches it; tapping the selected marker only calls showInfo, which
						// returns early for the same level.
						if (islandPressed == hitName)
						{
							if (inTuto1 || inTuto3 || inTuto4 || inTuto5)
							{
								StartCoroutine(closeTuto());
							}
							Vector3 arrowPos = fleche.transform.position;
							arrowPos.x = obIslandJoin.transform.position.x;
							fleche.transform.position = arrowPos;
							arrowPos = fleche.transform.position;
							arrowPos.y = 0.5f + obIslandJoin.transform.position.y;
							fleche.transform.position = arrowPos;
							if (islandPressed != selectedLevel)
							{
								playSound(0);
								StartCoroutine(boatMoveSound());
								bateau.SendMessage("FindPath", (object)obIslandJoin.transform.position);
							}
							else
							{
								if (isIsland)
								{
									StartCoroutine(launchWithIsland());
									isIsland = false;
									islandPressed = string.Empty;
									return;
								}
							}
							StartCoroutine(showInfo(islandPressed, false));
							islandPressed = string.Empty;
						}
					}
					else
					{
						// A release on nothing ends any drag or slider grab; the boat may move
						// again except in guided stages 1 to 3.
						scrollManuel = false;
						scrollWithBar = false;
						onSlider = false;
						if (!inTuto1 && !inTuto2 && !inTuto3)
						{
							bateau.SendMessage("enableMove");
						}
					}
				}
				if (scrollManuel && !levelLaunched)
				{
					// Target x is the current x minus the pointer's travel since the press, damped
					// over 0.1 s and clamped to 0, then lengthScroll, then the cap.
					Vector3 posMove = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					Vector3 dragDelta = new Vector3(posMove.x - init.x, (float)0, (float)-10);
					Vector3 result = new Vector3(transform.position.x - dragDelta.x, (float)0, (float)-10);
					lissageMap = Vector3.SmoothDamp(lissageMap, result, ref velocity, 0.1f);
					if (!(lissageMap.x >= 0))
					{
						lissageMap.x = 0;
					}
					else if (!(lissageMap.x <= lengthScroll))
					{
						lissageMap.x = lengthScroll;
					}
					else if (!(lissageMap.x <= maxScrollProgression))
					{
						lissageMap.x = maxScrollProgression;
					}
					transform.position = lissageMap;
					Vector3 sliderPos = btSlider.transform.localPosition;
					sliderPos.x = lissageMap.x / lengthScroll - 0.5f;
					btSlider.transform.localPosition = sliderPos;
					// The lag between the smoothed and target x, squared and signed, becomes the
					// inertia. Example: smoothed 10 against target 10.5 gives lag -0.5 and
					// magnitude +0.25, so it keeps moving right.
					Vector3 lag = new Vector3(lissageMap.x, (float)0, (float)-10) - result;
					if (!(lag.x <= 0))
					{
						magnitude = -lag.sqrMagnitude;
					}
					else
					{
						magnitude = lag.sqrMagnitude;
					}
					lissageMapAuto = transform.position.x;
					checkCurrentMap();
				}
				else if (scrollWithBar && !levelLaunched)
				{
					// The pointer's viewport point is taken into blocScroll space, lissage is
					// damped toward it plus initScroll and clamped to ±0.5. Past the cap the
					// slider is pinned at cap / 129 - 0.5; a cap of 40 gives about -0.19.
					Vector3 ptInGui = Camera.main.ScreenToViewportPoint(Input.mousePosition);
					Vector3 local = blocScroll.InverseTransformPoint(ptInGui);
					lissage = Mathf.SmoothDamp(lissage, local.x + initScroll, ref zVelocity, 0.1f);
					if (!(lissage <= 0.5f))
					{
						lissage = 0.5f;
					}
					else if (!(lissage >= -0.5f))
					{
						lissage = -0.5f;
					}
					if (!(lengthScroll * (lissage + 0.5f) >= maxScrollProgression))
					{
						Vector3 sliderPos = btSlider.transform.localPosition;
						sliderPos.x = lissage;
						btSlider.transform.localPosition = sliderPos;
						Vector3 cameraPos = transform.position;
						cameraPos.x = lengthScroll * (lissage + 0.5f);
						transform.position = cameraPos;
					}
					else
					{
						Vector3 sliderPos = btSlider.transform.localPosition;
						sliderPos.x = maxScrollProgression / lengthScroll - 0.5f;
						btSlider.transform.localPosition = sliderPos;
						Vector3 cameraPos = transform.position;
						cameraPos.x = maxScrollProgression;
						transform.position = cameraPos;
					}
					Vector3 lag = new Vector3(lissage, (float)0, (float)0) - new Vector3(local.x + initScroll, (float)0, (float)0);
					if (!(lag.x <= 0))
					{
						magnitude = -lag.sqrMagnitude;
					}
					else
					{
						magnitude = lag.sqrMagnitude;
					}
					checkCurrentMap();
				}
				else if (mapClicked && !scrollManuel && !classementOpen && !boatBubbleHere && !levelLaunched)
				{
					// A held press that moves more than 0.1 world units from where it began turns
					// into a free drag; smaller moves stay taps.
					float dist = Vector3.Distance(Camera.main.ScreenToWorldPoint(initMapClicPosition), Camera.main.ScreenToWorldPoint(Input.mousePosition));
					if (!(dist <= 0.1f))
					{
						lastTypeScroll = "libre";
						init = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						lissageMap = transform.position;
						magnitude = 0;
						scrollManuel = true;
					}
				}
				else
				{
					if (levelLaunched)
					{
						return;
					}
					// Inertia for a free drag: each frame moves by magnitude, then divides it by
					// 1.1, and at an edge halves and reverses it. It stops at 0.0001, so a start
					// of 0.25 lasts about 83 frames.
					if (lastTypeScroll == "libre")
					{
						if (!(Mathf.Abs(magnitude) <= 0.0001f))
						{
							Vector3 result = new Vector3(lissageMap.x + magnitude, (float)0, (float)-10);
							lissageMap = Vector3.SmoothDamp(lissageMap, result, ref velocity, 0.1f);
							magnitude /= 1.1f;
							if (!(lissageMap.x <= lengthScroll))
							{
								lissageMap.x = lengthScroll;
								magnitude = magnitude / 2 * -1;
							}
							else if (!(lissageMap.x <= maxScrollProgression))
							{
								lissageMap.x = maxScrollProgression;
								magnitude = magnitude / 2 * -1;
							}
							else if (!(lissageMap.x >= 0))
							{
								lissageMap.x = 0;
								magnitude = magnitude / 2 * -1;
							}
							transform.position = lissageMap;
							Vector3 sliderPos = btSlider.transform.localPosition;
							sliderPos.x = lissageMap.x / lengthScroll - 0.5f;
							btSlider.transform.localPosition = sliderPos;
							checkCurrentMap();
						}
					}
					else if (!(Mathf.Abs(magnitude) <= 0.0001f) && !levelLaunched)
					{
						// Inertia for the slider: damps lissage toward the slider x plus
						// magnitude, with the same decay, edge bounce and cap pinning as the
						// slider drag.
						lissage = Mathf.SmoothDamp(lissage, btSlider.transform.localPosition.x + magnitude, ref zVelocity, 0.1f);
						magnitude /= 1.1f;
						if (!(lissage <= 0.5f))
						{
							lissage = 0.5f;
							magnitude = magnitude / 2 * -1;
						}
						else if (!(lissage >= -0.5f))
						{
							lissage = -0.5f;
							magnitude = magnitude / 2 * -1;
						}
						if (!(lengthScroll * (lissage + 0.5f) >= maxScrollProgression))
						{
							Vector3 sliderPos = btSlider.transform.localPosition;
							sliderPos.x = lissage;
							btSlider.transform.localPosition = sliderPos;
							Vector3 cameraPos = transform.position;
							cameraPos.x = lengthScroll * (lissage + 0.5f);
							transform.position = cameraPos;
						}
						else
						{
							Vector3 sliderPos = btSlider.transform.localPosition;
							sliderPos.x = maxScrollProgression / lengthScroll - 0.5f;
							btSlider.transform.localPosition = sliderPos;
							Vector3 cameraPos = transform.position;
							cameraPos.x = maxScrollProgression;
							transform.position = cameraPos;
						}
						checkCurrentMap();
					}
				}
			}
		}
	}

	/// <summary>
	/// Launch started by tapping the selected island. It mirrors the bt_play branch of
	/// buttonAnimation: a used altar does nothing, guided stage 2 saves tutoMapDone 1, stage 3
	/// hides its bubble and saves 2, then launchLevel runs, or launchLevelStory for lvl0.
	/// </summary>
	public virtual IEnumerator launchWithIsland()
	{
		if (currentTypeLevel == "altar" && PlayerPrefs.GetInt("" + selectedLevel + "_altar") > 0)
		{
			yield break;
		}
		if (!onPlay && !inTuto1 && !showingAchievement && !classementOpen && !boatBubbleHere)
		{
			levelLaunched = true;
			playSound(1);
			if (modeTutorial)
			{
				if (inTuto2)
				{
					PlayerPrefs.SetInt("tutoMapDone", 1);
				}
				else
				{
					if (inTuto3)
					{
						flecheTuto3.SetActive(false);
						iTween.MoveTo(currentBubble, iTween.Hash("y", 1.15f, "easeType", "easeOutSine", "time", 0.3f));
						yield return (object)new WaitForSeconds(0.3f);
						UnityEngine.Object.Destroy(currentBubble);
						PlayerPrefs.SetInt("tutoMapDone", 2);
					}
				}
			}
			inAnimation = false;
			if (selectedLevel != "lvl0")
			{
				StartCoroutine(launchLevel(selectedLevel));
			}
			else
			{
				StartCoroutine(launchLevelStory(selectedLevel));
			}
		}
	}

	/// <summary>
	/// Returns at once for the already selected level unless force is set. mapBuilded is false
	/// while the panel animates, which pauses map input. The previous island's star badge fades
	/// back in, the new level's "new" badge and flag are cleared, and the type icon, score,
	/// leaderboard button and play stop state are set. The circle and icon pop in from scale 0.
	/// With stars, the island badge fades out and three panel stars pop in 0.1 s apart.
	/// </summary>
	public virtual IEnumerator showInfo(string level, bool force)
	{
		if (level == selectedLevel && !force)
		{
			yield break;
		}
		mapBuilded = false;
		// The marker must be a child of its island object, since the parent is used for the star
		// badge.
		GameObject prevObIsland = GameObject.Find(selectedLevel).transform.parent.gameObject;
		foreach (Transform element in prevObIsland.transform)
		{
			if (element.name == "stars")
			{
				iTween.FadeTo(element.gameObject, iTween.Hash("alpha", 1f, "easeType", "linear", "time", 0.3f));
			}
		}
		GameObject isNew = GameObject.Find("new_" + level);
		if ((bool)isNew)
		{
			PlayerPrefs.SetInt("newPanel_" + level, 0);
			UnityEngine.Object.Destroy(isNew);
		}
		selectedLevel = level;
		GameObject obIsland = GameObject.Find(selectedLevel).transform.parent.gameObject;
		int nbStar = PlayerPrefs.GetInt("star_" + level);
		Hashtable currentIsland = (Hashtable)hashLevel[level];
		string typeLevel = (string)currentIsland["typeLevel"];
		idLeaderboardGoogle = (string)currentIsland["scoreboardGoogle"];
		currentTypeLevel = typeLevel;
		// Type icons: collectBanana 0, monkeyChase 1, chain 2, survival 3, boss 4, altar 5, and
		// lvl0 uses 6. Any other type keeps the previous icon.
		if (selectedLevel != "lvl0")
		{
			if (typeLevel == "collectBanana")
			{
				img_iconType.texture = (Texture)iconType[0];
			}
			else
			{
				if (typeLevel == "monkeyChase")
				{
					img_iconType.texture = (Texture)iconType[1];
				}
				else
				{
					if (typeLevel == "chain")
					{
						img_iconType.texture = (Texture)iconType[2];
					}
					else
					{
						if (typeLevel == "survival")
						{
							img_iconType.texture = (Texture)iconType[3];
						}
						else
						{
							if (typeLevel == "boss")
							{
								img_iconType.texture = (Texture)iconType[4];
							}
							else
							{
								if (typeLevel == "altar")
								{
									img_iconType.texture = (Texture)iconType[5];
								}
							}
						}
					}
				}
			}
		}
		else
		{
			img_iconType.texture = (Texture)iconType[6];
		}
		if (typeLevel != "altar" && selectedLevel != "lvl0")
		{
			txtScore.text = arrangeNumber(string.Empty + PlayerPrefs.GetInt("score_" + level));
			txtScoreOmbre.text = txtScore.text;
			classement.GetComponent<GUITexture>().enabled = true;
		}
		else
		{
			classement.GetComponent<GUITexture>().enabled = false;
			txtScore.text = "-";
			txtScoreOmbre.text = txtScore.text;
		}
		if (typeLevel == "altar" && PlayerPrefs.GetInt("" + selectedLevel + "_altar") > 0)
		{
			btPlay.transform.parent.gameObject.SendMessage("setStop", (object)true);
		}
		else
		{
			btPlay.transform.parent.gameObject.SendMessage("setStop", (object)false);
		}
		Vector3 initSizeType = cercleType.transform.localScale;
		Vector3 initSizeImgType = img_iconType.gameObject.transform.localScale;
		cercleType.transform.localScale = new Vector3((float)0, (float)0, (float)1);
		img_iconType.gameObject.transform.localScale = new Vector3((float)0, (float)0, (float)1);
		Color circleColor = cercleType.GetComponent<GUITexture>().color;
		circleColor.a = 0;
		cercleType.GetComponent<GUITexture>().color = circleColor;
		Color iconColor = img_iconType.color;
		iconColor.a = 0;
		img_iconType.color = iconColor;
		for (int i = 0; i < 3; i++)
		{
			starsObject[i].GetComponent<GUITexture>().texture = null;
		}
		iTween.ScaleTo(cercleType, iTween.Hash("x", initSizeType.x, "y", initSizeType.y, "easeType", "spring", "time", 0.3f));
		iTween.ScaleTo(img_iconType.gameObject, iTween.Hash("x", initSizeImgType.x, "y", initSizeImgType.y, "easeType", "spring", "time", 0.3f));
		iTween.FadeTo(cercleType, iTween.Hash("alpha", 0.5f, "easeType", "linear", "time", 0.3f));
		iTween.FadeTo(img_iconType.gameObject, iTween.Hash("alpha", 0.5f, "easeType", "linear", "time", 0.3f));
		if (nbStar > 0 && typeLevel != "altar")
		{
			foreach (Transform element in obIsland.transform)
			{
				if (element.name == "stars")
				{
					iTween.FadeTo(element.gameObject, iTween.Hash("alpha", (float)0, "easeType", "linear", "time", 0.3f));
				}
			}
			int j = 0;
			while (j < 3)
			{
				iTween.Stop(starsObject[j]);
				Vector3 starScale = starsObject[j].transform.localScale;
				starScale.y = 0;
				starsObject[j].transform.localScale = starScale;
				starScale = starsObject[j].transform.localScale;
				starScale.x = 0;
				starsObject[j].transform.localScale = starScale;
				// Stars up to nbStar are full and the rest empty: with 2 stars, slots 0 and 1 are
				// full and slot 2 is empty.
				if (j + 1 > nbStar)
				{
					starsObject[j].GetComponent<GUITexture>().texture = (Texture)starEmpty;
				}
				else
				{
					starsObject[j].GetComponent<GUITexture>().texture = (Texture)starFull;
				}
				iTween.ScaleTo(starsObject[j], iTween.Hash("x", 1.3f, "y", 1.3f, "easeType", "spring", "time", 0.3f));
				yield return (object)new WaitForSeconds(0.1f);
				j++;
			}
		}
		mapBuilded = true;
	}

	/// <summary>
	/// Pulses the button to 90% for 0.2 s, restores its scale, then acts by object name. bt_home
	/// fades with "intro" and leaves inAnimation set, so no further taps are taken. "fleche" is the
	/// name the leaderboard object must have: it closes the open list or builds a local one and
	/// blocks the boat. bt_play saves guided progress and launches the selected level.
	/// </summary>
	public virtual IEnumerator buttonAnimation(GameObject bt)
	{
		Vector3 currentScale = bt.transform.localScale;
		inAnimation = true;
		iTween.ScaleTo(bt, iTween.Hash("x", bt.transform.localScale.x * 0.9f, "y", bt.transform.localScale.y * 0.9f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		yield return (object)new WaitForSeconds(0.2f);
		iTween.Stop(bt);
		bt.transform.localScale = currentScale;
		if (bt.name == "bt_home")
		{
			GameObject fadeIn = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("prefabs/fonduIn", typeof(GameObject)), new Vector3(0.5f, 0.5f, (float)5000), Quaternion.identity);
			fadeIn.SendMessage("fadeIn", (object)"intro");
		}
		else
		{
			if (bt.name == "fleche")
			{
				if (classementOpen)
				{
					if ((UnityEngine.Object)list != (UnityEngine.Object)null)
					{
						UnityEngine.Object.Destroy(list);
					}
					classement.GetComponent<GUITexture>().texture = (Texture)texClassementOpen;
					boatBlocked = false;
					bateau.SendMessage("enableMove");
					classementOpen = false;
				}
				else
				{
					if ((UnityEngine.Object)list == (UnityEngine.Object)null)
					{
						list = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("prefabs/UI/scrollList", typeof(GameObject)), Vector3.zero, Quaternion.identity);
						// Yielding a plain object waits one frame before the list receives its
						// message.
						yield return (object)list;
						list.SendMessage("buildLocalLeaderBoard", (object)selectedLevel);
						classement.GetComponent<GUITexture>().texture = (Texture)texClassementClose;
						bateau.SendMessage("disableMove");
						classementOpen = true;
					}
				}
				inAnimation = false;
			}
			else
			{
				if (bt.name == "bt_play")
				{
					if (modeTutorial)
					{
						if (inTuto2)
						{
							PlayerPrefs.SetInt("tutoMapDone", 1);
						}
						else
						{
							if (inTuto3)
							{
								flecheTuto3.SetActive(false);
								iTween.MoveTo(currentBubble, iTween.Hash("y", 1.15f, "easeType", "easeOutSine", "time", 0.3f));
								yield return (object)new WaitForSeconds(0.3f);
								UnityEngine.Object.Destroy(currentBubble);
								PlayerPrefs.SetInt("tutoMapDone", 2);
							}
						}
					}
					inAnimation = false;
					if (selectedLevel != "lvl0")
					{
						StartCoroutine(launchLevel(selectedLevel));
					}
					else
					{
						StartCoroutine(launchLevelStory(selectedLevel));
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds the local leaderboard for the selected level and ends the loading state.
	/// </summary>
	public virtual IEnumerator showLeaderBoardWithoutGC()
	{
		list = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("prefabs/UI/scrollList", typeof(GameObject)), Vector3.zero, Quaternion.identity);
		yield return (object)list;
		list.SendMessage("buildLocalLeaderBoard", (object)selectedLevel);
		loadingScoreboard = false;
	}

	/// <summary>
	/// Ignored once loading has ended, for example after the timeGC fallback. A non-empty list goes
	/// to scoreboard.GCfriends with the level; an empty one falls back to the local board.
	/// </summary>
	public virtual IEnumerator showLeaderBoardWithGC(System.Collections.ArrayList ar)
	{
		if (!loadingScoreboard)
		{
			yield break;
		}
		if (ar.Count > 0)
		{
			list = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("prefabs/UI/scrollList", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			yield return (object)list;
			scoreboard scList = (scoreboard)list.GetComponent(typeof(scoreboard));
			scList.GCfriends(ar, selectedLevel);
			loadingScoreboard = false;
		}
		else
		{
			list = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("prefabs/UI/scrollList", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			yield return (object)list;
			list.SendMessage("buildLocalLeaderBoard", (object)selectedLevel);
			loadingScoreboard = false;
		}
	}

	/// <summary>
	/// Adds thousands commas to 4 to 7 character strings: "1234" gives "1,234", "123456" gives
	/// "123,456", and "1234567" gets a comma at 1, then at 5, giving "1,234,567". Other lengths
	/// come back unchanged.
	/// </summary>
	public virtual string arrangeNumber(string str)
	{
		if (str.Length == 4)
		{
			str = str.Insert(1, ",");
		}
		else
		{
			if (str.Length == 5)
			{
				str = str.Insert(2, ",");
			}
			else
			{
				if (str.Length == 6)
				{
					str = str.Insert(3, ",");
				}
				else
				{
					if (str.Length == 7)
					{
						str = str.Insert(1, ",");
						str = str.Insert(5, ",");
					}
				}
			}
		}
		return str;
	}
}
