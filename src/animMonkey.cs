/*
 * Plays a monkey's flip-book animations on its GUITexture: a named clip shows each texture of its
 * array for speed seconds, and most clips then settle on the first angry frame as the resting
 * pose. Start plays the happy clip once. The eat clip sets the shared loop flag, so when it ends
 * the coroutine starts a fresh copy of itself through replay. Playing init clears that flag, so a
 * running eat cycle stops restarting after its current pass.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class animMonkey : MonoBehaviour {

	public Texture2D[] listAngry;
	public Texture2D[] listEat;
	public Texture2D[] listHappy;
	public Texture2D[] listNargue;

	/// <summary>
	/// Seconds each frame stays shown; at 0.07 a 10-frame clip lasts 0.7 s.
	/// </summary>
	public float speed;
	private bool loop;
	private bool playing;

	public animMonkey() {
		speed = 0.07f;
	}

	public virtual void Start() {
		StartCoroutine(playAnimation("happy"));
	}

	public virtual IEnumerator playAnimation(string s) {
		int i;
		switch (s) {
			case "angry":
				playing = true;
				for (i = 0; i < listAngry.Length; i++) {
					GetComponent<GUITexture>().texture = listAngry[i];
					yield return new WaitForSeconds(speed);
				}
				break;
			case "angry2":
				playing = true;
				for (i = 0; i < listAngry.Length; i++) {
					GetComponent<GUITexture>().texture = listAngry[i];
					yield return new WaitForSeconds(speed);
				}
				yield return new WaitForSeconds(0.3f);
				GetComponent<GUITexture>().texture = listAngry[0];
				break;
			case "eat":
				playing = true;
				loop = true;
				for (i = 0; i < listEat.Length; i++) {
					GetComponent<GUITexture>().texture = listEat[i];
					yield return new WaitForSeconds(speed);
				}
				break;
			case "happy":
				playing = true;
				for (i = 0; i < listHappy.Length; i++) {
					GetComponent<GUITexture>().texture = listHappy[i];
					yield return new WaitForSeconds(speed);
				}
				GetComponent<GUITexture>().texture = listAngry[0];
				break;
			case "nargue":
				playing = true;
				for (i = 0; i < listNargue.Length; i++) {
					GetComponent<GUITexture>().texture = listNargue[i];
					yield return new WaitForSeconds(speed);
				}
				yield return new WaitForSeconds(0.3f);
				GetComponent<GUITexture>().texture = listAngry[0];
				break;
			case "init":
				GetComponent<GUITexture>().texture = listAngry[0];
				loop = false;
				break;
		}
		// Checked only after the clip has finished, so an init played meanwhile ends the eat chain
		// at this point.
		if (loop) {
			replay(s);
		}
		playing = false;
	}

	public virtual void replay(string s) {
		replayAnimation(s);
	}

	public virtual void replayAnimation(string s) {
		StartCoroutine(playAnimation(s));
	}
}
