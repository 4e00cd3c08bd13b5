/// <summary>
/// Drives a GUITexture as an eight-frame flipbook and, separately, as a short scale pulse. yoyo
/// clears the stop flag and starts animation, which shows listAnimation[0] to [7] for 0.05 seconds
/// each. It then restarts itself through relaunch and launchYoyo, so each 0.4 second cycle repeats
/// until stopAnimation sets the flag. yoyo2 pulses the scale to 1.1 times in ping-pong for four
/// seconds; init then restores the scale Start recorded.
/// </summary>
[System.Serializable]
public class bananaUI : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture2D[] listAnimation;
	private bool boolAnimation;
	private UnityEngine.Vector3 initSize;
	public virtual void  yoyo()
	{
		boolAnimation = false;
		StartCoroutine(animation());
	}
	
	public virtual System.Collections.IEnumerator  animation()
	{
		// The flag is read only when a cycle begins, so a cycle already running shows all eight
		// frames before the loop ends.
		if (!boolAnimation)
		{
			// listAnimation needs at least eight textures; with fewer, the indexing throws partway
			// through a cycle.
			this.GetComponent<UnityEngine.GUITexture>().texture = listAnimation[0];
			yield return new UnityEngine.WaitForSeconds(0.05f);
			this.GetComponent<UnityEngine.GUITexture>().texture = listAnimation[1];
			yield return new UnityEngine.WaitForSeconds(0.05f);
			this.GetComponent<UnityEngine.GUITexture>().texture = listAnimation[2];
			yield return new UnityEngine.WaitForSeconds(0.05f);
			this.GetComponent<UnityEngine.GUITexture>().texture = listAnimation[3];
			yield return new UnityEngine.WaitForSeconds(0.05f);
			this.GetComponent<UnityEngine.GUITexture>().texture = listAnimation[4];
			yield return new UnityEngine.WaitForSeconds(0.05f);
			this.GetComponent<UnityEngine.GUITexture>().texture = listAnimation[5];
			yield return new UnityEngine.WaitForSeconds(0.05f);
			this.GetComponent<UnityEngine.GUITexture>().texture = listAnimation[6];
			yield return new UnityEngine.WaitForSeconds(0.05f);
			this.GetComponent<UnityEngine.GUITexture>().texture = listAnimation[7];
			yield return new UnityEngine.WaitForSeconds(0.05f);
			relaunch();
		}
	}
	
	public virtual void  relaunch()
	{
		launchYoyo();
	}
	
	public virtual void  launchYoyo()
	{
		StartCoroutine(animation());
	}
	
	public virtual void  stopAnimation()
	{
		boolAnimation = true;
		this.GetComponent<UnityEngine.GUITexture>().texture = listAnimation[0];
	}
	
	public virtual void  Start()
	{
		initSize = this.transform.localScale;
	}
	
	public virtual System.Collections.IEnumerator  yoyo2()
	{
		iTween.ScaleTo(this.gameObject, iTween.Hash(new object[]{"x", this.transform.localScale.x * 1.1f, "y", this.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.3f}));
		yield return new UnityEngine.WaitForSeconds(4);
		init();
	}
	
	public virtual void  init()
	{
		// Stops every iTween on this object, which also ends the ping-pong loop that would
		// otherwise run forever.
		iTween.Stop(this.gameObject);
		this.transform.localScale = initSize;
	}
	
	public virtual void  Main()
	{
	}

}
