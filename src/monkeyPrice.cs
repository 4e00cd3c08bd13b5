/*
 * Shows the price p on this object's GUIText and on its ombre shadow, then destroys the object
 * after half a second, either rising 0.15 first when the flag is true or turning matRed when it is
 * false.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class monkeyPrice : MonoBehaviour
{
	public Material matRed;

	public GUIText ombre;

	public virtual System.Collections.IEnumerator init(int p, bool @bool)
	{
		GetComponent<GUIText>().text = RuntimeServices.op_Addition(string.Empty, p);
		ombre.text = RuntimeServices.op_Addition(string.Empty, p);
		if (@bool)
		{
			iTween.MoveTo(gameObject, iTween.Hash("y", transform.position.y + 0.15f, "easeType", "easeOutSine", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			GetComponent<GUIText>().material = matRed;
			yield return new WaitForSeconds(0.5f);
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
