/*
 * Rocks the object by ping-ponging its x rotation 15 degrees down and back, 5 seconds each way.
 */
using UnityEngine;

[System.Serializable]
public class yoyoOcean : MonoBehaviour {

	private	Vector3 initRotation;

	public	yoyoOcean () {}

	public	virtual void Start() {
		initRotation = transform.localEulerAngles;
		iTween.RotateTo (gameObject, iTween.Hash("x",initRotation.x - 15, "easeType", "EaseInOutSine", "loopType", "pingPong","time", 5));
	}
}
