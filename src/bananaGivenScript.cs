/*
 * Flies a banana sprite to a point and removes it: move sets z to 560, grows it 1.2 times while
 * easing it to v in 0.2 s, then shrinks it and destroys it 0.4 s after the start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bananaGivenScript : MonoBehaviour {

	public bananaGivenScript() {
	}

	public virtual IEnumerator move(Vector3 v) {
		var transform_position = (transform).position;
		transform_position.z = 560;
		(transform).position = transform_position;
		iTween.ScaleTo(gameObject, iTween.Hash("x", ((transform).localScale.x * 1.2f), "y", ((transform).localScale.y * 1.2f), "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(gameObject, iTween.Hash("x", v.x, "y", v.y, "easeType", "easeInBack", "time", 0.2f));
		yield return new WaitForSeconds(0.2f);
		// Scales from the grown size, so a starting scale of 1 ends near 1.2 × 0.3 = 0.36.
		iTween.ScaleTo(gameObject, iTween.Hash("x", ((transform).localScale.x * 0.3f), "y", ((transform).localScale.y * 0.3f), "easeType", "linear", "time", 0.2f));
		yield return new WaitForSeconds(0.2f);
		Destroy(gameObject);
	}
}
