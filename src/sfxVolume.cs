/*
 * The AudioSource volume comes from the "sfx" preference: 0 means audible at volume (0.5 by
 * default), and any other value mutes it. setSound can be called again to reapply the setting.
 */
using System;
using UnityEngine;

[Serializable]
public class sfxVolume : MonoBehaviour
{
	public float volume;

	public bool playAtStart;

	public sfxVolume()
	{
		volume = 0.5f;
	}

	public virtual void Awake()
	{
		setSound();
	}

	public virtual void Start()
	{
		if (playAtStart)
		{
			GetComponent<AudioSource>().Play();
		}
	}

	public virtual void setSound()
	{
		if (PlayerPrefs.GetInt("sfx") == 0)
		{
			GetComponent<AudioSource>().volume = volume;
		}
		else
		{
			GetComponent<AudioSource>().volume = 0f;
		}
	}
}
