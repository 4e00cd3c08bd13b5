/// <summary>
/// Plays one of eight texture sequences on a GUITexture, picking each frame from elapsed time.
/// Awake pushes animation1 to animation8 into listAnimation, so ids 0 to 7 select them, and
/// setAnimation(0) starts the first. Each frame, Update has SetSpriteAnimation show the texture
/// matching the time since the last setAnimation call. setFPS changes the speed, and setLoopMode
/// chooses whether a finished sequence repeats or holds its last frame.
/// </summary>
[System.Serializable]
public class chainBoatAnimation : UnityEngine.MonoBehaviour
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
		totalCells = selectedAnimation.length;
		// Resets oldTime so the first sequence starts at frame 0 rather than at a frame based on
		// time since launch.
		setAnimation(0);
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
		lastId = id;
		object animation = listAnimation[id];
		if (!(animation is UnityScript.Lang.Array)) animation = Boo.Lang.Runtime.RuntimeServices.Coerce(animation, typeof(UnityScript.Lang.Array));
		(this.selectedAnimation) = ((UnityScript.Lang.Array) (animation));
		totalCells = selectedAnimation.length;
		// Restarting the clock makes every newly selected sequence begin at its first frame.
		oldTime = UnityEngine.Time.time;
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
		// Example: fps 10 and 0.75 seconds since setAnimation give index 7; with 6 cells, loop
		// mode shows frame 1, otherwise the index clamps to the last frame, 5.
		int index = (int) ((UnityEngine.Time.time - oldTime) * fps);
		// An empty sequence makes totalCells 0, and in loop mode this modulo then throws a
		// divide-by-zero error.
		if (loopMode) index %= totalCells;
		else if(index < totalCells) index %= totalCells;
		else index = totalCells - 1;
		object frame = selectedAnimation[index];
		if (!(frame is UnityEngine.Texture)) frame = Boo.Lang.Runtime.RuntimeServices.Coerce(frame, typeof(UnityEngine.Texture));
		UnityEngine.Texture display = ((UnityEngine.Texture) (frame));
		this.GetComponent< UnityEngine.GUITexture >().texture = display;
	}
	
	public virtual void  Main()
	{
	}

}
