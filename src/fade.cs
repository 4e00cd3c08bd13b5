/*
 * Drives a GUITexture overlay with iTween: fadeIn turns it opaque over 0.4 s, brings the loading
 * object to x 0 and starts an asynchronous load of the named scene, fadeOut clears it, and the
 * timed pair do the same fades over t seconds. Each coroutine waits as long as its tween, so a
 * caller that yields on it resumes once the fade ends.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class fade : UnityEngine.MonoBehaviour
{
    float progress;
    bool inLoad;
    UnityEngine.AsyncOperation async;
    public fade()
    {
    }
    public virtual void Awake()
    {
        // Enabling the texture in Awake lets the fades work even when it is saved disabled in the
        // scene.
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
            // Vector3 is a struct, so the changed copy has to be assigned back to move the object;
            // when no object named loading exists the load still starts.
            Vector3 position = loading.transform.position;
            position.x = 0;
            loading.transform.position = position;
        }
        async = Application.LoadLevelAsync(goTo);
    }
    public virtual void fadeOut()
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
