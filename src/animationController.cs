/*
 * Waits for the length of the assigned clip, tells the main camera through bossAnimationFinish,
 * and moves this object to local x 1000. One second later it destroys its parent GameObject, which
 * takes this object with it.
 */
using System;

	[Serializable()]
	public class animationController : UnityEngine.MonoBehaviour
	{
		public UnityEngine.AnimationClip controllerAnimation;

		public animationController() : base()
		{
			return;
		}

		public virtual System.Collections.IEnumerator Start()
		{
			yield return new UnityEngine.WaitForSeconds(this.controllerAnimation.length);
			UnityEngine.Camera.main.SendMessage("bossAnimationFinish");
			var position = base.transform.localPosition;
			position.x = 1000;
			base.transform.localPosition = position;
			yield return new UnityEngine.WaitForSeconds((float)1);
			UnityEngine.Object.Destroy(base.gameObject.transform.parent.gameObject);
		}
		public virtual void Main()
		{
		}
	}
