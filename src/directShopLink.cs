/*
 * Turns a GUITexture into a link to the shop scene: a release over it after a press that began on
 * it saves idLink and starts the fade.
 */
using System;
using UnityEngine;

[System.Serializable]
public class directShopLink : UnityEngine.MonoBehaviour
{
    bool onIt;
    GameObject fondu;
    public int idLink;
    public directShopLink()
    {
    }
    public virtual void Start()
    {
        fondu = GameObject.Find("fondu");
    }
    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onIt)
                onIt = true;
        }
        else if (Input.GetMouseButtonUp(0) && GetComponent<GUITexture>().HitTest(Input.mousePosition))
            if (onIt)
            {
                onIt = false;
                // The id is saved to PlayerPrefs under directLink before fondu is told to fade in
                // and load the scene named shop.
                PlayerPrefs.SetInt("directLink", idLink);
                fondu.SendMessage("fadeIn", "shop");
            }
    }
    public virtual void Main()
    {
    }
}
