/*
 * Makes a GUIText label pop in. Start hides the text and its shadow text and scales the label to
 * three times its size. init plays the attached audio, fades the label in over 0.2 s and bounces
 * it down, then destroys it after 3 seconds.
 */
using System;

	[Serializable()]
	public class startInit : UnityEngine.MonoBehaviour
	{
		public UnityEngine.GUIText ombre;

		public startInit() : base()
		{
			return;
		}

		public virtual void Start()
		{
			var textColor = base.GetComponent<UnityEngine.GUIText>().material.color;
			textColor.a = 0F;
			base.GetComponent<UnityEngine.GUIText>().material.color = textColor;
			var shadowColor = this.ombre.material.color;
			shadowColor.a = 0F;
			this.ombre.material.color = shadowColor;
			base.transform.localScale = new UnityEngine.Vector3(base.transform.localScale.x * 3, base.transform.localScale.y * 3, (float)0);
		}

		public virtual System.Collections.IEnumerator init()
		{
			base.GetComponent<UnityEngine.AudioSource>().Play();
			iTween.FadeTo(base.gameObject, iTween.Hash(new object[]{"alpha", 1, "easeType", "linear", "time", 0.2f}));
			// From the tripled size, dividing by 3.2 ends at 3/3.2 ≈ 0.94 of the original scale.
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]{"x", base.transform.localScale.x / 3.2f, "y", base.transform.localScale.y / 3.2f, "easeType", "easeOutBounce", "time", 0.8f}));
			yield return new UnityEngine.WaitForSeconds((float)3);
			UnityEngine.Object.Destroy(base.gameObject);
		}
		public virtual void Main()
		{
		}
	}
