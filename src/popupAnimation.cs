/*
 * Awake stores the designed scale and starts the object at initSize with random jitter. Start
 * waits for delay, then squashes the object over half of animTime; when that tween completes,
 * animationDone springs it elastically back to the stored scale and 0.4 seconds later sends show
 * to its parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class popupAnimation : MonoBehaviour
{
	
	public popupAnimation()
	{
		this.visibleAtStart = true;
	}

	public virtual void Awake()
	{
		this.size = this.transform.localScale;
		this.transform.localScale = new UnityEngine.Vector3( this.initSize + UnityEngine.Random.Range(-0.5f, 0.5f), this.initSize + UnityEngine.Random.Range(-0.5f, 0.5f), 1);
		return;
	}

	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(this.delay);
		// Dividing x by a random factor from 1.2 to 2 squashes each popup differently; iTween
		// calls animationDone by name when this tween completes.
		iTween.ScaleTo(this.gameObject, iTween.Hash(new object[]{"x", this.size.x / UnityEngine.Random.Range(1.2f, 2f), "y", this.size.y / 1.2f, "easeType", "linear", "islocal", true, "time", this.animTime / 2, "oncomplete", "animationDone"}));
	}

	public virtual IEnumerator animationDone()
	{
		iTween.ScaleTo(this.gameObject, iTween.Hash(new object[]{"x", this.size.x, "y", this.size.y, "easeType", "easeOutElastic", "islocal", true, "time", this.animTime * 1.5f}));
		yield return new WaitForSeconds(0.4f);
		this.transform.parent.gameObject.SendMessage("show");
	}

	public new virtual void Main()
	{
	}

	public float initSize;

	public float animTime;

	public float delay;

	public bool visibleAtStart;

	private UnityEngine.Vector3 size;
}
