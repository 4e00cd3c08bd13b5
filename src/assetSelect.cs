/*
 * Gives its GUITexture a texture loaded from Resources, chosen by the resolution prefix and the
 * object's own name.
 */
using UnityEngine;
public class assetSelect : UnityEngine.MonoBehaviour
{
    private string prefixResolution;
    public assetSelect()
    {
    }
    public virtual void Start()
    {
        prefixResolution = GetPrefixResolution.getPrefix();
        // With prefix P and object name N the path is itemsP/UI/N; Resources.Load returns null
        // when nothing of that type is there.
        UnityEngine.Texture2D texture = (UnityEngine.Texture2D)Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("items", prefixResolution), "/UI/"), gameObject.name), typeof(UnityEngine.Texture2D));
        GetComponent<GUITexture>().texture = texture;
    }
    public virtual void Main()
    {
    }
}
