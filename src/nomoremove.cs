/*
 * Shows a message that fades in while shrinking from triple size into place with a bounce, then
 * destroys itself after three seconds. The GUIText on this object and the ombre text both start
 * fully transparent and get the same string.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class nomoremove : MonoBehaviour
{
	public GUIText ombre;

	public virtual IEnumerator init(string t)
	{
		Color textColor = GetComponent<GUIText>().material.color;
		textColor.a = 0f;
		GetComponent<GUIText>().material.color = textColor;
		Color shadowColor = ombre.material.color;
		shadowColor.a = 0f;
		ombre.material.color = shadowColor;
		// The z scale is forced to 0 here, whatever it was before.
		transform.localScale = new Vector3(transform.localScale.x * 3f, transform.localScale.y * 3f, 0f);
		GetComponent<GUIText>().text = t;
		ombre.text = t;
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "easeType", "linear", "time", 0.2f));
		// The target is the tripled scale divided by five, so it settles at 0.6 of the starting
		// scale: for example, 1 becomes 3, then bounces to 0.6.
		iTween.ScaleTo(gameObject, iTween.Hash("x", transform.localScale.x / 5f, "y", transform.localScale.y / 5f, "easeType", "easeOutBounce", "time", 0.8f));
		yield return new WaitForSeconds(3f);
		UnityEngine.Object.Destroy(gameObject);
	}
}
