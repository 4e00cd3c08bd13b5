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
    public virtual void Main()
    {
    }
}
