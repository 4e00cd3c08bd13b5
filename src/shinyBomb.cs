/*
 * Plays listAnimation on its GUITexture at timer seconds per frame. With oneShot it destroys
 * itself after one pass; otherwise relaunch starts another pass. With randomMove, each pass begins
 * with a random delay and ends by moving and rescaling the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class shinyBomb : MonoBehaviour
{
	public Texture2D[] listAnimation;
	public float timer;
	
	public bool oneShot;
	public bool randomMove;
	
	private Vector3 initPosition;
	private Vector3 initScale;
	
	public void  Start ()
	{
		initPosition = transform.localPosition;
		initScale = transform.localScale;
		
		StartCoroutine(animation());
	}
	
	public IEnumerator  animation ()
	{
		// The integer Random.Range(0,2) returns 0 or 1, so the delay is zero or one whole second.
		if (randomMove)
			yield return new WaitForSeconds(Random.Range(0,2));
		
		for (int i = 0 ; i < listAnimation.Length ; i ++)
		{
			GetComponent<GUITexture>().texture = listAnimation[i];
			
			yield return new WaitForSeconds(timer);
		}
		
		if (randomMove)
		{	
			// Offsets come from the position saved in Start, so the object stays within 0.25 of
			// its origin instead of drifting; z is forced to 10.
			transform.localPosition = new Vector3(Random.Range(initPosition.x - 0.25f,initPosition.x + 0.25f),Random.Range(initPosition.y - 0.25f,initPosition.y + 0.25f),10);
			// The scale is 60% to 100% of the starting scale, with z set to 0.
			float rand = Random.Range(0.6f,1);
			transform.localScale = new Vector3(initScale.x * rand , initScale.y * rand,0);
		}
		
		if (!oneShot)
			relaunch();
		else
			Destroy(this.gameObject);
	}
	
	public void relaunch(){
		launchYoyo();
	}
		
	public void launchYoyo(){
		// Each pass runs as a fresh coroutine started when the previous one finishes.
		StartCoroutine(animation());
	}
	public void Main() {}
}
