/*
 * Runs the altar panel, where three items (paint, armor, shuffle) are unlocked and then upgraded.
 * Each item's level is kept in PlayerPrefs. init loads the localized texts and the saved levels.
 * Update turns a press and a release on the same button into a call to buttonAnimation. That
 * coroutine pulses the button and then, by the GameObject's name, selects an item, raises the
 * selected item's level through setLevel, or closes the panel through closeAltar. Both of those
 * slide the panel away, tell the main camera, and destroy it. The inAnimation flag stops input
 * while a pulse runs.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class altar : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Selection highlights by index: 0 is paint, 1 is armor and 2 is shuffle, as buttonAnimation
    /// sets them.
    /// </summary>
    public UnityEngine.GUITexture[] listBt;
    public UnityEngine.GameObject btClose;
    private bool onClose;
    public UnityEngine.GameObject btPaint;
    public UnityEngine.GameObject outPaint;
    public UnityEngine.GameObject btArmor;
    public UnityEngine.GameObject outArmor;
    public UnityEngine.GameObject btShuffle;
    public UnityEngine.GameObject outShuffle;
    public UnityEngine.GameObject starPaint;
    public UnityEngine.GameObject starArmor;
    public UnityEngine.GameObject starShuffle;
    public UnityEngine.GUIText description;
    public UnityEngine.GameObject btAction;
    public UnityEngine.GUIText txtAction;
    private string typeAction;
    public UnityEngine.Texture2D[] starTab;
    public UnityEngine.Texture2D starLock;
    public UnityEngine.Texture2D unselected;
    public UnityEngine.Texture2D selected;
    private string itemSelected;
    /// <summary>
    /// A level of -1 means the PlayerPrefs key is missing, so the item is locked. Otherwise it
    /// holds the stored value. At 2, Update no longer accepts presses on that item, and its out
    /// marker is shown.
    /// </summary>
    private int levelPaint;
    private int levelArmor;
    private int levelShuffle;
    /// <summary>
    /// Each of these flags is armed by a press on its button and cleared by a release on it. A
    /// release only acts when its flag is armed.
    /// </summary>
    private bool onPaint;
    private bool onArmor;
    private bool onShuffle;
    private bool onAction;
    /// <summary>
    /// Blocks all of Update while true. Item pulses clear it again. The action and close paths
    /// leave it set until the object is destroyed.
    /// </summary>
    private bool inAnimation;
    /// <summary>
    /// Each list holds three texts in loading order. buttonAnimation reads entry level + 1, so a
    /// locked item shows entry 0 and level 1 shows entry 2.
    /// </summary>
    private UnityScript.Lang.Array tabLocaPaint;
    private UnityScript.Lang.Array tabLocaShuffle;
    private UnityScript.Lang.Array tabLocaArmor;
    private localizationManager locaManager;
    public UnityEngine.AudioClip soundSelection;
    public UnityEngine.AudioClip soundUnlock;
    public UnityEngine.AudioClip soundUpgrade;
    public UnityEngine.AudioClip soundClose;

    public altar()
    {
        tabLocaPaint = new UnityScript.Lang.Array();
        tabLocaShuffle = new UnityScript.Lang.Array();
        tabLocaArmor = new UnityScript.Lang.Array();
    }

    public virtual void init(bool tuto)
    {
        locaManager = (localizationManager)UnityEngine.GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));
        // The keys are pushed in a fixed order, three per item. That order is the index order
        // buttonAnimation relies on.
        object paintText1 = locaManager.getTextLocalized("localization_9");
        if (!(paintText1 is string))
            paintText1 = Boo.Lang.Runtime.RuntimeServices.Coerce(paintText1, typeof(string));
        tabLocaPaint.Push(textSplitter((string)paintText1));
        object paintText2 = locaManager.getTextLocalized("localization_10");
        if (!(paintText2 is string))
            paintText2 = Boo.Lang.Runtime.RuntimeServices.Coerce(paintText2, typeof(string));
        tabLocaPaint.Push(textSplitter((string)paintText2));
        object paintText3 = locaManager.getTextLocalized("localization_11");
        if (!(paintText3 is string))
            paintText3 = Boo.Lang.Runtime.RuntimeServices.Coerce(paintText3, typeof(string));
        tabLocaPaint.Push(textSplitter((string)paintText3));
        object shuffleText1 = locaManager.getTextLocalized("localization_12");
        if (!(shuffleText1 is string))
            shuffleText1 = Boo.Lang.Runtime.RuntimeServices.Coerce(shuffleText1, typeof(string));
        tabLocaShuffle.Push(textSplitter((string)shuffleText1));
        object shuffleText2 = locaManager.getTextLocalized("localization_13");
        if (!(shuffleText2 is string))
            shuffleText2 = Boo.Lang.Runtime.RuntimeServices.Coerce(shuffleText2, typeof(string));
        tabLocaShuffle.Push(textSplitter((string)shuffleText2));
        object shuffleText3 = locaManager.getTextLocalized("localization_14");
        if (!(shuffleText3 is string))
            shuffleText3 = Boo.Lang.Runtime.RuntimeServices.Coerce(shuffleText3, typeof(string));
        tabLocaShuffle.Push(textSplitter((string)shuffleText3));
        object armorText1 = locaManager.getTextLocalized("localization_15");
        if (!(armorText1 is string))
            armorText1 = Boo.Lang.Runtime.RuntimeServices.Coerce(armorText1, typeof(string));
        tabLocaArmor.Push(textSplitter((string)armorText1));
        object armorText2 = locaManager.getTextLocalized("localization_16");
        if (!(armorText2 is string))
            armorText2 = Boo.Lang.Runtime.RuntimeServices.Coerce(armorText2, typeof(string));
        tabLocaArmor.Push(textSplitter((string)armorText2));
        object armorText3 = locaManager.getTextLocalized("localization_17");
        if (!(armorText3 is string))
            armorText3 = Boo.Lang.Runtime.RuntimeServices.Coerce(armorText3, typeof(string));
        tabLocaArmor.Push(textSplitter((string)armorText3));
        object descriptionText = locaManager.getTextLocalized("localization_18");
        if (!(descriptionText is string))
            descriptionText = Boo.Lang.Runtime.RuntimeServices.Coerce(descriptionText, typeof(string));
        // The general description stays on screen until an item is picked.
        description.text = textSplitter((string)descriptionText);
        // The out markers and the action button start hidden. The action button only appears once
        // unselectAll runs on an item pick.
        outPaint.active = false;
        outArmor.active = false;
        outShuffle.active = false;
        btAction.active = false;
        // In tutorial mode the close button moves to local y 10, well outside the 0–1 viewport
        // range that GUITexture placement uses.
        if (tuto)
        {
            UnityEngine.Vector3 localPosition = btClose.transform.localPosition;
            localPosition.y = 10;
            btClose.transform.localPosition = localPosition;
        }

        // A missing key shows the lock star. A stored level picks starTab[level], so starTab must
        // have an entry for every level that can be saved.
        if (!UnityEngine.PlayerPrefs.HasKey("paint"))
        {
            levelPaint = -1;
            starPaint.GetComponent<UnityEngine.GUITexture>().texture = starLock;
        }
        else
        {
            levelPaint = UnityEngine.PlayerPrefs.GetInt("paint");
            starPaint.GetComponent<UnityEngine.GUITexture>().texture = starTab[levelPaint];
            if (levelPaint == 2)
                outPaint.active = true;
        }

        if (!UnityEngine.PlayerPrefs.HasKey("shuffle"))
        {
            levelShuffle = -1;
            starShuffle.GetComponent<UnityEngine.GUITexture>().texture = starLock;
        }
        else
        {
            levelShuffle = UnityEngine.PlayerPrefs.GetInt("shuffle");
            starShuffle.GetComponent<UnityEngine.GUITexture>().texture = starTab[levelShuffle];
            if (levelShuffle == 2)
                outShuffle.active = true;
        }

        if (!UnityEngine.PlayerPrefs.HasKey("armor"))
        {
            levelArmor = -1;
            starArmor.GetComponent<UnityEngine.GUITexture>().texture = starLock;
        }
        else
        {
            levelArmor = UnityEngine.PlayerPrefs.GetInt("armor");
            starArmor.GetComponent<UnityEngine.GUITexture>().texture = starTab[levelArmor];
            if (levelArmor == 2)
                outArmor.active = true;
        }
    }

    public virtual System.Collections.IEnumerator setLevel()
    {
        // Hidden so that no second upgrade can be armed while the panel closes.
        btAction.active = false;
        if (!UnityEngine.PlayerPrefs.HasKey("paint"))
        {
            levelPaint = -1;
            // Each of the three items plays its own sound here, so three one-shot sounds play
            // together whichever item changed.
            GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundUnlock);
            starPaint.GetComponent<UnityEngine.GUITexture>().texture = starLock;
        }
        else
        {
            levelPaint = UnityEngine.PlayerPrefs.GetInt("paint");
            GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundUpgrade);
            starPaint.GetComponent<UnityEngine.GUITexture>().texture = starTab[levelPaint];
            if (levelPaint == 2)
                outPaint.active = true;
        }

        if (!UnityEngine.PlayerPrefs.HasKey("shuffle"))
        {
            levelShuffle = -1;
            GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundUnlock);
            starShuffle.GetComponent<UnityEngine.GUITexture>().texture = starLock;
        }
        else
        {
            levelShuffle = UnityEngine.PlayerPrefs.GetInt("shuffle");
            GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundUpgrade);
            starShuffle.GetComponent<UnityEngine.GUITexture>().texture = starTab[levelShuffle];
            if (levelShuffle == 2)
                outShuffle.active = true;
        }

        if (!UnityEngine.PlayerPrefs.HasKey("armor"))
        {
            levelArmor = -1;
            GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundUnlock);
            starArmor.GetComponent<UnityEngine.GUITexture>().texture = starLock;
        }
        else
        {
            levelArmor = UnityEngine.PlayerPrefs.GetInt("armor");
            GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundUpgrade);
            starArmor.GetComponent<UnityEngine.GUITexture>().texture = starTab[levelArmor];
            if (levelArmor == 2)
                outArmor.active = true;
        }

        // The panel stays in place for 1 s so the new stars show. It then slides up to y 1.5 over
        // 0.5 s. The 0.6 s wait lets the slide finish before the camera is told and the object is
        // destroyed.
        yield return new UnityEngine.WaitForSeconds(1f);
        iTween.MoveTo(gameObject, iTween.Hash(new object[] { "y", 1.5f, "easeType", "easeOutSine", "time", 0.5f }));
        yield return new UnityEngine.WaitForSeconds(0.6f);
        // This differs from closeAltar only in the message it sends, which tells the camera that a
        // level changed.
        UnityEngine.Camera.main.SendMessage("altarClosedAndLock");
        UnityEngine.Object.Destroy(gameObject);
    }

    public virtual System.Collections.IEnumerator closeAltar()
    {
        // The same slide-and-destroy as in setLevel, without the pause or any level reload.
        iTween.MoveTo(gameObject, iTween.Hash(new object[] { "y", 1.5f, "easeType", "easeOutSine", "time", 0.5f }));
        yield return new UnityEngine.WaitForSeconds(0.6f);
        UnityEngine.Camera.main.SendMessage("altarClosed");
        UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void Update()
    {
        if (!inAnimation)
        {
            // Presses are tested in a fixed order: paint, armor, shuffle, action, close. Only the
            // first button hit is armed.
            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                // An item at level 2 or above can't be armed, so it can't be picked again.
                if (btPaint.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && !onPaint && levelPaint < 2)
                    onPaint = true;
                else if (btArmor.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && !onArmor && levelArmor < 2)
                    onArmor = true;
                else if (btShuffle.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && !onShuffle && levelShuffle < 2)
                    onShuffle = true;
                else if (btAction.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && !onAction && btAction.active)
                    onAction = true;
                else if (btClose.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && !onClose)
                    onClose = true;
            }
            else if (UnityEngine.Input.GetMouseButtonUp(0))
            {
                // Releases follow the same order. A release only acts on a button that was armed
                // and is still under the pointer.
                if (btPaint.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && onPaint)
                {
                    GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundSelection);
                    StartCoroutine(buttonAnimation(btPaint));
                    onPaint = false;
                }
                else if (btArmor.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && onArmor)
                {
                    GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundSelection);
                    StartCoroutine(buttonAnimation(btArmor));
                    onArmor = false;
                }
                else if (btShuffle.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && onShuffle)
                {
                    GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundSelection);
                    StartCoroutine(buttonAnimation(btShuffle));
                    onShuffle = false;
                }
                else if (btAction.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && onAction)
                {
                    StartCoroutine(buttonAnimation(btAction));
                    onAction = false;
                }
                else if (btClose.GetComponent<UnityEngine.GUITexture>().HitTest(UnityEngine.Input.mousePosition) && onClose)
                {
                    GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundClose);
                    StartCoroutine(buttonAnimation(btClose));
                    onClose = false;
                }
            }
        }
    }

    public virtual void unselectAll()
    {
        // All three highlights are cleared before the caller sets one. This also shows the action
        // button, so the first item pick is what reveals it.
        listBt[0].texture = unselected;
        listBt[1].texture = unselected;
        listBt[2].texture = unselected;
        btAction.active = true;
    }

    public virtual System.Collections.IEnumerator buttonAnimation(UnityEngine.GameObject ob)
    {
        // The scale is saved so it can be restored exactly. iTween.Stop alone would leave the
        // object at whatever size the tween had reached.
        UnityEngine.Vector3 obScale = ob.transform.localScale;
        inAnimation = true;
        // A 5% ping-pong with 0.08 s legs. The 0.16 s wait covers one grow and one shrink.
        iTween.ScaleTo(ob, iTween.Hash(new object[] { "x", ob.transform.localScale.x * 1.05f, "y", ob.transform.localScale.y * 1.05f, "easeType", "linear", "loopType", "pingPong", "time", 0.08f }));
        yield return new UnityEngine.WaitForSeconds(0.16f);
        iTween.Stop(ob);
        ob.transform.localScale = obScale;
        // The dispatch uses GameObject names, so the buttons must be named "itemPaint",
        // "itemArmor", "itemShuffle", "bt_action" and "btBack". The close button is only handled
        // if it is named "btBack".
        string key = ob.name;
        if (key == "itemPaint")
        {
            unselectAll();
            listBt[0].texture = selected;
            itemSelected = "paint";
            // A locked item shows the localization_143 label and its first text. An unlocked one
            // shows localization_142 and the text for its next level.
            if (levelPaint < 0)
            {
                object actionText = locaManager.getTextLocalized("localization_143");
                if (!(actionText is string))
                    actionText = Boo.Lang.Runtime.RuntimeServices.Coerce(actionText, typeof(string));
                txtAction.text = (string)actionText;
                object descriptionText = tabLocaPaint[0];
                if (!(descriptionText is string))
                    descriptionText = Boo.Lang.Runtime.RuntimeServices.Coerce(descriptionText, typeof(string));
                description.text = (string)descriptionText;
            }
            else
            {
                object actionText = locaManager.getTextLocalized("localization_142");
                if (!(actionText is string))
                    actionText = Boo.Lang.Runtime.RuntimeServices.Coerce(actionText, typeof(string));
                txtAction.text = (string)actionText;
                // For example, levelPaint 0 reads tabLocaPaint[1], the text for the step from 0 to
                // 1.
                object descriptionText = tabLocaPaint[levelPaint + 1];
                if (!(descriptionText is string))
                    descriptionText = Boo.Lang.Runtime.RuntimeServices.Coerce(descriptionText, typeof(string));
                description.text = (string)descriptionText;
            }

            inAnimation = false;
        }
        else if (key == "itemArmor")
        {
            unselectAll();
            listBt[1].texture = selected;
            itemSelected = "armor";
            if (levelArmor < 0)
            {
                object actionText = locaManager.getTextLocalized("localization_143");
                if (!(actionText is string))
                    actionText = Boo.Lang.Runtime.RuntimeServices.Coerce(actionText, typeof(string));
                txtAction.text = (string)actionText;
                object descriptionText = tabLocaArmor[0];
                if (!(descriptionText is string))
                    descriptionText = Boo.Lang.Runtime.RuntimeServices.Coerce(descriptionText, typeof(string));
                description.text = (string)descriptionText;
            }
            else
            {
                object actionText = locaManager.getTextLocalized("localization_142");
                if (!(actionText is string))
                    actionText = Boo.Lang.Runtime.RuntimeServices.Coerce(actionText, typeof(string));
                txtAction.text = (string)actionText;
                // With levelArmor 1 this reads tabLocaArmor[2]. Level 2 is never reached here
                // because Update stops presses on the item at that level.
                object descriptionText = tabLocaArmor[levelArmor + 1];
                if (!(descriptionText is string))
                    descriptionText = Boo.Lang.Runtime.RuntimeServices.Coerce(descriptionText, typeof(string));
                description.text = (string)descriptionText;
            }

            inAnimation = false;
        }
        else if (key == "itemShuffle")
        {
            unselectAll();
            listBt[2].texture = selected;
            itemSelected = "shuffle";
            if (levelShuffle < 0)
            {
                object actionText = locaManager.getTextLocalized("localization_143");
                if (!(actionText is string))
                    actionText = Boo.Lang.Runtime.RuntimeServices.Coerce(actionText, typeof(string));
                txtAction.text = (string)actionText;
                object descriptionText = tabLocaShuffle[0];
                if (!(descriptionText is string))
                    descriptionText = Boo.Lang.Runtime.RuntimeServices.Coerce(descriptionText, typeof(string));
                description.text = (string)descriptionText;
            }
            else
            {
                object actionText = locaManager.getTextLocalized("localization_142");
                if (!(actionText is string))
                    actionText = Boo.Lang.Runtime.RuntimeServices.Coerce(actionText, typeof(string));
                txtAction.text = (string)actionText;
                object descriptionText = tabLocaShuffle[levelShuffle + 1];
                if (!(descriptionText is string))
                    descriptionText = Boo.Lang.Runtime.RuntimeServices.Coerce(descriptionText, typeof(string));
                description.text = (string)descriptionText;
            }

            inAnimation = false;
        }
        else if (key == "bt_action")
        {
            // itemSelected is always set here: the action button only becomes active through
            // unselectAll, which runs only on an item pick.
            if (itemSelected == "paint")
            {
                // A locked item goes from -1 to 0, which creates its PlayerPrefs key. setLevel
                // then sees HasKey as true and shows starTab[0].
                levelPaint++;
                UnityEngine.PlayerPrefs.SetInt("paint", levelPaint);
            }
            else if (itemSelected == "armor")
            {
                levelArmor++;
                UnityEngine.PlayerPrefs.SetInt("armor", levelArmor);
            }
            else if (itemSelected == "shuffle")
            {
                levelShuffle++;
                UnityEngine.PlayerPrefs.SetInt("shuffle", levelShuffle);
            }

            // inAnimation is not cleared on this path, so no more input is taken while setLevel
            // closes and destroys the panel.
            StartCoroutine(setLevel());
        }
        else if (key == "btBack")
            StartCoroutine(closeAltar());
    }

    public virtual string textSplitter(string t)
    {
        // Every '|' in the text becomes a line break. "A|B|C" becomes "A\nB\nC", and text with no
        // '|' is returned unchanged.
        UnityScript.Lang.Array array = (UnityScript.Lang.Array)t.Split('|');
        string result;
        if (array.length > 1)
        {
            string text = null;
            int i = 0;
            for (; i < array.length; i++)
            {
                object part = array[i];
                if (!(part is string))
                    part = Boo.Lang.Runtime.RuntimeServices.Coerce(part, typeof(string));
                string line = (string)part;
                // A newline goes in front of every part except the first, so the result neither
                // starts nor ends with a line break.
                if (i > 0)
                    text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, Boo.Lang.Runtime.RuntimeServices.op_Addition("\n", line));
                else
                    text = Boo.Lang.Runtime.RuntimeServices.op_Addition(text, line);
            }

            result = text;
        }
        else
            result = t;

        return result;
    }
}
