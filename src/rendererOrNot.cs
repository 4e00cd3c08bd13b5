/*
 * Shows this object's Renderer only while it is within 10 units of the main camera, checking each
 * physics step.
 */
using System;
using UnityEngine;

[Serializable]
public class rendererOrNot : MonoBehaviour
{
    /// <summary>
    /// Tracks the last state set so Renderer.enabled is written only when crossing the threshold.
    /// </summary>
    private bool visible;

    public rendererOrNot()
    {
        visible = true;
    }

    public virtual void FixedUpdate()
    {
        float distance = Vector3.Distance(transform.position, Camera.main.gameObject.transform.position);
        // A distance of exactly 10 counts as near.
        if (!(distance > 10f) && !visible)
        {
            GetComponent<Renderer>().enabled = true;
            visible = true;
        }
        else if (!(distance <= 10f) && visible)
        {
            GetComponent<Renderer>().enabled = false;
            visible = false;
        }
    }

    public virtual void Main()
    {
    }
}
