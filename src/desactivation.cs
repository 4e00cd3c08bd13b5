/*
 * Deactivates its object and every child in Start, so they have already run Awake before being
 * hidden.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class desactivation : UnityEngine.MonoBehaviour
{
    public desactivation()
    {
    }
    public virtual void Start()
    {
        gameObject.SetActiveRecursively(false);
    }
    public virtual void Main()
    {
    }
}
