/*
 * Keeps this object across scene loads if garlemexVersion is set, else destroys it.
 */
using UnityEngine;

[System.Serializable]
public class garlemexVers : MonoBehaviour {

	public bool garlemexVersion;
	
	public virtual void Awake(){
		
		if(garlemexVersion){
			DontDestroyOnLoad(gameObject);
		}else{
			Destroy(gameObject);
		}
	}
}
