/*
 * Plays a one-off exit for an object carrying nuage: initLeave, run as a coroutine, removes the
 * nuage component, slides by xx and yy while fading to zero over time seconds, then restores the
 * Awake scale and position, alpha 0.8 and a fresh nuage.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class nuageLeave : MonoBehaviour {

	public	float xx = 0.0f;
	public	float yy = 0.0f;
	public	float time = 0.0f;

	private	Vector3 initSize;
	private	Vector3 initPos;

	public	nuageLeave () {}


	public	virtual void Awake() { 
		initSize = transform.localScale; 
		initPos = transform.localPosition; 
	}
	
	
	public	virtual IEnumerator initLeave () {
		// The restore uses the transform recorded in Awake, not the one a pulse or drift left.
		Vector3	initSize = this.initSize; 
		Vector3	initPos = this.initPos; 

		nuage	sc = (nuage)gameObject.GetComponent(typeof(nuage));
		Destroy(sc);

		iTween.Stop(gameObject);
		iTween.MoveTo (gameObject, iTween.Hash("x",initPos.x + xx, "y",initPos.y + yy,  "easeType", "easeInOutSine", "islocal", true,"time",time));
		iTween.FadeTo (gameObject, iTween.Hash("alpha",0,"easeType", "linear","time",time));

		// The extra 0.2 seconds lets both tweens end before the reset.
		yield return new WaitForSeconds(time+0.2f);

		transform.localScale = initSize;
		transform.localPosition = initPos;

		iTween.FadeTo (gameObject, iTween.Hash("alpha",0.8f,"easeType", "linear","time",0));
		gameObject.AddComponent(typeof(nuage));
	}
}
