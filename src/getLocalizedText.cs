/*
 * Fills this object's GUIText in Awake with the localized string for the key localization_ plus
 * id, fetched from the localizationManager component on the object of that name, after turning
 * each | into a line break.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class getLocalizedText : UnityEngine.MonoBehaviour
{
    localizationManager locaManager;
    public int id;
    public getLocalizedText()
    {
    }
    public virtual void Awake()
    {
        GameObject locaManagerObject = GameObject.Find("localizationManager");
        locaManager = (localizationManager)locaManagerObject.GetComponent(typeof(localizationManager));
        // The integer id is appended to the prefix, so id 3 asks for localization_3; the object
        // named localizationManager has to exist in the scene by this Awake.
        GetComponent<GUIText>().text = textSplitter((string)RuntimeServices.Coerce(locaManager.getTextLocalized(RuntimeServices.op_Addition("localization_", id)), typeof(string)));
    }
    public virtual string textSplitter(string t)
    {
        UnityScript.Lang.Array names = (UnityScript.Lang.Array)t.Split(new char[] { "|"[0] });
        string result = null;
        string text;
        // A single part means no | was present and t is returned as is; otherwise the parts are
        // joined with line breaks, so a|b|c gives three lines.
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
