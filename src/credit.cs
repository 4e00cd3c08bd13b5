/*
 * Shows a paged credits panel with a picture, text, title and progress dots for each page. Awake
 * fills the per-page titles and init shows page 0. Update turns horizontal drags on dragZone into
 * page changes. A tap on the close button or Escape starts buttonAnimation, which after its press
 * effect starts closeHelp to slide the panel away, reset it to page 0, notify the main camera and
 * deactivate it. idHelpScreen indexes the textures, texts and titles together, and inAnimation
 * blocks input while a button animates.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class credit : MonoBehaviour 
{
	public mainScript main;
	public mapGenerator generator;
	
	//LocalisationManager
	private localizationManager locaManager;
	
	//finger
	public GameObject finger;
	
	//help texture
	public GUITexture helpTexture;  //texture of the current help image
	public Texture2D[] listHelpTexture;	//all help image

	//GUI Navigation for help vignette
	public GUITexture navHelpLeft;
	public GUITexture navHelpRight;
	public GUITexture navHelpClose;
	
	/// <summary>
	/// Current page index, kept within 0..9 by the swipe checks; it indexes listHelpTexture,
	/// listCreditText, tabTitle and the pastilles alike.
	/// </summary>
	private int idHelpScreen;
	private Vector3 initSizeBackHelp;
	private Vector3 initSizeNextHelp;
	/// <summary>
	/// Captured so buttonAnimation can restore the exact scale after a ping-pong tween is stopped
	/// partway through.
	/// </summary>
	private Vector3 initSizeCloseHelp;
	
	//sound
	public AudioClip clicSound;
	public AudioClip soundClosePopup;
	public AudioClip soundSwipe;
	
	//animate button stuff
	private bool inAnimation;
	private bool killMe;
	
	private UnityScript.Lang.Array listHelpText = new UnityScript.Lang.Array();
	public GUIText textHelp;
	
	public GUIText title;
	
	//pastille stuff
	public GameObject pastilleContainer;
	public Texture2D texturePastilleOff;
	public Texture2D texturePastilleOn;
	public GUITexture[] pastilleList;
	
	//swipe detection
	public GUITexture dragZone;
	private bool onDrag = false;
	private Vector2 startDrag;
	/// <summary>
	/// One title per page, in page order; neighbouring pages share a title by repeating the same
	/// key, so the index always equals the page number.
	/// </summary>
	private UnityScript.Lang.Array tabTitle = new UnityScript.Lang.Array();

	public void Awake()
	{
		locaManager = GameObject.Find("localizationManager").GetComponent<localizationManager>();
		
		// Push order matters because the position is the page; these ten entries cover pages 0 to
		// 9.
		this.tabTitle.Push(locaManager.getTextLocalized("localization_160"));  
		this.tabTitle.Push(locaManager.getTextLocalized("localization_161"));  
		this.tabTitle.Push(locaManager.getTextLocalized("localization_161"));  
		this.tabTitle.Push(locaManager.getTextLocalized("localization_161")); 
		this.tabTitle.Push(locaManager.getTextLocalized("localization_162")); 
		this.tabTitle.Push(locaManager.getTextLocalized("localization_162")); 
		this.tabTitle.Push(locaManager.getTextLocalized("localization_162"));  
		this.tabTitle.Push(locaManager.getTextLocalized("localization_163"));   
		this.tabTitle.Push(locaManager.getTextLocalized("localization_164"));   
		this.tabTitle.Push(locaManager.getTextLocalized("localization_165"));   

		// init reads tabTitle[0], so it must run after the pushes.
		init();
	}
	
	public void init()
	{
		this.title.text = this.tabTitle[0].ToString();
		textHelp.text = (string)locaManager.listCreditText[0];
		setPastille();
		
		this.finger.SetActive(true);
	}
	
	/// <summary>
	/// Joins the '|'-separated parts with newlines, e.g. "a|b|c" becomes "a\nb\nc" and "a||b" keeps
	/// an empty line; text without '|' is returned as is.
	/// </summary>
	public string textSplitter(string t)
	{
		string[] tab = t.Split("|"[0]);
		string txt = null;

		if (tab.Length > 1)
		{
			for (int i = 0; i < tab.Length; i++)
			{	
				string tmp = tab[i];
				if (i > 0)
					txt += "\n" + tmp;
				else
					txt += tmp;
			}
		}
		else 
			txt = t;
		return txt;	
	}
	
	public void setPastille()
	{	
		// The finger hint is hidden once the user leaves page 0; only init turns it back on.
		if (this.idHelpScreen > 0 && this.finger.active)	
			this.finger.SetActive(false);
		//on met le bon background a la pastille
		for (int i = 0; i < pastilleList.Length ; i++)
		{
			// All dots up to and including the current page are lit, so page 2 lights dots 0, 1
			// and 2.
			if (i <= idHelpScreen)
				pastilleList[i].texture = texturePastilleOn;
			else
				pastilleList[i].texture = texturePastilleOff;
		}
	}
	
	public void Start() 
	{	
		initSizeCloseHelp = navHelpClose.transform.localScale;
	}

	public void Update() 
	{
		// A drag only begins on a press inside dragZone while no button is animating.
		if (Input.GetMouseButtonDown(0))//swipe detection
		{
			if (dragZone.HitTest(Input.mousePosition) && !inAnimation)
			{
				this.startDrag = Input.mousePosition;
				this.onDrag = true;
			}
		}else if (Input.GetMouseButtonUp(0))
		{
			Vector2 ptouch = Input.mousePosition;
			if (navHelpClose.enabled == true && navHelpClose.HitTest(ptouch) && !inAnimation)
				StartCoroutine(buttonAnimation(navHelpClose.gameObject));
			else if (this.onDrag)
			{
				Vector2 ptouchUp = Input.mousePosition;
				// Measured as a fraction of screen width, so the 0.1 threshold is 10% of any
				// resolution; e.g. on a 1000px screen a drag from 600 to 450 gives -0.15 and moves
				// forward.
				float deltaSwipe = ((ptouchUp.x / Screen.width) - (this.startDrag.x / Screen.width));
				// Dragging right goes back a page.
				if (deltaSwipe > 0.1f)
				{
					if (idHelpScreen > 0)
					{
						// Sound plays when the "sfx" preference is 0, which PlayerPrefs.GetInt
						// also returns when the key was never set.
						if (PlayerPrefs.GetInt("sfx") == 0)
					   		GetComponent<AudioSource>().PlayOneShot(this.soundSwipe);
						this.idHelpScreen--;
						this.helpTexture.texture = this.listHelpTexture[this.idHelpScreen];
						this.textHelp.text = (string)this.locaManager.listCreditText[this.idHelpScreen];
						this.title.text = this.tabTitle[this.idHelpScreen].ToString();
						this.setPastille();
					}
				}else if (deltaSwipe < -0.1f)
				{
					// Dragging left moves forward, capped at page 9, the last of the ten titles.
					if (this.idHelpScreen < 9)	
					{
						if (PlayerPrefs.GetInt("sfx") == 0)
							GetComponent<AudioSource>().PlayOneShot(this.soundSwipe);
						this.idHelpScreen++;
						this.helpTexture.texture = this.listHelpTexture[this.idHelpScreen];
						this.textHelp.text = (string)this.locaManager.listCreditText[this.idHelpScreen];
						this.title.text = this.tabTitle[this.idHelpScreen].ToString();
						this.setPastille();
					}	
				}
				
				// Cleared so a later release without a fresh press inside dragZone is not read as
				// a swipe.
				this.onDrag = false;
			}		
		}
        // Escape acts like tapping the close button, with the same guards.
        if (Input.GetKeyDown(KeyCode.Escape) && !inAnimation && navHelpClose.enabled)
        	StartCoroutine(buttonAnimation(navHelpClose.gameObject));
	}
	
	public void killMeAfter()
	{
		this.killMe = true;
		// Tells the main camera, via SendMessage, to turn its movement off.
		Camera.main.SendMessage("setMove", false);
	}
	
	///ANIMATIONS BUTTONS

	public IEnumerator closeHelp ()
	{
    	// Slides the panel up over 0.4s, and the page contents are reset halfway while it is
    	// moving.
    	iTween.MoveTo(gameObject, iTween.Hash("y",1,"easeType","linear", "time",0.4f));
		yield return new WaitForSeconds (0.2f);
		//init tous les parametre de credit
		this.idHelpScreen = 0;
		this.helpTexture.texture = this.listHelpTexture[this.idHelpScreen];
		this.textHelp.text = (string)this.locaManager.listCreditText[this.idHelpScreen];
		this.title.text = this.tabTitle[this.idHelpScreen].ToString();
		this.setPastille();
      	// SendMessage without options needs a receiver on the main camera's object, or Unity logs
      	// an error.
      	Camera.main.SendMessage("creditClose");
		yield return new WaitForSeconds (0.2f);
		// Stops the tween and snaps y to 1 so the panel ends exactly at its target before being
		// deactivated.
		iTween.Stop(gameObject);
		Vector3 p = this.transform.position;
		p.y = 1;
		this.transform.position = p;
		this.gameObject.SetActiveRecursively(false);
    }
	
	public IEnumerator buttonAnimation(GameObject bt) 
	{
				
		int soundSFX = PlayerPrefs.GetInt("sfx");
		if (soundSFX == 0)
		{
			if (bt.name == "bt_close_popup")
			    GetComponent<AudioSource>().PlayOneShot(this.soundClosePopup);
			else
				GetComponent<AudioSource>().PlayOneShot(this.clicSound);		
		}
		
		// Set before the first yield so Update ignores presses for the whole 0.2s effect.
		this.inAnimation = true;
		
    	// Shrinks to 80% and back, 0.1s each way, so the 0.2s wait covers one press-and-release
    	// before the scale is restored by name.
    	iTween.ScaleTo(bt, iTween.Hash("x",bt.transform.localScale.x*0.8f,"y", bt.transform.localScale.y*0.8f,"easeType","linear", "loopType","pingPong", "time",0.1f));
		yield return new WaitForSeconds (0.2f);
		iTween.Stop(bt);
		if (bt.name == "right_arrow")
			bt.transform.localScale = this.initSizeNextHelp;
		else if (bt.name == "left_arrow")
			bt.transform.localScale = this.initSizeBackHelp;
		else if (bt.name == "bt_close_popup")
		{
			bt.transform.localScale = this.initSizeCloseHelp;
			// closeHelp runs on its own, so inAnimation is cleared below while the panel is still
			// sliding away.
			StartCoroutine(closeHelp());
		}
		this.inAnimation = false;

    }
    
}
