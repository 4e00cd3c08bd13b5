/*
 * Rewrites the sfx and music preferences from a boolean and asks the current scene's audio objects
 * to reapply them. false stores 1, which the setSound receivers treat as muted, and true stores 0,
 * which makes them audible.
 */
using System;
using UnityEngine;

[Serializable]
public class soundControl : MonoBehaviour
{
	public virtual void cutSound(bool b)
	{
		if (!b)
		{
			PlayerPrefs.SetInt("sfx", 1);
			PlayerPrefs.SetInt("music", 1);
			// DontRequireReceiver lets objects without a setSound handler ignore the message
			// instead of logging an error.
			gameObject.SendMessage("setSound", SendMessageOptions.DontRequireReceiver);
			// The receiver depends on the loaded scene. In game, scrollPause gets setAutomatically
			// with the flag broadcast to its children, and musicGame is used when scrollPause is
			// absent. options broadcasts to menu2, storyPanel and storyEnd use musicGame, map uses
			// musicPlayer, and any other scene uses an object named music.
			if (Application.loadedLevelName == "game" || Application.loadedLevelName == "storyPanel" || Application.loadedLevelName == "storyEnd" || Application.loadedLevelName == "options")
			{
				if (Application.loadedLevelName == "game")
				{
					GameObject scrollPause = GameObject.Find("scrollPause");
					if (scrollPause != null)
					{
						// The flag itself is forwarded here, not the stored 0/1, so children get
						// the same value passed to cutSound.
						scrollPause.BroadcastMessage("setAutomatically", b, SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						GameObject.Find("musicGame").SendMessage("setSound", SendMessageOptions.DontRequireReceiver);
					}
				}
				else if (Application.loadedLevelName == "options")
				{
					GameObject.Find("menu2").BroadcastMessage("setAutomatically", b, SendMessageOptions.DontRequireReceiver);
				}
				else if (Application.loadedLevelName == "storyPanel")
				{
					GameObject.Find("musicGame").SendMessage("setSound", SendMessageOptions.DontRequireReceiver);
				}
				else if (Application.loadedLevelName == "storyEnd")
				{
					GameObject.Find("musicGame").SendMessage("setSound", SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (Application.loadedLevelName == "map")
			{
				GameObject.Find("musicPlayer").SendMessage("setSound", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				GameObject.Find("music").SendMessage("setSound", SendMessageOptions.DontRequireReceiver);
			}
			print("CASQUE ENLEVE");
		}
		else
		{
			// This branch mirrors the one above, with the opposite preference values. The
			// preferences are stored before the receivers are messaged, so setSound reads the new
			// value.
			PlayerPrefs.SetInt("sfx", 0);
			PlayerPrefs.SetInt("music", 0);
			print("CASQUE BRANCHE");
			gameObject.SendMessage("setSound", SendMessageOptions.DontRequireReceiver);
			if (Application.loadedLevelName == "game" || Application.loadedLevelName == "storyPanel" || Application.loadedLevelName == "storyEnd" || Application.loadedLevelName == "options")
			{
				if (Application.loadedLevelName == "game")
				{
					GameObject scrollPause = GameObject.Find("scrollPause");
					if (scrollPause != null)
					{
						scrollPause.BroadcastMessage("setAutomatically", b, SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						GameObject.Find("musicGame").SendMessage("setSound", SendMessageOptions.DontRequireReceiver);
					}
				}
				else if (Application.loadedLevelName == "options")
				{
					GameObject.Find("menu2").BroadcastMessage("setAutomatically", b, SendMessageOptions.DontRequireReceiver);
				}
				else if (Application.loadedLevelName == "storyPanel")
				{
					GameObject.Find("musicGame").SendMessage("setSound", SendMessageOptions.DontRequireReceiver);
				}
				else if (Application.loadedLevelName == "storyEnd")
				{
					GameObject.Find("musicGame").SendMessage("setSound", SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (Application.loadedLevelName == "map")
			{
				GameObject.Find("musicPlayer").SendMessage("setSound", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				GameObject.Find("music").SendMessage("setSound", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
