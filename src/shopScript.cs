/*
 * Runs a three-tab shop panel: tab 0 sells items that gain levels, tab 1 sells life savers for
 * coins, and tab 2 lists coin packs bought through a store object. XMLdata loads every entry's
 * name, text and prices from two XML strings kept in PlayerPrefs into parallel Arrays indexed by
 * entry position. It then restores owned levels and lock flags, asks the store for product data
 * and calls setShop. setShop rebuilds the cover-flow strip for idSelectedShop, and Update turns
 * clicks and horizontal drags into tab changes, tweenTo steps and buttonAnimation calls.
 * buttonAnimation spends coins through setDoublon and setSaver, which write straight to
 * PlayerPrefs, and saveArItemOwn stores owned levels; flags such as changeShop, buyProcess,
 * inMove, inAnimation, buyMoreHere and tutoMode decide which input Update accepts.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Buttons are shown or hidden by moving their x: 1.5 puts them off to the right, 0.5 or 0.7 on
/// screen. Alpha doubles as an enabled flag: 0.3 means disabled, because Update only accepts a
/// click on buy, buyStrength, buyEarly, onglet3 or btGoShopItem above 0.3, and 0.5 means active.
/// </summary>
[System.Serializable]
public class shopScript : MonoBehaviour
{
    public GameObject mainObject;
    public mapGenerator generator;
    public ReportHF HFmanager;
    /// <summary>
    /// Parent of one instantiated itemShop per entry of the open tab; its x scrolls the strip, and
    /// setShop destroys its children on every rebuild.
    /// </summary>
    public GameObject coverFlow;
    /// <summary>
    /// Tab buttons for items, savers and coin packs. setShop gives onglet3 alpha 0.5 once the store
    /// list is loaded and 0 otherwise, and sets it to 0 while the coin tab itself is open.
    /// </summary>
    public GUITexture onglet1;
    public GUITexture onglet2;
    public GUITexture onglet3;
    public Texture2D textOnglet1;
    public Texture2D textOnglet2;
    public Texture2D textOnglet3;
    public Texture2D textSelectOnglet1;
    public Texture2D textSelectOnglet2;
    public Texture2D textSelectOnglet3;
    /// <summary>
    /// tweenTo swaps these on each entry's "itemShop" child: Normal for the entry being left, Over
    /// for the selection.
    /// </summary>
    public Texture2D textureItemNormal;
    public Texture2D textureItemOver;
    public Texture2D textureItemJail;
    public GameObject itemShop;
    public GUITexture close;
    public GUITexture buy;
    public GUITexture buyStrength;
    public GUITexture buyEarly;
    /// <summary>
    /// Internal item names from gameParameter; each is the PlayerPrefs key for that item's owned
    /// level and the suffix of its texture path.
    /// </summary>
    private Array listName = new Array();
    /// <summary>
    /// Per-item type string; "blast" and "charm" are the values the code tests, and they choose the
    /// strength bar and nb label layouts.
    /// </summary>
    public Array blastOrCharm = new Array();
    public Array listRealName = new Array();
    public Array listNameSaver = new Array();
    public Array listRealNameSaver = new Array();
    public Array listNameDoublon = new Array();
    public Array listRealNameDoublon = new Array();
    /// <summary>
    /// Parallel price lists: listCost and listCostStrength per item, listCostSaver per saver
    /// bundle, listCostDoublon per coin pack (parsed as floats); each is indexed like its tab's
    /// name list.
    /// </summary>
    public Array listCost = new Array();
    public Array listCostStrength = new Array();
    public Array listCostSaver = new Array();
    public Array listCostDoublon = new Array();
    private Array listDescr = new Array();
    public GUIText txtName;
    public GUIText txtDescr;
    public GUIText unlockText;
    public GUITexture selectedItemImage;
    /// <summary>
    /// Entry currently highlighted by tweenTo; buttonAnimation edits its "nb" and "cadenas"
    /// children after a purchase.
    /// </summary>
    private GameObject selectedItem;
    public GameObject txtPrix;
    public GameObject txtPrixStrength;
    public GameObject txtPrixEarly;
    /// <summary>
    /// True from a mouse-down inside zoneDrag until tweenTo starts or a release ends the gesture.
    /// </summary>
    private bool drag;
    public GameObject zoneDrag;
    private Vector3 initSizeClose;
    private Vector3 initSizeBuy;
    private Vector3 initSizeBuyStrength;
    private Vector3 initSizeBuyEarly;
    private Vector3 initSizeBtYesNo;
    /// <summary>
    /// Rest x of coverFlow: the drag's origin, set again at the end of every tweenTo.
    /// </summary>
    private float initPos;
    /// <summary>
    /// Mouse x at drag start as a fraction of screen width (0 at the left edge, 1 at the right).
    /// </summary>
    private float initPosDrag;
    /// <summary>
    /// Most negative strip x, computed in setShop; for example 5 entries give -(0.25*2 + 0.125) =
    /// -0.625.
    /// </summary>
    private float maxDrag;
    /// <summary>
    /// Smoothed strip x carried between frames by SmoothDamp; zVelocity is its velocity reference.
    /// </summary>
    private float lissage;
    private float zVelocity;
    /// <summary>
    /// True while a tweenTo slide or the purchase popup runs; blocks new clicks and drag steps.
    /// </summary>
    private bool inMove;
    /// <summary>
    /// Copy of initPos taken at mouse down and compared on release.
    /// </summary>
    private float oldPosition;
    /// <summary>
    /// Index of the selected entry in the open tab's lists, kept between 0 and currentLengthShop -
    /// 1 by the drag step checks.
    /// </summary>
    private int idItem;
    private Vector3 initSizeItem;
    private string prefixResolution;
    /// <summary>
    /// Open tab: 0 items, 1 savers, 2 coin packs.
    /// </summary>
    private int idSelectedShop;
    /// <summary>
    /// True during a setShop rebuild; Update ignores input until it clears.
    /// </summary>
    private bool changeShop;
    /// <summary>
    /// Coin balance; setDoublon keeps it, the on-screen labels and PlayerPrefs "doublon" equal.
    /// </summary>
    private int doublon;
    /// <summary>
    /// Life saver count, mirrored the same way to PlayerPrefs "lifeSaver" by setSaver.
    /// </summary>
    private int saver;
    public GameObject txtDoublon;
    public GameObject txtSaver;
    /// <summary>
    /// Owned level per item, same index as listName, loaded from and saved to PlayerPrefs under the
    /// item's name; 0 means not owned.
    /// </summary>
    private Array arItemOwn = new Array(13);
    private string currentScreen;
    private string purshasedItem;
    private string[] productIdentifiers = new string[3];
    public GameObject popInfo;
    public GameObject navInfo;
    public GUIText textInfo;
    public GameObject strengthBar;
    public GUITexture[] fillStrengthBar;
    /// <summary>
    /// True during buttonAnimation; most click branches in Update require it false.
    /// </summary>
    private bool inAnimation;
    public GameObject fondu;
    /// <summary>
    /// Set by a close press in the shop scene so a second press can't start another fade.
    /// </summary>
    private bool clicked;
    public AudioClip clicSound;
    public AudioClip clicBuy;
    /// <summary>
    /// True from a coin-pack purchase request until onPurchaseFailed or onPurchaseCancelled; Update
    /// returns early meanwhile.
    /// </summary>
    private bool buyProcess;
    public GUITexture doubloonTexture;
    public GameObject storeKit;
    /// <summary>
    /// Player level required per item; 1 or less means the item is not gated by level.
    /// </summary>
    private Array lockLevel = new Array();
    /// <summary>
    /// Coin price to unlock each item before reaching its level.
    /// </summary>
    private Array listCostUnlock = new Array();
    private int playerLevel;
    /// <summary>
    /// Per-item lock flags as strings: "1" locked until the level in lockLevel, "0" open; saved
    /// comma-joined in PlayerPrefs "unlocked".
    /// </summary>
    private Array tabUnlocked = new Array();
    private Array arDescrItem = new Array();
    private Array arDescrSaver = new Array();
    private Array arDescrDoubloon = new Array();
    /// <summary>
    /// Entry count of the open tab; bounds idItem and sizes the strip.
    /// </summary>
    private int currentLengthShop;
    public GUIText title;
    public GUIText strengthText;
    private int idTutoScreen = 1;
    private int isTutorial;
    private GameObject currentBubble;
    /// <summary>
    /// Set by itemListRetrieved; makes onglet3 clickable and stops tweenTo and buttonAnimation from
    /// dimming buy when coins run short, so buy can still open the buy-more popup.
    /// </summary>
    private bool doubloonShopLoaded;
    public int slotId;
    private string title1;
    private string title2;
    /// <summary>
    /// True while the buy-more popup is up; then only yes and no respond and dragging stops.
    /// </summary>
    private bool buyMoreHere;
    public GameObject yes;
    public GameObject no;
    private string textPurchaseMore;
    public GUITexture btGoShopItem;
    private Vector3 initSizeBtItem;
    /// <summary>
    /// While true, close, tab switches, drag movement and every button except buy are ignored.
    /// </summary>
    private bool tutoMode;
    /// <summary>
    /// Entry index setShop selects when it builds the items tab.
    /// </summary>
    private int autoSelect;

    /// <summary>
    /// Transform.position is a struct, so x is changed on a copy and written back; used throughout
    /// to move GUI elements on or off screen.
    /// </summary>
    private static void setPositionX(Transform target, float x)
    {
        var pos = target.position;
        pos.x = x;
        target.position = pos;
    }

    /// <summary>
    /// Makes sure a StoreKitManager object exists before XMLdata sends it messages, creating it
    /// from the storeKit prefab; in the shop scene it also creates the "music" object from
    /// Resources if none is present.
    /// </summary>
    public void Awake()
    {
        var obj = GameObject.Find("StoreKitManager");
        if (!obj)
        {
            //	Create a game object if the StoreKitManager doesn't exist in the scene
            var go = (GameObject)Instantiate(storeKit, Vector3.zero, Quaternion.identity);
            go.name = "StoreKitManager";
        }
        if(Application.loadedLevelName=="shop")
        {
            GameObject objSound = GameObject.Find("music");
            if(!objSound)
            {
                var music = (GameObject)Instantiate(Resources.Load("prefabs/music", typeof(GameObject)), Vector3.zero, Quaternion.identity);
                music.name = "music";
            }
        }
    }

    // Use this for initialization
    public IEnumerator init(int id)
    {
        // Opens the panel over another scene for slot id: hides the go-shop button, deactivates
        // navInfo, starts on the items tab, refreshes the coin label from PlayerPrefs, rebuilds
        // and slides the panel to y = 0.05, the rest height Update checks on release.
        var col = btGoShopItem.color;
        col.a = 0;
        btGoShopItem.color = col;
        navInfo.SetActiveRecursively(false);
        title.text = title1;
        buy.SendMessage("setText", "ok");
        slotId = id;
        setDoublon(PlayerPrefs.GetInt("doublon"));
        idSelectedShop = 0;
        StartCoroutine(setShop());
        iTween.MoveTo(gameObject,iTween.Hash("y",.05f,"easeType","easeOutSine","time",.3f));
        // Waits out the 0.3 s slide before the coroutine ends.
        yield return new WaitForSeconds(0.3f);
    }

    // Use this for initialization
    public void Start()
    {
        // Hides buyEarly off-screen until a locked item is selected. Start then reads the player's
        // level, picks the opening tab, caches button scales and loads all data through XMLdata.
        setPositionX(buyEarly.transform, 1.5f);
        playerLevel = PlayerPrefs.GetInt("playerLevel");
        if(Application.loadedLevelName == "shop")
        {
            PlayerPrefs.SetInt("comeFrom", 0);
            // directLink 1 opens the saver tab and is cleared so the next visit starts normally.
            if(PlayerPrefs.GetInt("directLink") == 1)
            {
                idSelectedShop = 1;
                PlayerPrefs.SetInt("directLink", 0);
            }
            PlayerPrefs.SetInt("comeFrom", 3);
        }
        else
        {
            // Outside the shop scene onglet3 starts at alpha 0.3, which Update treats as not
            // clickable.
            var colTemp = onglet3.color;
            colTemp.a = 0.3f;
            onglet3.color = colTemp;
        }

        // Writes the same values back to PlayerPrefs while filling the labels.
        setDoublon(PlayerPrefs.GetInt("doublon"));
        setSaver(PlayerPrefs.GetInt("lifeSaver"));

        if(Application.loadedLevelName == "shop") fondu.SendMessage("fadeOut");

        currentScreen = Application.loadedLevelName;

        // Scales before any pulse; buttonAnimation restores buttons to these after stopping its
        // ping-pong scale tween mid-way.
        initSizeBtItem = btGoShopItem.transform.localScale;
        initSizeBtYesNo = yes.transform.localScale;
        initSizeClose = close.transform.localScale;
        initSizeBuy = buy.transform.localScale;
        initSizeBuyStrength = buyStrength.transform.localScale;
        initSizeBuyEarly = buyEarly.transform.localScale;

        // Resolution prefix inserted into every Resources texture path built by setShop.
        prefixResolution = GetPrefixResolution.getPrefix();

        initSizeItem = itemShop.transform.localScale;

        // The standalone shop opens on the coin tab, unless directLink chose the saver tab above.
        if(Application.loadedLevelName == "shop")
        {
            if(idSelectedShop != 1) idSelectedShop = 2;
            // Moves the items tab to x = 100, far off-screen, in the standalone shop.
            setPositionX(onglet1.transform, 100);
        }

        // Runs last so prefixResolution and idSelectedShop are set before its setShop call loads
        // textures.
        XMLdata();
    }

    /// <summary>
    /// Fills all tab lists from PlayerPrefs "gameParameter" (counts, names, prices, types, unlock
    /// levels) and "textData" (titles, display names, descriptions). Each path picks nodes by name
    /// and index, and the loop counter i is inserted to read the i-th entry of a tab. It then
    /// rebuilds or loads the lock flags, restores owned levels, requests store products and builds
    /// the first tab.
    /// </summary>
    public void XMLdata()
    {
        XMLParser xml = new XMLParser();
        XMLNode xmlNode = xml.Parse(PlayerPrefs.GetString("gameParameter"));
        var xmlText = xml.Parse(PlayerPrefs.GetString("textData"));

        // The "nb" attributes give the entry counts of the three tabs and drive the three loops
        // below.
        var intShopItemMax = xmlNode.GetValue("allParameter>0>shopItem>0>@nb");
        var intSaverMax = xmlNode.GetValue("allParameter>0>shopSaver>0>@nb");
        var intDoubloonMax = xmlNode.GetValue("allParameter>0>shopDoubloon>0>@nb");

        var shopItemMax = UnityBuiltins.parseInt(intShopItemMax);
        var saverMax = UnityBuiltins.parseInt(intSaverMax);
        var doubloonMax = UnityBuiltins.parseInt(intDoubloonMax);

        title1 = xmlText.GetValue("allText>0>shopItem>0>@title1");

        title2 = xmlText.GetValue("allText>0>shopItem>0>@title2");

        // Text shown in the buy-more popup.
        textPurchaseMore = textSplitter(xmlText.GetValue("allText>0>shopItem>0>@purchasemore"));

        title.text = title1;

        print("title ="+title.text);

        strengthText.text = xmlText.GetValue("allText>0>shopItem>0>@strength");

        // Each pass pushes into eight lists at the same index, so item i's name, text, prices,
        // type and unlock data stay aligned; a new per-item field must be pushed here too.
        for(int i = 0; i < shopItemMax; i++)
        {
            var name = xmlNode.GetValue("allParameter>0>shopItem>0>item>"+i+">@name");
            var nameText = xmlText.GetValue("allText>0>shopItem>0>item>"+i+">name>0>_text");
            var descriptionText = xmlText.GetValue("allText>0>shopItem>0>item>"+i+">description>0>_text");
            var price = xmlNode.GetValue("allParameter>0>shopItem>0>item>"+i+">@price");
            int priceInt = UnityBuiltins.parseInt(price);

            var priceStrength = xmlNode.GetValue("allParameter>0>shopItem>0>item>"+i+">@strengthPrice");
            var priceStrengthInt = UnityBuiltins.parseInt(priceStrength);

            var type = xmlNode.GetValue("allParameter>0>shopItem>0>item>"+i+">@type");
            var unlock = xmlNode.GetValue("allParameter>0>shopItem>0>item>"+i+">@unlock");
            var unlockInt = UnityBuiltins.parseInt(unlock);

            var unlockPrice = xmlNode.GetValue("allParameter>0>shopItem>0>item>"+i+">@unlockPrice");
            var priceUnlockPrice = UnityBuiltins.parseInt(unlockPrice);

            listName.Push(name);
            listRealName.Push(nameText);
            arDescrItem.Push(textSplitter(descriptionText));
            listCost.Push(priceInt);
            listCostStrength.Push(priceStrengthInt);
            blastOrCharm.Push(type);
            lockLevel.Push(unlockInt);
            listCostUnlock.Push(priceUnlockPrice);

        }

        for(int i = 0; i < saverMax; i++)
        {
            var nameSaver = xmlNode.GetValue("allParameter>0>shopSaver>0>item>"+i+">@name");
            var nameSaverText = xmlText.GetValue("allText>0>shopSaver>0>item>"+i+">name>0>_text");
            var descriptionTextSaver = xmlText.GetValue("allText>0>shopSaver>0>item>"+i+">description>0>_text");
            var priceSaver = xmlNode.GetValue("allParameter>0>shopSaver>0>item>"+i+">@price");
            int priceIntSaver = UnityBuiltins.parseInt(priceSaver);

            listNameSaver.Push(nameSaver);
            listRealNameSaver.Push(nameSaverText);
            arDescrSaver.Push(textSplitter(descriptionTextSaver));
            listCostSaver.Push(priceIntSaver);
        }

        for(int i = 0; i < doubloonMax; i++)
        {
            var nameDoubloon = xmlNode.GetValue("allParameter>0>shopDoubloon>0>item>"+i+">@name");
            var nameDoubloonText = xmlText.GetValue("allText>0>shopDoubloon>0>item>"+i+">name>0>_text");
            var descriptionTextDoubloon = xmlText.GetValue("allText>0>shopDoubloon>0>item>"+i+">description>0>_text");
            var priceDoubloon = xmlNode.GetValue("allParameter>0>shopDoubloon>0>item>"+i+">@price");
            // Coin-pack prices are parsed as floats, unlike the integer coin prices of the other
            // tabs.
            float priceIntDoubloon = UnityBuiltins.parseFloat(priceDoubloon);
            listNameDoublon.Push(nameDoubloon);
            listRealNameDoublon.Push(nameDoubloonText);
            arDescrDoubloon.Push(textSplitter(descriptionTextDoubloon));
            listCostDoublon.Push(priceIntDoubloon);
        }

        string codeUnlocked = PlayerPrefs.GetString("unlocked");

        // A stored string shorter than five characters is replaced with fresh flags: "1" for each
        // item whose lockLevel is above 1, else "0". For lockLevel 1, 3, 1 this saves "0,1,0".
        if(codeUnlocked.Length < 5)
        {
            var i5 = 0;
            for(; i5 < lockLevel.length; i5++)
            {
                var lvLocked = (int)lockLevel[i5];
                if(lvLocked > 1)
                {
                    tabUnlocked.Push("1");
                }
                else
                {
                    tabUnlocked.Push("0");
                }
            }

            var codeToSave = Boo.Lang.Builtins.join(tabUnlocked,",");

            PlayerPrefs.SetString("unlocked",codeToSave);
        }
        else
        {
            string tabUnLocked = PlayerPrefs.GetString("unlocked");
            // Otherwise the saved flags are used as they are, split on commas.
            tabUnlocked = new Array(tabUnLocked.Split(","[0]));
        }

        for(int i = 0; i < listName.length; i++)
        {
            // PlayerPrefs.GetInt returns 0 for a key never written, so items not bought yet read
            // as level 0.
            arItemOwn[i] = PlayerPrefs.GetInt((string)listName[i]);
        }

        productIdentifiers[0] = "PRODUCT_ID_1";
        productIdentifiers[1] = "PRODUCT_ID_2";
        productIdentifiers[2] = "PRODUCT_ID_3";
        // The store answers with itemListRetrieved or itemListFailed.
        GameObject.Find("StoreKitManager").SendMessage("requestProductData", gameObject);

        // Builds the tab chosen in Start now; itemListRetrieved or itemListFailed may rebuild
        // later.
        StartCoroutine(setShop());
    }

    /// <summary>
    /// Turns "|" separators into line breaks, each piece followed by a newline: "a|b" becomes
    /// "a\nb\n". Text without "|" comes back unchanged; txt starts null, which string concatenation
    /// treats as empty.
    /// </summary>
    public string textSplitter(string t)
    {
        var arSplit = t.Split("|"[0]);
        string txt = null;
        if(arSplit.Length > 1)
        {
            for(int ii = 0; ii < arSplit.Length; ii++)
            {
                string caseText = arSplit[ii];
                txt += caseText+"\n";
            }
            return txt;
        }
        else return t;
    }

    /// <summary>
    /// "buy" plays clicBuy; any other value plays clicSound through this object's AudioSource.
    /// </summary>
    public void playClicSound(string type)
    {
        if(type == "buy") GetComponent<AudioSource>().PlayOneShot(clicBuy);
        else GetComponent<AudioSource>().PlayOneShot(clicSound);
    }

    /// <summary>
    /// Writes every owned level under its item name, then reads them back, so arItemOwn holds the
    /// int values as stored.
    /// </summary>
    public void saveArItemOwn()
    {
        for(int i = 0; i < listName.length; i++)
        {
            PlayerPrefs.SetInt((string)listName[i],(int)arItemOwn[i]);
        }

        for(int i = 0; i < listName.length; i++)
        {
            arItemOwn[i] = PlayerPrefs.GetInt((string)listName[i]);
        }
    }

    /// <summary>
    /// The store could not supply products: fall back to the items tab, drop any directLink request
    /// and rebuild. doubloonShopLoaded stays false, so setShop keeps onglet3 at alpha 0; outside
    /// the shop scene the whole panel is deactivated.
    /// </summary>
    public void itemListFailed()
    {
        idSelectedShop = 0;
        PlayerPrefs.SetInt("directLink", 0);
        StartCoroutine(setShop());
        if(Application.loadedLevelName!="shop") gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Store products arrived: the coin tab becomes available at alpha 0.5, and a pending
    /// directLink 2 opens it and is cleared.
    /// </summary>
    public void itemListRetrieved()
    {
        print("list item received");
        doubloonShopLoaded = true;
        var col = onglet3.color;
        col.a = 0.5f;
        onglet3.color = col;

        if(PlayerPrefs.GetInt("directLink") == 2)
        {
            idSelectedShop = 2;
            PlayerPrefs.SetInt("directLink", 0);
            StartCoroutine(setShop());
        }

        // Outside the shop scene the panel is rebuilt only for a directLink; in the shop scene it
        // rebuilds again here, after any rebuild started above.
        if(Application.loadedLevelName!="shop") return;

        StartCoroutine(setShop());
    }

    /// <summary>
    /// Shows the failure for 2 s with input held by inMove, slides the popup to x = -1, then
    /// releases buyProcess and inMove.
    /// </summary>
    public IEnumerator onPurchaseFailed()
    {
        purshasedItem = string.Empty;
        inMove = true;
        textInfo.text = "Purchase failed";
        yield return new WaitForSeconds(2);
        iTween.MoveTo(popInfo, iTween.Hash("x", -1,"easeType","easeOutSine","time",0.3f));

        buyProcess = false;
        inMove = false;
    }

    /// <summary>
    /// Releases input at once, then shows the cancel message for 2 s before sliding the popup out.
    /// </summary>
    public IEnumerator onPurchaseCancelled()
    {
        purshasedItem = string.Empty;
        inMove = false;
        buyProcess = false;

        textInfo.text = "Purchase Cancelled";
        yield return new WaitForSeconds(2);
        iTween.MoveTo(popInfo, iTween.Hash("x", -1,"easeType","easeOutSine","time",0.3f));
    }

    /// <summary>
    /// Slides the popup in with a progress message and sets inMove, which stays set until a
    /// purchase handler clears it.
    /// </summary>
    public void setPopInfo()
    {
        inMove = true;
        textInfo.text = "Purchase in progress...";
        iTween.MoveTo(popInfo,iTween.Hash("x", 0,"easeType","easeOutSine","time",0.3f));
    }

    /// <summary>
    /// Turns all bar segments off, then the first nb on: nb = 3 on a five-segment bar lights
    /// segments 0 to 2. nb must not exceed fillStrengthBar.Length or the second loop goes out of
    /// range.
    /// </summary>
    public void strengthCharm(int nb)
    {
        for(int i=0;i<fillStrengthBar.Length;i++) fillStrengthBar[i].enabled = false;
        for(int i=0;i<nb;i++) fillStrengthBar[i].enabled = true;
    }

    /// <summary>
    /// Sets the count, copies it into txtSaver's GUIText and each child's GUIText, and saves
    /// PlayerPrefs "lifeSaver".
    /// </summary>
    public void setSaver (int nb)
    {
        saver = nb;
        txtSaver.GetComponent<GUIText>().text = "" + saver;

        foreach(Transform t in txtSaver.transform)
        {
            var child = t.GetComponent<GUIText>();
            child.GetComponent<GUIText>().text = "" + saver;
        }

        PlayerPrefs.SetInt("lifeSaver",saver);
    }

    /// <summary>
    /// Same pattern for coins: the field, txtDoublon and its children, and PlayerPrefs "doublon".
    /// </summary>
    public void setDoublon(int nb)
    {
        this.doublon = nb;
        txtDoublon.GetComponent<GUIText>().text = "" + this.doublon;

        foreach(Transform t in txtDoublon.transform)
        {
            var child = t.GetComponent<GUIText>();
            child.GetComponent<GUIText>().text = "" + this.doublon;
        }
        PlayerPrefs.SetInt("doublon",this.doublon);
    }

    /// <summary>
    /// Rebuilds the strip for idSelectedShop in two timed phases. First it blocks input, moves
    /// coverFlow to x = 2 (off-screen), waits 0.3 s and destroys the old entries; then it creates
    /// one entry per item of the tab, fills name, description, price and buttons for idItem, waits
    /// 0.3 s more and slides the strip back in, with tweenTo doing the selection.
    /// </summary>
    public IEnumerator setShop()
    {
        changeShop = true;

        // onglet3 is visible and clickable only once the store list has loaded.
        if(doubloonShopLoaded)
        {
            var aaa = 0.5f;
            var bbb = onglet3.color;
            bbb.a = aaa;
            onglet3.color = bbb;
        }
        else
        {
            var ddd = 0;
            var eee = onglet3.color;
            eee.a = ddd;
            onglet3.color = eee;
        }

        var colGoShop = btGoShopItem.color;
        colGoShop.a = 0;
        btGoShopItem.color = colGoShop;

        setPositionX(coverFlow.transform, 2);

        coverFlow.transform.localScale = new Vector3(1,1,1);

        yield return new WaitForSeconds(0.3f);

        // Destroy takes effect at the end of the frame; the 0.3 s wait below passes before
        // GameObject.Find looks up the new "itemShop" names.
        foreach (Transform child in coverFlow.transform)
        {
            Destroy(child.gameObject);
        }
        Texture2D txtR = null;
        idItem = 0;
        // Items tab: starts from autoSelect.
        if(idSelectedShop == 0) //ITEMS
        {
            buy.SendMessage("setText", "ok");
            idItem = autoSelect;

            // Type of entry 0, used for the first bar placement and for the strength button rule
            // below.
            var typeItem = (string)blastOrCharm[0];
            if(typeItem == "blast")
            {
                setPositionX(strengthBar.transform, 1);
            }
            else
            {
                setPositionX(strengthBar.transform, 0);
            }

            title.text = title1;

            currentLengthShop = arDescrItem.length;

            int nbItemOwn;
            for(int i=0; i<currentLengthShop; i++)
            {
                // Entries sit 0.25 apart in coverFlow's local x, so entry 3 is at 0.75.
                Vector3 posItem = new Vector3 (0.25f * i, 0.05f, 2005);
                var item = Instantiate(itemShop, new Vector3(1000,1000,1000), Quaternion.identity);
                item.name = "itemShop"+i;
                // Outside the shop scene each entry and its children move to layer 12.
                if(Application.loadedLevelName!="shop") item.layer = 12;
                item.transform.parent = coverFlow.transform;
                item.transform.localPosition = posItem;

                txtR = (Texture2D)Resources.Load("items"+prefixResolution+"/shopItem/"+"item_"+listName[i], typeof(Texture2D));
                nbItemOwn = (int)arItemOwn[i];

                bool pass = false;
                var nbLevelLocked = (int)lockLevel[i];

                // pass (padlock shown) holds only when the player is below the item's level and
                // its flag is still "1"; an item unlocked early or reached by level shows no
                // padlock.
                if(playerLevel < nbLevelLocked)
                {
                    if((string)tabUnlocked[i] == "0") pass = false;
                    else pass = true;
                }

                foreach (Transform child in item.transform)
                {
                    if(Application.loadedLevelName!="shop")
                    {
                        child.gameObject.layer = 12;
                    }
                    if(child.name == "item")
                    {
                        child.GetComponent<GUITexture>().texture = txtR;
                        // An owned item shows its level on the image label and sends buy
                        // off-screen; the layout after the loop decides the final button placement
                        // for idItem.
                        if(nbItemOwn > 0)
                        {
                            setPositionX(buy.transform, 1.5f);
                            child.GetComponent<GUIText>().text = ""+ arItemOwn[i] + "";
                        }
                    }
                    else if (child.name == "nb")
                    {
                        child.GetComponent<GUIText>().enabled = true;
                        child.GetComponent<GUIText>().text = ""+ listCost[i] + "";
                    }
                    else if(child.name == "cadenas")
                    {
                        if(pass) child.GetComponent<GUITexture>().enabled = true;
                    }
                }
            }

            txtName.text = (string)listRealName[idItem];
            txtDescr.text = (string)arDescrItem[idItem];
            txtPrix.GetComponent<GUIText>().text = ""+ listCost[idItem] +"";

            txtPrixStrength.GetComponent<GUIText>().text = ""+ listCostStrength[idItem] +"";

            txtPrixEarly.GetComponent<GUIText>().text = "" + listCostUnlock[idItem] + "";

            nbItemOwn = (int)arItemOwn[idItem];

            strengthCharm(nbItemOwn);

            var typeItem2 = (string)blastOrCharm[idItem];

            if(typeItem2 == "blast") setPositionX(strengthBar.transform, 1);
            else setPositionX(strengthBar.transform, 0);

            // Button layout for the selection: not owned shows buy at 0.7 and hides strength;
            // owned hides buy, and strength appears at 0.5 only below level 5 and when entry 0's
            // type is not "blast".
            if(nbItemOwn == 0)
            {
                setPositionX(buy.transform, 0.7f);
                setPositionX(buyStrength.transform, 1.5f);
            }
            else
            {
                setPositionX(buy.transform, 1.5f);
                if(nbItemOwn >= 5)
                {
                    setPositionX(buyStrength.transform, 1.5f);
                }
                else
                {
                    if(typeItem != "blast")
                    {
                        setPositionX(buyStrength.transform, 0.5f);
                    }
                    else
                    {
                        setPositionX(buyStrength.transform, 1.5f);
                    }
                }
            }
            GUIText text = null;

            // Child labels of the price texts get the same values as the parent.
            foreach (Transform child in txtPrixStrength.transform)
            {
                text = child.GetComponent<GUIText>();
                text.GetComponent<GUIText>().enabled = true;
                text.GetComponent<GUIText>().text = ""+ listCostStrength[idItem]+ "";
            }

            foreach (Transform child in txtPrixEarly.transform)
            {
                text = child.GetComponent<GUIText>();
                text.GetComponent<GUIText>().enabled = true;
                text.GetComponent<GUIText>().text = ""+txtPrixEarly.GetComponent<GUIText>().text;
            }

            // Charms already owned are priced by their next strength level, everything else by its
            // base price; buyStrength dims to 0.3 when coins fall short.
            int price;
            if(typeItem2 == "charm")
            {
                if(nbItemOwn > 0) price = (int)listCostStrength[idItem];
                else price = (int)listCost[idItem];
            }
            else price = (int)listCost[idItem];
            if(doublon < price && idSelectedShop < 2)
            {
                var col = buyStrength.color;
                col.a = 0.3f;
                buyStrength.color = col;
            }
            else
            {
                var col2 = buyStrength.color;
                col2.a = 0.5f;
                buyStrength.color = col2;
            }
            // Lock check for entry 0: unowned, required level above 1, flag "1".
            var levelLocked = (int)lockLevel[0];
            if(nbItemOwn == 0 && levelLocked > 1 && (string)tabUnlocked[0] == "1")
            {
                if(idSelectedShop == 0 && playerLevel < levelLocked)
                {
                    unlockText.enabled = true;
                    setPositionX(buy.transform, 1.5f);
                    unlockText.enabled = true;
                    // XP shown for level L is 5000*(L-1)*(L-1)/2: L = 3 gives 10000, L = 2 gives
                    // 2500.
                    float n = levelLocked-1;
                    var nbXpNeeded = (int)(5000*n*(n/2));
                    unlockText.text = "Unlock at: "+nbXpNeeded+" XP";

                    // buyEarly appears at 0.5 and dims when coins are under the unlock price.
                    setPositionX(buyEarly.transform, 0.5f);
                    var LevelPrice = (int)listCostUnlock[0];
                    if(doublon < LevelPrice)
                    {
                        var colSh = buyEarly.color;
                        colSh.a = 0.3f;
                        buyEarly.color = colSh;
                    }

                    setPositionX(strengthBar.transform, 1);
                }
                else if(idSelectedShop == 0 && playerLevel >= levelLocked)
                {
                    setPositionX(strengthBar.transform, 0);
                    setPositionX(buyEarly.transform, 1.5f);
                }
            }
        }
        else if(idSelectedShop == 1) //SAVER
        {
            idItem = 0;
            unlockText.enabled = false;
            currentLengthShop = arDescrSaver.length;

            setPositionX(buy.transform, 0.7f);
            setPositionX(buyStrength.transform, 1.5f);
            setPositionX(buyEarly.transform, 1.5f);
            setPositionX(strengthBar.transform, 1);

            onglet2.GetComponent<GUITexture>().texture = textSelectOnglet2;

            for(int i = 0; i < currentLengthShop; i++)
            {
                Vector3 pos = new Vector3 (0.25f * i, 0.05f, 2005);
                var item2 = Instantiate(itemShop, new Vector3(1000,1000,1000), Quaternion.identity);
                item2.name = "itemShop" + i;
                item2.transform.parent = coverFlow.transform;
                item2.transform.localPosition = pos;

                txtR = (Texture2D)Resources.Load("items"+prefixResolution+"/shopItem/"+"item_"+listNameSaver[i], typeof(Texture2D));
                foreach (Transform child in item2.transform)
                {
                    if(child.name == "item")
                    {
                        child.GetComponent<GUITexture>().texture = txtR;
                    }
                    else if(child.name == "nb")
                    {
                        child.GetComponent<GUIText>().enabled = false;
                    }
                }
            }

            txtName.text = (string)listRealNameSaver[idItem];
            txtDescr.text = (string)arDescrSaver[idItem];

            txtPrix.GetComponent<GUIText>().text = "" + listCostSaver[idItem];
        }

        else if(idSelectedShop == 2) //BUY DOUBLONS
        {
            var btC = btGoShopItem.color;
            btC.a = 0.5f;
            btGoShopItem.color = btC;

            buy.SendMessage("setText", "buy");

            idItem = 0;
            title.text = title2;

            unlockText.enabled = false;

            var firstButtCol = 0;
            var firstButt = onglet3.color;
            firstButt.a = firstButtCol;
            onglet3.color = firstButt;

            currentLengthShop = arDescrDoubloon.length;

            setPositionX(buyStrength.transform, 1.5f);
            setPositionX(strengthBar.transform, 1);
            setPositionX(buyEarly.transform, 1.5f);

            for(int i = 0; i < currentLengthShop; i++)
            {
                Vector3 pos2 = new Vector3 (0.25f * i, .05f, 2005);
                var item3 = Instantiate(itemShop, new Vector3(1000,1000,1000), Quaternion.identity);
                item3.name = "itemShop"+i;
                if(Application.loadedLevelName!="shop") item3.layer = 12;
                item3.transform.parent = coverFlow.transform;
                item3.transform.localPosition = pos2;

                txtR = (Texture2D)Resources.Load("items"+prefixResolution+"/shopItem/"+"item_"+listNameDoublon[i], typeof(Texture2D));
                foreach (Transform child in item3.transform)
                {
                    if(Application.loadedLevelName!="shop")
                    {
                        child.gameObject.layer = 12;
                    }

                    if(child.name == "item")
                    {
                        child.GetComponent<GUITexture>().texture = txtR;
                    }
                    else if(child.name == "nb")
                    {
                        child.GetComponent<GUIText>().enabled = true;
                        child.GetComponent<GUIText>().text = ""+ listCostDoublon[i] + "";
                    }
                }
            }
            txtName.text = (string)listRealNameDoublon[idItem];
            txtDescr.text = (string)arDescrDoubloon[idItem];
            txtPrix.GetComponent<GUIText>().text = ""+ listCostDoublon[idItem];

            // Buy is enabled here; the coin checks elsewhere apply only below tab 2.
            setPositionX(buy.transform, 0.7f);
            var actBtBuy = 0.5f;
            var btColor = buy.color;
            btColor.a = actBtBuy;
            buy.color = btColor;
        }
        // Second 0.3 s pause before the strip returns from x = -2.
        yield return new WaitForSeconds(.3f);

        var colImage = selectedItemImage.color;
        colImage.a = 0.5f;
        selectedItemImage.color = colImage;

        setPositionX(coverFlow.transform, -2);

        maxDrag = (.25f*(currentLengthShop - 3) + .125f) * -1;
        // For entry 0 the large preview image is set here; for other entries tweenTo sets it after
        // sliding.
        var selectedItemO = GameObject.Find("itemShop"+idItem);
        if(idItem == 0)
        {
            foreach (Transform child in selectedItemO.transform)
            {
                if(child.name == "item")
                {
                    selectedItemImage.texture = (Texture2D)child.GetComponent<GUITexture>().texture;
                }
            }
        }
        selectedItem = selectedItemO;

        // Strip x that centres entry 0; entry k is centred at 0.5 - 0.25k, so entry 2 sits at 0.0.
        initPos = 0.5f;
        if(idItem > 0)
        {
            // A preselected entry jumps to 0.5 first, so tweenTo slides from entry 0 to it.
            setPositionX(coverFlow.transform, initPos);
            StartCoroutine(tweenTo(initPos - .25f * idItem,true));
        }
        else{
            iTween.MoveTo(coverFlow,iTween.Hash("x",.5f,"easeType","easeOutSine","time",0.3f));
            StartCoroutine(tweenTo(initPos - .25f * idItem,true));
        }
        // Input reopens here; inMove still blocks it until tweenTo finishes.
        changeShop = false;
    }

    /// <summary>
    /// Pins the strip's height every frame, then routes the mouse: a press goes to the first
    /// matching control, and a drag in progress moves the strip and can step the selection.
    /// </summary>
    public void Update()
    {
        if(Application.loadedLevelName == "shop")
        {
            // The shop scene uses world y 0.65; elsewhere the strip sits in the panel at local y
            // 0.47.
            var posCover = coverFlow.transform.position;
            posCover.y = 0.65f;
            coverFlow.transform.position = posCover;
        }
        else
        {
            var localCover = coverFlow.transform.localPosition;
            localCover.y = 0.47f;
            coverFlow.transform.localPosition = localCover;
        }

        // No input while a tab rebuilds or a store purchase is pending.
        if(changeShop || buyProcess) return;

        if(Input.GetMouseButtonDown(0) && !inMove && !inAnimation)
        {
            // The drag zone is tested first, so a press inside it starts a drag and no other
            // control under it fires.
            if(zoneDrag.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !buyMoreHere)
            {
                initPos = coverFlow.transform.position.x;
                oldPosition = initPos;
                // Drag origins: strip x and mouse x as a fraction of screen width.
                initPosDrag = Input.mousePosition.x / Screen.width;
                lissage = initPos;
                drag = true;
            }
            else if(close.HitTest(Input.mousePosition) && !inAnimation && !clicked && !buyMoreHere && !tutoMode)
            {
                StartCoroutine(buttonAnimation(close.gameObject));
                // clicked is only set here, so in the shop scene close fires once.
                if(Application.loadedLevelName == "shop") clicked = true;
            }
            else if(onglet1.HitTest(Input.mousePosition) && idSelectedShop != 0 && !inAnimation && !buyMoreHere && !tutoMode)
            {
                idSelectedShop = 0;
                StartCoroutine(setShop());
            }
            else if(onglet2.HitTest(Input.mousePosition) && idSelectedShop != 1 && !inAnimation && !buyMoreHere && !tutoMode)
            {
                idSelectedShop = 1;
                StartCoroutine(setShop());
            }
            else if(onglet3.HitTest(Input.mousePosition) && idSelectedShop != 2 && !inAnimation && onglet3.color.a > 0.3f && !buyMoreHere && !tutoMode)
            {
                idSelectedShop = 2;
                StartCoroutine(setShop());
            }
            else if(buy.HitTest(Input.mousePosition) && buy.color.a > 0.3f && !inAnimation && !buyMoreHere)
            {
                StartCoroutine(buttonAnimation(buy.gameObject));
            }
            else if(buyStrength.HitTest(Input.mousePosition) && !inAnimation && buyStrength.color.a > 0.3f && !buyMoreHere && !tutoMode)
            {
                StartCoroutine(buttonAnimation(buyStrength.gameObject));
            }
            else if(buyEarly.HitTest(Input.mousePosition) && !inAnimation && buyEarly.color.a > 0.3f && !buyMoreHere && !tutoMode)
            {
                StartCoroutine(buttonAnimation(buyEarly.gameObject));
            }
            else if(yes.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inAnimation && buyMoreHere && !tutoMode)
            {
                // Yes and no respond only while the buy-more popup is up.
                StartCoroutine(buttonAnimation(yes.gameObject));
            }
            else if(no.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !inAnimation && buyMoreHere && !tutoMode)
            {
                StartCoroutine(buttonAnimation(no.gameObject));
            }
            else if(btGoShopItem.HitTest(Input.mousePosition) && !inAnimation && !buyMoreHere && btGoShopItem.color.a > 0.3f && !tutoMode)
            {
                StartCoroutine(buttonAnimation(btGoShopItem.gameObject));
            }
        }
        else if(Input.GetMouseButtonUp(0) && !inMove)
        {
            // Only when the panel sits at rest (y = 0, or 0.05 when opened by init in another scene)
            // does release snap back an undecided drag.
            if((transform.position.y == 0 || transform.position.y == .05f) && drag && !buyMoreHere)
            {
                // The release tweens the strip back to initPos when it was dragged without
                // stepping to another entry; otherwise the drag just ends.
                if(oldPosition == initPos && coverFlow.transform.position.x != initPos)
                {
                    StartCoroutine(tweenTo(initPos, false));
                }
                else drag = false;
            }
        }

        if(drag && !inMove && !buyMoreHere && !tutoMode)
        {
            // delta is the start fraction minus the current one, positive when the pointer moves
            // left; movements under 0.05 of the screen width do nothing.
            var delta = initPosDrag - Input.mousePosition.x / Screen.width;
            if(Mathf.Abs(delta) < 0.05f) return;
            // Target x = initPos - delta / 1.5, reached over about 0.3 s: delta 0.15 aims 0.1 left
            // of initPos.
            lissage = Mathf.SmoothDamp(lissage, initPos + (initPosDrag - Input.mousePosition.x / Screen.width) * -1 / 1.5f, ref zVelocity, 0.3f);
            setPositionX(coverFlow.transform, lissage);
            // Past 0.2 of the screen width the gesture becomes one step, leftward to the next
            // entry and rightward to the previous, bounded by 0 and currentLengthShop - 1. tweenTo
            // clears drag and sets inMove, so each gesture steps once.
            if(Mathf.Abs(delta) > 0.2f)
            {
                if(delta > 0.2f)
                {
                    if(idItem < currentLengthShop - 1)
                    {
                        StartCoroutine(tweenTo(initPos - 0.25f, true));
                        // idItem changes after StartCoroutine returns; tweenTo has by then run up
                        // to its first wait with the old index, which is how it finds the frame to
                        // reset.
                        idItem++;
                    }
                }
                else if(delta < -0.2f && idItem > 0)
                {
                    StartCoroutine(tweenTo(initPos + 0.25f, true));
                    idItem--;
                }
            }
        }
    }

    /// <summary>
    /// Slides coverFlow to x over 0.15 s. With b true it also moves the highlight to idItem and
    /// refreshes the name, description, price texts, strength bar and the placement and alpha of
    /// buy, buyStrength and buyEarly; with b false it only slides. inMove blocks input throughout,
    /// and initPos takes the strip's x at the end.
    /// </summary>
    public IEnumerator tweenTo(float x, bool b)
    {
        inMove = true;
        GameObject lastItem = null;
        GUITexture frameItem = null;
        // Starting a tween ends any drag.
        drag = false;
        if(b)
        {
            // Runs before the first wait, so idItem is still the entry being left when called from
            // a drag step; its frame goes back to textureItemNormal.
            for(int i=0;i<currentLengthShop;i++)
            {
                lastItem = GameObject.Find("itemShop"+idItem);
                if (i!=idItem)
                {
                    foreach (Transform child in lastItem.transform)
                    {
                        if(child.name == "itemShop")
                        {
                            child.GetComponent<GUITexture>().texture = textureItemNormal;
                        }
                    }
                }
            }
            yield return new WaitForSeconds(0.05f);
            // After the wait, idItem is the new selection.
            lastItem = GameObject.Find("itemShop"+idItem);
            frameItem = null;
        }
        iTween.MoveTo(coverFlow,iTween.Hash("x",x,"easeType","easeOutSine","time",0.15f));
        if(b)
        {
            foreach (Transform child in lastItem.transform)
            {
                if(child.name == "itemShop")
                {
                    frameItem = child.GetComponent<GUITexture>();
                }
            }
            selectedItem = lastItem;
            // Waits out the slide, then marks the frame as selected and copies its image into the
            // large preview.
            yield return new WaitForSeconds(0.15f);
            frameItem.texture = textureItemOver;
            foreach (Transform child in lastItem.transform)
            {
                if(child.name == "item")
                {
                    var currentTexture = (Texture2D)child.GetComponent<GUITexture>().texture;
                    selectedItemImage.texture = currentTexture;
                }
            }
            // spaceKit is the coin cost compared with the balance below; coin packs use 0 so they
            // never dim.
            float spaceKit = 0;
            string typeItem;

            if(idSelectedShop == 0)
            {
                unlockText.enabled = false;
                txtName.text = (string)listRealName[idItem];
                txtDescr.text = (string)arDescrItem[idItem];
                txtPrix.GetComponent<GUIText>().text = ""+listCost[idItem];
                txtPrixStrength.GetComponent<GUIText>().text = ""+listCostStrength[idItem];
                txtPrixEarly.GetComponent<GUIText>().text = ""+listCostUnlock[idItem];
                int nbItemOwn = (int)arItemOwn[idItem];

                typeItem = (string)blastOrCharm[idItem];

                strengthCharm(nbItemOwn);

                var levelLocked = (int)lockLevel[idItem];

                if(typeItem == "charm")
                {
                    if(nbItemOwn > 0) spaceKit = (int)listCostStrength[idItem];
                    else spaceKit = (int)listCost[idItem];
                }
                else spaceKit = (int)listCost[idItem];

                // Normal layout when the item is open by level or unlocked ("0"); otherwise buy
                // and strength hide and buyEarly appears.
                if(playerLevel >= levelLocked || (string)tabUnlocked[idItem] == "0")
                {
                    setPositionX(buyEarly.transform, 1.5f);
                    setPositionX(strengthBar.transform, 0);
                    if(nbItemOwn > 0)
                    {
                        setPositionX(buy.transform, 1.5f);
                    }
                    if(typeItem != "blast")
                    {
                        setPositionX(strengthBar.transform, 0);
                    }
                    else
                    {
                        setPositionX(strengthBar.transform, 1);
                    }
                    if(nbItemOwn == 0)
                    {
                        setPositionX(buy.transform, 0.7f);
                        setPositionX(buyStrength.transform, 1.5f);
                    }
                    else
                    {
                        setPositionX(buy.transform, 1.5f);
                        if(nbItemOwn >= 5)
                        {
                            setPositionX(buyStrength.transform, 1.5f);
                        }
                        else
                        {
                            if(typeItem != "blast") setPositionX(buyStrength.transform, 0.5f);
                            else
                            {
                                setPositionX(buyStrength.transform, 1.5f);
                            }
                        }
                    }
                }
                else
                {
                    setPositionX(strengthBar.transform, 1);
                    setPositionX(buy.transform, 1.5f);
                    setPositionX(buyStrength.transform, 1.5f);
                    setPositionX(buyEarly.transform, 0.5f);
                }
            }
            else if(idSelectedShop == 1)
            {
                txtName.text = (string)listRealNameSaver[idItem];
                txtDescr.text = (string)arDescrSaver[idItem];
                txtPrix.GetComponent<GUIText>().text = ""+listCostSaver[idItem];
                spaceKit = (int)listCostSaver[idItem];
            }
            else if(idSelectedShop == 2)
            {
                txtName.text = (string)listRealNameDoublon[idItem];
                txtDescr.text = (string)arDescrDoubloon[idItem];
                txtPrix.GetComponent<GUIText>().text = ""+listCostDoublon[idItem];
                spaceKit = 0;
            }
            // Short on coins in the items or saver tab: buyStrength dims, and buy dims only while
            // the store list is missing; with it loaded, buy stays pressable and leads to the
            // buy-more popup.
            if(doublon < spaceKit  && idSelectedShop < 2)
            {
                if(!doubloonShopLoaded)
                {
                    var colBuy = buy.color;
                    colBuy.a = 0.3f;
                    buy.color = colBuy;
                }
                var colBuyS = buyStrength.color;
                colBuyS.a = 0.3f;
                buyStrength.color = colBuyS;
            }
            else
            {
                var colBuy2 = buy.color;
                colBuy2.a = 0.5f;
                buy.color = colBuy2;
                var colBuyS2 = buyStrength.color;
                colBuyS2.a = 0.5f;
                buyStrength.color = colBuyS2;
            }

            var levelToUnlock = (int)lockLevel[idItem];
            // Lock text and buyEarly for items still locked by level, with the same XP formula as
            // setShop.
            if(levelToUnlock > 1 && (string)tabUnlocked[idItem] == "1" )
            {
                if(idSelectedShop == 0 && playerLevel < levelToUnlock)
                {
                    unlockText.enabled = true;
                    setPositionX(buy.transform, 1.5f);
                    unlockText.enabled = true;
                    float n = levelToUnlock-1;
                    var nbXpNeeded = (int)(5000*n*(n/2));
                    unlockText.text = "Unlock at: "+nbXpNeeded+" XP";

                    setPositionX(buyEarly.transform, 0.5f);

                    setPositionX(strengthBar.transform, 1);
                }
                else if(idSelectedShop == 0 && playerLevel >= levelToUnlock)
                {
                    setPositionX(strengthBar.transform, 0);
                    setPositionX(buyEarly.transform, 1.5f);
                }
            }
            // buyEarly is active (0.5) when coins cover the unlock price, else dimmed.
            var spaceKit2 = (int)listCostUnlock[idItem];
            if(doublon >= spaceKit2)
            {
                var colBuyEarlyTween2 = buyEarly.color;
                colBuyEarlyTween2.a = 0.5f;
                buyEarly.color = colBuyEarlyTween2;
            }
            else
            {
                var colBuyEarlyTween3 = buyEarly.color;
                colBuyEarlyTween3.a = 0.3f;
                buyEarly.color = colBuyEarlyTween3;
            }

            GUIText text = null;

            // Child labels copy their parent's text.
            foreach (Transform child in txtPrixStrength.transform)
            {
                text = child.GetComponent<GUIText>();
                text.GetComponent<GUIText>().text = ""+txtPrixStrength.GetComponent<GUIText>().text;
            }

            foreach (Transform child in txtPrixEarly.transform)
            {
                text = child.GetComponent<GUIText>();
                text.GetComponent<GUIText>().text = ""+txtPrixEarly.GetComponent<GUIText>().text;
            }
        }

        // With b true the 0.15 s wait matches the slide, so this is the strip's new rest x.
        initPos = coverFlow.transform.position.x;
        inMove = false;
    }

    /// <summary>
    /// Opens the buy-more popup with the yes/no navigation. It clears inMove and inAnimation after
    /// the slide because buttonAnimation leaves through yield break before its own reset.
    /// </summary>
    public IEnumerator buyMore()
    {
        textInfo.text = textPurchaseMore;
        navInfo.SetActiveRecursively(true);
        buyMoreHere = true;
        iTween.MoveTo(popInfo,iTween.Hash("x", 0,"easeType","easeOutSine","time",0.3f));
        yield return new WaitForSeconds(0.3f);
        inMove = false;
        inAnimation = false;
    }
    /// <summary>
    /// Slides the popup out, hides the navigation after 0.3 s, then reopens normal input.
    /// </summary>
    public IEnumerator closeBuyMore()
    {
        iTween.MoveTo(popInfo,iTween.Hash("x", -1,"easeType","easeOutSine","time",0.3f));
        yield return new WaitForSeconds(0.3f);
        navInfo.SetActiveRecursively(false);

        buyMoreHere = false;
    }
    /// <summary>
    /// Handles every button press. It plays a sound when PlayerPrefs "sfx" is 0, pulses the button
    /// to 80 % scale for 0.2 s, restores the four main buttons' scales and then acts by the
    /// button's GameObject name. It ends by saving owned levels and clearing inAnimation, except on
    /// the early exits.
    /// </summary>
    public IEnumerator buttonAnimation(GameObject bt)
    {
        inAnimation = true;
        if(PlayerPrefs.GetInt("sfx")==0)
        {
            if(bt.name == "btBuy" || bt.name == "buyStrength" || bt.name == "btBuyEarly") playClicSound("buy");
            else playClicSound("defaut");
        }
        iTween.ScaleTo(bt,iTween.Hash("x", bt.transform.localScale.x *.8f,"y",bt.transform.localScale.y*.8f,"easeType","linear","loopType","pingPong","time",.1f));
        yield return new WaitForSeconds(0.2f);
        iTween.Stop(bt);
        close.transform.localScale = initSizeClose;
        buy.transform.localScale = initSizeBuy;
        buyStrength.transform.localScale = initSizeBuyStrength;
        buyEarly.transform.localScale = initSizeBuyEarly;
        // Type read from the item list at the selected index.
        var typeItem = (string)blastOrCharm[idItem];
        if(bt.name == "btBuy")
        {

            var idShop = idSelectedShop;

            if(idShop == 0)
            {

                var priceItem = (int)listCost[idItem];

                // Not enough coins: the buy-more popup takes over, and buyMore resets inAnimation.
                if(priceItem > doublon)
                {
                    StartCoroutine(buyMore());
                    yield break;
                }
                else
                {
                    // Dims buy when what's left would not pay for another, e.g. price 100 from 150
                    // leaves 50; skipped once the store list is loaded.
                    if(doublon-priceItem < priceItem)
                    {
                        if(!doubloonShopLoaded)
                        {
                            var colBuy = buy.color;
                            colBuy.a = 0.3f;
                            buy.color = colBuy;
                        }
                    }
                    setDoublon(doublon - priceItem);
                    // Opened over another scene: the item goes to slot 1 as "name|1|type" in
                    // PlayerPrefs "option1", and the main camera is told to apply it and close the
                    // shop.
                    if(Application.loadedLevelName != "shop")
                    {
                        string option = (string)listName[idItem]+"|1|"+typeItem;
                        PlayerPrefs.SetString("option1",option);
                        tutoMode = false;
                        Camera.main.SendMessage("setOptionOnSlot", 1);

                        idItem = 0;
                        Camera.main.SendMessage("closeShop");
                    }
                    // In the shop scene the item is kept: one more owned, saved below.
                    else arItemOwn[idItem] = (int)arItemOwn[idItem] + 1;
                }
            }
            else if(idShop == 1)
            {
                var priceSaver = (int)listCostSaver[idItem];

                if(priceSaver > doublon)
                {
                    StartCoroutine(buyMore());
                    yield break;
                }
                else
                {
                    // Bundle size by index: entry 0 adds 1 saver, entry 1 adds 5, entry 2 adds 10.
                    if(idItem == 0) //active un saver
                    {
                        setSaver(saver+1);
                    }
                    else if(idItem == 1)
                    {
                        setSaver(saver+5);
                    }
                    else if(idItem == 2)
                    {
                        setSaver(saver+10);
                    }
                    setDoublon(doublon-priceSaver);
                }
            }
            else if(idShop == 2)
            {
                // Coin packs are paid through the store, which answers with onPurchaseFailed or
                // onPurchaseCancelled; input waits for the answer.
                buyProcess = true;
                setPopInfo();
                GameObject.Find("StoreKitManager").SendMessage("purchaseProduct", gameObject);
            }
        }
        else if(bt.name == "buyStrength")
        {
            // Strength purchase: raises the owned level by one, hides buyStrength at level 5,
            // relights the bar and labels the selected entry "L" plus the level.
            var nbItemOwn = (int)arItemOwn[idItem];
            print("nb = "+nbItemOwn);
            var priceItem = (int)listCostStrength[idItem];
            if(priceItem > doublon)
            {
                yield break;
            }
            else
            {
                nbItemOwn += 1;
                arItemOwn[idItem] = nbItemOwn;
                if(nbItemOwn >= 5)
                {
                    setPositionX(buyStrength.transform, 1.5f);
                }
                strengthCharm(nbItemOwn);
                foreach (Transform child in selectedItem.transform)
                {
                    if(child.name == "nb")
                    {
                        child.GetComponent<GUIText>().enabled = true;
                        child.GetComponent<GUIText>().text = "L"+nbItemOwn+"";
                    }
                    else if(child.name == "cadenas")
                    {
                        if(nbItemOwn > 0) child.GetComponent<GUITexture>().enabled = false;
                    }
                }
                setPositionX(strengthBar.transform, 0);
                if(nbItemOwn == 0)
                {
                    setPositionX(buy.transform, 0.7f);
                    setPositionX(buyStrength.transform, 1.5f);
                }
                else
                {
                    setPositionX(buy.transform, 1.5f);
                    if(nbItemOwn >= 5)
                    {
                        setPositionX(buyStrength.transform, 1.5f);
                    }
                    else
                    {
                        setPositionX(buyStrength.transform, 0.5f);
                    }
                }
            }
            // Dims buyStrength when the remaining coins can't pay this price again.
            if((doublon-priceItem) < priceItem)
            {
                var colBuyStrenghtTween = buyStrength.color;
                colBuyStrenghtTween.a = 0.3f;
                buyStrength.color = colBuyStrenghtTween;
            }
            setDoublon(doublon-priceItem);
        }
        else if(bt.name == "btBuyEarly")
        {
            // Early unlock: the flag goes to "0" and is saved at once, and the item gains a level,
            // e.g. 0 becomes 1; the entry label reads "L1" for charms and "1" for blasts.
            var nbItemOwn2 = (int)arItemOwn[idItem];
            var priceItem2 = (int)listCostUnlock[idItem];
            if(priceItem2 > doublon)
            {
                yield break;
            }
            else
            {
                tabUnlocked[idItem] = "0";
                var finalCodeLock = Boo.Lang.Builtins.join(tabUnlocked,",");

                PlayerPrefs.SetString("unlocked",finalCodeLock);
                nbItemOwn2 += 1;
                arItemOwn[idItem] = nbItemOwn2;

                if(nbItemOwn2 > 0)
                {
                    setPositionX(buy.transform, 1.5f);
                }
                strengthCharm(nbItemOwn2);
                foreach (Transform child2 in selectedItem.transform)
                {
                    if(child2.name == "nb")
                    {
                        child2.GetComponent<GUIText>().enabled = true;
                        if(typeItem != "blast")
                        {
                            child2.GetComponent<GUIText>().text = "L"+nbItemOwn2+"";
                        }
                        else
                        {
                            child2.GetComponent<GUIText>().text = ""+nbItemOwn2+"";
                        }
                    }
                    else if(child2.name == "cadenas")
                    {
                        if(nbItemOwn2 > 0) child2.GetComponent<GUITexture>().enabled = false;
                    }
                }
                if(typeItem != "blast")
                {
                    setPositionX(strengthBar.transform, 0);
                }
                else
                {
                    setPositionX(strengthBar.transform, 1);
                }
                if(nbItemOwn2 == 0)
                {
                    setPositionX(buy.transform, 0.7f);
                    setPositionX(buyStrength.transform, 1.5f);
                }
                else
                {
                    setPositionX(buy.transform, 1.5f);
                    if(typeItem != "blast")
                    {
                        setPositionX(buyStrength.transform, 0.5f);
                        setPositionX(strengthBar.transform, 0);
                    }
                    setPositionX(buyEarly.transform, 1.5f);
                    unlockText.enabled = false;
                }
            }
            // After unlocking, buyStrength dims when the coins left are under the next strength
            // price.
            var LvlPrice = (int)listCostStrength[idItem];
            if((doublon-priceItem2) < LvlPrice)
            {
                var colBuyStrenghtTween2 = buyStrength.color;
                colBuyStrenghtTween2.a = 0.3f;
                buyStrength.color = colBuyStrenghtTween2;
            }
            setDoublon(doublon-priceItem2);
        }
        else if(bt.name == "btBack")
        {
            // The standalone shop fades to the "intro" scene; inside another scene the main camera
            // closes the panel.
            if(Application.loadedLevelName == "shop") fondu.SendMessage("fadeIn","intro");
            else Camera.main.SendMessage("closeShop");
        }
        else if(bt.name == "yes")
        {
            // Yes: closes the popup and opens the coin tab.
            bt.transform.localScale = initSizeBtYesNo;

            StartCoroutine(closeBuyMore());

            idSelectedShop = 2;
            StartCoroutine(setShop());
        }
        else if(bt.name == "no")
        {
            bt.transform.localScale = initSizeBtYesNo;
            StartCoroutine(closeBuyMore());
        }
        else if(bt.name == "goShopItem")
        {
            // Back to the items tab from the coin tab.
            bt.transform.localScale = initSizeBtItem;
            idSelectedShop = 0;
            StartCoroutine(setShop());
        }
        // Owned levels bought here (item, strength, early unlock) are kept.
        saveArItemOwn();
        // Reopens clicks.
        inAnimation = false;
    }
}
