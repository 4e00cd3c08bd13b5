using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class popupAchievement : MonoBehaviour {

	/// <summary>
	/// An achievement earned in the last game: its image goes on the child "img" (the picture
	/// the achievement list uses), then the popup shows like initLongest and, once it is gone,
	/// the manager is called back to show the next queued one.
	/// </summary>
	public virtual IEnumerator init(string s1, string img, string s2, string s3, string name, string texte, achievementManager manager) {
		foreach (Transform child in transform)
			if (child.name == "img")
				child.GetComponent<GUITexture>().texture = (Texture2D)Resources.Load("new_element_ingame_UI/achievements_export/" + img, typeof(Texture2D));
		yield return StartCoroutine(initLongest(new Array(new object[] { name, texte })));
		manager.achievementShowed();
	}

	/// <summary>
	/// data is [title, description]: they go on the children "nom" and "descr", as in an
	/// achievement row. The popup stays 3 s, then removes itself, so the next one can come.
	/// </summary>
	public virtual IEnumerator initLongest(Array data) {
		foreach (Transform child in transform) {
			if (child.name == "nom")
				child.GetComponent<GUIText>().text = (string)data[0];
			if (child.name == "descr")
				child.GetComponent<GUIText>().text = (string)data[1];
		}
		yield return new WaitForSeconds(3f);
		Destroy(gameObject);
	}
}
