/*
 * Plays a periodic "breathing" scale effect on a map marker. A random 2–4 s delay is followed by a
 * grow to 110%, an elastic return to the size recorded in Start, and a random 5–10 s pause before
 * the next grow. setStop(true) halts the loop, dims the marker to alpha 0.3 and restores its size.
 * setStop(false) sets alpha 0.5 and restarts the loop if it had been stopped.
 */
using System;

	[Serializable()]
	public class animationPlayMap : UnityEngine.MonoBehaviour
	{
		private int currentId;
		private UnityEngine.Vector3 initSize;
		private bool stopped;

		public animationPlayMap() : base()
		{
			return;
		}

		public virtual System.Collections.IEnumerator Start()
		{
			this.initSize = base.transform.localScale;
			UnityEngine.MonoBehaviour.print(this.initSize);
			yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(2f, 4f));
			this.animation();
		}

		public virtual void setStop(bool b)
		{
			if (b)
			{
				iTween.Stop(base.gameObject);
				iTween.FadeTo(base.gameObject, iTween.Hash(new object[]{"alpha", 0.3f, "easeType", "linear", "time", 0}));
				base.transform.localScale = this.initSize;
				this.currentId = 0;
			}
			else if (this.stopped != b)
			{
				iTween.FadeTo(base.gameObject, iTween.Hash(new object[]{"alpha", 0.5f, "easeType", "linear", "time", 0}));
				// Cleared before calling animation, because animation returns at once while
				// stopped is true.
				this.stopped = b;
				this.animation();
			}
			this.stopped = b;
		}

		public virtual void animation()
		{
			if (this.stopped) return;
			// iTween calls finish by name when this grow ends, which keeps the cycle going.
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]{"x", base.transform.localScale.x * 1.1f, "y", base.transform.localScale.y * 1.1f, "easeType", "easeOutSine", "time", 0.5f, "onComplete", "finish"}));
		}

		public virtual System.Collections.IEnumerator finish()
		{
			if (this.stopped) yield break;
			// currentId is 0 whenever finish runs unstopped, because this branch and setStop both
			// reset it. So each grow is followed by the shrink and the pause.
			this.currentId = this.currentId + 1;
			if (this.currentId == 1)
			{
				iTween.Stop(base.gameObject);
				this.currentId = 0;
				iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]{"x", this.initSize.x, "y", this.initSize.y, "easeType", "easeOutElastic", "time", 1}));
				yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(5f, 10f));
				this.repeat();
			}
		}

		public virtual void repeat()
		{
			this.repeatAnimation();
		}

		public virtual void repeatAnimation()
		{
			this.animation();
		}
		public virtual void Main()
		{
		}
	}
