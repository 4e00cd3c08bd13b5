/*
 * Drives one board piece drawn as a GUITexture. whoIam, nextCoord, setNeeded and setBonus give it
 * its identity. setMyObject starts a loop: yieldFunction waits 1 to 29 seconds, and if the piece
 * is opaque enough, shiny spawns a sparkle child and repeats. The highlight tweens are undone by
 * init using the scale from Start. die and transformInBanana rename and untag the object before
 * animating it away.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class elementScript : MonoBehaviour 
{
	//size of the element
	private Vector3 initSize;
	/// <summary>
	/// Suffix of the sparkle prefab loaded from "prefabs/shiny_" + myObject.
	/// </summary>
	private string myObject;
	public string myColor;
	public string myType;
	public int idColor;
	public int idType;
	public int nextX;
	public int nextY;
	public int bananaNeeded;

	private GameObject uiBanana;
	
	public int bonusPower;
	public GameObject multiplier;
	public Texture2D bananaTex;
	
	/// <summary>
	/// Set by setNeeded; when true, fadeMe(false) leaves the alpha alone.
	/// </summary>
	private bool isMonkey = false;

	public void Awake()
	{
		this.uiBanana = GameObject.Find("banana_ui");
	}
	
	public void setNeeded(int n)
	{
		Destroy(this.multiplier);
		this.isMonkey = true;
		this.bananaNeeded = n;
	}
	
	public void setBonus(int n)
	{
		this.bonusPower = n;
	}

	/// <summary>
	/// Expects the colour name, the type name, then the colour id and the type id as ints; other
	/// element types make the casts throw.
	/// </summary>
	public void whoIam(UnityScript.Lang.Array ar)
	{
		this.myColor = (string)ar[0];
		this.myType = (string)ar[1];
		this.idColor = (int)ar[2];
		this.idType = (int)ar[3];
	}
	
	public void nextCoord(UnityScript.Lang.Array ar)
	{
		this.nextX = (int)ar[0];
		this.nextY = (int)ar[1];
	}
	
	public UnityScript.Lang.Array getID()		//rajouté pour le mapGenerator
	{
		// Returns [idColor, idType] as boxed ints.
		UnityScript.Lang.Array ret = new UnityScript.Lang.Array(new object[] { this.idColor, this.idType });
	
		return ret;
	}
	
	public void setMyObject(string s)
	{
		this.myObject = s;
		StartCoroutine(yieldFunction());
	}

	public IEnumerator yieldFunction()
	{
		// The int overload of Random.Range excludes the maximum, so the wait is 1 to 29 seconds.
		yield return new WaitForSeconds(Random.Range(1,30));
		// Faded pieces (alpha 0.3) get no sparkle, and the loop ends until replayShiny is called
		// again.
		if (GetComponent<GUITexture>().color.a > 0.4f)
			StartCoroutine(shiny());	
	}

	public IEnumerator shiny()
	{
		//instantiate
		Vector3 pos = transform.position;
		pos.z += 1;
		// Parented below, so destroyShiny's broadcast reaches it and transformInBanana's child
		// loop removes it.
		GameObject s = Instantiate((GameObject)Resources.Load("prefabs/shiny_"+myObject, typeof(GameObject)), pos, Quaternion.identity);
		//set parent
		s.transform.parent = transform;
		//wait for 1 second then replay
		yield return new WaitForSeconds(1);
		// The 1-second wait plus the next random wait spaces sparkles 2 to 30 seconds apart.
		replayShiny();
	}
	
	public void destroyShiny()
	{
		// Sends destroyMe to this object and all its children; DontRequireReceiver avoids errors
		// where no script handles it.
		gameObject.BroadcastMessage("destroyMe", SendMessageOptions.DontRequireReceiver);
	}
	
	public void replayShiny()
	{
		StartCoroutine(yieldFunction());
	}

	public void Start() 
	{
		initSize = transform.localScale;
	}
	
	public void move(float f)
	{
		iTween.MoveTo(gameObject, iTween.Hash("y",f,"easeType","linear","islocal",true, "time",0.1f));
	}
	
	public void yoyo()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x",transform.localScale.x*1.2f,"y", transform.localScale.y*1.2f,"easeType","linear", "loopType","pingPong", "time",0.3f));
	}

	public void yoyoAlpha()
	{
		Color c = GetComponent<GUITexture>().color;
		// 0.3 is below the 0.4 sparkle threshold, so the shiny loop stops at its next check.
		c.a = 0.3f;
		GetComponent<GUITexture>().color = c;
		
		iTween.ScaleTo(gameObject, iTween.Hash("x",transform.localScale.x*1.2f,"y", transform.localScale.y*1.2f,"easeType","linear", "loopType","pingPong", "time",0.3f));
	}
	
	public void fadeMe(bool b)
	{
		if (b)
			iTween.FadeTo(gameObject, iTween.Hash("alpha",0.3f,"easeType","linear", "includechildren", false, "time",0.3f));
		else
		{
			if (!this.isMonkey)
			{
				// Only raises alpha from below 0.4 up to 0.5, which re-enables sparkles; brighter
				// pieces keep their alpha.
				if (GetComponent<GUITexture>().color.a < 0.4f)
				{
					Color c = GetComponent<GUITexture>().color;
					c.a = 0.5f;
					GetComponent<GUITexture>().color = c;	
				}
			}
		}
	}
	
	public void init()
	{
		iTween.Stop(gameObject);
		transform.localScale = initSize;
	}
	
	public IEnumerator die()
	{		
		// Renamed and untagged first, so name or tag lookups skip the dying piece during its
		// animation.
		this.name = "die";
		gameObject.tag = "Untagged";
		
		// Grows to 130% in 0.1s, then shrinks to zero; the 0.2s wait lets the shrink finish before
		// Destroy.
		iTween.ScaleTo(gameObject, iTween.Hash("x",transform.localScale.x*1.3f,"y", transform.localScale.y*1.3f,"easeType","linear", "time",0.1f));
		yield return new WaitForSeconds(0.1f);
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0,"y", 0,"easeType","linear", "time",0.1f));
		yield return new WaitForSeconds(0.2f);
		Destroy(gameObject);
	}
	
	public IEnumerator transformInBanana(string tex)
	{
		this.name = "die";
		gameObject.tag = "Untagged";
		
		// Removes the sparkle and multiplier children before the piece turns into a banana.
		foreach (Transform ob in gameObject.transform)
        {
            Destroy(ob.gameObject);
        }
		
		Vector3 n = transform.position;
		n.z = 560;
		transform.position = n;
		
		//banana texture	
		GetComponent<GUITexture>().texture = bananaTex;
		
		
		iTween.ScaleTo(gameObject, iTween.Hash("x",transform.localScale.x*1.5f,"y", transform.localScale.y*1.5f,"easeType","linear", "time",0.2f));
		// Flies to the banana_ui object found in Awake while growing to 150%.
		iTween.MoveTo(gameObject, iTween.Hash("x",uiBanana.transform.position.x,"y", uiBanana.transform.position.y,"easeType","easeInBack", "time",0.4f));
		yield return new WaitForSeconds(0.2f);
		// Starts from the grown scale, so it returns roughly to the original size by the time the
		// move ends.
		iTween.ScaleTo(gameObject, iTween.Hash("x",transform.localScale.x/1.5f,"y", transform.localScale.y/1.5f,"easeType","linear", "time",0.2f));
		yield return new WaitForSeconds(0.4f);
		
		StartCoroutine(die());
	}
    
}
