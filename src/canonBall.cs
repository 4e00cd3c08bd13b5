/// <summary>
/// Flies a newly spawned ball to local (29, 70) while growing it to scale 1.5 over 0.4 seconds. It
/// then spawns smallExplosion at (0.71, 0.84, 10) and destroys the ball.
/// </summary>
[System.Serializable]
public class canonBall : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject smallExplosion;
	public virtual System.Collections.IEnumerator  Start()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash(new object[]{"x", 29, "y", 70, "easeType", "linear", "islocal", true, "time", 0.4f}));
		iTween.ScaleTo(this.gameObject, iTween.Hash(new object[]{"x", 1.5f, "y", 1.5f, "easeType", "linear", "time", 0.4f}));
		// Matches the 0.4 second tweens, so the explosion appears as the flight ends.
		yield return new UnityEngine.WaitForSeconds(0.4f);
		UnityEngine.Object.Instantiate(smallExplosion, new UnityEngine.Vector3(0.71f, 0.84f, (float) (10)), UnityEngine.Quaternion.identity);
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	public virtual void  Main()
	{
	}

}
