/*
 * Fades a GUITexture overlay with iTween and removes it afterwards: fadeIn turns it opaque over
 * 0.4 s, moves the loading object to x 0 and starts an asynchronous load of the named scene, while
 * fadeOut clears it and then destroys the whole object. The timed versions fade over t seconds and
 * end when their tween does.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class fadeAndKill : UnityEngine.MonoBehaviour
{
    float progress;
    bool inLoad;
    UnityEngine.AsyncOperation async;
    public fadeAndKill()
    {
    }
    public virtual void Awake()
    {
        // Enabled in Awake so the overlay is drawn from the first frame, even if it is saved
        // disabled.
        GetComponent<GUITexture>().enabled = true;
    }
    public virtual System.Collections.IEnumerator fadeIn(string goTo)
    {
        iTween.FadeTo(gameObject, iTween.Hash(new object[]
                {
                    "alpha",
                    1,
"easeType",
                    "linear",
"time",
                    0.4f
                }));
        yield return new WaitForSeconds(0.4f);
        GameObject loading = GameObject.Find("loading");
        if (loading)
        {
            Vector3 position = loading.transform.position;
            position.x = 0;
            loading.transform.position = position;
        }
        // The load begins only after the 0.4 s wait, so the scene switch happens behind a fully
        // opaque overlay.
        async = Application.LoadLevelAsync(goTo);
    }
    public virtual System.Collections.IEnumerator fadeOut()
    {
        iTween.FadeTo(gameObject, iTween.Hash(new object[]
                {
                    "alpha",
                    0,
"easeType",
                    "linear",
"time",
                    0.4f
                }));
        // Waiting the tween's 0.4 s before Destroy lets the fade finish; destroying sooner would
        // cut it off halfway.
        yield return new WaitForSeconds(0.4f);
        GameObject.Destroy(gameObject);
    }
    public virtual System.Collections.IEnumerator fadeInTimed(float t)
    {
        iTween.FadeTo(gameObject, iTween.Hash(new object[]
                {
                    "alpha",
                    1,
"easeType",
                    "linear",
"time",
                    t
                }));
        yield return new WaitForSeconds(t);
    }
    public virtual System.Collections.IEnumerator fadeOutTimed(float t)
    {
        iTween.FadeTo(gameObject, iTween.Hash(new object[]
                {
                    "alpha",
                    0,
"easeType",
                    "linear",
"time",
                    t
                }));
        yield return new WaitForSeconds(t);
    }
    public virtual void Main()
    {
    }
}
