/*
 * Awake stores the scale and shrinks it to 0.01 so Start can spring x and y back elastically in
 * 0.8 seconds.
 */
using UnityEngine;

[System.Serializable]
public class zoomInElastic : MonoBehaviour {

	private	Vector3 size;

	public	zoomInElastic () {}

	public	virtual void Awake () {
		size = transform.localScale;
		transform.localScale = new Vector3(0.01f,0.01f,0.01f);
	}

	public	virtual void Start () {
		iTween.ScaleTo (gameObject, iTween.Hash("x",size.x,"y",size.y,"easeType", "easeOutElastic", "islocal", true,"time",0.8f));
	}
}
