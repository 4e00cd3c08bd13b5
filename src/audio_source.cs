/*
 * Applies the saved sound settings to a list of effect sources and to the scene's music source:
 * Start finds the music source, then sound switches each one on or off from PlayerPrefs.
 */
using System;
using UnityEngine;

[System.Serializable]
public class audio_source : UnityEngine.MonoBehaviour
{
    public UnityEngine.AudioSource[] listSFXsource;
    UnityEngine.AudioSource musicSource;
    public audio_source()
    {
    }
    public virtual void Start()
    {
        // The scene named game keeps its music on an object called musicGame; every other scene
        // uses one called music.
        if (Application.loadedLevelName != "game")
            musicSource = (UnityEngine.AudioSource)GameObject.Find("music").GetComponent(typeof(UnityEngine.AudioSource));
        else
            musicSource = (UnityEngine.AudioSource)GameObject.Find("musicGame").GetComponent(typeof(UnityEngine.AudioSource));
        sound();
    }
    public virtual void sound()
    {
        // Only a stored 1 turns a channel on; a missing key reads as 0, so that channel is
        // disabled.
        int sfxOnOff = PlayerPrefs.GetInt("sfx");
        int musicOnOff = PlayerPrefs.GetInt("music");
        int i = 0;
        for (; i < listSFXsource.Length; i++)
            if (sfxOnOff == 1)
                listSFXsource[i].enabled = true;
            else
                listSFXsource[i].enabled = false;
        // The music step is skipped when no music source was found or it has been destroyed.
        if (musicSource)
            if (musicOnOff == 1)
                musicSource.enabled = true;
            else
                musicSource.enabled = false;
    }
    public virtual void Main()
    {
    }
}
