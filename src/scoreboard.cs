/*
 * Builds and shows a per-level leaderboard as a scrollable column of rows. buildLocalLeaderBoard
 * fills numbered PlayerPrefs slots (name, score, picture, scoreType) with two rival entries
 * derived from the level's targets, two fixed entries, any stored friend entries and a zero-score
 * player placeholder. loadScores then copies those slots into arrays, and submitLocalScore merges
 * the player's saved best into them in descending order and writes them back. saveScores starts
 * buildLocalList, which reads the slots again to create one row per entry and re-enables
 * scrolling. Update drags the list container vertically while the pointer is held inside
 * myCamera's viewport.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scoreboard : MonoBehaviour
{
	public AudioClip soundClic;
	private parameterManager paramManager;
	private gameMap1 mapScript;
	private localizationManager locaManager;
	private Vector3 scrollPositionText = Vector3.zero;
	private bool scrolling;
	private float scrollPositionTextDelta;
	/// <summary>
	/// Pointer world y minus the list's local y at press time, so the list keeps the same offset
	/// under the pointer while dragged.
	/// </summary>
	private float initScrollY;
	public Texture2D texGamecenter;
	public Texture2D texGoogleplay;
	public GameObject containerList;
	/// <summary>
	/// Resting local y of the list, read in Start; it is the lowest y a drag can reach, and adding
	/// lengthScroll gives the highest.
	/// </summary>
	public float containerListY;
	public GameObject btSocial;
	public TextMesh levelName;
	public TextMesh levelNameOmbre;
	public string[] listName;
	public string[] listNameBase;
	private bool onSocial;
	/// <summary>
	/// Smoothed target y of the list during a drag, reset to containerListY whenever a board is
	/// built.
	/// </summary>
	private float lissage;
	private float zVelocity;
	private float inDragY;
	private float oldPosY;
	private bool inAnimation;
	private Vector3 initClicVector;
	/// <summary>
	/// Signed pointer speed while dragging: ten times the squared distance moved since the last
	/// frame, negative when the pointer moved down; cleared by scrollEnable and whenever scrolling
	/// is off.
	/// </summary>
	private float magnitude;
	/// <summary>
	/// Distance the list may travel, one heightPlanche per row after the first.
	/// </summary>
	private float lengthScroll;
	/// <summary>
	/// Pointer world position from the previous dragging frame.
	/// </summary>
	private Vector3 posEnd;
	/// <summary>
	/// Row count used by buildLocalList, copied from numberOfScores after a board is built.
	/// </summary>
	private int lengthScore;
	private bool scrollable = true;
	private GameObject endInView;
	private int length;
	public GameObject planche;
	/// <summary>
	/// Vertical spacing of rows in list-local units.
	/// </summary>
	public float heightPlanche = 0.2f;
	public GameObject myCamera;
	public GameObject myCameraSocial;
	private int maxNameLength = 20;
	/// <summary>
	/// Slots on the board: four fixed entries plus the player, raised by one per friend entry in
	/// buildLocalLeaderBoard.
	/// </summary>
	private int numberOfScores = 5;
	private bool doneSetup;
	/// <summary>
	/// Row where submitLocalScore inserts the new entry; numberOfScores + 1 means it ranks below
	/// every entry.
	/// </summary>
	private int rank;
	/// <summary>
	/// Parallel arrays with one index per board slot, filled by loadScores and rewritten in rank
	/// order by submitLocalScore.
	/// </summary>
	private string[] typeScore;
	private string[] picture;
	private string[] names;
	private int[] scores;
	private bool newPlayer;
	private string currentLevel;
	/// <summary>
	/// Friend entries as Hashtables with alias, playerId and value keys, written after the four
	/// fixed slots.
	/// </summary>
	private ArrayList arGCfriends = new ArrayList();
	private string id_scoreboardGoogle;

	public virtual void Awake()
	{
		paramManager = (parameterManager) GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));
		mapScript = (gameMap1) Camera.main.gameObject.GetComponent(typeof(gameMap1));
		locaManager = (localizationManager) GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));
		// Moves the social button to local y 1000 at start.
		var socialPosition = btSocial.transform.localPosition;
		socialPosition.y = 1000;
		btSocial.transform.localPosition = socialPosition;
	}

	public virtual void Start()
	{
		containerListY = containerList.transform.localPosition.y;
		lissage = containerListY;
	}

	public virtual void scrollEnable(bool b)
	{
		// Clearing magnitude drops any leftover drag speed whenever scrolling is turned on or off.
		magnitude = 0;
		scrollable = b;
	}

	public virtual void GCfriends(ArrayList ar, string lvl)
	{
	}

	public virtual void buildLocalLeaderBoard(string lvl)
	{
				// Level settings keyed by level id; nameLevel, pointForSkull and scoreboardGoogle
				// are read from it.
				var levelData = (Hashtable) paramManager.hashLevel[lvl];
				levelName.text = string.Concat(locaManager.getTextLocalized("localization_167"), " ", levelData["nameLevel"]);
				levelNameOmbre.text = levelName.text;
				var pointForSkull = (string) levelData["pointForSkull"];
				id_scoreboardGoogle = (string) levelData["scoreboardGoogle"];
				// pointForSkull is a '|' separated list of integer targets; each piece is parsed
				// in place, so a non-numeric piece makes int.Parse throw.
				var array = (UnityScript.Lang.Array) pointForSkull.Split(new [] {"|"[0]});
				for (var i = 0; i < array.length; i++)
				{
					array[i] = int.Parse((string) array[i]);
				}
				var firstTarget = (int) array[0];
				// Adds 75% and 45% of the first target, using integer division; with "1000|2000"
				// the array becomes [1000, 2000, 750, 450], which supplies the scores for slots 0
				// to 3 below.
				array.Push(firstTarget * 75 / 100);
				array.Push(firstTarget * 45 / 100);
				// Puts the list back at its resting y so a new board starts unscrolled.
				var listPosition = containerList.transform.localPosition;
				listPosition.y = containerListY;
				containerList.transform.localPosition = listPosition;
				lissage = containerListY;
				var secondTarget = (int) array[1];
				// Picks a rival name from the second target: 2000 * 0.77 = 1540 and 1540 % 9 = 1,
				// so index 1; a result of 0 is moved to 1. The index is also stored as the picture
				// name, which buildLocalList treats as a boss id.
				var rivalIndex = (int)((float) secondTarget * 0.77f % 9f);
				if (rivalIndex == 0)
				{
						rivalIndex = 1;
				}
				PlayerPrefs.SetString("name0", listName[rivalIndex]);
				PlayerPrefs.SetString("picture0", string.Concat(rivalIndex, string.Empty));
				PlayerPrefs.SetInt("score0", (int) array[1]);
				PlayerPrefs.SetString("scoreType0", "local");
				// Second rival from the first target: 1000 * 0.77 = 770 and 770 % 9 = 5. If it
				// equals the first rival it moves one step, up from 1 and down otherwise, so the
				// two names differ.
				var secondRivalIndex = (int)((float) firstTarget * 0.77f % 9f);
				if (secondRivalIndex == rivalIndex)
				{
						if (secondRivalIndex == 1)
						{
								secondRivalIndex++;
						}
						else
						{
								secondRivalIndex--;
						}
				}
				PlayerPrefs.SetString("name1", listName[secondRivalIndex]);
				PlayerPrefs.SetString("picture1", string.Concat(secondRivalIndex, string.Empty));
				PlayerPrefs.SetInt("score1", (int) array[0]);
				PlayerPrefs.SetString("scoreType1", "local");
				PlayerPrefs.SetString("name2", (string) locaManager.getTextLocalized("localization_192"));
				PlayerPrefs.SetString("picture2", "monkeyBase1");
				PlayerPrefs.SetInt("score2", (int) array[2]);
				PlayerPrefs.SetString("scoreType2", "local");
				PlayerPrefs.SetString("name3", (string) locaManager.getTextLocalized("localization_193"));
				PlayerPrefs.SetString("picture3", "monkeyBase2");
				PlayerPrefs.SetInt("score3", (int) array[3]);
				PlayerPrefs.SetString("scoreType3", "local");
				if (arGCfriends.Count > 0)
				{
					for (var i = 0; i < arGCfriends.Count; i++)
					{
						var currHash = (Hashtable) arGCfriends[i];
						// Friends go after the four fixed slots, each stored as a network entry
						// with its playerId as picture; value is turned into a string and parsed,
						// so it must hold an integer.
						PlayerPrefs.SetString("name" + (4 + i), (string) currHash["alias"]);
						PlayerPrefs.SetString("picture" + (4 + i), (string) currHash["playerId"]);
						var friendScore = currHash["value"] + string.Empty;
						PlayerPrefs.SetInt("score" + (4 + i), int.Parse(friendScore));
						PlayerPrefs.SetString("scoreType" + (4 + i), "network");
						numberOfScores++;
					}
				}
				// The player's placeholder takes the last slot (index 4 with no friends) with
				// score 0.
				PlayerPrefs.SetString("name" + (numberOfScores - 1), (string) locaManager.getTextLocalized("localization_194"));
				PlayerPrefs.SetString("picture" + (numberOfScores - 1), "You");
				PlayerPrefs.SetInt("score" + (numberOfScores - 1), 0);
				PlayerPrefs.SetString("scoreType" + (numberOfScores - 1), "local");
				// loadScores must run after every slot is written, since it sizes the arrays from
				// numberOfScores and reads the slots back.
				loadScores();
				lengthScore = numberOfScores;
				// Merges the player's saved best for this level. When the zero placeholder is the
				// lowest entry, a positive best pushes it off the end, while a best of 0 ranks
				// below everyone and leaves the placeholder in place, so the player shows once
				// either way.
				submitLocalScore((string) locaManager.getTextLocalized("localization_194"), PlayerPrefs.GetInt("score_" + lvl), "You", "local");
				currentLevel = lvl;
	}

	public virtual void submitLocalScore(string playerName, int theScore, string pict, string type)
	{
		rank = numberOfScores + 1;
		var sortedScores = new UnityScript.Lang.Array();
		var sortedNames = new UnityScript.Lang.Array();
		var sortedPictures = new UnityScript.Lang.Array();
		var sortedTypes = new UnityScript.Lang.Array();
		var remainingScores = new UnityScript.Lang.Array();
		var remainingNames = new UnityScript.Lang.Array();
		var remainingPictures = new UnityScript.Lang.Array();
		var remainingTypes = new UnityScript.Lang.Array();
		for (var i = 0; i < numberOfScores; i++)
		{
			remainingScores.Push(scores[i]);
			remainingNames.Push(names[i]);
			remainingPictures.Push(picture[i]);
			remainingTypes.Push(typeScore[i]);
		}
		// Selection sort, highest first: each pass takes the largest remaining score, keeping the
		// earlier one on ties because the comparison is strict, and removes it from the remaining
		// lists.
		while (sortedScores.length < numberOfScores)
		{
			var best = 0;
			for (var j = 0; j < remainingScores.length; j++)
			{
				if ((int) remainingScores[j] > (int) remainingScores[best])
				{
					best = j;
				}
			}
			sortedScores.Push(remainingScores[best]);
			sortedNames.Push(remainingNames[best]);
			sortedPictures.Push(remainingPictures[best]);
			sortedTypes.Push(remainingTypes[best]);
			remainingScores.Splice(best, 1, new object[0]);
			remainingNames.Splice(best, 1, new object[0]);
			remainingPictures.Splice(best, 1, new object[0]);
			remainingTypes.Splice(best, 1, new object[0]);
		}
		// Scanning from the bottom up leaves rank at the topmost row whose score is below the new
		// one. With sorted [2000, 1000, 750, 450, 0] and a new score of 800, rows 4, 3 and 2
		// qualify, so rank is 2.
		var row = numberOfScores - 1;
		while (row > -1)
		{
			if ((int) sortedScores[row] < theScore)
			{
				rank = row;
			}
			row--;
		}
		var newScores = new int[numberOfScores];
		var newNames = new string[numberOfScores];
		var newPictures = new string[numberOfScores];
		var newTypes = new string[numberOfScores];
		// Rows above rank keep their entry, rank takes the new one and rows below shift down one,
		// so the last sorted entry falls off; the example gives [2000, 1000, 800, 750, 450].
		row = numberOfScores - 1;
		while (row > -1)
		{
			if (row > rank)
			{
				newScores[row] = (int) sortedScores[row - 1];
				newNames[row] = (string) sortedNames[row - 1];
				newPictures[row] = (string) sortedPictures[row - 1];
				newTypes[row] = (string) sortedTypes[row - 1];
			}
			else if (row == rank)
			{
				newScores[row] = theScore;
				newNames[row] = playerName;
				newPictures[row] = pict;
				newTypes[row] = type;
			}
			else
			{
				newScores[row] = (int) sortedScores[row];
				newNames[row] = (string) sortedNames[row];
				newPictures[row] = (string) sortedPictures[row];
				newTypes[row] = (string) sortedTypes[row];
			}
			row--;
		}
		for (var k = 0; k < numberOfScores; k++)
		{
			names[k] = newNames[k];
			scores[k] = newScores[k];
			picture[k] = newPictures[k];
			typeScore[k] = newTypes[k];
		}
		saveScores();
	}
	
	public virtual void saveScores()
	{
		for (var i = 0; i < numberOfScores; i++)
		{
			PlayerPrefs.SetString("name" + i, names[i]);
			PlayerPrefs.SetInt("score" + i, scores[i]);
			PlayerPrefs.SetString("picture" + i, picture[i]);
			PlayerPrefs.SetString("scoreType" + i, typeScore[i]);
		}
		// The list is redrawn by a coroutine, so rows change after its wait rather than during
		// this call.
		StartCoroutine(buildLocalList(false));
	}

	public virtual void loadScores()
	{
		// Arrays are reallocated on each call, sized by the current numberOfScores.
		names = new string[numberOfScores];
		scores = new int[numberOfScores];
		picture = new string[numberOfScores];
		typeScore = new string[numberOfScores];
		for (var i = 0; i < numberOfScores; i++)
		{
			names[i] = PlayerPrefs.GetString("name" + i);
			scores[i] = PlayerPrefs.GetInt("score" + i);
			picture[i] = PlayerPrefs.GetString("picture" + i);
			typeScore[i] = PlayerPrefs.GetString("scoreType" + i);
		}
		doneSetup = true;
	}

	public virtual IEnumerator buildLocalList(bool b)
	{

		foreach (Transform elem in containerList.transform)
		{
			Destroy(elem.gameObject);
		}
		// Destroy takes effect at the end of the frame, so waiting lets the old rows go before
		// GameObject.Find below looks rows up by name.
		yield return new WaitForFixedUpdate();
		var count = lengthScore;
		var exist = default(bool);
		// With 5 rows and heightPlanche 0.2 the list can scroll 0.8 units.
		lengthScroll = heightPlanche * (count - 1);
		for (var i = 0; i < count; i++)
		{
			var entryName = PlayerPrefs.GetString("name" + i);
			var entryScore = PlayerPrefs.GetInt("score" + i);
			var entryType = PlayerPrefs.GetString("scoreType" + i);
			var pos = new Vector3(0f, -heightPlanche * i, 0f);
			// Only local entries get a texture from bossHeadResized, named by the stored picture;
			// network entries keep null.
			Texture2D pict = null;
			if (entryType == "local")
			{
				pict = (Texture2D) Resources.Load("bossHeadResized/" + PlayerPrefs.GetString("picture" + i), typeof(Texture2D));
			}
			GameObject item;
			// A row of the same name that still exists is reused, and exist then stops its
			// portrait from being recolored, rescaled or retextured.
			if (!GameObject.Find("listItem" + i))
			{
				item = UnityEngine.Object.Instantiate(planche, new Vector3(100f, 100f, 10f), Quaternion.identity);
				item.name = "listItem" + i;
				item.transform.parent = containerList.transform;
				item.transform.localPosition = pos;
			}
			else
			{
				item = GameObject.Find("listItem" + i);
				exist = true;
			}
			foreach (Transform child in item.transform)
			{
				if (child.name == "score")
				{
					((TextMesh) child.gameObject.GetComponent(typeof(TextMesh))).text = mapScript.arrangeNumber(entryScore + string.Empty);
				}
				if (child.name == "nom")
				{
					// For local boss entries the picture name is the boss index; the name shows as
					// "???" until nbBossKilled reaches that index, and boss 0 stays hidden while
					// no boss has been killed.
					if (entryType == "local" && pict.name != "You" && pict.name != "monkeyBase1" && pict.name != "monkeyBase2")
					{
						var idBoss2 = int.Parse(pict.name);
						if (idBoss2 > mapScript.nbBossKilled || (idBoss2 == 0 && mapScript.nbBossKilled == 0))
						{
							((TextMesh) child.gameObject.GetComponent(typeof(TextMesh))).text = "???";
						}
						else
						{
							((TextMesh) child.gameObject.GetComponent(typeof(TextMesh))).text = entryName;
						}
					}
					else
					{
						((TextMesh) child.gameObject.GetComponent(typeof(TextMesh))).text = entryName;
					}
				}
				// Same test as for the name, but locked bosses get a black portrait by zeroing the
				// red, green and blue channels.
				if (!(child.name != "portrait") && !exist)
				{
					if (entryType == "local" && pict.name != "You" && pict.name != "monkeyBase1" && pict.name != "monkeyBase2")
					{
						var idBoss = int.Parse(pict.name);
						if (idBoss > mapScript.nbBossKilled || (idBoss == 0 && mapScript.nbBossKilled == 0))
						{
							var portraitColor = child.GetComponent<Renderer>().material.color;
							portraitColor.b = 0f;
							child.GetComponent<Renderer>().material.color = portraitColor;
							portraitColor = child.GetComponent<Renderer>().material.color;
							portraitColor.g = 0f;
							child.GetComponent<Renderer>().material.color = portraitColor;
							portraitColor = child.GetComponent<Renderer>().material.color;
							portraitColor.r = 0f;
							child.GetComponent<Renderer>().material.color = portraitColor;
						}
					}
					if (entryType == "network")
					{
						// Network portraits shrink to two thirds of their size and receive a null
						// texture.
						child.localScale = child.localScale / 1.5f;
					}
					child.GetComponent<Renderer>().material.mainTexture = pict;
				}
			}
			exist = false;
		}
		// Scrolling is turned on only once every row exists.
		scrollEnable(true);
	}

	public virtual void Update()
	{
		// Input is ignored while the list camera is off.
		if (!myCamera.GetComponent<Camera>().enabled)
		{
			return;
		}
		if (!scrollable)
		{
			magnitude = 0;
			scrolling = false;
		}
		else
		{
			if (Input.GetMouseButtonDown(0))
			{
				var viewportPoint = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
				var ray = myCameraSocial.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
				var hitInfo = default(RaycastHit);
				// A press on btSocial, found by a ray through myCameraSocial, only marks onSocial;
				// any other press strictly inside myCamera's viewport starts a drag.
				if (Physics.Raycast(ray, out hitInfo, 50f) && !onSocial && hitInfo.collider.name == "btSocial")
				{
					onSocial = true;
				}
				else if (!(viewportPoint.x <= 0f) && !(viewportPoint.x >= 1f) && !(viewportPoint.y <= 0f) && !(viewportPoint.y >= 1f))
				{
					Vector3 v = myCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
					var localPosition = containerList.transform.localPosition;
					var vector2 = new Vector3(v.x, v.y - localPosition.y, transform.position.z);
					initScrollY = vector2.y;
					scrolling = true;
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				// A release on btSocial while onSocial is set and the button's alpha is above 0.4
				// only clears onSocial; any other release ends the drag.
				var ray2 = myCameraSocial.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
				var hitInfo2 = default(RaycastHit);
				if (Physics.Raycast(ray2, out hitInfo2, 50f) && onSocial && hitInfo2.collider.name == "btSocial" && btSocial.GetComponent<Renderer>().material.color.a > 0.4f)
				{
					onSocial = false;
				}
				else
				{
					scrolling = false;
				}
			}


			if (scrolling)
			{
				var v2 = myCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
				var transform = base.transform;
				var position = transform.position;
				var position2 = new Vector3(v2.x, v2.y, position.z);
				// SmoothDamp over 0.1 s makes the list trail the finger. It is then clamped
				// between containerListY and lengthScroll + containerListY.
				lissage = Mathf.SmoothDamp(lissage, position2.y - initScrollY, ref zVelocity, 0.1f);
				// With containerListY 1 and lengthScroll 0.8 the list stays within y 1 to 1.8; a
				// value at or below the lower bound is set to that bound.
				if (lissage > lengthScroll + containerListY)
				{
					lissage = lengthScroll + containerListY;
					var clampedPosition = containerList.transform.localPosition;
					clampedPosition.y = lissage;
					containerList.transform.localPosition = clampedPosition;
				}
				else if (!(lissage > containerListY))
				{
					lissage = containerListY;
					var clampedPosition = containerList.transform.localPosition;
					clampedPosition.y = lissage;
					containerList.transform.localPosition = clampedPosition;
				}
				var listPosition = containerList.transform.localPosition;
				listPosition.y = lissage;
				containerList.transform.localPosition = listPosition;
				inDragY = position2.y - initScrollY;
				// A pointer moving from y 1.0 to 0.9 with no sideways motion gives a difference of
				// 0.1, so magnitude = -0.01 * 10 = -0.1.
				var vector2 = new Vector3(posEnd.x, posEnd.y, transform.position.z) - myCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
				if (vector2.y > 0f)
				{
					magnitude = -vector2.sqrMagnitude * 10;
				}
				else
				{
					magnitude = vector2.sqrMagnitude * 10;
				}
				posEnd = myCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
			}
		}
	}

	public virtual string textSplitter(string t)
	{
		// Splitting on ':' and joining the pieces with nothing between them removes every colon,
		// so "a:b:c" becomes "abc". obj starts null, and object-plus-string concatenation treats
		// null as empty.
		var array = t.Split(new [] { ":"[0] });
		object obj = null;
		if (array.Length > 0)
		{
			for (var i = 0; i < array.Length; i++)
			{
				var text = array[i];
				if (i > 0)
				{
					obj = obj + string.Empty + text;
				}
				else
				{
					obj += text;
				}
			}
			return (string) obj;
		}
		return t;
	}

	public virtual void Main()
	{
	}

}
