/// <summary>
/// Plays a cannon shot from init, a coroutine that other code must start, since init is not a Unity
/// message. The cannon rises to y 0.185, then an explosion spawns just above it at z -2. The cannon
/// jitters toward y 0.08 for 0.2 seconds, gameContainer shakes, the explosion sound plays and a
/// ball spawns; a second later the cannon drops to y -0.1.
/// </summary>
[System.Serializable]
public class canon : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioClip soundExplosion;
	public UnityEngine.GameObject ball;
	public UnityEngine.GameObject explosion;
	private UnityEngine.Vector3 canonScale;
	public virtual System.Collections.IEnumerator  init()
	{
		// Needs an object named gameContainer in the scene for the shake below.
		UnityEngine.GameObject gameContainer = UnityEngine.GameObject.Find("gameContainer");
		canonScale = this.transform.localScale;
		iTween.MoveTo(this.gameObject, iTween.Hash(new object[]{"y", 0.185f, "easeType", "linear", "time", 0.5f}));
		yield return new UnityEngine.WaitForSeconds(0.6f);
		UnityEngine.Object.Instantiate(explosion, new UnityEngine.Vector3(this.transform.position.x, this.transform.position.y + 0.07f, -2), UnityEngine.Quaternion.identity);
		iTween.MoveTo(this.gameObject, iTween.Hash(new object[]{"y", 0.08f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f}));
		yield return new UnityEngine.WaitForSeconds(0.2f);
		iTween.Stop(this.gameObject);
		iTween.ShakePosition(gameContainer, iTween.Hash(new object[]{"x", 0.02f, "y", 0.02f, "easeType", "linear", "islocal", true, "time", 0.5f}));
		this.GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundExplosion);
		UnityEngine.Object.Instantiate(ball, new UnityEngine.Vector3(0, -57, 0), UnityEngine.Quaternion.identity);
		yield return new UnityEngine.WaitForSeconds(1);
		iTween.MoveTo(this.gameObject, iTween.Hash(new object[]{"y", -0.1f, "easeType", "linear", "time", 0.3f}));
	}
	
	public virtual void  Main()
	{
	}

}
