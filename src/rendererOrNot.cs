using System;
using UnityEngine;

[Serializable]
public class rendererOrNot : MonoBehaviour
{
    private bool visible;

    public rendererOrNot()
    {
        // Assumes the renderer starts enabled, so an initially disabled one stays hidden until the
        // camera leaves and returns.
        visible = true;
    }

    public virtual void FixedUpdate()
    {
        float num = Vector3.Distance(transform.position, Camera.main.gameObject.transform.position);
        // Exactly 10 units counts as near.
        if (!(num > 10f) && !visible)
        {
            GetComponent<Renderer>().enabled = true;
            visible = true;
        }
        else if (!(num <= 10f) && visible)
        {
            GetComponent<Renderer>().enabled = false;
            visible = false;
        }
    }

    public virtual void Main()
    {
    }
}
