/*
 * Adjusts a GUITexture's width in Awake to suit the screen shape; RefreshAspect can be called
 * again later.
 */
using UnityEngine;
public class guiAutoSize : UnityEngine.MonoBehaviour
{
    public guiAutoSize()
    {
    }
    public virtual void Awake()
    {
        RefreshAspect();
    }
    public virtual void RefreshAspect()
    {
        // aspect here is screen height over width.
        float aspect = 1 / Camera.main.aspect;
        if (GetComponent<GUITexture>().texture)
        {
            if (transform.localScale.x < 1)
            {
                // Example: on 1024x768 (aspect 0.75) with y 0.2 and a 256x128 texture, x becomes
                // 0.2 * 0.75 * 2 = 0.3, which keeps the texture's 2:1 pixel ratio.
                float fittedWidth = transform.localScale.y * aspect * GetComponent<GUITexture>().texture.width / GetComponent<GUITexture>().texture.height;
                transform.localScale = new Vector3(fittedWidth, transform.localScale.y, transform.localScale.z);
            }
            else if (aspect > 1.4f)
            {
                // Only when x is 1 or more and the screen is over 1.4 times taller than wide; each
                // call adds another 0.1.
                float widerWidth = transform.localScale.x + 0.1f;
                transform.localScale = new Vector3(widerWidth, transform.localScale.y, transform.localScale.z);
            }
        }
    }
    public virtual void Main()
    {
    }
}
