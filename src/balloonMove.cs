/*
 * Picks a random texture and rise speed, then lifts the parent object by that speed every frame,
 * so the rate depends on frame rate, and destroys the parent once it passes y 1.4.
 */
using UnityEngine;

[System.Serializable]
public class balloonMove : MonoBehaviour {

	public Texture2D[] listTexture;

	private float speed;

	public balloonMove() {
	}

	public virtual void Start() {
		int r = Random.Range(0, listTexture.Length);
		GetComponent<GUITexture>().texture = listTexture[r];
		speed = Random.Range(0.008f, 0.015f);
	}

	public virtual void Update() {
		var s = (transform.parent).gameObject.transform.position;
		s.y = (transform.parent).gameObject.transform.position.y + speed;
		(transform.parent).gameObject.transform.position = s;
		if ((transform.parent).gameObject.transform.position.y > 1.4f) {
			Destroy((transform.parent).gameObject);
		}
	}
}
