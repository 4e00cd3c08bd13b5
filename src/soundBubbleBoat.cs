/*
 * Plays sonsBulle[id] on the object's AudioSource, cutting off whatever clip it was playing.
 */
using UnityEngine;

[System.Serializable]
public class soundBubbleBoat : MonoBehaviour {

	public	AudioClip[] sonsBulle;

	public	soundBubbleBoat () {}

	public	virtual void playSound( int id) {
		GetComponent<AudioSource>().clip = sonsBulle[id];
		GetComponent<AudioSource>().Play();
	}
}
