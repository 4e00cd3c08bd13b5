/*
 * Sends a banana sprite to a target: move first fits its width to the screen aspect, doubles its
 * size and moves it to v over 0.6 s, shrinks it after 0.3 s, and destroys it at 0.6 s as the move
 * ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bananaGot : MonoBehaviour {

	public float baseAspect;
	public float aspect;

	public bananaGot() {
		baseAspect = 1.5f;
	}

	public virtual void updateSize() {
		aspect = Camera.main.aspect;
		// Width relative to a 1.5 aspect: at 1.5 the ratio is 1; at 16:9 (about 1.78) newWidth is
		// about 118.5, so x becomes about 0.815; at 4:3 x becomes about 1.11.
		var newWidth = (100 / baseAspect) * aspect;
		var newRatio = 1 - ((newWidth - 100) / 100);
		var s = gameObject.transform.localScale;
		s.x = newRatio;
		gameObject.transform.localScale = s;
	}

	public virtual IEnumerator move(Vector3 v) {
		updateSize();
		var transform_position = transform.position;
		transform_position.z = 560;
		(transform).position = transform_position;
		iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x * 2f, "y", transform.localScale.y * 2f, "easeType", "linear", "time", 0.2f));
		iTween.MoveTo(gameObject, iTween.Hash("x", v.x, "y", v.y, "easeType", "linear", "time", 0.6f));
		yield return new WaitForSeconds(0.3f);
		iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x * 0.3f, "y", transform.localScale.y * 0.3f, "easeType", "linear", "time", 0.2f));
		yield return new WaitForSeconds(0.3f);
		Destroy(gameObject);
	}
}
