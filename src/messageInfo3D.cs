using UnityEngine;
using System.Collections;

[System.Serializable]
public class messageInfo3D : MonoBehaviour {

	private Vector3 initSize;

	public virtual void Start() {
		initSize = transform.localScale;
	}

	/// <summary>
	/// Shows the chain message t ("good" to "ahoy"; id is its tier, 0 to 3, which already picked
	/// the text): it pops in from three times its size, bounces down, and is cleared after 1.2 s
	/// unless a newer message has replaced it. The object stays in the scene for the next chain.
	/// </summary>
	public virtual IEnumerator init(string t, int id) {
		TextMesh txt = (TextMesh)GetComponent(typeof(TextMesh));
		txt.text = t;
		transform.localScale = new Vector3(initSize.x * 3, initSize.y * 3, initSize.z);
		iTween.ScaleTo(gameObject, iTween.Hash("x", initSize.x, "y", initSize.y, "easeType", "easeOutBounce", "time", 0.8f));
		yield return new WaitForSeconds(1.2f);
		if (txt.text == t)
			txt.text = "";
	}
}
