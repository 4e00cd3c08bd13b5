/*
 * Waits half a second, then starts asynchronously loading the scene named in where.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class yieldAndLoad : MonoBehaviour {

	private AsyncOperation async;
	public string where;
	
	public virtual IEnumerator Start () {
		yield return new WaitForSeconds(0.5f);
		async = Application.LoadLevelAsync(where);
	}
}
