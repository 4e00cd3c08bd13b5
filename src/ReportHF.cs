using UnityEngine;

[System.Serializable]
public class ReportHF : MonoBehaviour {

	public UnityScript.Lang.Array currentAchieviementDone;
	private localizationManager locaManager;
	private parameterManager paramManager;

	public ReportHF() {
		currentAchieviementDone = new UnityScript.Lang.Array();
	}

	public virtual void Start() {
		paramManager = (parameterManager)GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));
		locaManager = (localizationManager)GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));
	}

	/// <summary>
	/// Reports only while the PlayerPrefs flag for the id is below 1; popAchievement sets it to 1,
	/// so an id is reported once.
	/// </summary>
	public virtual void ReportProgress(string achievementId, double progress) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// On iPhone nothing is queued or reported until the local user is authenticated.
			if (Social.localUser.authenticated && PlayerPrefs.GetInt(achievementId) < 1) {
				currentAchieviementDone.Push(achievementId);
				popAchievement();
				Social.ReportProgress(achievementId, progress, HandleProgressReported);
			}
		} else if (PlayerPrefs.GetInt(achievementId) < 1) {
			currentAchieviementDone.Push(achievementId);
			popAchievement();
		}
	}

	public virtual void HandleProgressReported(bool b) {
	}

	/// <summary>
	/// Shows the achievement just reported in the achievement pop-up, with its name and text from
	/// the game's text, and saves it as done (1, as the stats grid reads it), so it is reported once.
	/// </summary>
	public virtual void popAchievement() {
		string id = (string)currentAchieviementDone.Shift();
		PlayerPrefs.SetInt(id, 1);
		XMLNode text = new XMLParser().Parse(locaManager.localizationData);
		string path = "allText>0>achievements>0>" + id + ">0>";
		GameObject pop = (GameObject)Instantiate(Resources.Load("prefabs/achievement", typeof(GameObject)), new Vector3(0, 0.16f, 0), Quaternion.identity);
		popupAchievement popup = pop.GetComponent<popupAchievement>();
		popup.StartCoroutine(popup.initLongest(new UnityScript.Lang.Array(new object[] { text.GetValue(path + "@name"), textSplitter(text.GetValue(path + "_text")) })));
	}

	/// <summary>
	/// Turns '|' separators into newlines, e.g. "a|b|c" becomes "a\nb\nc"; text without '|' is
	/// returned unchanged.
	/// </summary>
	public virtual string textSplitter(string t) {
		string[] parts = t.Split('|');
		string result = null;
		if (parts.Length > 1) {
			for (int c = 0; c < parts.Length; c++) {
				string d = parts[c];
				if (c > 0) {
					result += "\n" + d;
				} else {
					result += d;
				}
			}
			return result;
		}
		return t;
	}
}
