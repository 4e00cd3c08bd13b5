/*
 * Runs the start screen: Awake sets the frame rate, resets comeFrom, gives cheatMode a default and
 * dims the buttons, and Start then fades into the initManager scene after 0.2 s. Until that load
 * is requested, Update handles taps on four buttons: play, a wipe-and-play that keeps cheatMode, a
 * shortcut that unlocks levels up to 24, and a cheat mode toggle. Once a load is requested,
 * inAnimation blocks any further tap.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class initGameScript : UnityEngine.MonoBehaviour
{
    parameterManager paramManager;
    bool inAnimation;
    GameObject fondu;
    public GameObject play;
    public GameObject deleteAndPlay;
    public GameObject boss2;
    public GameObject locklevel;
    public GUIText lockText;
    public initGameScript()
    {
    }
    public virtual void Awake()
    {
        Application.targetFrameRate = 60;
        PlayerPrefs.SetInt("comeFrom", 0);
        // cheatMode gets 1 only when the key is missing, so a saved choice survives restarts.
        if (!PlayerPrefs.HasKey("cheatMode"))
            PlayerPrefs.SetInt("cheatMode", 1);
        loaded();
    }
    public virtual void loaded()
    {
        Color c = play.GetComponent<GUITexture>().color;
        // Alpha 0.5 keeps both buttons above the 0.4 threshold that Update checks, so they still
        // react to taps.
        c.a = 0.5f;
        play.GetComponent<GUITexture>().color = c;
        Color c3 = deleteAndPlay.GetComponent<GUITexture>().color;
        c3.a = 0.5f;
        deleteAndPlay.GetComponent<GUITexture>().color = c3;
        int cheatModeState = PlayerPrefs.GetInt("cheatMode");
        string state = null;
        // A stored 0 shows ON and 1 shows OFF; the toggle in Update writes the same mapping.
        if (cheatModeState < 1)
            state = "ON";
        else
            state = "OFF";
        lockText.text = RuntimeServices.op_Addition("cheat mode :\n", state);
    }
    public virtual System.Collections.IEnumerator Start()
    {
        fondu = GameObject.Find("fondu");
        // The short wait lets the scene settle, then the manager scene loads with no tap; as with
        // the play button, taps are blocked once the load is under way.
        yield return new WaitForSeconds(0.2f);
        fondu.SendMessage("fadeIn", "initManager");
        inAnimation = true;
    }
    public virtual void Update()
    {
        // Taps are ignored once inAnimation is set, which Start does after its 0.2 s wait, so the
        // buttons only answer in that short window.
        if (!inAnimation)
            if (Input.GetMouseButtonUp(0))
            {
                // A button whose alpha is 0.4 or lower counts as disabled and is skipped.
                if (play.GetComponent<GUITexture>().HitTest(Input.mousePosition))
                    if (!(play.GetComponent<GUITexture>().color.a <= 0.4f))
                    {
                        fondu.SendMessage("fadeIn", "initManager");
                        inAnimation = true;
                        // Each handled button returns at once, so one release triggers at most one
                        // action.
                        return;
                    }
                if (deleteAndPlay.GetComponent<GUITexture>().HitTest(Input.mousePosition))
                    if (!(deleteAndPlay.GetComponent<GUITexture>().color.a <= 0.4f))
                    {
                        int savedCheat = PlayerPrefs.GetInt("cheatMode");
                        // DeleteAll wipes every saved key, so cheatMode is read first and written
                        // back to keep the toggle's state.
                        PlayerPrefs.DeleteAll();
                        PlayerPrefs.SetInt("cheatMode", savedCheat);
                        fondu.SendMessage("fadeIn", "initManager");
                        inAnimation = true;
                        return;
                    }
                // Unlocks levels 0 to 23 with a star each, then level 24, sets the save to lvl24,
                // and loads as play does.
                if (boss2.GetComponent<GUITexture>().HitTest(Input.mousePosition))
                    if (!(boss2.GetComponent<GUITexture>().color.a <= 0.4f))
                    {
                        for (int i = 0; i < 24; i++)
                        {
                            PlayerPrefs.SetInt(RuntimeServices.op_Addition("star_lvl", i), 1);
                            PlayerPrefs.SetInt(RuntimeServices.op_Addition("unlock_lvl", i), 1);
                        }
                        PlayerPrefs.SetInt("mango", 1);
                        PlayerPrefs.SetInt("unlock_lvl24", 1);
                        PlayerPrefs.SetInt("pos_nuage", 2);
                        PlayerPrefs.SetString("currentSavedLevel", "lvl24");
                        fondu.SendMessage("fadeIn", "initManager");
                        inAnimation = true;
                        return;
                    }
                // The lock button has no alpha check and loads no scene, so it can be toggled any
                // number of times while taps are allowed.
                if (locklevel.GetComponent<GUITexture>().HitTest(Input.mousePosition))
                    if (PlayerPrefs.GetInt("cheatMode") < 1)
                    {
                        PlayerPrefs.SetInt("cheatMode", 1);
                        lockText.text = "cheat mode :\nOFF";
                    }
                    else
                    {
                        PlayerPrefs.SetInt("cheatMode", 0);
                        lockText.text = "cheat mode :\nON";
                    }
            }
    }
    public virtual void Main()
    {
    }
}
