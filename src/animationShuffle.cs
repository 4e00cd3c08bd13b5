/// <summary>
/// Springs the object to world x 0.5, waits 1.2 seconds, springs it to x -0.5, then destroys it 0.7
/// seconds later.
/// </summary>
[System.Serializable]
public class animationShuffle : UnityEngine.MonoBehaviour
{
	public virtual System.Collections.IEnumerator  Start()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash(new object[]{"x", 0.5f, "easeType", "spring", "time", 0.5f}));
		yield return new UnityEngine.WaitForSeconds(1.2f);
		iTween.MoveTo(this.gameObject, iTween.Hash(new object[]{"x", -0.5f, "easeType", "spring", "time", 0.5f}));
		yield return new UnityEngine.WaitForSeconds(0.7f);
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	public virtual void  Main()
	{
	}

}
