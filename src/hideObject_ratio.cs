/*
 * Disables this object's GUITexture on wake when the main camera's aspect (width/height) is below
 * 0.6.
 */
using UnityEngine;
using System;

[Serializable]
public class hideObject_ratio :  MonoBehaviour {

	public hideObject_ratio()
	{
	}

	public virtual  void Awake()
	{
		var ratio = Camera.main.aspect;
		if ( ratio < 0.6f ) {
			gameObject.GetComponent<GUITexture>().enabled = false;
		}
	}

	public virtual  void Main()
	{
	}

}
