/*
 * Makes a picture act as a one-shot button: Update tracks a press and a release over its
 * GUITexture, then buttonAnimation plays a click sound, pulses the picture and sends the id
 * received through myId to the main camera as fbLink.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class clicPictureFB : UnityEngine.MonoBehaviour
{
    bool onIt;
    UnityScript.Lang.Array fbId;
    bool clicked;
    public clicPictureFB()
    {
    }
    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A press only arms the button while the picture sits between 0.38 and 0.68 of the
            // viewport height, so pictures outside that band ignore taps.
            if (GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onIt)
                if (transform.position.y < 0.68f)
                    if (transform.position.y > 0.38f)
                        onIt = true;
        }
        else if (Input.GetMouseButtonUp(0) && GetComponent<GUITexture>().HitTest(Input.mousePosition))
            if (onIt && !clicked)
            {
                // clicked is never reset here, so each picture fires at most once.
                clicked = true;
                StartCoroutine(buttonAnimation(gameObject));
                onIt = false;
            }
    }
    public virtual void myId(UnityScript.Lang.Array id)
    {
        fbId = id;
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
        // 0.2 s covers one shrink to 80% and back at 0.1 s per leg before the tween is stopped and
        // the link message is sent.
        yield return new WaitForSeconds(0.2f);
        iTween.Stop(bt);
        Camera.main.SendMessage("fbLink", fbId);
    }
    public virtual void Main()
    {
    }
}
