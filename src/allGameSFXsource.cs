/*
 * Sends a setSound message to each non-null object in listSFX. Objects that have no receiver for
 * it are skipped quietly.
 */
using System;

[Serializable]
public class allGameSFXsource : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject[] listSFX;

    public allGameSFXsource()
    {
    }

    public virtual void setSound()
    {
        int i = 0;
        for (; i < listSFX.Length; i++)
            if (listSFX[i] != null)
                listSFX[i].SendMessage("setSound", UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
}
