using UnityEngine;
public class checkMusic : UnityEngine.MonoBehaviour
{
    public checkMusic()
    {
    }
    public virtual void Awake()
    {
        // Mutes only when the stored value is 1; the meaning is the reverse of audio_source.
        int NoMusicOnOff = PlayerPrefs.GetInt("music");
        if (NoMusicOnOff == 1)
            GetComponent<AudioSource>().mute = true;
    }
    /// <summary>
    /// The music button's message: mutes or unmutes the music as the setting now says.
    /// </summary>
    public virtual void setSound()
    {
        GetComponent<AudioSource>().mute = PlayerPrefs.GetInt("music") == 1;
    }
    /// <summary>
    /// The game's music player is told to fade out when a level ends or its boss is beaten.
    /// </summary>
    public virtual void fadeSound()
    {
        iTween.AudioTo(gameObject, iTween.Hash("volume", 0, "easeType", "linear", "time", 1));
    }
    public virtual void Main()
    {
    }
}
