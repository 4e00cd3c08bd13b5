/*
 * Turns a GUITexture into a tappable achievement icon. A press and a release that both land on the
 * icon play a short shrink pulse, then send the icon's id and texture to the main camera's
 * setDescription handler. Input is ignored until setID gives a non-negative id, and while the main
 * camera's myStats reports popHere.
 */
using System;

	[Serializable()]
	public class achievementDescription : UnityEngine.MonoBehaviour
	{
		private int id;
		private bool onIt;
		/// <summary>
		/// Stays true for the whole of buttonAnimation, so a press during the pulse is not counted.
		/// </summary>
		private bool inAnimation;
		private UnityEngine.Vector3 initSizeItem;
		private myStats scStat;

		public achievementDescription() : base()
		{
			this.id = -1;
			return;
		}

		public virtual void Start()
		{
			this.scStat = (myStats)UnityEngine.Camera.main.GetComponent(typeof(myStats));
			this.initSizeItem = base.transform.localScale;
		}

		public virtual void setID(int s)
		{
			this.id = s;
		}

		public virtual void Update()
		{
			// A release only fires when onIt shows that the press began on this icon. Any other
			// release clears onIt.
			if (this.id > (-1))
				if (UnityEngine.Input.GetMouseButtonDown(0) && !(this.scStat.popHere))
				{
					if (base.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && !(this.onIt) && !(this.inAnimation)) this.onIt = true;
				}
				else if (UnityEngine.Input.GetMouseButtonUp(0) && !(this.scStat.popHere) && base.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && (this.onIt))
				{
					StartCoroutine(buttonAnimation());
					this.onIt = false;
				}
				else if (UnityEngine.Input.GetMouseButtonUp(0)) this.onIt = false;
		}

		public virtual System.Collections.IEnumerator buttonAnimation()
		{
			this.inAnimation = true;
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]{"x", base.transform.localScale.x * 0.8f, "y", base.transform.localScale.y * 0.8f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f}));
			// Shrinking to 80% takes 0.1 s and ping-pong brings it back in another 0.1 s, so this
			// wait covers one full pulse before the scale is forced back.
			yield return new UnityEngine.WaitForSeconds(0.2f);
			iTween.Stop(base.gameObject);
			base.transform.localScale = this.initSizeItem;
			UnityScript.Lang.Array arData = new UnityScript.Lang.Array(new object[]{this.id, base.GetComponent<UnityEngine.GUITexture>().texture});
			UnityEngine.Camera.main.SendMessage("setDescription", arData);
			this.inAnimation = false;
		}
		public virtual void Main()
		{
		}
	}
