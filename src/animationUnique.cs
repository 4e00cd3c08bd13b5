/*
 * Shows a timed sprite animation on a GUITexture or, when is3D is set, on the renderer's main
 * texture. Update works out the frame from the time elapsed since oldTime. Because setAnimation
 * resets oldTime, calling it restarts a clip from its first cell. Clips are kept in listAnimation,
 * and only animation1 is pushed here, so id 0 is the one selectable clip unless more are added.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class animationUnique : MonoBehaviour {

	public bool is3D;
	public float delay;
	public int fps;
	public int totalCells;
	public float timeBeforeLoop;
	public bool destroyAfterPlay;

	private UnityScript.Lang.Array selectedAnimation;
	private float oldTime;
	private int currentIndex = 0;

	public bool loopMode;
	public bool invert;
	private Vector3 scaleOrigine;

	public Texture[] animation1;
	public Texture[] animation2;
	public Texture[] animation3;
	public Texture[] animation4;
	public Texture[] animation5;
	public Texture[] animation6;
	public Texture[] animation7;
	public Texture[] animation8;
	public Texture[] animation9;
	public Texture[] animation10;
	public UnityScript.Lang.Array listAnimation;

	private int lastId = 0;
	private float randTimer;
	private bool oneShot = false;
	private bool wait;

	public animationUnique() {
		fps = 10;
		loopMode = true;
		listAnimation = new UnityScript.Lang.Array();
	}

	/// <summary>
	/// Selects animation1 before Start, so Update has cells to show even while a start delay is
	/// pending.
	/// </summary>
	public virtual void Awake() {
		listAnimation.Push(animation1);
		selectedAnimation = animation1;
		totalCells = selectedAnimation.length;
	}

	public virtual IEnumerator Start() {
		if (delay > 0) {
			yield return new WaitForSeconds(delay);
			setAnimation(0);
		} else {
			setAnimation(0);
		}
	}

	public virtual void Update() {
		// A new coroutine starts every frame; wait is raised only during the hold before a loop,
		// which stops new starts until the hold ends.
		if (!wait) StartCoroutine(SetSpriteAnimation(selectedAnimation, fps));
	}

	public virtual void setFPS(int nb) {
		fps = nb;
	}

	public virtual void setAnimation(int id) {
		lastId = id;
		var selectedAnimation = listAnimation[id];
		if (!(selectedAnimation is UnityScript.Lang.Array)) selectedAnimation = Boo.Lang.Runtime.RuntimeServices.Coerce(selectedAnimation, typeof(UnityScript.Lang.Array));
		this.selectedAnimation = (UnityScript.Lang.Array) selectedAnimation;
		totalCells = this.selectedAnimation.length;
		oldTime = Time.time;
	}

	public virtual void setLoopMode(bool @bool) {
		loopMode = @bool;
	}

	public virtual void setInvert(bool @bool) {
		// Writes an absolute x scale of 1 or -1, replacing whatever x scale the object had.
		if (@bool) {
			var s = transform.localScale;
			s.x = 1;
			(transform).localScale = s;
		} else {
			var s = transform.localScale;
			s.x = -1;
			(transform).localScale = s;
		}
	}

	public virtual IEnumerator SetSpriteAnimation(UnityScript.Lang.Array selectedAnimation, int fps) {
		// Frame index from elapsed time: with fps 10, 0.35 s after oldTime gives cell 3.
		int index = (int)((Time.time - oldTime) * fps);
		if (loopMode) {
			index %= (totalCells);
			// With 8 cells at fps 10, cell 7 is reached at 0.7 s and then stays shown for
			// timeBeforeLoop seconds. Resetting oldTime afterwards makes the next pass begin at
			// cell 0.
			if (index == ((totalCells) - 1) && timeBeforeLoop > 0) {
				if (!is3D) {
					var cell = selectedAnimation[index];
					if (!(cell is Texture)) cell = Boo.Lang.Runtime.RuntimeServices.Coerce(cell, typeof(Texture));
					GetComponent<GUITexture>().texture = (Texture) cell;
				} else {
					var cell = selectedAnimation[index];
					if (!(cell is Texture)) cell = Boo.Lang.Runtime.RuntimeServices.Coerce(cell, typeof(Texture));
					gameObject.GetComponent<Renderer>().material.mainTexture = (Texture) cell;
				}
				wait = true;
				yield return new WaitForSeconds(timeBeforeLoop);
				oldTime = Time.time;
				index = 0;
				wait = false;
			}
		} else {
			// Without looping, the index clamps to the last cell, which stays shown, and the
			// object is destroyed at that point if destroyAfterPlay is set.
			if (index < totalCells) {
				index %= (totalCells);
			} else {
				index = (totalCells) - 1;
				if (destroyAfterPlay) {
					Destroy(gameObject);
				}
			}
		}
		var t = selectedAnimation[index];
		if (!(t is Texture)) t = Boo.Lang.Runtime.RuntimeServices.Coerce(t, typeof(Texture));
		Texture tex = (Texture) t;
		if (!is3D) {
			GetComponent<GUITexture>().texture = tex;
		} else {
			gameObject.GetComponent<Renderer>().material.mainTexture = tex;
		}
	}
}
