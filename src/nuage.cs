/*
 * Makes a visible object drift and pulse with looping iTween scale and move tweens, restarting
 * them with fresh random timings each time it becomes visible and stopping them when it leaves
 * view.
 */
using UnityEngine;

[System.Serializable]
public class nuage : MonoBehaviour {

	private	bool visible = false;
	private	Vector3 initSize;
	private	Texture2D myTexture;

	public	nuage () {}

	public	virtual void Awake () {
		initSize = transform.localScale;
		myTexture = (Texture2D)GetComponent<Renderer>().material.mainTexture;
	}

	public	virtual void OnBecameVisible () {
		float scaleTime = Random.Range(3.0f, 5.0f);
		float time = Random.Range(3.0f, 5.0f);
		float amount = Random.Range(0.05f, 0.11f);

		iTween.ScaleTo (gameObject, iTween.Hash("x",transform.localScale.x * 0.95f, "y",transform.localScale.y * 0.9f, "easeType", "easeInOutSine", "loopType", "pingPong","time", scaleTime));
		iTween.MoveTo (gameObject, iTween.Hash("x",transform.position.x + amount,"easeType", "easeInOutSine", "loopType", "pingPong","time", time));
	}

	public	virtual void OnBecameInvisible () {
		iTween.Stop(gameObject);
		// Stopping freezes a pulse mid-way, so the scale from Awake is restored.
		transform.localScale = initSize;
	}

}
