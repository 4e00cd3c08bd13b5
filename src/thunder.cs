/*
 * Simulates lightning. The background texture fades to alpha 0.4, then flashes dim for an instant
 * while a random thunder clip plays, and this repeats at random intervals. thunderEffect,
 * randThunder and replayThunder pass control to one another in an endless chain. disappear fades
 * both audio sources and the background out, then destroys the wind source object.
 */
using System;

	[Serializable()]
	public class thunder : UnityEngine.MonoBehaviour
	{
		public UnityEngine.AudioClip[] thunderSound;
		public UnityEngine.GUITexture bkg;
		public UnityEngine.AudioSource windSource;

		public thunder() : base()
		{
			return;
		}

		public virtual System.Collections.IEnumerator Start()
		{
			// Integer overload with an exclusive upper bound, so the first flash comes 3 or 4
			// seconds after the background starts fading in.
			float randYield = UnityEngine.Random.Range(3, 5);
			iTween.FadeTo(this.bkg.gameObject, iTween.Hash(new object[]{"alpha", 0.4f, "easeType", "linear", "time", 2}));
			yield return new UnityEngine.WaitForSeconds(randYield);
			this.StartCoroutine(thunderEffect());
		}

		public virtual System.Collections.IEnumerator thunderEffect()
		{
			iTween.FadeTo(this.bkg.gameObject, iTween.Hash(new object[]{"alpha", 0.1f, "easeType", "linear", "time", 0.02f}));
			// The exclusive upper bound keeps the index between 0 and Length - 1.
			int randSound = UnityEngine.Random.Range(0, this.thunderSound.Length);
			base.GetComponent<UnityEngine.AudioSource>().PlayOneShot(this.thunderSound[randSound]);
			yield return new UnityEngine.WaitForSeconds(0.2f);
			// The background recovers to 0.4 over the 0.3 s waited below, so each flash lasts
			// about half a second.
			iTween.FadeTo(this.bkg.gameObject, iTween.Hash(new object[]{"alpha", 0.4f, "easeType", "linear", "time", 0.3f}));
			yield return new UnityEngine.WaitForSeconds(0.3f);
			this.StartCoroutine(randThunder());
		}

		public virtual System.Collections.IEnumerator randThunder()
		{
			// Integer overload again, so each gap is a whole number of seconds from 4 to 9.
			float randYield = UnityEngine.Random.Range(4, 10);
			yield return new UnityEngine.WaitForSeconds(randYield);
			this.replayThunder();
		}

		public virtual void replayThunder()
		{
			this.StartCoroutine(thunderEffect());
		}

		public virtual System.Collections.IEnumerator disappear()
		{
			iTween.AudioTo(this.windSource.gameObject, iTween.Hash(new object[]{"volume", 0, "easeType", "linear", "time", 0.3f}));
			iTween.AudioTo(base.gameObject, iTween.Hash(new object[]{"volume", 0, "easeType", "linear", "time", 0.3f}));
			iTween.FadeTo(this.bkg.gameObject, iTween.Hash(new object[]{"alpha", 0, "easeType", "linear", "time", 1}));
			yield return new UnityEngine.WaitForSeconds((float)1);
			UnityEngine.Object.Destroy(this.windSource.gameObject);
		}
		public virtual void Main()
		{
		}
	}
