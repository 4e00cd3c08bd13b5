/*
 * Loads achievement definitions from an XML resource and tracks each one's progress in PlayerPrefs
 * under its codename, where -100 marks a finished achievement. Start waits for localization, then
 * getAllList builds two tables that hold the same entry hashtables, one keyed by codename and one
 * by index string, and loads the saved list of active codenames. The four set methods take an
 * array starting with codename and amount, and they act only on active codenames. When an
 * achievement finishes, they store -100 and queue its codename in tabAchievementDoneInPrevGame.
 * showAchievementDoneInPrevGame and achievementShowed then turn that queue into popups one entry
 * at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class achievementManager : MonoBehaviour
{

    public achievementManager()
    {
        this.arAchievementAwaiting = new UnityScript.Lang.Array();
        this.hashAchievement = new Hashtable();
        this.hashAchievementId = new Hashtable();
        this.hashMission = new Hashtable();
        this.hashMissionId = new Hashtable();
        this.tabAchievementDoneInPrevGame = new UnityScript.Lang.Array();
    }

    public virtual void Awake()
	{
		// Keeps the manager across scene loads, so its tables and popup queue outlive the scene
		// that created it.
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
	}

	public virtual IEnumerator Start()
	{
		if(UnityEngine.GameObject.Find("garlemex"))
			this.isGarlemex = true;

		var obLocaManager = UnityEngine.GameObject.Find("localizationManager");
		// Needs a GameObject named localizationManager in the scene; otherwise obLocaManager is
		// null and the GetComponent call throws.
		this.locaManager = (localizationManager)obLocaManager.GetComponent(typeof(localizationManager));
		var asset = (TextAsset)UnityEngine.Resources.Load("XML/achievements", typeof(TextAsset));
		this.achievementData = asset.text;
		// Waits one frame at a time until localization is loaded, because getAllList localizes
		// every name and text and must not run earlier.
		while(!locaManager.loaded)
		{
			yield return null;
		}
		this.popAchiev = (GameObject)UnityEngine.Resources.Load("prefabs/achievement", typeof(GameObject));
		this.parser = new XMLParser();
		this.getAllList();
	}

	/// <summary>
	/// Shows a popup whose description puts nb between two localized pieces, for example nb 12
	/// gives the first piece, then " 12 ", then the end piece.
	/// </summary>
	public virtual IEnumerator reportLine(int nb)
	{
		
		string title = ((string) this.locaManager.getTextLocalized("localization_5"));
		string firstPart = ((string) this.locaManager.getTextLocalized("localization_6"));
		string endPart = ((string) this.locaManager.getTextLocalized("localization_7"));
		string strDescr = firstPart + " " + nb + " " + endPart;
		
		// Waits while any object named achievement exists; the new popup takes that name, so
		// popups from repeated calls appear one after another instead of together.
		while(UnityEngine.GameObject.Find("achievement"))
			yield return null;
		var achievementPop = UnityEngine.Object.Instantiate(this.popAchiev, new UnityEngine.Vector3(0, 0.15f, 8000), UnityEngine.Quaternion.identity);
		achievementPop.name = "achievement";
		UnityScript.Lang.Array tempParam = new UnityScript.Lang.Array(new object[]{title, strDescr});

		achievementPop.SendMessage("initLongest", tempParam);
	}

	/// <summary>
	/// Reads the item count from the nb attribute and then reads items by index from 0 to nb-1,
	/// localizing each name and text at load time.
	/// </summary>
	public virtual void getAllList()
	{
		var xml = this.parser.Parse(this.achievementData);
		var nbTemp = xml.GetValue("achievements>0>@nb");
		int length = UnityScript.Lang.UnityBuiltins.parseInt(nbTemp);
		this.achievementList_length = length;
		int i;
		for (i = 0; i < length; i++)
		{
			var hashLoc = new Hashtable();
			var codename = xml.GetValue("achievements>0>item>" + i + ">@codename");
			string name = ((string) this.locaManager.getTextLocalized(xml.GetValue("achievements>0>item>" + i + ">@name")));
			var credit = xml.GetValue("achievements>0>item>" + i + ">@credit");
			var propertyValue = xml.GetValue("achievements>0>item>" + i + ">@property_value");
			var oneShot = xml.GetValue("achievements>0>item>" + i + ">@oneshot");
			// textSplitter turns each | in the localized text into a line break.
			var texte = this.textSplitter(((string) this.locaManager.getTextLocalized(xml.GetValue("achievements>0>item>" + i + ">_text"))));
			var img = xml.GetValue("achievements>0>item>" + i + ">@img");
			hashLoc.Add("codeName", codename);
			hashLoc.Add("name", name);
			hashLoc.Add("credit", UnityScript.Lang.UnityBuiltins.parseInt(credit));
			hashLoc.Add("propertyValue", UnityScript.Lang.UnityBuiltins.parseInt(propertyValue));
			hashLoc.Add("oneShot", oneShot);
			hashLoc.Add("img", img);
			hashLoc.Add("texte", texte);
			//checking if achievement is already achieved (a finished one holds -100).
			if(PlayerPrefs.GetInt(codename) >= UnityScript.Lang.UnityBuiltins.parseInt(propertyValue) || PlayerPrefs.GetInt(codename) == -100)
                hashLoc.Add("done", true);
			else
                hashLoc.Add("done", false);
			// The same entry object goes into both tables; Hashtable.Add throws if the codename is
			// already present.
			this.hashAchievement.Add(codename, hashLoc);
			// Index keys are the strings "0", "1" and so on, which other methods rebuild by
			// concatenation.
			this.hashAchievementId.Add(string.Empty + i, hashLoc);
		}
		var activeAchievementTemp = PlayerPrefs.GetString("activeAchievement");
		// The saved list is a comma-separated string of codenames; with nothing saved, GetString
		// returns an empty string and the split yields one empty element.
		this.activeAchievement = (UnityScript.Lang.Array) activeAchievementTemp.Split(new[] {","[0]});
		var firstCodename = (string) this.activeAchievement[0];
		// An empty first element is dropped: the empty string of an unsaved list.
		if(firstCodename.Length < 1)
		    this.activeAchievement.Shift();
		// An empty list triggers selectAchievement, which fills the list from the definitions and
		// saves it.
		if(this.activeAchievement.Count < 1)
		{
            selectAchievement();
		}
	}

	/// <summary>
	/// Counts entries whose saved value has reached their target: target 5 with saved 5 counts, but
	/// saved 4 or -100 does not.
	/// </summary>
	public virtual int checkUnclaimAchievement()
	{
		int nb;
		nb = 0;
		int i;
		for (i = 0; i < this.hashAchievementId.Count; i++)
		{
			object o = this.hashAchievementId[string.Empty + i];
			var localHash = (Hashtable) o;
			var codeName = (string) localHash["codeName"];
			var propValue = Convert.ToString(localHash["propertyValue"]);
			if(PlayerPrefs.GetInt(codeName) >= UnityScript.Lang.UnityBuiltins.parseInt(propValue))
				nb++;
		}
		//limitation de l'affichage √† 99
		if(nb > 99)
		{
            nb = 99;
		}
		return nb;
	}
	
	/// <summary>
	/// Rebuilds the active list and saves it; for example, with no saved list, a at 2 of 5, b
	/// stored as -100 and c at 0 of 3, the saved string becomes a,c.
	/// </summary>
	public virtual void selectAchievement()
	{
		UnityScript.Lang.Array tempActiveAchievement = new UnityScript.Lang.Array();
		int i;
		int activeProgress;
		Hashtable locHash = new Hashtable();
		int propertyValue;
		for (i = 0; i < this.activeAchievement.length; i++)
		{
			activeProgress = PlayerPrefs.GetInt((string) this.activeAchievement[i]);
			locHash = (Hashtable) this.hashAchievement[this.activeAchievement[i]];
			propertyValue = (int) locHash["propertyValue"];
			if(activeProgress == -100)
			{
				this.activeAchievement.Splice(i, 1);
			}
			else
			{
				tempActiveAchievement.Push(this.activeAchievement[i]);
			}
		}
		this.activeAchievement = tempActiveAchievement;
		int achievementCount = this.hashAchievement.Count;
		if(achievementCount > 0)
		{
			int j;
			int count;
			count = 0;
			int savedProgress;
			for (j = 0; j < achievementCount; j++)
			{
				object o3 = this.hashAchievementId[j + string.Empty];
				var localHash2 = (Hashtable) o3;
				var codename = (string) localHash2["codeName"];
				int propertyValue2 = (int) localHash2["propertyValue"];
				savedProgress = PlayerPrefs.GetInt(codename);
				// Only unfinished entries are candidates: saved progress below the target and not
				// the -100 marker.
				if(savedProgress < propertyValue2 && savedProgress != -100)
				{
					int k2;
					bool skipThis;
					skipThis = false;
					// Checks the active list first so that no codename is added twice.
					for (k2 = 0; k2 < this.activeAchievement.length; k2++)
					{
						if(object.Equals(codename, this.activeAchievement[k2]))
						{
							skipThis = true;
						}
					}
					if(!skipThis)
					{
						this.activeAchievement.Push(codename);
						count++;
					}
					if(count == achievementCount)
					{
						break;
					}
				}
			}
		}
		//Sauvegarde du stock d'achievement
		PlayerPrefs.SetString("activeAchievement", this.activeAchievement.Join(","));
	}

	/// <summary>
	/// Expects ar as codename then a boxed int. Progress is never accumulated: a value at or above
	/// the target finishes the achievement at once, and a lower value changes nothing.
	/// </summary>
	public virtual void setAchievementOneShot(UnityScript.Lang.Array ar)
	{
		bool check;
		check = false;
		object o1 = ar[0];
		var codename = (string) o1;
		var progress = 0;
		object o2 = ar[1];
		progress = (int) o2;
		int i;
		for (i = 0; i < this.activeAchievement.length; i++)
		{
			if(object.Equals(codename, this.activeAchievement[i]))
			{
				check = true;
			}
		}
		if(check)
		{
			object o3 = this.hashAchievement[codename];
			var localHash = (Hashtable) o3;
			object o4 = localHash["propertyValue"];
			int propValue = (int) o4;
			int oldProgress = PlayerPrefs.GetInt(codename);
			float purcent;
			purcent = 0f;
			var savedProgress = PlayerPrefs.GetInt(codename);
			// Finishing stores -100 in place of the count and queues the codename for its popup;
			// an entry already at -100 is not queued again.
			if(savedProgress != -100 && progress >= propValue)
			{
				this.tabAchievementDoneInPrevGame.Push(codename);
				PlayerPrefs.SetInt(codename, -100);
			}
		}
	}

	/// <summary>
	/// Adds progress to the saved count. Example with target 10 and saved 7: progress 2 stores 9; a
	/// further 1 makes 10, which is not below the target, so it stores -100 and queues the popup.
	/// </summary>
	public virtual void setAchievementProgress(UnityScript.Lang.Array ar)
	{
		bool check;
		object o1 = ar[0];
		string codename;
		int progress;
		Hashtable localHash;
		object o2;
		int propValue;
		int oldProgress;
		float purcent;
		int savedProgress;
		check = false;
		codename = (string) o1;
		progress = 0;
		object o3 = ar[1];
		progress = (int) o3;
		int i;
		for (i = 0; i < this.activeAchievement.length; i++)
		{
			if(object.Equals(codename, this.activeAchievement[i]))
			{
				check = true;
			}
		}
		if(check)
		{
			object o4 = this.hashAchievement[codename];
			localHash = (Hashtable) o4;
			o2 = localHash["propertyValue"];
			propValue = (int) o2;
			oldProgress = PlayerPrefs.GetInt(codename);
			purcent = 0f;
			savedProgress = PlayerPrefs.GetInt(codename);
			// Skipping -100 entries keeps the marker from being added to as if it were a count.
			if(savedProgress != -100)
			{
				if(oldProgress + progress < propValue)
				{
					oldProgress += progress;
					PlayerPrefs.SetInt(codename, oldProgress);
					purcent = ((100 / propValue) * oldProgress);
				}
				else
				{
					this.tabAchievementDoneInPrevGame.Push(codename);
					PlayerPrefs.SetInt(codename, -100);
				}
			}
		}
	}

	/// <summary>
	/// Follows the rule of setAchievementOneShot, with a string id in ar[2]; on finishing it also
	/// puts that id and the target into _params.
	/// </summary>
	public virtual void setAchievementOneShotGoogle(UnityScript.Lang.Array ar)
	{
		bool check;
		object o1 = ar[0];
		string codename;
		int progress;
		object o2;
		string googleId;
		Hashtable _params;
		Hashtable localHash;
		object o3;
		int propValue;
		int oldProgress;
		float purcent;
		int savedProgress;
		check = false;
		codename = (string) o1;
		progress = 0;
		object o17 = ar[1];
		progress = (int) o17;
		o2 = ar[2];
		googleId = (string) o2;
		_params = new Hashtable();
		int i;
		for (i = 0; i < this.activeAchievement.length; i++)
		{
			if(object.Equals(codename, this.activeAchievement[i]))
			{
				check = true;
			}
		}
		if(check)
		{
			object o4 = this.hashAchievement[codename];
			localHash = (Hashtable) o4;
			o3 = localHash["propertyValue"];
			propValue = (int) o3;
			oldProgress = PlayerPrefs.GetInt(codename);
			purcent = 0f;
			savedProgress = PlayerPrefs.GetInt(codename);
			if(savedProgress != -100 && progress >= propValue)
			{
				this.tabAchievementDoneInPrevGame.Push(codename);
				_params.Add("id", googleId);
				_params.Add("progress", propValue);
				PlayerPrefs.SetInt(codename, -100);

			}
		}
	}

	/// <summary>
	/// Follows the accumulation of setAchievementProgress, with a string id in ar[2].
	/// </summary>
	public virtual void setAchievementProgressGoogle(UnityScript.Lang.Array ar)
	{
		bool check;
		object o1 = ar[0];
		string codename;
		object o2;
		string googleId;
		int progress;
		Hashtable _params;
		Hashtable localHash;
		int propValue;
		int oldProgress;
		float purcent;
		int savedProgress;
		check = false;
		codename = (string) o1;
		o2 = ar[2];
		googleId = (string) o2;
		progress = 0;
		object o17 = ar[1];
		progress = (int) o17;
		_params = new Hashtable();
		int i;
		for (i = 0; i < this.activeAchievement.length; i++)
		{
			if(object.Equals(codename, this.activeAchievement[i]))
			{
				check = true;
			}
		}
		if(check)
		{
			object o3 = this.hashAchievement[codename];
			localHash = (Hashtable) o3;
			propValue = (int) localHash["propertyValue"];
			// Targets above 10000 are counted in thousands: target 50000 becomes 50 and progress
			// 2600 rounds to 3, so the saved count for such entries is in those units.
			if(propValue > 10000)
			{
				propValue /= 1000;
				progress = UnityEngine.Mathf.RoundToInt(progress / 1000f);
			}
			oldProgress = PlayerPrefs.GetInt(codename);
			purcent = 0f;
			savedProgress = PlayerPrefs.GetInt(codename);
			if(savedProgress == -100)
                return;
			if(oldProgress + progress < propValue)
			{
				oldProgress += progress;
				PlayerPrefs.SetInt(codename, oldProgress);
				purcent = ((100 / propValue) * oldProgress);
				_params.Add("id", googleId);
				// _params carries the increment while the achievement is in progress and the whole
				// target once it finishes.
				_params.Add("progress", progress);
			}
			else
			{
				this.tabAchievementDoneInPrevGame.Push(codename);
				_params.Add("id", googleId);
				_params.Add("progress", propValue);
				PlayerPrefs.SetInt(codename, -100);
			}
		}
	}

	/// <summary>
	/// Shows the next queued popup if there is one. With the queue empty, it clears
	/// showingAchievement and, in the scene named map, sends endShowingAchievement to the main
	/// camera. Calling it after each popup drains the queue one popup at a time.
	/// </summary>
	public virtual void achievementShowed()
	{
        if(this.tabAchievementDoneInPrevGame.length > 0)
        {
            bool showing;
			showing = this.showAchievementDoneInPrevGame();
		}
        else
        {
            this.showingAchievement = false;
            if(UnityEngine.Application.loadedLevelName == "map")
            {
                UnityEngine.Camera.main.SendMessage("endShowingAchievement");
            }
        }
	}

	/// <summary>
	/// Shows a popup for the oldest queued codename and removes that codename from the queue.
	/// Returns true after showing, or the current showingAchievement when the queue was empty.
	/// </summary>
	public virtual bool showAchievementDoneInPrevGame()
	{
		if(this.tabAchievementDoneInPrevGame.length > 0)
		{
			this.showingAchievement = true;
            var key = (string) this.tabAchievementDoneInPrevGame[0];
			object oTable = this.hashAchievement[key];
			Hashtable localHash = (Hashtable) oTable;
			var popAchievTemp = UnityEngine.Object.Instantiate(this.popAchiev, new UnityEngine.Vector3(0, 0.16f, 0), UnityEngine.Quaternion.identity);
			var popAchiev = (popupAchievement) popAchievTemp.GetComponent(typeof(popupAchievement));
			print("ACHIEVEMENT DONE " + localHash["name"]);
			// The popup's init runs as a coroutine on this manager and receives the entry's image,
			// name and text along with a reference to the manager.
			this.StartCoroutine(popAchiev.init(string.Empty, ((string) localHash["img"]), string.Empty, string.Empty, ((string) localHash["name"]), ((string) localHash["texte"]), this));
			this.tabAchievementDoneInPrevGame.Shift();
		}
		return this.showingAchievement;
	}

	/// <summary>
	/// Returns the entries of the active codenames under keys "0", "1" and so on, in active-list
	/// order; a codename missing from hashAchievement adds a null value.
	/// </summary>
	public virtual Hashtable getActiveAchievement()
	{
		Hashtable hashActive;
		hashActive = new Hashtable();
		int i;
		for (i = 0; i < this.activeAchievement.length; i++)
		{
			object o1 = this.activeAchievement[i];
			int activeProgress = PlayerPrefs.GetInt((string) o1);
			object o2 = this.hashAchievement[this.activeAchievement[i]];
			var localHash = (Hashtable) o2;
			hashActive.Add(string.Empty + i, localHash);
		}
		return hashActive;
	}

	public virtual int getAchievementList_length()
	{
		return this.achievementList_length;
	}

	/// <summary>
	/// Returns the table keyed by index strings, not the one keyed by codename.
	/// </summary>
	public virtual Hashtable getHashAchievement()
	{
		return this.hashAchievementId;
	}

	/// <summary>
	/// Turns each | into a line break, so "A|B|C" becomes three lines; text without | comes back
	/// unchanged.
	/// </summary>
	public virtual string textSplitter(string t)
	{
		var arrayPart = (UnityScript.Lang.Array) t.Split(new[] {"|"[0]});
		string sentences = null;
		string text;
		if(arrayPart.length > 1)
		{
			int i;
			for (i = 0; i < arrayPart.length; i++)
			{
				object o = arrayPart[i];
				string part = (string) o;
				if(i > 0)
					sentences += "\n" + part;
				else
					sentences += part;
			}
			text = sentences;
		}
		else
		{
			text = t;
		}
		return text;
	}

	public new virtual void Main()
	{
	}

	public string url;

	public bool getDataOnline;

	private localizationManager locaManager;

	private XMLParser parser;

	private string achievementData;

	private bool inAction;

	private UnityScript.Lang.Array arAchievementAwaiting;

	/// <summary>
	/// Maps each codename to its entry: codeName, name, credit, propertyValue (the target),
	/// oneShot, img, texte and done.
	/// </summary>
	private Hashtable hashAchievement;

	private Hashtable hashAchievementId;

	private int achievementList_length;

	/// <summary>
	/// Active codenames, saved as a comma-joined string; the set methods ignore any codename not in
	/// this list.
	/// </summary>
	private UnityScript.Lang.Array activeAchievement;

	private string txtPopupAchievement;

	private Hashtable hashMission;

	private Hashtable hashMissionId;

	private int missiontList_length;

	/// <summary>
	/// Codenames that have finished and are waiting for their popup, oldest first.
	/// </summary>
	public UnityScript.Lang.Array tabAchievementDoneInPrevGame;

	public bool showingAchievement;

	private GameObject popAchiev;

	private bool isGarlemex;
}
