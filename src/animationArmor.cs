/// <summary>
/// Pops a GUITexture in from nothing, holds it, then shrinks it away, notifies the main camera and
/// removes it. Awake records the authored scale, collapses the object to zero size at local y -0.06
/// and tints it white. Start then springs it to local y 0.1 at 1.2 times that scale while fading it
/// to mid grey. After a second it eases down to y -0.379 at 0.6 times that scale.
/// </summary>
[System.Serializable]
public class animationArmor : UnityEngine.MonoBehaviour
{
	private UnityEngine.Vector3 initScale;
	public virtual void  Awake()
	{
		// Read before the zeroing below, because Start scales relative to it; taken afterwards it
		// would give zero targets.
		initScale = this.transform.localScale;
		UnityEngine.Vector3 scale = this.transform.localScale;
		scale.y = 0;
		this.transform.localScale = scale;
		scale = this.transform.localScale;
		scale.x = 0;
		this.transform.localScale = scale;
		UnityEngine.Vector3 position = this.transform.localPosition;
		position.y = -0.06f;
		this.transform.localPosition = position;
		UnityEngine.Color color = this.GetComponent<UnityEngine.GUITexture>().color;
		color.b = 1;
		this.GetComponent<UnityEngine.GUITexture>().color = color;
		color = this.GetComponent<UnityEngine.GUITexture>().color;
		color.g = 1;
		this.GetComponent<UnityEngine.GUITexture>().color = color;
		color = this.GetComponent<UnityEngine.GUITexture>().color;
		color.r = 1;
		this.GetComponent<UnityEngine.GUITexture>().color = color;
	}
	
	public virtual System.Collections.IEnumerator  Start()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash(new object[]{"y", 0.1f, "easeType", "spring", "islocal", true, "time", 0.4f}));
		iTween.ScaleTo(this.gameObject, iTween.Hash(new object[]{"x", initScale.x * 1.2f, "y", initScale.y * 1.2f, "easeType", "spring", "islocal", true, "time", 0.4f}));
		iTween.ColorTo(this.gameObject, iTween.Hash(new object[]{"r", 0.5f, "g", 0.5f, "b", 0.5f, "easeType", "EaseOutSine", "time", 0.3f}));
		yield return new UnityEngine.WaitForSeconds(1);
		iTween.MoveTo(this.gameObject, iTween.Hash(new object[]{"y", -0.379f, "easeType", "EaseOutSine", "islocal", true, "time", 0.3f}));
		iTween.ScaleTo(this.gameObject, iTween.Hash(new object[]{"x", initScale.x * 0.6f, "y", initScale.y * 0.6f, "easeType", "EaseOutSine", "islocal", true, "time", 0.3f}));
		yield return new UnityEngine.WaitForSeconds(0.3f);
		// Sent only after the 0.3 second exit tween has had time to finish, and before the object
		// is destroyed.
		UnityEngine.Camera.main.SendMessage("armorBlast");
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	public virtual void  Main()
	{
	}

}
