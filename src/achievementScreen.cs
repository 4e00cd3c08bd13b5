/*
 * Runs the achievements screen: it fades in, localizes the title and watches a back button and a
 * social button. A tap counts only when the press and the release both land on the same button.
 * The Escape key does the same as back. buttonAnimation pulses the chosen button and then acts on
 * it by its GameObject name, while the shared animationDone flag blocks new presses.
 */
using System;

[Serializable]
public class achievementScreen : UnityEngine.MonoBehaviour
{
    private localizationManager locaManager;
    public UnityEngine.GameObject fondu;
    public UnityEngine.GameObject btBack;
    public UnityEngine.GameObject btSocial;
    public UnityEngine.Vector3 btSocialSize;
    public UnityEngine.GUIText title;
    public UnityEngine.Texture2D texGamecenter;
    public UnityEngine.Texture2D texGoogleplay;
    private bool onBack;
    private bool onSocial;
    private bool animationDone;
    public UnityEngine.AudioClip backSound;

    public achievementScreen()
    {
    }

    public virtual void Awake()
    {
        // Looked up in Awake so that locaManager is set before Start asks it for the title text.
        locaManager = (localizationManager)UnityEngine.GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));
    }

    public virtual void Start()
    {
        fondu.SendMessage("fadeOut");
        UnityEngine.PlayerPrefs.SetInt("comeFrom", 2);
        // Kept so that buttonAnimation can put the social button back to its true size after the
        // pulse.
        btSocialSize = btSocial.transform.localScale;
        object titleText = locaManager.getTextLocalized("localization_115");
        // getTextLocalized returns an object, so anything that isn't already a string is coerced
        // to one before the cast.
        if (!(titleText is string))
            titleText = Boo.Lang.Runtime.RuntimeServices.Coerce(titleText, typeof(string));
        title.text = (string)titleText;
        UnityEngine.Vector3 localPosition = btSocial.transform.localPosition;
        // The social button starts at local y 1000, far from its laid-out place.
        localPosition.y = 1000;
        btSocial.transform.localPosition = localPosition;
    }

    public virtual void Update()
    {
        // A press only arms a flag. Presses are ignored while a button animation runs, and the
        // social button also ignores them while its alpha is 0.4 or lower.
        if (!animationDone && UnityEngine.Input.GetMouseButtonDown(0))
        {
            if (btBack.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && !onBack)
                onBack = true;
            else if (btSocial.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && !onSocial && !(btSocial.GetComponent<UnityEngine.GUITexture>().color.a <= 0.4f))
                onSocial = true;
        }
        else if (UnityEngine.Input.GetMouseButtonUp(0))
        {
            // The release branch is not gated by animationDone. It fires only when the matching
            // flag was armed by an earlier press on the same button.
            if (btBack.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && onBack)
            {
                StartCoroutine(buttonAnimation(btBack));
                GetComponent<UnityEngine.AudioSource>().PlayOneShot(backSound);
                onBack = false;
            }
            else if (btSocial.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && onSocial)
            {
                StartCoroutine(buttonAnimation(btSocial));
                onSocial = false;
            }
        }

        // Escape plays the same pulse, sound and fade-out as releasing on the back button.
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape) && !animationDone)
        {
            StartCoroutine(buttonAnimation(btBack));
            GetComponent<UnityEngine.AudioSource>().PlayOneShot(backSound);
            onBack = false;
        }
    }

    public virtual System.Collections.IEnumerator buttonAnimation(UnityEngine.GameObject bt)
    {
        // Set for the whole pulse. Update checks it to block new presses and Escape.
        animationDone = true;
        // A 0.1 s ping-pong to 80% size. The 0.2 s wait below covers one shrink and one grow
        // before iTween.Stop halts the loop.
        iTween.ScaleTo(bt, iTween.Hash(new object[] { "x", bt.transform.localScale.x * 0.8f, "y", bt.transform.localScale.y * 0.8f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f }));
        yield return new UnityEngine.WaitForSeconds(0.2f);
        iTween.Stop(bt);
        // The action depends on the object's name: "btBack" fades to "intro", and "social" only
        // gets its saved scale back.
        if (bt.name == "btBack")
            fondu.SendMessage("fadeIn", "intro");
        else if (bt.name == "social")
            bt.transform.localScale = btSocialSize;
        animationDone = false;
    }
}
