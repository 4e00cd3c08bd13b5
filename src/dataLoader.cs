/*
 * Keeps its object alive across scene loads from Awake and clears prefixResolution there;
 * preloadBoss is an empty method.
 */
using System;
using UnityEngine;

[System.Serializable]
public class dataLoader : UnityEngine.MonoBehaviour
{
    string prefixResolution;
    public dataLoader()
    {
    }
    public virtual void Awake()
    {
        GameObject.DontDestroyOnLoad(gameObject);
        prefixResolution = string.Empty;
    }
    public virtual void preloadBoss()
    {
    }
    public virtual void Main()
    {
    }
}
