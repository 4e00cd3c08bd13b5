/*
 * Start runs as a coroutine that waits time seconds of scaled game time, then destroys the whole
 * object this component sits on.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class destroyAfterTime : UnityEngine.MonoBehaviour
{
    public float time;
    public destroyAfterTime()
    {
    }
    public virtual System.Collections.IEnumerator Start()
    {
        yield return new WaitForSeconds(time);
        GameObject.Destroy(gameObject);
    }
    public virtual void Main()
    {
    }
}
