/*
 * Plays a timed intro. The fondu object fades the screen in and out by message, the bzs object
 * slides across, and lastImage is revealed under a fade before the scene hands over to loaderGame.
 * Awake removes any object named music and mutes this scene's audio when the stored music setting
 * is 1.
 */
using System;

	[Serializable()]
	public class story : UnityEngine.MonoBehaviour
	{
		public UnityEngine.GameObject bzs;
		public UnityEngine.GUITexture lastImage;
		public UnityEngine.GameObject fondu;

		public story() : base()
		{
			return;
		}

		public virtual void Awake()
		{
			UnityEngine.GameObject music = UnityEngine.GameObject.Find("music");
			if (music) UnityEngine.Object.Destroy(music);
			int musicSetting = UnityEngine.PlayerPrefs.GetInt("music");
			if (musicSetting == 1) base.GetComponent<UnityEngine.AudioSource>().mute = true;
		}

		public virtual System.Collections.IEnumerator Start()
		{
			this.fondu.SendMessage("fadeOut");
			yield return new UnityEngine.WaitForSeconds((float)1);
			// The 8-second slide starts at 1 s and ends at 9 s. That is also when the timed fade
			// sent at 7 s lasts 2 seconds, and lastImage is switched on.
			iTween.MoveTo(this.bzs, iTween.Hash(new object[]{"x", -1.67f, "easeType", "easeInOutSine", "time", 8}));
			yield return new UnityEngine.WaitForSeconds((float)6);
			this.fondu.SendMessage("fadeInTimed", 2);
			yield return new UnityEngine.WaitForSeconds((float)2);
			this.lastImage.enabled = true;
			this.fondu.SendMessage("fadeOutTimed", 1);
			yield return new UnityEngine.WaitForSeconds((float)4);
			this.fondu.SendMessage("fadeIn", "loaderGame");
		}
		public virtual void Main()
		{
		}
	}
