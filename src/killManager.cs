/*
 * Start runs as a coroutine: it destroys three objects found by name, waits half a second, then
 * loads the initManager scene.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class killManager :  MonoBehaviour {

	public killManager()
	{
	}

	public virtual  IEnumerator Start()
	{
		Destroy( GameObject.Find( "localizationManager" ) );
		Destroy( GameObject.Find( "achievementManager" ) );
		Destroy( GameObject.Find( "parameterManager" ) );
		yield return new WaitForSeconds( 0.5f );
    	Application.LoadLevel("initManager");	
	}

	public virtual  void Main()
	{
	}

}
