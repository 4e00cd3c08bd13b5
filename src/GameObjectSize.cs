/*
 * Stretches or squeezes this object's x scale against the main camera's aspect ratio, measured
 * from a base ratio of 1.776. The work runs once, in Awake or in Start depending on launchOnStart,
 * and only when autoUpdate is set.
 */
using System;

[Serializable]
public class GameObjectSize : UnityEngine.MonoBehaviour
{
    private float baseAspect;
    public bool autoUpdate;
    public bool launchOnStart;
    public float aspect;
    public bool mirror;

    public GameObjectSize()
    {
        baseAspect = 1.776f;
        autoUpdate = true;
    }

    public virtual void Awake()
    {
        if (autoUpdate && !launchOnStart)
            updateSize();
    }

    public virtual void Start()
    {
        if (autoUpdate && launchOnStart)
            updateSize();
    }

    public virtual void updateSize()
    {
        aspect = UnityEngine.Camera.main.aspect;
        print(aspect);
        // widthPercent is the screen aspect as a percentage of baseAspect, and x moves the other
        // way by the same fraction: aspect 1.333 gives widthPercent ≈ 75.06, so x ≈ 1.25, or ≈
        // -1.25 when mirror is set.
        float widthPercent = 100 / baseAspect * aspect;
        UnityEngine.Vector3 localScale;
        if (!mirror)
        {
            localScale = transform.localScale;
            localScale.x = 1 - (widthPercent - 100) / 100;
            transform.localScale = localScale;
        }
        else
        {
            localScale = transform.localScale;
            localScale.x = -1 + (widthPercent - 100) / 100;
            transform.localScale = localScale;
        }
    }
}
