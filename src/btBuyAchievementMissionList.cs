/*
 * A pressable button on an achievement list. The list sets it up through init, myName and
 * myParent, and Update ignores input until myParent has run. A press on the button stops the list
 * from scrolling and arms the button; a release on it plays a short pulse. Input is ignored while
 * the button is animating, while its texture is hidden, or while the parent shows a popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class btBuyAchievementMissionList : MonoBehaviour
{
	
	public btBuyAchievementMissionList()
	{
	}

	public virtual void init(int p)
	{
		cam = UnityEngine.GameObject.Find("CameraAchievement");
		price = p;
		return;
	}

	public virtual void myName(object p)
	{
		nom = (string)p;
		return;
	}

	public virtual void myParent(object p)
	{
		parentSc = (achievementList)p;
		initDone = true;
		return;
	}

	public virtual void Update()
	{
		Vector3 vector;
		Vector3 vector2;
		Vector3 vector3;
		if( ! this.inAnimation && this.GetComponent<GUITexture>().enabled && this.initDone && ! this.parentSc.popupHere )
		{
			if( Input.GetMouseButtonDown(0) )
			{
				// Converts the mouse position to a viewport point of CameraAchievement and then
				// scales it back to screen pixels for HitTest; viewport (0.5, 0.5) on a 1024x768
				// screen gives (512, 384).
				vector = this.cam.GetComponent<Camera>().ScreenToViewportPoint( Input.mousePosition );
				vector2 = new Vector3(vector.x * Screen.width, vector.y * Screen.height, this.transform.position.z);
				if( this.GetComponent<GUITexture>().HitTest( vector2 ) && ! this.onSkip )
				{
					this.parentSc.scrollEnable( false );
					this.onSkip = true;
				}
			}
			else
			{
				if( Input.GetMouseButtonUp(0) )
				{
					vector3 = this.cam.GetComponent<Camera>().ScreenToViewportPoint( Input.mousePosition );
					vector = new Vector3(vector3.x * Screen.width, vector3.y * Screen.height, this.transform.position.z);
					if( this.GetComponent<GUITexture>().HitTest( vector ) && this.onSkip )
					{
						this.StartCoroutine(this.buttonAnimation( this.gameObject ));
						this.onSkip = false;
					}
					else
					{
						// A release off the button, or without a matching press, gives scrolling
						// back to the list and cancels the press.
						this.parentSc.scrollEnable( true );
						this.onSkip = false;
					}
				}
			}
		}
		return;
	}

	/// <summary>
	/// Ping-pongs the scale to 110% over 0.08 seconds each way, then after one full cycle of 0.16
	/// seconds stops the tween and restores the saved scale. inAnimation blocks presses while this
	/// runs.
	/// </summary>
	public virtual IEnumerator buttonAnimation(GameObject ob)
	{
		Vector3 obScale = ob.transform.localScale;
		this.inAnimation = true;
		iTween.ScaleTo(ob, iTween.Hash(new object[]{"x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.08f}));
		yield return new WaitForSeconds(0.16f);
		iTween.Stop(ob);
		ob.transform.localScale = obScale;
		this.inAnimation = false;
	}

	public new virtual void Main()
	{
	}

	public int price;

	public achievementList parentSc;

	private bool inAnimation;

	private bool onSkip;

	private bool initDone;

	private GameObject cam;

	private string nom;
}
