/// <summary>
/// Plays texture sequences on a GUITexture by elapsed time, like chainBoatAnimation, and adds a
/// mood rule for objects not named boss. setAnimation stores etat as angry after id 1 and cool
/// after id 3 or 4. A request for id 5 becomes id 1 when angry or id 4 when cool. Each setAnimation
/// call also draws a hold time. Once that has passed and the last frame shows, SetSpriteAnimation
/// switches the boss or an angry object to id 1, and others randomly to id 3 or 4.
/// </summary>
[System.Serializable]
public class chainImage : UnityEngine.MonoBehaviour
{
	public int fps = 10;
	public int totalCells;
	private UnityScript.Lang.Array selectedAnimation;
	private float oldTime;
	private int currentIndex;
	public bool loopMode = true;
	public bool invert;
	private UnityEngine.Vector3 scaleOrigine;
	public UnityEngine.Texture[] animation1;
	public UnityEngine.Texture[] animation2;
	public UnityEngine.Texture[] animation3;
	public UnityEngine.Texture[] animation4;
	public UnityEngine.Texture[] animation5;
	public UnityEngine.Texture[] animation6;
	public UnityEngine.Texture[] animation7;
	public UnityEngine.Texture[] animation8;
	public UnityScript.Lang.Array listAnimation = new UnityScript.Lang.Array();
	private int lastId;
	private float randTimer;
	/// <summary>
	/// Mood of a non-boss object, starting as cool; it decides which ids the idle switches pick.
	/// </summary>
	private string etat = "cool";
	public virtual void  Awake()
	{
		listAnimation.Push(animation1);
		listAnimation.Push(animation2);
		listAnimation.Push(animation3);
		listAnimation.Push(animation4);
		listAnimation.Push(animation5);
		listAnimation.Push(animation6);
		listAnimation.Push(animation7);
		listAnimation.Push(animation8);
		selectedAnimation = (UnityScript.Lang.Array) (animation1);
		// setAnimation is not called here, so oldTime and randTimer stay 0 and the first pass over
		// the last frame already triggers a switch.
		totalCells = selectedAnimation.length;
	}
	
	public virtual void  Update()
	{
		SetSpriteAnimation(selectedAnimation, fps);
	}
	
	public virtual void  setFPS( int nb)
	{
		fps = nb;
	}
	
	public virtual void  setAnimation( int id)
	{
		if (id == 1 && this.gameObject.name != "boss") etat = "angry";
		else if ((id == 3 || id == 4) && this.gameObject.name != "boss") etat = "cool";
		else if (id == 5 && this.gameObject.name != "boss")
{
	if (etat == "angry") id = 1;
	else
{
	etat = "cool";
	id = 4;
}
}
		
		lastId = id;
		object animation = listAnimation[id];
		if (!(animation is UnityScript.Lang.Array)) animation = Boo.Lang.Runtime.RuntimeServices.Coerce(animation, typeof(UnityScript.Lang.Array));
		(this.selectedAnimation) = ((UnityScript.Lang.Array) (animation));
		totalCells = selectedAnimation.length;
		oldTime = UnityEngine.Time.time;
		// Random.Range with int bounds excludes the upper one, so the hold is a whole number of
		// seconds from 4 to 14.
		randTimer = UnityEngine.Random.Range(4, 15);
	}
	
	public virtual void  setLoopMode( bool @bool)
	{
		loopMode = @bool;
	}
	
	public virtual void  setInvert( bool @bool)
	{
		invert = @bool;
	}
	
	public virtual void  SetSpriteAnimation( UnityScript.Lang.Array selectedAnimation,  int fps)
	{
		int index = (int) ((UnityEngine.Time.time - oldTime) * fps);
		if (loopMode) index %= totalCells;
		else if(index < totalCells) index %= totalCells;
		else index = totalCells - 1;
		if (index == totalCells - 1 && lastId == 5 && this.gameObject.name != "boss")
{
	int rand = UnityEngine.Random.Range(0, 2);
	UnityEngine.MonoBehaviour.print(("etat = " + etat));
	if (etat == "cool")
{
	if (rand == 0) setAnimation(3);
	else setAnimation(4);
}
	else setAnimation(1);
}
		// Example: randTimer 7, fps 10 and 5 cells in loop mode; the first time the last frame,
		// index 4, shows after 7 seconds is at 7.4 seconds (74 mod 5), so the switch happens
		// there.
		if (index == totalCells - 1 && !(UnityEngine.Time.time - oldTime <= randTimer))
{
	if (this.gameObject.name != "boss")
{
	// An angry object restarts id 1 instead of returning to the cool ids 3 and 4.
	if (lastId != 1)
{
	int rand = UnityEngine.Random.Range(0, 2);
	if (rand == 0) setAnimation(3);
	else setAnimation(4);
}
	else setAnimation(1);
}
	else setAnimation(1);
}
		object frame = selectedAnimation[index];
		if (!(frame is UnityEngine.Texture)) frame = Boo.Lang.Runtime.RuntimeServices.Coerce(frame, typeof(UnityEngine.Texture));
		UnityEngine.Texture display = ((UnityEngine.Texture) (frame));
		// The texture is set on every Update, so any other code that sets this GUITexture's
		// texture is overwritten the next frame.
		this.GetComponent< UnityEngine.GUITexture >().texture = display;
	}
	
	public virtual void  Main()
	{
	}

}
