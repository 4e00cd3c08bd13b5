/// <summary>
/// Each frame, destroys this object once its GUITexture covers the screen point at the ship's x,
/// read as a fraction of screen width, and 80 percent of screen height.
/// </summary>
[System.Serializable]
public class boatHit : UnityEngine.MonoBehaviour
{
	private UnityEngine.GameObject hitBoat;
	public virtual void  Awake()
	{
		hitBoat = UnityEngine.GameObject.Find("ship");
	}
	
	public virtual void  Update()
	{
		if (this.GetComponent< UnityEngine.GUITexture >().HitTest(new UnityEngine.Vector2(hitBoat.transform.position.x * UnityEngine.Screen.width, 0.8f * UnityEngine.Screen.height)))
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
	
	public virtual void  Main()
	{
	}

}
