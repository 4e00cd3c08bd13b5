/*
 * Holds only empty Awake and Main methods, so adding it to an object has no effect at runtime.
 */
using Boo.Lang.Runtime;
using UnityEngine;

public class autoSizeIntro : UnityEngine.MonoBehaviour
{
    public autoSizeIntro()
    {
    }
    public virtual void Awake()
    {
    }
    public virtual void Main()
    {
    }
}
