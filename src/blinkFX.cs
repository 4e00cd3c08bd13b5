/*
 * Starts an endless linear fade of this object to alpha 0.3 and back, 0.4 seconds each way.
 */
using System;

[Serializable]
public class blinkFX : UnityEngine.MonoBehaviour
{
    public blinkFX()
    {
    }

    public virtual void init()
    {
        iTween.FadeTo(gameObject, iTween.Hash(new object[] { "alpha", 0.3f, "easeType", "linear", "loopType", "pingPong", "time", 0.4f }));
    }
}
