/*
 * Sets a GUIText from a text table kept as XML in PlayerPrefs under textData: XMLdata parses it,
 * looks up the entry for btName and passes it through textSplitter, which turns each | into a line
 * break. setText switches btName and refreshes the label at once.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class getButtonText : UnityEngine.MonoBehaviour
{
    public string btName;
    public GUIText textName;
    public getButtonText()
    {
    }
    public virtual void Start()
    {
        XMLdata();
    }
    public virtual void setText(string s)
    {
        btName = s;
        XMLdata();
    }
    public virtual void XMLdata()
    {
        XMLParser parser = new XMLParser();
        // The whole stored string is parsed again on every call; the lookup path ends with btName
        // appended after the @.
        XMLNode node = parser.Parse(PlayerPrefs.GetString("textData"));
        string s = textSplitter(node.GetValue(RuntimeServices.op_Addition("allText>0>allButtonText>0>@", btName)));
        textName.text = s;
    }
    public virtual string textSplitter(string t)
    {
        UnityScript.Lang.Array names = (UnityScript.Lang.Array)t.Split(new char[] { "|"[0] });
        string result = null;
        string text;
        // Example: Start|Game becomes Start, a line break, then Game; text with no | in it,
        // including an empty string, is returned unchanged.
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
