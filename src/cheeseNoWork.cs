/*
 * Shows this object's GUITexture when init is called, then FixedUpdate hides it once timeStay
 * seconds (1.5 by default) have passed since that call.
 */
using UnityEngine;
using System;

[Serializable]
public class cheeseNoWork :  MonoBehaviour {

	private  float timeStay;

	private  float initTime;

	private  bool isVisible;

	public cheeseNoWork()
	{
		timeStay = 1.5f;
	}

	public virtual  void init()
	{
		isVisible = true;
		GetComponent<GUITexture>().enabled = true;
		initTime = Time.time;
	}

	public virtual  void FixedUpdate()
	{
		// The isVisible check makes the hide happen once per init, not on every later step.
		if ( isVisible && Time.time - initTime >= timeStay ) {
			isVisible = false;
			GetComponent<GUITexture>().enabled = false;
		}
	}

	public virtual  void Main()
	{
	}

}
