/// <summary>
/// Grows the object to 1.3 times its current scale with an elastic ease over 0.6 seconds, then
/// destroys it 1.4 seconds after Start.
/// </summary>
[System.Serializable]
public class chain : UnityEngine.MonoBehaviour
{
	public virtual System.Collections.IEnumerator  Start()
	{
		iTween.ScaleTo(this.gameObject, iTween.Hash(new object[]{"x", this.transform.localScale.x * 1.3f, "y", this.transform.localScale.y * 1.3f, "easeType", "easeOutElastic", "time", 0.6f}));
		yield return new UnityEngine.WaitForSeconds(1.4f);
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	public virtual void  Main()
	{
	}

}
