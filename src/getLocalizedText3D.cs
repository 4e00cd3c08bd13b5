/*
 * Fills this object's TextMesh in Awake with the localized string stored under localization_ plus
 * id, read from the localizationManager component on the object of that name, with each | turned
 * into a line break.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class getLocalizedText3D : UnityEngine.MonoBehaviour
{
    localizationManager locaManager;
    public int id;
    public getLocalizedText3D()
    {
    }
    public virtual void Awake()
    {
        GameObject locaManagerObject = GameObject.Find("localizationManager");
        locaManager = (localizationManager)locaManagerObject.GetComponent(typeof(localizationManager));
        TextMesh t = (TextMesh)gameObject.GetComponent(typeof(TextMesh));
        // RuntimeServices.op_Addition joins the prefix and the integer, so id 12 asks for
        // localization_12; the result is coerced to string before splitting.
        t.text = textSplitter((string)RuntimeServices.Coerce(locaManager.getTextLocalized(RuntimeServices.op_Addition("localization_", id)), typeof(string)));
    }
    public virtual string textSplitter(string t)
    {
        UnityScript.Lang.Array names = (UnityScript.Lang.Array)t.Split(new char[] { "|"[0] });
        string result = null;
        string text;
        // Only one part means no | was found and t comes back unchanged; otherwise the parts join
        // with line breaks, so a|b becomes two lines.
        if (names.length > 1)
        {
            for (int i = 0; i < names.length; i++)
            {
                object o = names[i];
                if (!(o is string))
                    o = Boo.Lang.Runtime.RuntimeServices.Coerce(o, typeof(string));
                string part = (string)o;
                if (i > 0)
                    result = Boo.Lang.Runtime.RuntimeServices.op_Addition(result, Boo.Lang.Runtime.RuntimeServices.op_Addition("\n", part));
                else
                    result = Boo.Lang.Runtime.RuntimeServices.op_Addition(result, part);
            }
            text = result;
        }
        else
            text = t;
        return text;
    }
    public virtual void Main()
    {
    }
}
