/*
 * yoyo makes the object pulse in scale, and init stops that pulse and restores the scale captured
 * in Start.
 */
using UnityEngine;

[System.Serializable]
public class doublon : MonoBehaviour 
{
	private Vector3 size;

	public void Start () 
	{
		 this.size = transform.localScale;
	}
 
	public void yoyo()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x",transform.localScale.x*1.2f,"y", transform.localScale.y*1.2f,"easeType","linear", "loopType","pingPong", "time",0.15f));
	}
	
	public void init()
	{
		iTween.Stop(gameObject);
		transform.localScale = size;
	}
    
}
