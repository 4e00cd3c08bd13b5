/*
 * Shows a seven-page help popup of images and localized text that the player pages through by
 * swiping across a drag zone, with dots marking the current page. Awake finds the localization
 * manager and fills in the first page. Update turns each press/release pair into a page change or
 * a close request, and the Escape key also closes. Closing runs buttonAnimation, which pulses the
 * close button and then starts closeHelp; closeHelp slides the popup up, resets it to page one,
 * notifies the game or the camera and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class helpInGame : MonoBehaviour
{
    public mainScript main;
    public mapGenerator generator;
    localizationManager locaManager;
    public GameObject finger;
    //help texture
    public GUITexture helpTexture;
    public Texture2D[] listHelpTexture;
    // Popup navigation GUI Texture
    public GUITexture navHelpLeft;
    public GUITexture navHelpRight;
    public GUITexture navHelpClose;
    //Id help screen selected
    int idHelpScreen = 0;
    //initSize used for animate menu button
    Vector3 initSizeBackHelp;
    Vector3 initSizeNextHelp;
    Vector3 initSizeCloseHelp;
    //Animation Status
    bool inAnimation = false;
    //Kill Me Boolean, this event fire after close animation is finished
    bool killMe = false;
    //Sound Event
    public AudioClip clicSound;
    public AudioClip soundClosePopup;
    public AudioClip soundSwipe;
    //help text container
    string[] listHelpText = new string[7];
    public GUIText textHelp;
    public GUIText title;
    // pastille containe
    public GameObject pastilleContainer;
    public Texture2D texturePastilleOff;
    public Texture2D texturePastilleOn;
    public GUITexture[] pastilleList;
    //Mouse Swype detection
    public GUITexture dragZone;
    bool onDrag = false;
    Vector2 startDrag;
    // Use this for initialization
    void Awake()
    {
        // A scene object named localizationManager carrying that component must exist before
        // Awake, since init reads from it straight away.
        locaManager = (GameObject.Find("localizationManager").GetComponent("localizationManager")) as localizationManager;
        init();
    }
    public void init()
    {
        // setPastille runs before the finger is turned on, so the finger hint ends up shown
        // whatever page is current.
        title.text = (string)locaManager.getTextLocalized("localization_4");
        textHelp.text = (string)locaManager.listHelpText[0];
        //pastille init
        setPastille();
        finger.SetActive(true);
    }
    /// <summary>
    /// The pieces are joined with newlines, so "a|b|c" becomes "a\nb\nc". Appending to the initial
    /// null gives just the first piece, and a string with no '|' is returned as it is.
    /// </summary>
    public string textSplitter(string t)
    {
        //this function transform '|' char in '\n' char, used in help menu
        string[] list = t.Split('|');
        string tempString = null;
        if (list.Length > 1)
        {
            for (int i = 0; i < list.Length; i++)
            {
                string part = list[i];
                if (i > 0)
                    tempString += "\n" + part;
                else
                    tempString += part;
            }
            return tempString;
        }
        else
            return t;
    }
    public void setPastille()
    {
        // The finger hint is hidden once the player is past page 0 and stays off until init turns
        // it on again.
        if (idHelpScreen > 0 && finger.active)
            finger.SetActive(false);
        for (int i = 0; i < pastilleList.Length; i++)
        {
            // Every dot up to and including the current page is lit, so on page 2 dots 0 to 2 are
            // on and the rest are off.
            if (i <= idHelpScreen)
                pastilleList[i].texture = texturePastilleOn;
            else
                pastilleList[i].texture = texturePastilleOff;
        }
    }
    void Start()
    {
        //Global Size init for everything
        initSizeCloseHelp = navHelpClose.transform.localScale;
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A drag can start only inside the drag zone and only while no button animation runs;
            // startDrag holds the press position in pixels.
            if (dragZone.HitTest(Input.mousePosition) && !inAnimation)
            {
                startDrag = Input.mousePosition;
                onDrag = true;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            //Buttons
            Vector2 mousePos = Input.mousePosition;
            // The close button is checked first on release, so a drag that ends on it closes the
            // popup instead of turning the page, and the drag ends there.
            if (navHelpClose.enabled && navHelpClose.HitTest(mousePos) && !inAnimation)
            {
                onDrag = false;
                StartCoroutine(buttonAnimation(navHelpClose.gameObject));
            }
            else if (onDrag)
            {
                Vector2 mousePos2 = Input.mousePosition;
                // Both positions are divided by the screen width, so the threshold works at any
                // resolution. For example, moving from x=800 to x=600 on a 1000-pixel-wide screen
                // gives -0.2, which is past -0.1 and turns one page forward.
                float dif = mousePos2.x/Screen.width - startDrag.x/Screen.width;
                // A rightward swipe of more than a tenth of the screen goes back one page. Shorter
                // drags change nothing, but they still end the drag.
                if (dif > 0.1f)
                {
                    if (idHelpScreen > 0)
                    {
                        // Sound effects play only when the sfx preference is 0.
                        if (PlayerPrefs.GetInt("sfx") == 0)
                            GetComponent<AudioSource>().PlayOneShot(soundSwipe);
                        idHelpScreen--;
                        helpTexture.texture = listHelpTexture[idHelpScreen];
                        textHelp.text = (string)locaManager.listHelpText[idHelpScreen];
                        setPastille();
                    }
                }
                else if (dif < -0.1f)
                {
                    // Index 6 is the last page, so listHelpTexture and listHelpText must each hold
                    // at least seven entries.
                    if (idHelpScreen < 6)
                    {
                        if (PlayerPrefs.GetInt("sfx") == 0)
                            GetComponent<AudioSource>().PlayOneShot(soundSwipe);
                        idHelpScreen++;
                        helpTexture.texture = listHelpTexture[idHelpScreen];
                        textHelp.text = (string)locaManager.listHelpText[idHelpScreen];
                        setPastille();
                    }
                }
                onDrag = false;
            }
            
        }
        //Input Back Button on Smartphone
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape does nothing during a button animation or while the close button is disabled.
            if (!inAnimation)
            {
                if (navHelpClose.enabled)
                {
                    StartCoroutine(buttonAnimation(navHelpClose.gameObject));
                }
            }
        }
    }
    public void killMeAfter()
    {
        killMe = true;
        // SendMessage calls setMove(false) on the main camera's components.
        Camera.main.SendMessage("setMove", false);
    }

    //##################################################     CO-ROUTINE
    IEnumerator closeHelp()
    {
        // The popup tweens to y=1 over 0.4s. Halfway through, its content is reset to page one so
        // it reopens at the start.
        iTween.MoveTo(gameObject, iTween.Hash(
               "y", 1,
               "easeType", "linear",
               "time", 0.4f));

        yield return new WaitForSeconds(0.2f);
        //reset help menu
        idHelpScreen = 0;
        helpTexture.texture = listHelpTexture[idHelpScreen];
        textHelp.text = (string)locaManager.listHelpText[idHelpScreen];
        setPastille();
        //sending msg
        if (Application.loadedLevelName == "game")
        {
            generator.showPopupPause();
            main.onHelp = false;
        }
        else
            Camera.main.SendMessage("helpClose");
        yield return new WaitForSeconds(0.2f);
        // The tween is stopped and y is snapped to exactly 1, so the popup's position does not
        // depend on where the tween landed.
        iTween.Stop(gameObject);
        Vector3 currentRecPos = transform.position;
        currentRecPos.y = 1;
        transform.position = currentRecPos;
        gameObject.SetActiveRecursively(false);
    }
    IEnumerator buttonAnimation(GameObject bt)
    {
        int soundSFX = PlayerPrefs.GetInt("sfx");
        if (soundSFX == 0)
            if (bt.name == "bt_close_popup")
                GetComponent<AudioSource>().PlayOneShot(soundClosePopup);
            else
                GetComponent<AudioSource>().PlayOneShot(clicSound);
        inAnimation = true;
        //ItweenScale
        iTween.ScaleTo(bt, iTween.Hash(
                "x", bt.transform.localScale.x * 0.8f,
                "y", bt.transform.localScale.y * 0.8f,
                "easeType", "linear",
                "loopType", "pingPong",
                "time", 0.1f));
        yield return new WaitForSeconds(0.2f);
        iTween.Stop(bt);
        if (bt.name == "right_arrow")
            bt.transform.localScale = initSizeNextHelp;
        else if (bt.name == "left_arrow")
            bt.transform.localScale = initSizeBackHelp;
        else if (bt.name == "bt_close_popup")
        {
            bt.transform.localScale = initSizeCloseHelp;
            // Only the button named bt_close_popup leads on to closing the popup.
            StartCoroutine(closeHelp());
        }
        // inAnimation is cleared here, after closeHelp has been started, so input works again
        // while the popup slides away.
        inAnimation = false;
    }

}
