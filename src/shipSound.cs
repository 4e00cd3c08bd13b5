/*
 * Plays soundList[0] for "arrive" and soundList[1] for "leave" as one-shots on the attached
 * AudioSource; any other string plays nothing.
 */
using UnityEngine;

[System.Serializable]
public class shipSound : MonoBehaviour
{
	public AudioClip[] soundList;

	public void  playSound ( string s  )
	{
		switch (s)
		{
			case "arrive":
			GetComponent<AudioSource>().PlayOneShot(soundList[0]);
			break;
			case "leave":
			GetComponent<AudioSource>().PlayOneShot(soundList[1]);
			break;
		};
	}
	public void Main() {}
}
