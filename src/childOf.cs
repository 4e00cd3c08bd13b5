/*
 * At Start moves the object under parent, which keeps its world position, then replaces only its
 * local z with depth; parent must be assigned before Start runs.
 */
using UnityEngine;
public class childOf : UnityEngine.MonoBehaviour
{
    public GameObject parent;
    public int depth;
    public childOf()
    {
    }
    public virtual void Start()
    {
        transform.parent = parent.transform;
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, (float)depth);
    }
    public virtual void Main()
    {
    }
}
