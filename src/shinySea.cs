/*
 * Loops a fade between the current alpha and a random target while visible, and on leaving view
 * stops it and sets alpha back to 1.
 */
using UnityEngine;

[System.Serializable]
public class shinySea : MonoBehaviour {

	private	bool visible = false;

	public	shinySea () {}

	public	virtual void Awake () {}

	public	virtual void OnBecameVisible () {
		float time = Random.Range(3.0f, 5.0f);
		float alpha = Random.Range(0.0f, 1.0f);

		iTween.FadeTo (gameObject, iTween.Hash("alpha",alpha,"easeType", "easeInOutSine", "loopType", "pingPong","time", time));
	}

	public	virtual void OnBecameInvisible () {
		iTween.Stop(gameObject);
		// A zero time applies the alpha at once.
		iTween.FadeTo (gameObject, iTween.Hash("alpha",1,"easeType", "easeInOutSine","time", 0));
	}
}
