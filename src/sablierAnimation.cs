/*
 * Plays frame-by-frame texture animations on a GUITexture. Awake fills listAnimation in order, so
 * index 0 is animation1 and index 1 is animation2, and then starts index 1. Each Update picks a
 * frame from the time elapsed since setAnimation reset oldTime. In loop mode, while on the last
 * frame, a random roll may switch once to index 0, with better odds as turns run out, and the next
 * last frame switches back to index 1.
 */
using UnityEngine;

[System.Serializable]
public class sablierAnimation : MonoBehaviour
{
	private mapGenerator generatorScript;
	
	public int fps = 10;
	public int totalCells ;
	/// <summary>
	/// The frame array currently playing; totalCells mirrors its length.
	/// </summary>
	private UnityScript.Lang.Array selectedAnimation;
	
	private float oldTime;
	
	private int currentIndex = 0;
	
	public bool loopMode = true;
	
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
	
	public UnityScript.Lang.Array listAnimation = new UnityScript.Lang.Array();
	
	private int lastId;
	
	private float randTimer;
	
	private bool oneShot;
	
	
	public void  Awake ()
	{
		generatorScript = (mapGenerator)Camera.main.gameObject.GetComponent(typeof(mapGenerator));
		
		listAnimation.Push(animation1);
		listAnimation.Push(animation2);
		listAnimation.Push(animation3);
		listAnimation.Push(animation4);
		listAnimation.Push(animation5);
		listAnimation.Push(animation6);
		listAnimation.Push(animation7);
		listAnimation.Push(animation8);
		listAnimation.Push(animation9);
		listAnimation.Push(animation10);
		
		// Only a placeholder: setAnimation(1) below replaces it with animation2.
		selectedAnimation = (UnityScript.Lang.Array)(System.Array)animation1;
		totalCells = selectedAnimation.length;
		
		setAnimation(1);
	}
	
	public void  Update ()
	{
		SetSpriteAnimation( selectedAnimation , fps );   
	}
	
	public void  setFPS ( int nb  )
	{
		fps = nb;
	}

	public void  setAnimation (int id)
	{
		lastId = id;
		
		// The id is a zero-based index into listAnimation, so only 0 to 9 are valid.
		selectedAnimation = (UnityScript.Lang.Array)(System.Array)listAnimation[id];
		totalCells = selectedAnimation.length;
		
		// Resetting oldTime makes the new animation start at frame 0.
		oldTime = Time.time;
	}
	
	public void  setLoopMode ( bool Bool  )
	{
		loopMode = Bool;
	}
	
	public void  setInvert ( bool Bool  )
	{
		if (Bool)
		{
			// The x scale is set to exactly 1 or -1, discarding any other x scale the object had.
			Vector3 scale = transform.localScale;
			scale.x = 1;
			transform.localScale = scale;
		}
		else 
		{
			Vector3 scale = transform.localScale;
			scale.x = -1;
			transform.localScale = scale;
		}
	}
	
	public void  SetSpriteAnimation ( UnityScript.Lang.Array selectedAnimation , int fps  )
	{
		// Example: 0.75 s elapsed at 10 fps gives index 7.
		int index = (int)((Time.time - oldTime) * fps);

		if (loopMode)
		{
			index %= totalCells;

			// Runs on every Update that falls on the last frame, so the roll can happen several
			// times per cycle.
			if (index == totalCells - 1 )
			{
				if (!oneShot)
				{
					int rand = default(int);
					// The odds are 1 in N, with N at 50, 25, 12 or 5. Outside survival N depends
					// on totalTurn; in survival it depends on the turns left. If no branch
					// matches, such as a negative count, rand stays 0 and the switch is certain.
					if (generatorScript.typeLevel != "survival")
					{
					    if (generatorScript.totalTurn > 2)
						    rand = Random.Range(0,50);
						else if (generatorScript.totalTurn == 2)
						    rand = Random.Range(0,25);
					    else if (generatorScript.totalTurn == 1)
						    rand = Random.Range(0,12);
					    else if (generatorScript.totalTurn == 0)
						    rand = Random.Range(0,5);
					}
					else 
					{
						if (generatorScript.totalTurnToSurvive - generatorScript.turn > 3)
							rand = Random.Range(0,50);
						else if (generatorScript.totalTurnToSurvive - generatorScript.turn == 3)
							rand = Random.Range(0,25);
						else if (generatorScript.totalTurnToSurvive - generatorScript.turn ==2)
							rand = Random.Range(0,12);
						else if (generatorScript.totalTurnToSurvive - generatorScript.turn == 1)
							rand = Random.Range(0,5);
					}

					if (rand == 0)
					{
						setAnimation(0);
						oneShot = true;
					}
				}
				else
				{
					setAnimation(1);
					oneShot = false;
				}
			}
		}
		else
		{
			// Without looping the last frame holds; the modulo changes nothing here because index
			// is already below totalCells.
			if (index < totalCells)
			{
				index %= totalCells;
			}
			else
			{
				index = totalCells - 1;
			}
		}
			
		// Frames must be Texture instances; anything else yields null.
		var img = selectedAnimation[index] as Texture;
		GetComponent<GUITexture>().texture = img;
	}
	public void Main() {}
}
