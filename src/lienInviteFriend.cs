/*
 * Makes a GUITexture an invite button: a press that is released over it plays a click, pulses the
 * button and then sends inviteLink to the object named btFacebook. Start looks up its target
 * objects by name and records the starting scale.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class lienInviteFriend : UnityEngine.MonoBehaviour
{
    GameObject btFacebook;
    bool onIt;
    Vector3 initSize;
    GameObject hiddenMenu;
    GameObject selectItem;
    public lienInviteFriend()
    {
    }
    public virtual void Start()
    {
        hiddenMenu = GameObject.Find("menu2");
        selectItem = GameObject.Find("selectOption");
        btFacebook = GameObject.Find("btFacebook");
        initSize = transform.localScale;
    }
    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // onIt records that the press began on this button, so a release only counts after a
            // press here.
            if (GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onIt)
                onIt = true;
        }
        else if (Input.GetMouseButtonUp(0) && GetComponent<GUITexture>().HitTest(Input.mousePosition) && onIt)
            {
                StartCoroutine(buttonAnimation(gameObject));
                onIt = false;
            }
        // A release anywhere else cancels the press.
        else if (Input.GetMouseButtonUp(0))
            onIt = false;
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
        // Waiting 0.2 s lets the 0.1 s ping-pong shrink and return once; stopping the tween and
        // restoring initSize then undoes any leftover scaling before the link message goes out.
        yield return new WaitForSeconds(0.2f);
        iTween.Stop(bt);
        transform.localScale = initSize;
        btFacebook.SendMessage("inviteLink");
    }
    public virtual void Main()
    {
    }
}
