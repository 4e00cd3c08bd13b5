/*
 * Plays an elastic grow to 1.4 times the original scale, once in Start and again on each
 * scaleBounce call.
 */
using System;

	[Serializable()]
	public class tapScreenAnimation : UnityEngine.MonoBehaviour
	{
		private UnityEngine.Vector3 initSize;

		public tapScreenAnimation() : base()
		{
			return;
		}

		public virtual void Start()
		{
			this.initSize = base.transform.localScale;
			this.scaleBounce();
		}

		public virtual void scaleBounce()
		{
			// Resetting first keeps repeated calls at 1 → 1.4 instead of 1.4 → 1.96.
			base.transform.localScale = this.initSize;
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]{"x", base.transform.localScale.x * 1.4f, "y", base.transform.localScale.y * 1.4f, "easeType", "easeOutElastic", "time", 0.4f}));
		}
		public virtual void Main()
		{
		}
	}
