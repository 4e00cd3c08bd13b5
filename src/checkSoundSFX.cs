/*
 * Mutes this object's AudioSource in Awake when the saved sfx value is exactly 1; any other value
 * leaves it unchanged.
 */
using System;
using UnityEngine;

[System.Serializable]
public class checkSoundSFX : UnityEngine.MonoBehaviour
{
    public checkSoundSFX()
    {
    }
    public virtual void Awake()
    {
        int NoSoundSfxOnOff = PlayerPrefs.GetInt("sfx");
        if (NoSoundSfxOnOff == 1)
            GetComponent<AudioSource>().mute = true;
    }
    public virtual void Main()
    {
    }
}
