/*
 * Repeats one swim forever: moveLeft tweens x by direction and y up by 0.5, then reInit pauses 5
 * to 8 seconds, snaps back to the Start position and calls moveLeft again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class requin : MonoBehaviour {

	private	Vector3 initPosition;
	public	int direction = -1;

	public	virtual void Start () {
		initPosition = transform.position;
		moveLeft();
	}

	public	virtual void moveLeft () {
		gameObject.SendMessage("setAnimation", 0);
		iTween.MoveTo (gameObject, iTween.Hash("x",transform.position.x + direction,"y",transform.position.y + 0.5f,"easeType", "linear","time",Random.Range(3.0f,5.0f),"oncomplete", "reInit"));
	}

	public	virtual IEnumerator reInit () {
		yield return new WaitForSeconds (Random.Range(5.0f,8.0f));
		transform.position = initPosition;
		moveLeft();
	}
}
