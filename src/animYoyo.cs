/*
 * Bobs an object up and down by amplitude in local space, with a 0.5 s linear ping-pong that
 * starts in Awake. init stops the bob and restores the recorded height, and yoyo starts it again.
 */
using System;

	[Serializable()]
	public class animYoyo : UnityEngine.MonoBehaviour
	{
		public float amplitude;
		private float initY;

		public animYoyo() : base()
		{
			return;
		}

		public virtual void Awake()
		{
			this.initY = base.transform.localPosition.y;
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]{"y", base.transform.localPosition.y - this.amplitude, "easeType", "linear", "loopType", "pingPong", "islocal", true, "time", 0.5f}));
		}

		public virtual void init()
		{
			iTween.Stop(base.gameObject);
			var position = base.transform.localPosition;
			position.y = this.initY;
			base.transform.localPosition = position;
		}

		public virtual void yoyo()
		{
			// The target is measured from the current y, so calling init first keeps the bob
			// between initY and initY minus amplitude.
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]{"y", base.transform.localPosition.y - this.amplitude, "easeType", "linear", "loopType", "pingPong", "islocal", true, "time", 0.5f}));
		}
		public virtual void Main()
		{
		}
	}
