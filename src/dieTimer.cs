/*
 * Destroys its own game object dieTime seconds after it starts.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class dieTimer : MonoBehaviour 
{
	public float dieTime;
	
	
	public IEnumerator Start()
	{
		yield return new WaitForSeconds(dieTime);
		Destroy(this.gameObject);
	}
    
}
