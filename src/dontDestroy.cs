/*
 * Marks its object in Start to survive later scene loads; a load that begins before that Start
 * runs would still destroy it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class dontDestroy : UnityEngine.MonoBehaviour
{
    public dontDestroy()
    {
    }
    public virtual void Start()
    {
        GameObject.DontDestroyOnLoad(gameObject);
    }
    public virtual void Main()
    {
    }
}
