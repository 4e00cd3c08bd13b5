/*
 * Runs a prize-wheel screen: bya is a rigidbody spun by an impulse about z, and the 45° sector its
 * z angle stops in picks one of seven rewards or a loss. Start reads saved counters from
 * PlayerPrefs and captures button scales. It then calls XMLdata, which loads item names, three
 * spin packs and texts, and draws counters and prices. Update routes taps to buttonAnimation or
 * launchSpin, watches bya slow down and starts resultTurn near rest; spinSFX ticks and brakes
 * while the spin is fast. The flags animationDone, clicked and popupBuyHere decide which input is
 * accepted at each moment.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class spin : MonoBehaviour {

	
	public ReportHF HFmanager;
	public GameObject bya;
	public float power;
	public GameObject btBack, btClose, btSpin, btMore, fondu, scroll, itemCase;
	public GUITexture itemTexture;
	public GUIText textScroll;
	/// <summary>
	/// Item file names from the parameter XML, with "lose" inserted first so index 0 matches the
	/// losing sector 0 in resultTurn.
	/// </summary>
	private UnityScript.Lang.Array tabItem = new UnityScript.Lang.Array();
	/// <summary>
	/// Display names with an empty first entry, so index n lines up with sector n; e.g. sector 3
	/// shows tabRealItem[3].
	/// </summary>
	private UnityScript.Lang.Array tabRealItem = new UnityScript.Lang.Array();
	
	/// <summary>
	/// Three entries each, filled by XMLdata in pack order: price in doublon, spins granted, and
	/// label text for buy buttons 1 to 3.
	/// </summary>
	public UnityScript.Lang.Array priceSpin = new UnityScript.Lang.Array(); 
	public UnityScript.Lang.Array arNbSpin = new UnityScript.Lang.Array(); 
	public UnityScript.Lang.Array arText = new UnityScript.Lang.Array(); 
	
	public AudioClip clicSound;
	public AudioClip soundClosePopup;
	public AudioClip soundBuy;
	public GUIText txt1;
	public GUIText txt2;
	public GUIText txt3;
	
	public GameObject txtPrice1;
	public GameObject txtPrice2;
	public GameObject txtPrice3;
	
	public GameObject btBuy1;
	public GameObject btBuy2;
	public GameObject btBuy3;	
	
	public GameObject txtSpin;
	
	/// <summary>
	/// Scales captured in Start before any pulse, restored after each pulse because iTween.Stop can
	/// leave a button part-way through its shrink.
	/// </summary>
	private Vector3 initSizeBtSpin;
	private Vector3 initSizeBtMore;
	private Vector3 initSizeBtBuy;
	private Vector3 initSizeBtBack;
	
	/// <summary>
	/// animationDone is false from launch until bya slows, and Update reads taps only while it is
	/// true; clicked, set by a launch or the back button, blocks further launches and most buttons
	/// until resultTurn clears it.
	/// </summary>
	private bool animationDone = true;
	private bool clicked = false;
	private int idItemWin;
	private string prefixResolution;
	private int nbSpin;
	private int saver;
	private int doublon;
	
	public GameObject txtDoublon;
	public GameObject txtSaver;
	/// <summary>
	/// True while the buy popup is slid in: spin and more ignore taps then, and the buy and close
	/// buttons accept them only then.
	/// </summary>
	private bool popupBuyHere = false;
	public GameObject popupBuy;
	private float initYitem;
	
	/// <summary>
	/// Set when a press lands on a collider, so the release can be measured from initFingerPosition
	/// as a swipe.
	/// </summary>
	private bool manualSpin = false;
	private Vector2 initFingerPosition;
	
	/// <summary>
	/// Starting z angle of bya: random on normal visits, fixed at 145 on a first spin.
	/// </summary>
	private float randomRotate = 0;


	public Camera cameraSpin;
	
	private string txtWin;
	private string txtLose;
	
	public GUIText title;
	
	
	private UnityScript.Lang.Array currentAchieviementDone = new UnityScript.Lang.Array();
	
	public void Awake () {
		
		PlayerPrefs.SetInt("comeFrom", 0);
		// A missing firstSpin key reads as 0, so a new player gets the fixed 145° start and a
		// bonus of exactly 1 in launchSpin.
		if(PlayerPrefs.GetInt("firstSpin") == 0)
			isFirstSpin = true;
		
		if(!isFirstSpin)
			randomRotate = Random.Range(0, 360);
		else
			randomRotate = 145;
			
		Vector3 angles = bya.transform.eulerAngles;
		angles.z = randomRotate;
		bya.transform.eulerAngles = angles;
        PlayerPrefs.SetInt("comeFrom",2);
        fondu.SendMessage("fadeOut");
        
		prefixResolution =GetPrefixResolution.getPrefix(); 
		// The music prefab is instantiated only when no object named music exists, and renamed so
		// the next lookup finds it instead of spawning another.
		GameObject music = GameObject.Find("music");
		if(!music) {
			GameObject music2 = Instantiate(Resources.Load<GameObject>("prefabs/music"), Vector3.zero, Quaternion.identity);
			music2.name = "music";
		}
	}
	
	/// <summary>
	/// Parses the gameParameter and textData XML strings saved in PlayerPrefs, fills the item, pack
	/// and text arrays, then draws prices and the spin counter.
	/// </summary>
	public void XMLdata () {

		XMLParser parser = new XMLParser();
		XMLNode tmp = parser.Parse(PlayerPrefs.GetString("gameParameter"));
		XMLNode tmp2 = parser.Parse(PlayerPrefs.GetString("textData"));
				
		txtWin = tmp2.GetValue("allText>0>spinText>0>@win");
		txtLose = tmp2.GetValue("allText>0>spinText>0>@lose");
		
		
		
		// E.g. an itemName of "a,b" gives tabItem ["lose","a","b"], keeping item indices equal to
		// sector indices.
		string posItem = "lose,"+tmp.GetValue("allParameter>0>spinScreen>0>@itemName");
		string posRealItem = ","+tmp2.GetValue("allText>0>spinText>0>@itemRealName");
		
		string posTmp4;
		int iPosTmp4;
		string posTmp2;
		int iPosTmp2;
		string posTmp3;
		

		
		// Exactly three packs are read; int.Parse throws if a price or nbSpin attribute is not an
		// integer.
		for(int i = 0; i < 3; i++){
			posTmp4 = tmp.GetValue("allParameter>0>spinScreen>0>spin>"+i+">@price");
	        iPosTmp4 = int.Parse(posTmp4);	        
	        posTmp2 = tmp.GetValue("allParameter>0>spinScreen>0>spin>"+i+">@nbSpin");
	        iPosTmp2 = int.Parse(posTmp2);
	        posTmp3 = tmp2.GetValue("allText>0>spinText>0>spin>"+i+">_text");
	       	priceSpin.Push(iPosTmp4);
	        arNbSpin.Push(iPosTmp2);
	        arText.Push(posTmp3);
		}
	
		title.text = tmp2.GetValue("allText>0>spinText>0>@title");
		
        tabItem = new UnityScript.Lang.Array(posItem.Split(','));
        tabRealItem = new UnityScript.Lang.Array(posRealItem.Split(','));
        
		txt1.text = (string)arText[0];
		txt2.text = (string)arText[1];
		txt3.text = (string)arText[2];
		
		// setSpinPrice compares prices with doublon, so setDoublon must already have run, as Start
		// ensures.
		setSpinPrice();
		
		setSpin();
	}
	
	/// <summary>
	/// Turns '|' separators into line breaks, adding a newline after every part including the last:
	/// "a|b" gives "a\nb\n". A string without '|' comes back unchanged; the null start is harmless
	/// because C# concatenation treats null as empty.
	/// </summary>
	public string textSplitter(string t) {		
		string[] myPhrase;
		string textSplit = null;
		
		myPhrase = t.Split('|');
		
		if(myPhrase.Length > 1){
			for (int i = 0; i<myPhrase.Length; i++){
				string part = myPhrase[i];
				textSplit = textSplit + part + "\n";
			}
		}else{
			textSplit = t;
		}
		return textSplit;
	}
	
	/// <summary>
	/// Order matters: counters are loaded before XMLdata dims buy buttons against doublon, and
	/// scales are captured before any tap can start a pulse.
	/// </summary>
	public void Start () {
		nbSpin = PlayerPrefs.GetInt("spin");
		
		
		setDoublon(PlayerPrefs.GetInt("doublon"));
		setSaver( PlayerPrefs.GetInt("lifeSaver") );
		
		initSizeBtMore = btMore.transform.localScale;
		initSizeBtBuy = btBuy1.transform.localScale;
		initSizeBtSpin = btSpin.transform.localScale;
		initSizeBtBack = btBack.transform.localScale;
		
		XMLdata();
		
	}

	public void Update () {
		Vector2 fingerPos;
		
		if(animationDone){
			// The else-if chain lets one press trigger at most one button.
			if(Input.GetMouseButtonDown(0)){
				fingerPos = Input.mousePosition;
				if (btBack.GetComponent<GUITexture>().HitTest(fingerPos) && !clicked){
					StartCoroutine( buttonAnimation(btBack.gameObject) );
					clicked = true;
				}else if (btSpin.GetComponent<GUITexture>().HitTest(fingerPos) && !clicked && btSpin.GetComponent<GUITexture>().color.a > 0.3f && !popupBuyHere){ 
						StartCoroutine( launchSpin() );
						// The counter drops and is saved by setSpin at once, 0.2 s before
						// launchSpin applies the impulse.
						this.nbSpin--;
						setSpin();				
						clicked = true;
				}else if (btMore.GetComponent<GUITexture>().HitTest(fingerPos) && !clicked && !popupBuyHere){ 
					StartCoroutine( buttonAnimation(btMore) );
					popupBuyHere = true;
				}else if (btBuy1.GetComponent<GUITexture>().HitTest(fingerPos) && !clicked && popupBuyHere && btBuy1.GetComponent<GUITexture>().color.a > 0.3f){ 
						StartCoroutine( buttonAnimation(btBuy1) );
				}else if (btBuy2.GetComponent<GUITexture>().HitTest(fingerPos) && !clicked && popupBuyHere && btBuy2.GetComponent<GUITexture>().color.a > 0.3f){ 
						StartCoroutine( buttonAnimation(btBuy2) );
				}else if (btBuy3.GetComponent<GUITexture>().HitTest(fingerPos) && !clicked && popupBuyHere && btBuy3.GetComponent<GUITexture>().color.a > 0.3f){ 
						StartCoroutine( buttonAnimation(btBuy3) );
				}else if (btClose.GetComponent<GUITexture>().HitTest(fingerPos) && !clicked && popupBuyHere){ 
						StartCoroutine( buttonAnimation(btClose) );
				}
				
				// A press on any collider seen by cameraSpin within 3000 units arms a swipe, even
				// when a button was hit by the same press.
				if(nbSpin > 0){
					// Construct a ray from the current mouse coordinates
					Ray ray = cameraSpin.ScreenPointToRay (Input.mousePosition);
					RaycastHit hit;
					if (Physics.Raycast (ray, out hit, 3000)){
						manualSpin = true;
						print("hit");
						initFingerPosition = Input.mousePosition;
					}
				}
			}
			// A release more than 40 pixels from the press point launches like the spin button;
			// shorter drags only disarm the swipe.
			if(Input.GetMouseButtonUp(0) && manualSpin){
				if(manualSpin){
					float distance = Vector2.Distance(initFingerPosition, Input.mousePosition);
					if(distance > 40 && !clicked){
						StartCoroutine( launchSpin() );
						this.nbSpin--;
						setSpin();				
						clicked = true;
					}
				}
				manualSpin = false;
			}
		}
		
		// Launch torque is negative about z, so negative velocity means bya turns in the launch
		// direction; once it slows into (-0.2, 0) the result is read.
		if(bya.GetComponent<Rigidbody>().angularVelocity.z < 0){ //frein
			if(bya.GetComponent<Rigidbody>().angularVelocity.z > -0.2f && !animationDone){
				StartCoroutine(resultTurn());
				// Restores the spin button to enabled or disabled alpha by the remaining count,
				// undoing the 0.3 set at launch.
				if(nbSpin > 0){
					Color clr = btSpin.GetComponent<GUITexture>().color;
					clr.a = 0.5f;
					btSpin.GetComponent<GUITexture>().color = clr; 
				}else{
					Color clr2 = btSpin.GetComponent<GUITexture>().color;
					clr2.a = 0.3f;
					btSpin.GetComponent<GUITexture>().color = clr2; 
				}
				
				// Freezing rotation holds the final angle; launchSpin unfreezes it. Resetting
				// soundLaunch and incSpinSound readies spinSFX for the next spin.
				bya.GetComponent<Rigidbody>().freezeRotation = true;
				animationDone = true;
				soundLaunch = false;
				incSpinSound = 0.02f;
			}
		}
		
		if(bya.GetComponent<Rigidbody>().angularVelocity.z < 0){ // frein :  on vient d'impulser nous
			// Starts spinSFX once per spin while it is fast; an sfx pref of 0 means sound on.
			if(bya.GetComponent<Rigidbody>().angularVelocity.z < -0.2f && !animationDone && !soundLaunch){
				soundLaunch = true;
				int onOff = PlayerPrefs.GetInt("sfx");
				if(onOff == 0)			
					StartCoroutine(spinSFX());
			}
		}
	}
	
	
	public AudioClip spinSound;
	private float incSpinSound = 0.02f;
	private bool soundLaunch = false;
	public AudioClip winSound;
	public AudioClip loseSound;
	public GameObject containerScroll;
	
	/// <summary>
	/// While bya turns faster than 0.2 in the launch direction, each pass adds a positive z torque
	/// of 1.5 to 2.0, plays a tick and waits incSpinSound. The wait grows by 0.002 s while faster
	/// than 3 and by 0.01 s after, so ticks slow with the wheel: from 0.02, ten slow passes reach
	/// 0.12 s.
	/// </summary>
	public IEnumerator spinSFX(  ){
		while(bya.GetComponent<Rigidbody>().angularVelocity.z < 0 && bya.GetComponent<Rigidbody>().angularVelocity.z < -0.2f){
			bya.GetComponent<Rigidbody>().AddTorque(Vector3.forward * (1.5f + Random.Range(0f,0.5f)), ForceMode.Force);
			
			bya.GetComponent<AudioSource>().PlayOneShot(spinSound);
			yield return new WaitForSeconds (incSpinSound);
			if(bya.GetComponent<Rigidbody>().angularVelocity.z < -3){
				incSpinSound = incSpinSound + 0.002f;
			}else{
				incSpinSound = incSpinSound + 0.01f;
			}
		}
	}
	
	/// <summary>
	/// Writes the three pack prices into their texts and child texts, then dims each buy button the
	/// balance can't cover.
	/// </summary>
	public void setSpinPrice(){
		GUIText tmp = null;		
		txtPrice1.GetComponent<GUIText>().text = ""+priceSpin[0];			
		foreach(Transform i in txtPrice1.transform){
			tmp = i.GetComponent<GUIText>();
			tmp.GetComponent<GUIText>().text = ""+priceSpin[0];
		}
				
		txtPrice2.GetComponent<GUIText>().text = ""+priceSpin[1];			
		foreach(Transform j in txtPrice2.transform){
			tmp = j.GetComponent<GUIText>();
			tmp.GetComponent<GUIText>().text = ""+priceSpin[1];
		}
						
		txtPrice3.GetComponent<GUIText>().text = ""+priceSpin[2];			
		foreach(Transform k in txtPrice3.transform){
			tmp = k.GetComponent<GUIText>();
			tmp.GetComponent<GUIText>().text = ""+priceSpin[2];
		}
		
		int posTmp = (int)priceSpin[0];
		int posTmp2 = (int)priceSpin[1];
		int posTmp3 = (int)priceSpin[2];
		
		Color clr;
		
		// A pack priced above doublon gets alpha 0.3, which Update treats as not tappable.
		if(posTmp > doublon){
			float colorVal = 0.3f;
			clr = btBuy1.GetComponent<GUITexture>().color;
			clr.a = colorVal;				
			btBuy1.GetComponent<GUITexture>().color = clr;
		}
		if(posTmp2 > doublon){
			float colorVal2 = 0.3f;
			clr = btBuy2.GetComponent<GUITexture>().color;
			clr.a = colorVal2;				
			btBuy2.GetComponent<GUITexture>().color = clr;
		}
		if(posTmp3 > doublon){
			float colorVal3 = 0.3f;
			clr = btBuy3.GetComponent<GUITexture>().color;
			clr.a = colorVal3;				
			btBuy3.GetComponent<GUITexture>().color = clr;
		}
	}
	
	/// <summary>
	/// Shows and saves nbSpin and sets the spin button alpha from it.
	/// </summary>
	public void setSpin(){
		
		// Moves itemCase back to its visible x, undoing the x = 1000 set when a loss is shown.
		Vector3 casePos = itemCase.transform.localPosition;
		casePos.x = 0.4881704f;
		itemCase.transform.localPosition = casePos;
		
		txtSpin.GetComponent<GUIText>().text = "" + nbSpin;
		
		if(nbSpin <= 0){
			Color clr = btSpin.GetComponent<GUITexture>().color;
			clr.a = 0.3f;
			btSpin.GetComponent<GUITexture>().color = clr; 
		}else{
			Color clr2 = btSpin.GetComponent<GUITexture>().color;
			clr2.a = 0.5f;
			btSpin.GetComponent<GUITexture>().color = clr2; 
		}
		
		GUIText tmp = null;		
		foreach(Transform i in txtSpin.transform){
			tmp = i.GetComponent<GUIText>();
			tmp.GetComponent<GUIText>().text = "" + nbSpin;
		}
		
		PlayerPrefs.SetInt("spin", nbSpin);
	}
	
	/// <summary>
	/// Store the value, show it on the text and every child text, and persist it, so field and
	/// PlayerPrefs stay equal.
	/// </summary>
	public void setSaver(int nb ){
		this.saver = nb;
		
		txtSaver.GetComponent<GUIText>().text = "" + this.saver;
		
		GUIText tmp = null;		
		foreach(Transform i in txtSaver.transform){
			tmp = i.GetComponent<GUIText>();
			tmp.GetComponent<GUIText>().text = "" + this.saver;
		}
		
		PlayerPrefs.SetInt( "lifeSaver", this.saver );
	}
	
	public void setDoublon( int nb ){
		this.doublon = nb;
		
		txtDoublon.GetComponent<GUIText>().text = "" + this.doublon;
		
		GUIText tmp = null;		
		foreach(Transform i in txtDoublon.transform){
			tmp = i.GetComponent<GUIText>();
			tmp.GetComponent<GUIText>().text = "" + this.doublon;
		}	
		
		PlayerPrefs.SetInt( "doublon", this.doublon );	
	}
	
	/// <summary>
	/// Pulses the button to 80% scale for 0.2 s, then acts on it by name.
	/// </summary>
	public IEnumerator buttonAnimation( GameObject bt  ){		
		iTween.ScaleTo(bt.gameObject, iTween.Hash("x", bt.transform.localScale.x * 0.8f, "y", bt.transform.localScale.y * 0.8f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		
		yield return new WaitForSeconds (0.2f);	
		iTween.Stop(bt);
		
		int price;
		int nb;
		
		// Every button goes back to its captured scale, since the stop can leave the pulsed one
		// shrunk.
		btMore.transform.localScale = this.initSizeBtMore;
		btBuy1.transform.localScale = this.initSizeBtBuy;
		btBuy2.transform.localScale = this.initSizeBtBuy;
		btBuy3.transform.localScale = this.initSizeBtBuy;
		btSpin.transform.localScale = this.initSizeBtSpin;
		btBack.transform.localScale = this.initSizeBtBack;				
		
		// The branch is chosen by GameObject name, so scene objects must be named exactly btBack,
		// bt_more, btBuy1 to btBuy3 and close.
		if( bt.name == "btBack" ){
			
			// The flag is cleared before leaving so the next back press goes to intro.
			if(PlayerPrefs.GetInt("fromItemSelect") == 1){
				PlayerPrefs.SetInt("fromItemSelect",0);
				fondu.SendMessage( "fadeIn","loaderGame" );
			}else{
				fondu.SendMessage( "fadeIn","intro" );
			}
			
			playClicSound( (bt.name) );
		}else if( bt.name == "bt_more" ){
			
			// Slides the popup to local x 0 and dims the more button while the popup is open.
			iTween.MoveTo(popupBuy, iTween.Hash("x", 0, "easeType", "easeOutSine", "islocal", true, "time", 0.3f));
			Color clr3 = btMore.GetComponent<GUITexture>().color;
			clr3.a = 0.3f;
			btMore.GetComponent<GUITexture>().color = clr3; 
			
			playClicSound( (bt.name) );
			
		}else if( bt.name == "btBuy1" ){
		
			// E.g. doublon 50, price 30, a 5-spin pack with 2 spins left: balance 20 and 7 spins,
			// both saved.
			price = (int)priceSpin[0]; 			
			this.doublon = this.doublon - price;
			nb = (int)arNbSpin[0];
			this.nbSpin = this.nbSpin + nb ;
			
			setSpin();
			setDoublon(this.doublon);
			
			// Every pack the new balance can't pay for is dimmed.
			setSpinPrice();
			
			// Slides the popup back to local x -1 and restores the more button's alpha.
			iTween.MoveTo(popupBuy, iTween.Hash("x", -1, "easeType", "easeOutSine", "islocal", true, "time", 0.3f));
			float colorVal2 = 0.5f;
			Color clr2 = btMore.GetComponent<GUITexture>().color;
			clr2.a = colorVal2;
			btMore.GetComponent<GUITexture>().color = clr2; 
			
			this.popupBuyHere = false;
			
			HFmanager.ReportProgress("spinster", 100);
			
			playClicSound( "buy" );
			
		}else if( bt.name == "btBuy2" ){
		
			price = (int)priceSpin[1]; 			
			this.doublon = this.doublon - price;
			nb = (int)arNbSpin[1];
			this.nbSpin = this.nbSpin + nb ;
		
			setSpin();
			setDoublon(this.doublon);
			
			setSpinPrice();
		
			iTween.MoveTo(popupBuy, iTween.Hash("x", -1, "easeType", "easeOutSine", "islocal", true, "time", 0.3f));
			float colorVal5 = 0.5f;
			Color clr5 = btMore.GetComponent<GUITexture>().color;
			clr5.a = colorVal5;
			btMore.GetComponent<GUITexture>().color = clr5; 
			this.popupBuyHere = false;
			
			HFmanager.ReportProgress("spinster", 100);
			
			playClicSound( "buy" );
			
		}else if( bt.name == "btBuy3" ){
		
			price = (int)priceSpin[2]; 			
			this.doublon = this.doublon - price;
			nb = (int)arNbSpin[2];			
			this.nbSpin = this.nbSpin + nb ;
			
			setSpin();	
			setDoublon(this.doublon);
			
			setSpinPrice();
		
			iTween.MoveTo(popupBuy, iTween.Hash("x", -1, "easeType", "easeOutSine", "islocal", true, "time", 0.3f));
			float colorVal7 = 0.5f;
			Color clr7 = btMore.GetComponent<GUITexture>().color;
			clr7.a = colorVal7;
			btMore.GetComponent<GUITexture>().color = clr7; 
			this.popupBuyHere = false;
			
			HFmanager.ReportProgress("spinster", 100);
			
			playClicSound( "buy" );
			
		}else if( bt.name == "close" ){
			iTween.MoveTo(popupBuy, iTween.Hash("x", -1, "easeType", "linear", "islocal", true, "time", 0.3f));
			this.popupBuyHere = false;
			Color clr8 = btMore.GetComponent<GUITexture>().color;
			clr8.a = 0.5f;
			btMore.GetComponent<GUITexture>().color = clr8; 
			
			playClicSound( "close" );
		}
	}
	
	/// <summary>
	/// Pulses the spin button, picks a power bonus, then releases bya with a negative z impulse.
	/// </summary>
	public IEnumerator launchSpin(){		
		playClicSound( "default" );
		
		bya.GetComponent<Rigidbody>().freezeRotation = false;
		
		iTween.ScaleTo(btSpin, iTween.Hash("x", btSpin.transform.localScale.x * 0.8f, "y", btSpin.transform.localScale.y * 0.8f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		yield return new WaitForSeconds (0.2f);	
		iTween.Stop(btSpin);
		
		btSpin.transform.localScale = this.initSizeBtSpin;
		
		float randPower;
		if(!isFirstSpin){
			// Random.Range with int arguments excludes the upper bound, so the bonus is a whole
			// number 0 to 4.
			randPower = Random.Range(0,5);
		}else{
			randPower = 1;
			PlayerPrefs.SetInt("firstSpin", 1);
			isFirstSpin = false;
		}
		
		// power is never reset here, so bonuses add up across spins: power 10 with rolls 3 then 2
		// gives impulses 13 then 15.
		power = power + randPower;
		
		// Set just before the impulse so Update starts watching for the slowdown.
		animationDone = false;
		
		bya.GetComponent<Rigidbody>().AddTorque(Vector3.forward * -power, ForceMode.Impulse);
		
		Color clr = btSpin.GetComponent<GUITexture>().color;
		clr.a = 0.3f;
		btSpin.GetComponent<GUITexture>().color = clr; 
		
	}
	
	/// <summary>
	/// Picks the close or buy clip by key; any other key plays the generic click.
	/// </summary>
	public void playClicSound( string bt ){
		if( bt == "close" ){
			GetComponent<AudioSource>().PlayOneShot(this.soundClosePopup);
		}else if( bt == "buy" ){
			GetComponent<AudioSource>().PlayOneShot(this.soundBuy);
		}else{
			GetComponent<AudioSource>().PlayOneShot(this.clicSound);
		}		
	}
	
	/// <summary>
	/// Reads bya's resting angle, grants the matching reward or shows a loss, then animates the
	/// result scroll and re-enables input.
	/// </summary>
	public IEnumerator resultTurn(){		
		Vector3 casePos = itemCase.transform.localPosition;
		casePos.x = 0.4881704f;
		itemCase.transform.localPosition = casePos;
		
		// eulerAngles.z lies in [0, 360); each 45° sector maps to an index, e.g. 200° falls in
		// 180–225 and gives 4.
		float angle = bya.transform.eulerAngles.z;
		
		print(angle);
		

		if(angle >= 0 && angle < 45){
			idItemWin = 0;//perdu
		}else if(!(angle < 45) && !(angle >= 90)){
			idItemWin = 1;
		}else if(!(angle < 90) && !(angle >= 135)){
			idItemWin = 2;
		}else if(!(angle < 135) && !(angle >= 180)){
			idItemWin = 3;
		}else if(!(angle < 180) && !(angle >= 225)){
			idItemWin = 4;
		}else if(!(angle < 225) && !(angle >= 270)){
			idItemWin = 5;
		}else if(!(angle < 270) && !(angle >= 315)){
			idItemWin = 6;
		}else if(!(angle < 315) && !(angle >= 360)){
			idItemWin = 7;
		}
		
		if(idItemWin > 0){
			textScroll.text = txtWin + "\n" + tabRealItem[idItemWin];
			// The texture path joins the resolution prefix and the item file name, e.g. item_ plus
			// tabItem[idItemWin].
			string textToLoadName = "items" + prefixResolution + "/shopItem/" + "item_" + tabItem[idItemWin];
			
			Texture2D textureToLoad = Resources.Load(textToLoadName, typeof(Texture2D)) as Texture2D;
			itemTexture.texture = textureToLoad;
			
			int nb = 0;
			
			// Charms are capped at 5 and blasts at 1; at the cap the count stays but the win is
			// still shown. Doublon gain 20 and lifeSaver gain 1 go through their setters to update
			// the display.
			switch(idItemWin){
				case 1:
					GetComponent<AudioSource>().PlayOneShot(this.winSound);
					nb = PlayerPrefs.GetInt("wildloot_charm");
					if(nb < 5)nb++;
					PlayerPrefs.SetInt("wildloot_charm", nb);
					break;
				case 2:
					GetComponent<AudioSource>().PlayOneShot(this.winSound);
					nb = PlayerPrefs.GetInt("doublon");
					nb += 20;
					setDoublon( nb );
					break;
				case 3:
					GetComponent<AudioSource>().PlayOneShot(this.winSound);
					nb = PlayerPrefs.GetInt("time_blast");
					if(nb < 1)nb++;
					PlayerPrefs.SetInt("time_blast", nb);
					break;
				case 4:
					GetComponent<AudioSource>().PlayOneShot(this.winSound);
					nb = PlayerPrefs.GetInt("xp_charm");
					if(nb < 5)nb++;
					PlayerPrefs.SetInt("xp_charm", nb);
					break;
				case 5:
					GetComponent<AudioSource>().PlayOneShot(this.winSound);
					nb = PlayerPrefs.GetInt("cheese_blast");
					if(nb < 1)nb++;
					PlayerPrefs.SetInt("cheese_blast", nb);
					break;
				case 6:
					GetComponent<AudioSource>().PlayOneShot(this.winSound);
					nb = PlayerPrefs.GetInt("lifeSaver");
					nb++;
					setSaver( nb );
					break;
				case 7:
					GetComponent<AudioSource>().PlayOneShot(this.winSound);
					nb = PlayerPrefs.GetInt("banana_blast");
					if(nb < 1)nb++;
					PlayerPrefs.SetInt("banana_blast", nb);
					break;
			}
			
		}else{ //perdu		
			// The item picture is pushed to x = 1000 out of view until setSpin or the next result
			// brings it back.
			GetComponent<AudioSource>().PlayOneShot(this.loseSound);
			Vector3 hiddenPos = itemCase.transform.localPosition;
			hiddenPos.x = 1000;
			itemCase.transform.localPosition = hiddenPos;			
			textScroll.text = txtLose + "";
		}
		
				
		
		// The scroll pops in at screen x 0.5 with a 0.6 s bounce, stays 2.5 s, then slides to x
		// -1.5.
		Vector3 scrollPos = containerScroll.transform.position;
		scrollPos.x = 0.5f;
		containerScroll.transform.position = scrollPos;
		
		containerScroll.transform.localScale = new Vector3(0,0,0);
		iTween.ScaleTo(containerScroll, iTween.Hash("x", 1, "y", 1, "easeType", "easeOutBounce", "time", 0.6f));
		
		yield return new WaitForSeconds (2.5f);
		
		iTween.MoveTo(containerScroll, iTween.Hash("x", -1.5f , "easeType", "linear", "time", 0.3f));
		
		// Input is re-enabled only after the scroll has gone, letting the spin button and swipes
		// work again.
		clicked = false;	
		animationDone = true;
		
		
	}
	
	public void Main () {}

	/// <summary>
	/// Set in Awake from the firstSpin pref and cleared in launchSpin after the first spin is
	/// saved.
	/// </summary>
	private bool isFirstSpin = false;
}
