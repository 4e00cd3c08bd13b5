/*
 * forceSize narrows the camera's viewport width as the main camera's aspect grows past baseAspect
 * and centres the viewport horizontally.
 */
using System;
using UnityEngine;

[Serializable]
public class cameraSizeAchievement : MonoBehaviour
{
	
	public cameraSizeAchievement()
	{
		this.baseAspect = 1.5f;
		this.rHeight = 0.7f;
		this.rWidth = 0.75f;
	}

	public virtual void Start()
	{
	}

	public virtual void forceSize()
	{
		this.aspect = UnityEngine.Camera.main.aspect;
		// At aspect 1.5, zoom is 100, the width stays 0.75 and posX is 0.125; at aspect 16/9, zoom
		// is about 118.5, the width about 0.565 and posX about 0.218.
		float zoom = 100 / this.baseAspect * this.aspect;
		float newWidth = this.rWidth -  (zoom-100)/100;
		this.posX = (1-newWidth)/2;
		this.GetComponent<Camera>().rect = new Rect(this.posX, this.posY, newWidth, this.rHeight);
	}

	public new virtual void Main()
	{
	}

	private float aspect;

	public float baseAspect;

	public float rHeight;

	public float rWidth;

	public float posX;

	public float posY;
}
