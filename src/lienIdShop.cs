/*
 * Makes a GUITexture a shop link: a press and release over it, while its alpha is above 0.4, plays
 * a click, pulses the button and sends goToShop with the id set through setId to the object named
 * selectOption.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class lienIdShop : UnityEngine.MonoBehaviour
{
    bool onIt;
    Vector3 initSize;
    GameObject selectItem;
    int idShop;
    public lienIdShop()
    {
    }
    public virtual void Start()
    {
        selectItem = GameObject.Find("selectOption");
        // The starting scale is kept so the pulse can be undone exactly after the tween is stopped
        // partway through.
        initSize = transform.localScale;
    }
    public virtual void setId(int id)
    {
        // Until setId is called, idShop stays 0, and that is the id goToShop receives.
        idShop = id;
    }
    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (GetComponent<GUITexture>().HitTest(Input.mousePosition))
                if (!(GetComponent<GUITexture>().color.a <= 0.4f) && !onIt)
                    onIt = true;
        }
        else if (Input.GetMouseButtonUp(0) && GetComponent<GUITexture>().HitTest(Input.mousePosition))
            if (onIt)
            {
                StartCoroutine(buttonAnimation(gameObject));
                onIt = false;
            }
    }
    public virtual System.Collections.IEnumerator buttonAnimation(GameObject bt)
    {
        Camera.main.SendMessage("playClicSound", "other");
        iTween.ScaleTo(bt, iTween.Hash(new object[]
                {
                    "x",
                    bt.transform.localScale.x * 0.8f,
"y",
                    bt.transform.localScale.y * 0.8f,
"easeType",
                    "linear",
"loopType",
                    "pingPong",
"time",
                    0.1f
                }));
        // 0.2 s is one shrink-and-grow cycle at 0.1 s per leg; the scale is then reset to initSize
        // before the message is sent.
        yield return new WaitForSeconds(0.2f);
        iTween.Stop(bt);
        transform.localScale = initSize;
        selectItem.SendMessage("goToShop", idShop);
    }
    public virtual void Main()
    {
    }
}
