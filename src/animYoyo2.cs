/*
 * Pulses an object's scale to 110% and back with an iTween ping-pong. yoyo runs the pulse for 4
 * seconds and yoyoLoop runs it until init stops it.
 */
using System;

	[Serializable()]
	public class animYoyo2 : UnityEngine.MonoBehaviour
	{
		private UnityEngine.Vector3 initSize;

		public animYoyo2() : base()
		{
			return;
		}

		public virtual void Start()
		{
			this.initSize = base.transform.localScale;
		}

		public virtual System.Collections.IEnumerator yoyo()
		{
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]{"x", base.transform.localScale.x * 1.1f, "y", base.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.3f}));
			yield return new UnityEngine.WaitForSeconds((float)4);
			// init stops the tween and snaps back to the scale recorded in Start, so the object
			// never stays mid-pulse.
			this.init();
		}

		public virtual void init()
		{
			iTween.Stop(base.gameObject);
			base.transform.localScale = this.initSize;
		}

		public virtual void yoyoLoop()
		{
			// The 110% target comes from the current scale, so calling this mid-pulse grows past
			// the usual size.
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]{"x", base.transform.localScale.x * 1.1f, "y", base.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.3f}));
		}
		public virtual void Main()
		{
		}
	}
