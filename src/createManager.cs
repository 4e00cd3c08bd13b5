/*
 * Holds only empty Awake and Main methods, so it adds no behaviour to its object.
 */
using UnityEngine;
public class createManager : UnityEngine.MonoBehaviour
{
    public createManager()
    {
    }
    public virtual void Awake()
    {
    }
    public virtual void Main()
    {
    }
}
