/*
 * Shows a "+amount" gain popup: go places it at y 0.5, plays one of three sounds by amount,
 * shrinks it to a hundredth and lets scaleBounce spring it back. After 1.2 s it parks the popup at
 * y 10 with its full scale restored, ready for the next call.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bananaGain : MonoBehaviour {

	public GUIText txt;
	public GUIText ombreTxt;
	public AudioClip[] gainSound;

	private Vector3 initSize;

	public bananaGain() {
	}

	public virtual IEnumerator go(int t) {
		var s = transform.position;
		s.y = 0.5f;
		(transform).position = s;
		// Amounts up to 4 use sound 0, 5 to 15 use sound 1, and 16 or more use sound 2.
		if (t < 5) {
			GetComponent<AudioSource>().PlayOneShot(gainSound[0]);
		} else if (t > 4 && t < 16) {
			GetComponent<AudioSource>().PlayOneShot(gainSound[1]);
		} else if (t > 15) {
			GetComponent<AudioSource>().PlayOneShot(gainSound[2]);
		}
		txt.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("+", t);
		ombreTxt.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("+", t);
		// Must be saved before shrinking, since scaleBounce tweens back to it and the end of go
		// restores it.
		initSize = transform.localScale;
		var s3 = transform.localScale;
		s3.x = transform.localScale.x / 100;
		(transform).localScale = s3;
		var s5 = transform.localScale;
		s5.y = transform.localScale.y / 100;
		(transform).localScale = s5;
		scaleBounce(t);
		yield return new WaitForSeconds(1.2f);
		var s7 = transform.position;
		s7.y = 10;
		(transform).position = s7;
		transform.localScale = initSize;
	}

	public virtual void scaleBounce(int t) {
		iTween.ScaleTo(gameObject, iTween.Hash("x", initSize.x, "y", initSize.y, "easeType", "easeOutElastic", "time", 1));
	}
}
