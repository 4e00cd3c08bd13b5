/*
 * Builds a scrollable list of achievement panels and drives its drag scrolling. show() reads the
 * achievement count and table from the achievementManager object, turns on the list camera and
 * starts buildListAchievement. That coroutine clears the container, puts done entries first, and
 * fills each panel's progress bar, textures and texts before placing the container and re-enabling
 * scrolling. Update turns mouse drags into viewport moves of the container's y, kept between 0 and
 * lengthScroll, with decaying inertia after release, and keeps only panels near the visible band
 * active. The fields lissage and zVelocity carry the smoothed position between dragging, inertia
 * and the build step.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class achievementList : MonoBehaviour
{
    private achievementManager achievManager;
    private int length;
    /// <summary>
    /// Achievement data keyed by the index as a string ("0", "1", ...); each value is a Hashtable
    /// read for codeName, propertyValue, img, name, credit and texte.
    /// </summary>
    private Hashtable listAchievement;
    public GameObject planche;
    /// <summary>
    /// Vertical step between panels in viewport units, and also the margin outside 0..1 within
    /// which panels stay active.
    /// </summary>
    public float heightPlanche = 0.2f;
    public GameObject myCamera;
    public GameObject containerAchievement;
    public Texture2D doneIcon;
    public Texture2D fondDone;
    public Texture2D fondNone;
    public Texture2D medalDone;
    private Vector3 scrollPositionText = Vector3.zero;
    private bool scrolling;
    private float scrollPositionTextDelta;
    private float initScrollY;
    /// <summary>
    /// Smoothed container y, fed back into SmoothDamp every frame together with zVelocity as its
    /// velocity state.
    /// </summary>
    private float lissage;
    private float zVelocity;
    private float inDragY;
    private float oldPosY;
    private bool inAnimation = false;
    private Vector3 initClicVector;
    /// <summary>
    /// Inertia added to the container y after release; set from each drag frame's pointer travel
    /// and shrunk by the friction step.
    /// </summary>
    private float magnitude;
    /// <summary>
    /// Upper bound for the container y; the lower bound is 0.
    /// </summary>
    private float lengthScroll;
    /// <summary>
    /// Pointer viewport position from the previous drag frame, used to measure per-frame travel.
    /// </summary>
    private Vector3 posEnd;
    /// <summary>
    /// Number of entries; dragging and inertia only run when it is above 5.
    /// </summary>
    private int lengthScore;
    private bool scrollable = true;
    private GameObject endInView;
    /// <summary>
    /// While true, Update stops any drag and inertia.
    /// </summary>
    public bool popupHere;
    private string currentAchievementSelected;

    public virtual void Awake()
    {
        this.gameObject.name = "achievement";
    }

    /// <summary>
    /// Zeroing magnitude here stops any running inertia, so toggling scrolling never leaves the
    /// list drifting.
    /// </summary>
    public virtual void scrollEnable(bool b)
    {
        magnitude = 0;
        scrollable = b;
    }

    public virtual void Start()
    {
        show();
    }

    public virtual void show()
    {
        // If no object named achievementManager exists, Find returns null and the next line
        // throws.
        GameObject achievementManagerObject = GameObject.Find("achievementManager");
        achievManager = achievementManagerObject.GetComponent<achievementManager>();
        length = achievManager.getAchievementList_length();
        listAchievement = achievManager.getHashAchievement();
        myCamera.GetComponent<Camera>().enabled = true;
        // SendMessage expects some component on the camera to have a forceSize method; Unity logs
        // an error if none does.
        myCamera.SendMessage("forceSize");
        StartCoroutine(buildListAchievement(false));
    }

    public virtual void Update()
    {
        if (!myCamera.GetComponent<Camera>().enabled)
        {return;}
        // A blocked list drops both the drag and the inertia, so nothing resumes when it is
        // unblocked.
        if ((!scrollable) || popupHere)
        {
            magnitude = 0;
            scrolling = false;
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                var clicPoint = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
                // Only presses strictly inside the camera viewport start a drag.
                if (!(clicPoint.x <= 0 || clicPoint.x >= 1 || clicPoint.y <= 0 || clicPoint.y >= 1))
                {
                    initClicVector = new Vector3(clicPoint.x, clicPoint.y, transform.position.z);
                    // The grab offset between pointer and container keeps the list from jumping so
                    // the pointer sits at its origin.
                    initScrollY = initClicVector.y - containerAchievement.transform.position.y;
                    scrolling = true;
                }
            }
            else
            {
                if (Input.GetMouseButtonUp(0))
                {
                    if (lengthScore > 5 && scrolling)
                    {
                        scrolling = false;
                    }
                    scrolling = false;
                }
            }
            if (scrolling)
            {
                if (lengthScore > 5)
                {
                    var clicPoint2 = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
                    clicPoint2 = new Vector3(clicPoint2.x, clicPoint2.y, transform.position.z);
                    // Eases over 0.1 s toward the pointer y minus the grab offset, so the list
                    // trails the finger slightly.
                    lissage = Mathf.SmoothDamp(lissage, clicPoint2.y - initScrollY, ref zVelocity, 0.1f);
                    // Clamps the smoothed y into 0..lengthScroll.
                    if (lissage > lengthScroll)
                    {
                        lissage = lengthScroll;
                        Vector3 clampedTop = containerAchievement.transform.position;
                        clampedTop.y = lissage;
                        containerAchievement.transform.position = clampedTop;
                    }
                    else
                    {
                        if (lissage < 0)
                        {
                            lissage = 0;
                            Vector3 clampedBottom = containerAchievement.transform.position;
                            clampedBottom.y = lissage;
                            containerAchievement.transform.position = clampedBottom;
                        }
                    }

                    Vector3 dragPosition = containerAchievement.transform.position;
                    dragPosition.y = lissage;
                    containerAchievement.transform.position = dragPosition;
                    inDragY = clicPoint2.y - initScrollY;
                    // Travel since the last frame, previous minus current; moving up gives
                    // positive magnitude and moving down negative, e.g. 0.05 up gives 0.0025 * 10
                    // = 0.025.
                    Vector3 moveVector = new Vector3(posEnd.x, posEnd.y, transform.position.z) - myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
                    if (moveVector.y > 0)
                    {
                        magnitude = -moveVector.sqrMagnitude * 10;
                    }
                    else
                    {
                        magnitude = moveVector.sqrMagnitude * 10;
                    }
                    posEnd = myCamera.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
                }
            }
            else
            {
                if (lengthScore > 5)
                {
                    //FRICTION
                    if (Mathf.Abs(magnitude) > 0.0001f)
                    {
                        // Inside the bounds inertia decays by 1.1 per frame, e.g. 0.025 falls to
                        // about 0.0096 after ten frames.
                        if (containerAchievement.transform.position.y < lengthScroll && containerAchievement.transform.position.y > 0)
                        {
                            magnitude /= 1.1f;
                        }
                        else
                        {
                            // Past a bound the container snaps back to it, and the inertia is
                            // halved and reversed, giving a short bounce.
                            if (containerAchievement.transform.position.y > lengthScroll)
                            {
                                Vector3 limitTop = containerAchievement.transform.position;
                                limitTop.y = lengthScroll;
                                containerAchievement.transform.position = limitTop;
                            }
                            else
                            {
                                if (containerAchievement.transform.position.y < 0)
                                {
                                    Vector3 limitBottom = containerAchievement.transform.position;
                                    limitBottom.y = 0;
                                    containerAchievement.transform.position = limitBottom;
                                }
                            }
                            magnitude = magnitude / 2;
                            magnitude *= -1;
                        }
                        // Eases over 0.02 s toward the current y plus the inertia.
                        lissage = Mathf.SmoothDamp(lissage, containerAchievement.transform.position.y + magnitude, ref zVelocity, 0.02f);
                        Vector3 inertiaPosition = containerAchievement.transform.position;
                        inertiaPosition.y = lissage;
                        containerAchievement.transform.position = inertiaPosition;
                    }
                }
            }

            // Panels more than heightPlanche outside the 0..1 viewport band are deactivated with
            // their children, and all others are reactivated.
            foreach (Transform g in containerAchievement.transform)
            {
                if (g.position.y > 1 + heightPlanche || g.position.y < 0 - heightPlanche)
                {
                    g.gameObject.SetActiveRecursively(false);
                }
                else
                {
                    g.gameObject.SetActiveRecursively(true);
                }
            }
        }
    }

    public virtual IEnumerator buildListAchievement(bool @bool)
    {
        // Destroy is deferred by Unity, so the rebuild yields once before looking panels up by
        // name.
        foreach (Transform ob in containerAchievement.transform)
        {
            Destroy(ob.gameObject);
        }
        yield return new WaitForFixedUpdate();
        int nb = length;
        bool exist = false;
        var posCurrentMission = new Vector3(-1, -1, -1);
        lengthScore = nb;
        // With heightPlanche 0.2 and 10 entries the container can scroll up to 0.2 * 10 - 1 = 1.
        lengthScroll = heightPlanche * lengthScore - 1;
        Array orderArray = new Array();
        achievManager.selectAchievement();
        var hashActive = achievManager.getActiveAchievement();
        // trier l'array avec les achievement complétés en premier
        for (var k = 0; k < nb; k++)
        {
            Hashtable hashDataOrder = (Hashtable) listAchievement[k + ""];
            string codeNameOrder = (string) hashDataOrder["codeName"];
            var isDoneOrder = PlayerPrefs.GetInt(codeNameOrder);
            // Done entries are put in front, which reverses their relative order: if 1 and 3 are
            // done, the order starts 3, 1, then the rest ascending.
            if (isDoneOrder == -100)
            {
                orderArray.Unshift(k);
            }
            else
            {
                orderArray.Push(k);
            }
        }
        // afficher sur les menus
        for (var i = 0; i < nb; i++)
        {
            // Panel i shows the entry at position i of the sorted order.
            var idOrder = (int) orderArray[i];
            Hashtable hashData = (Hashtable) listAchievement[idOrder + ""];
            string codeName = (string) hashData["codeName"];
            var isDone = PlayerPrefs.GetInt(codeName);
            float progress = 0;
            var propertyValue = (int) hashData["propertyValue"];
            bool isActive = false;
            // Linear search of the active list by codeName.
            for (var j = 0; j < hashActive.Count; j++)
            {
                Hashtable tempH = (Hashtable) hashActive[j + ""];
                string n = (string) tempH["codeName"];
                if (n == (string) hashData["codeName"])
                {
                    isActive = true;
                    break;
                }
            }
            if (isDone != -100)
            {
                // Stored count as a percentage of propertyValue, e.g. 5 of 20 gives 100 / 20 * 5 =
                // 25, capped at 100.
                progress = 100f / propertyValue * isDone;
                if (progress > 100)
                {
                    progress = 100;
                }
            }
            else
            {
                progress = 100;
            }
            // Each panel sits heightPlanche lower than the previous one, e.g. i = 2 with 0.2 gives
            // y = 0.5.
            var pos = new Vector3(0.5f, 0.9f - heightPlanche * i, 0);
            GameObject p;
            // An existing panel with this name is reused rather than created again.
            if (!GameObject.Find("plancheAchievement" + i))
            {
                // Created away from view, then parented and given its local position in the list.
                p = Instantiate(planche, new Vector3(100, 100, 10), Quaternion.identity);
                p.name = "plancheAchievement" + i;
                p.transform.parent = containerAchievement.transform;
                p.transform.localPosition = pos;
            }
            else
            {
                p = GameObject.Find("plancheAchievement" + i);
                exist = true;
            }

            // Panel parts are found by name two levels below the panel.
            foreach (Transform pictureA in p.transform)
            {
                foreach (Transform picture in pictureA.transform)
                {
                    if (picture.name == "progressBar")
                    {
                        foreach (Transform barre in picture)
                        {
                            if (barre.name == "barre")
                            {
                                print("progress = " + progress);
                                Vector3 barScale = barre.localScale;
                                // The bar's x scale runs from 0 to 1 with the progress.
                                barScale.x = progress / 100f;
                                barre.localScale = barScale;
                            }
                        }
                    }
                    if (picture.name == "fondPlanche")
                    {
                        if (isDone == -100)
                        {
                            picture.GetComponent<GUITexture>().texture = fondDone;
                        }
                        else
                        {
                            if (isActive)
                            {
                                // Only the first active entry that is not done sets the start
                                // position; its y becomes 0 and lissage is reset to match.
                                if (posCurrentMission == new Vector3(-1, -1, -1))
                                {
                                    posCurrentMission = pos;
                                    posCurrentMission.y = 0;
                                    lissage = posCurrentMission.y;
                                }
                            }
                        }
                    }
                    if (picture.name == "img")
                    {
                        var bkg = picture.GetComponent<GUITexture>();
                        string str = "new_element_ingame_UI/achievements_export/" + hashData["img"];
                        bkg.texture = (Texture2D) Resources.Load(str, typeof(Texture2D));
                    }
                    if (picture.name == "nom")
                    {
                        // The name of this local hides the inherited Object.name inside this
                        // block.
                        var name = picture.GetComponent<GUIText>();
                        name.text = (string) hashData["name"];
                    }
                    if (picture.name == "gain")
                    {
                        var money = picture.GetComponent<GUIText>();
                        money.text = "" + hashData["credit"];
                        // Done entries hide their credit text.
                        if (isDone == -100)
                        {
                            picture.GetComponent<GUIText>().enabled = false;
                        }
                    }
                    if (picture.name == "descr")
                    {
                        var description = picture.GetComponent<GUIText>();
                        description.text = (string) hashData["texte"];
                    }
                }
            }
            exist = false;
        }
        print(posCurrentMission);
        // If no active, unfinished entry was found, posCurrentMission keeps y = -1 and the
        // container is placed there.
        Vector3 startPosition = containerAchievement.transform.position;
        startPosition.y = posCurrentMission.y;
        containerAchievement.transform.position = startPosition;
        // Scrolling is switched back on only once the build is complete.
        scrollEnable(true);
    }

    /// <summary>
    /// True when the stored money plus n is not negative, e.g. 50 and -80 gives false.
    /// </summary>
    public virtual bool checkMoney(int n)
    {
        var money = PlayerPrefs.GetInt("money");
        if ((money + n) < 0)
        {return false;}
        else
        {return true;}
    }

    /// <summary>
    /// Pulses the object to 110% in ping-pong for 0.2 s, then stops the tween and restores the
    /// scale saved before it started.
    /// </summary>
    public virtual IEnumerator buttonAnimation(GameObject ob)
    {
        var obScale = ob.transform.localScale;
        inAnimation = true;
        iTween.ScaleTo(ob, iTween.Hash("x", ob.transform.localScale.x * 1.1f, "y", ob.transform.localScale.y * 1.1f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
        yield return new WaitForSeconds(0.2f);
        iTween.Stop(ob);
        ob.transform.localScale = obScale;
    }

    /// <summary>
    /// Adds thousands commas to strings of 4 to 7 characters and returns other lengths unchanged,
    /// e.g. 12345 becomes 12,345.
    /// </summary>
    public virtual string arrangeNumber(string str)
    {
        if (str.Length == 4)
        {
            str = str.Insert(1, ",");
        }
        else
        {
            if (str.Length == 5)
            {
                str = str.Insert(2, ",");
            }
            else
            {
                if (str.Length == 6)
                {
                    str = str.Insert(3, ",");
                }
                else
                {
                    if (str.Length == 7)
                    {
                        // With seven characters the second comma goes at index 5 once the first is
                        // in, e.g. 1234567 becomes 1,234567 and then 1,234,567.
                        str = str.Insert(1, ",");
                        str = str.Insert(5, ",");
                    }
                }
            }
        }
        return str;
    }
}
