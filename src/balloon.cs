/*
 * Awake divides the x and y scale by one shared random value from 1 to 2, keeping the balloon's
 * proportions, and Start then makes its width pulse 0.03 wider and back every 0.2 s.
 */
using UnityEngine;

[System.Serializable]
public class balloon : MonoBehaviour {

	public balloon() {
	}

	public virtual void Awake() {
		float val = Random.Range(1.0f, 2.0f);
		var s = transform.localScale;
		s.x = transform.localScale.x / val;
		(transform).localScale = s;
		var s2 = transform.localScale;
		s2.y = transform.localScale.y / val;
		(transform).localScale = s2;
	}

	public virtual void Start() {
		iTween.ScaleTo(gameObject, iTween.Hash("x", ((transform).localScale.x + 0.03f), "easeType", "easeInOutSine", "loopType", "pingPong", "time", 0.2f));
	}
}
