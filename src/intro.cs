/*
 * Runs a Unity title-menu screen. Awake finds the parameter and localization manager objects,
 * makes sure a music object exists, then starts init. init spawns one of two intro prefabs, moves
 * the scene pieces to their start spots, and either tweens them into place or snaps them there.
 * Update checks mouse presses and releases against the menu buttons. A released button runs a
 * coroutine that pulses it, then either sends a fadeIn target name to the "fondu" object or opens
 * or closes the share and error popups. inAnimation blocks input while such a coroutine runs, and
 * animationDone blocks it until init has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

public class intro : MonoBehaviour {

	public ReportHF HFmanager;

	private localizationManager locaManager;
	private parameterManager paramManager;
	private GameObject dataLoader;
	public GameObject rateFriend;
	public GameObject achiev;
	public  GameObject optionPedia;
	public GameObject popError;
	/// <summary>
	/// True while the error popup is shown; it switches the button checks in Update to the popup's
	/// OK button.
	/// </summary>
	private bool inPopError;
	public bool interstitial;
	public GameObject fadeError;
	public GameObject chartB;

	public GameObject popPartage;
	/// <summary>
	/// True while the share popup is shown; only the close, SMS, mail and Facebook buttons react
	/// then.
	/// </summary>
	private bool inPopPartage;

	public GUITexture btChartboost;
	private bool onChartboost;
	/// <summary>
	/// World position of chartB saved by init before it is moved to x=1.2, so that
	/// interstitialDispo can slide it back.
	/// </summary>
	private Vector3 initPosChartboost;

	public GameObject btMail;
	private bool onMail;

	public GameObject btSMS;
	private bool onSMS;

	public GameObject btFB;
	private bool onFB;

	public GameObject btClosePartage;
	private bool onClosePartage;

	public GameObject btOK;

	public GameObject btNewGame;

	public GUITexture btPedia;

	public GUITexture btRate;

	public GUITexture btAchievement;

	public GameObject allButtons;

	public GUITexture btFacebook;

	public GUITexture btStat;

	public GUITexture btFriend;

	public GUITexture btMoreGame;

	public GUITexture btOption;

	public GUITexture btQuit;
	
	public GUITexture btSpin;

	private GameObject title;

	public GUITexture facebookUI;

	private GameObject background;
	
	public GUIText texteInfo;

	private Vector3 initSizeBackground;
	private Vector3 initPosNewGame;
	private Vector3 initPosStore;
	private Vector3 initSizeMoreGame;
	private Vector3 initSizeShop;
	private Vector3 initSizeSpin;
	private Vector3 initSizeOption;
	private Vector3 initSizeNewGame;

	/// <summary>
	/// Stays false until init has placed everything; Update ignores clicks until then.
	/// </summary>
	private bool animationDone;
	private GameObject fondu;
	private bool clicked;

	public  AudioClip clicSound;
	public  AudioClip clicSoundNewGame;
	public  AudioClip soundClosePopup;
	public  AudioClip soundCloseShare;

	public GameObject UI;

	private bool inHelpMenu;
	private bool inHiddenMenu;
	private bool helpInPlace;
	/// <summary>
	/// Set by the button coroutines for their whole run; it blocks Escape and all clicks in Update.
	/// </summary>
	private bool inAnimation;
	private int nbDoublon;
	private bool shopHere;
	private int nbLifeSaver;
	private bool animateIntro = true;

	/// <summary>
	/// Press flags: each is set on mouse-down over its button and checked on mouse-up, so an action
	/// fires only when press and release land on the same button.
	/// </summary>
	private bool onOK;
	private bool onNewGame;
	private bool onPedia;
	private bool onRate;
	private bool onAchievement;
	private bool onOption;
	private bool onQuit;
	private bool onFriend;
	private bool onSpin;
	private bool onStat;

	private Array listHelpText = new Array();

	public int playerXP;
	public int playerLevel=1;

	public GameObject loading;

	public Array currentAchieviementDone= new Array();


	public int nbSpin;
	public GUITexture badgeSpin;
	
	private string prefixResolution;

	/// <summary>
	/// Doubloon top-up amount, copied from paramManager in XMLdata before init reads it.
	/// </summary>
	private int freeDoubloon;

	/// <summary>
	/// GameObject.Find returns null when no object has the name, so both manager objects must be in
	/// the scene. Instantiate adds "(Clone)" to the name, so the music copy is renamed to let a
	/// later Find("music") match it instead of spawning another.
	/// </summary>
	public void Awake(){
		dataLoader =GameObject.Find("parameterManager");
		paramManager=(parameterManager)dataLoader.GetComponent(typeof(parameterManager));
		dataLoader =GameObject.Find("localizationManager");
		locaManager=(localizationManager)dataLoader.GetComponent(typeof(localizationManager));
		prefixResolution = GetPrefixResolution.getPrefix();

		GameObject loadMusic =GameObject.Find("music");
		if(!loadMusic){
			GameObject music=Instantiate(Resources.Load("prefabs/music",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
			music.name ="music";
		}


		XMLdata();
		
	}


	/// <summary>
	/// Stores the flag. When it is true, tweens chartB back to the x that init saved, so it depends
	/// on init having already run.
	/// </summary>
	public void interstitialDispo(bool b){
		interstitial=b;
		if(b)
			iTween.MoveTo(chartB, iTween.Hash("x", initPosChartboost.x,"easeType","easeOutSine","islocal",true, "time", 0.5f));
	}

	public void XMLdata(){


		// Must be read before init starts, because init uses it for the doubloon top-up.
		freeDoubloon=paramManager.doubloonAtStart;

		StartCoroutine(init());
	}

	/// <summary>
	/// Splits on '|' and joins the parts with newlines, e.g. "A|B|C" becomes "A\nB\nC" and "A||B"
	/// becomes "A\n\nB". Text with no '|' comes back unchanged. Starting from null works because C#
	/// string concatenation treats null as empty.
	/// </summary>
	public string textSplitter(string t){
		Array textTab=t.Split("|"[0]);
		string _textLocalizedInLine=null;
		if(textTab.length>1){
			for(int i=0;i<textTab.length;i++){
				string s=textTab[i] as string;
				if(i>0){
					_textLocalizedInLine+="\n"+s;
				
				}else{
					_textLocalizedInLine+=s;
					
					
				}
				
			}
			return _textLocalizedInLine;
		}else{
			return t;
		}
	}

	/// <summary>
	/// Chooses intro2 once the saved "gameFinish" is above 0, otherwise intro1. A missing key reads
	/// as 0.
	/// </summary>
	public IEnumerator init(){


		float aspect=Camera.main.aspect;
		GameObject intro=null;
		if(PlayerPrefs.GetInt("gameFinish")>0)
			intro=Instantiate(Resources.Load("prefabs/intro2",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;
		else
			intro=Instantiate(Resources.Load("prefabs/intro1",typeof(GameObject)),Vector3.zero,Quaternion.identity) as GameObject;


		// Yielding a plain object makes Unity wait one frame, so the prefab's objects exist before
		// the Find calls below.
		yield return intro;


		Vector3 targetPosIcons=rateFriend.transform.localPosition;


		targetPosIcons.x=-100;
		rateFriend.transform.localPosition=targetPosIcons;


		title=GameObject.Find("TITLE3D");
		background=GameObject.Find("background");
		// Aspect is width over height. A portrait screen between 0.6 and 0.7 (e.g. 10:16 = 0.625)
		// gets scale 0.9 and y -2. Below 0.6 (e.g. 9:16 = 0.5625) it gets 0.885 and y -4.9. Wider
		// screens keep the prefab values.
		if(aspect<0.7f && aspect>=0.6f){

			background.transform.localScale=new Vector3(0.9f,0.9f,0.9f);
			Vector3 posBkg=background.transform.localPosition;
			posBkg.y=-2;
			background.transform.localPosition=posBkg;

			
		}else if(aspect<0.6f){

			background.transform.localScale=new Vector3(0.885f,0.885f,0.885f);

			Vector3 posBkg=background.transform.localPosition;
			posBkg.y=-4.9f;
			background.transform.localPosition=posBkg;

		}

		// The loading object is parked far off-screen until buttonAnimationPlay brings it to x=0.
		Vector3 posLoading=loading.transform.position;
		posLoading.x=10000;
		loading.transform.position=posLoading;

		fondu=GameObject.Find("fondu");
		fondu.SendMessage("fadeOut");

		// Saved after the aspect fix, so the zoom tween returns to the fixed size. For example,
		// 0.9 is doubled to 1.8 and then eased back to 0.9.
		initSizeBackground=background.transform.localScale;
		

		background.transform.localScale=background.transform.localScale * 2f;


		Vector3 posTitle=title.transform.position;
		posTitle.y=130;
		title.transform.position=posTitle;
		
		
		// The rest positions and scales are saved before the title, buttons and new-game button
		// are moved off-screen below.
		initPosNewGame=btNewGame.transform.localPosition;
		initSizeOption=btOption.transform.localScale;
		initSizeNewGame=btNewGame.transform.localScale;
		
		Vector3 posAllButton=allButtons.transform.position;
		posAllButton.y=-0.5f;
		allButtons.transform.position=posAllButton;


		Vector3 posNewGame=btNewGame.transform.position;
		posNewGame.y=-145;
		btNewGame.transform.position=posNewGame;

		initPosChartboost=chartB.transform.position;
		Vector3 posChartboost=chartB.transform.position;
		posChartboost.x=1.2f;
		chartB.transform.position=posChartboost;

		
		int pirateKill=PlayerPrefs.GetInt("pirateKill");
		playerXP=PlayerPrefs.GetInt("playerXP");
		playerLevel=PlayerPrefs.GetInt("playerLevel");
		
		// GetInt returns 0 for a missing key, so a new player receives freeDoubloon. Any balance
		// under 100 is topped up each time init runs: 40 with a bonus of 50 becomes 90, while 100
		// or more stays unchanged.
		nbDoublon=PlayerPrefs.GetInt("doublon");
		if(nbDoublon<100){
			nbDoublon+=freeDoubloon;

			PlayerPrefs.SetInt("doublon",nbDoublon);
		}




		// A positive comeFrom skips the intro animation. It is reset to 0 so the next visit
		// animates unless something sets it again.
		int comeFrom =PlayerPrefs.GetInt("comeFrom");

		print("come from : "+comeFrom);
		if(comeFrom>0)
			animateIntro=false;
		else
			animateIntro=true;
		PlayerPrefs.SetInt("comeFrom",0);

		// The title and background tween for 1 s. After 0.8 s the new-game button rises, and 0.5 s
		// later the button row follows. animationDone is set about 1.3 s in, while the last tween
		// is still moving.
		if(animateIntro){


			iTween.MoveTo(title, iTween.Hash("y",20.4f,"easeType","easeOutSine","islocal",true, "time",1));

			iTween.ScaleTo(background.gameObject, iTween.Hash("x", initSizeBackground.x,"y",initSizeBackground.y,"easeType","easeOutSine","islocal",true, "time", 1) );

			yield return new WaitForSeconds(0.8f);

			iTween.MoveTo(btNewGame.gameObject, iTween.Hash("y",initPosNewGame.y,"easeType","easeOutSine","islocal",true, "time",1));

			yield return new WaitForSeconds(0.5f);
			iTween.MoveTo(allButtons, iTween.Hash("y", 0,"easeType","easeOutSine","islocal",true, "time", 0.5f));

		}else{
					
			// Snaps to the same end values the tweens would reach, keeping the background's
			// current z scale.
			background.transform.localScale=new Vector3(initSizeBackground.x,initSizeBackground.y,background.transform.localScale.z);

			Vector3 newGamePos=btNewGame.transform.localPosition;
			newGamePos.y=initPosNewGame.y;
			btNewGame.transform.localPosition=newGamePos;

			Vector3 posAllB=allButtons.transform.position;
			posAllB.y=0;
			allButtons.transform.position=posAllB;
			
			Vector3 posTit=title.transform.position;
			posTit.y=20.4f;
			title.transform.position=posTit;
		}
		
		// Input in Update starts from here.
		animationDone=true;
	}

	/// <summary>
	/// Removes every saved key, including doublon, comeFrom, gameFinish and currentSavedLevel.
	/// </summary>
	public void clearData(){

		PlayerPrefs.DeleteAll();
	}

	public void setShopHere(bool b){shopHere=b;}

	/// <summary>
	/// Plays the new-game button's animation, which then picks the next screen.
	/// </summary>
	public void launchGame(){
		clicked=true;
		StartCoroutine(buttonAnimationPlay(btNewGame));


	}

	public void Update(){



		// Escape is ignored while a button coroutine runs, so a scene switch in progress is not
		// cut short.
		if(Input.GetKeyDown(KeyCode.Escape) && !inAnimation){
			Application.Quit();
		}else if(!inAnimation){
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit=new RaycastHit();
			if(animationDone){
				if(Input.GetMouseButtonDown(0)){
					// Only the first matching branch sets a flag. Menu buttons need both popups
					// closed, and popup buttons need their own popup open. The last branch treats
					// any collider hit within 100 units, not a GUITexture, as a new-game press.
					if(btPedia.HitTest(Input.mousePosition) && !onPedia && !inPopError && !inPopPartage){onPedia=true;}
					else if(btOption.HitTest(Input.mousePosition) && !onOption  && !inPopError && !inPopPartage){onOption=true;}
					else if(btQuit.HitTest(Input.mousePosition) && !onQuit  && !inPopError && !inPopPartage){onQuit=true;}
					else if(btChartboost.HitTest(Input.mousePosition) && !onChartboost  && !inPopError && !inPopPartage){onChartboost=true;}
					else if(btAchievement.HitTest(Input.mousePosition) && !onAchievement  && !inPopError && !inPopPartage){onAchievement=true;}
					else if(btFriend.HitTest(Input.mousePosition) && !onFriend  && !inPopError && !inPopPartage){onFriend=true;}
					else if(btRate.HitTest(Input.mousePosition) && !onRate  && !inPopError && !inPopPartage){onRate=true;}
					else if(btSpin.HitTest(Input.mousePosition) && !onSpin  && !inPopError && !inPopPartage){onSpin=true;}
					else if(btStat.HitTest(Input.mousePosition) && !onStat  && !inPopError && !inPopPartage){onStat=true;}
					else if(btOK.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onOK  && inPopError){onOK=true;}
					else if(btClosePartage.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onClosePartage  && inPopPartage){onClosePartage=true;}
					else if(btSMS.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onSMS  && inPopPartage){onSMS=true;}
					else if(btMail.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onMail  && inPopPartage){onMail=true;}
					else if(btFB.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onFB  && inPopPartage){onFB=true;}
					else if( Physics.Raycast(ray,out hit, 100) && !onNewGame  && !inPopPartage && !inPopError){onNewGame=true;}
				}else if(Input.GetMouseButtonUp(0)){
					// A release acts only if the matching flag was set and the pointer is still
					// over that button.
					if(btOption.HitTest(Input.mousePosition) && onOption){StartCoroutine(buttonAnimation(btOption.gameObject));onOption=false;}
					else if(btQuit.HitTest(Input.mousePosition) && onQuit){StartCoroutine(buttonAnimation(btQuit.gameObject));onQuit=false;}
					else if(btPedia.HitTest(Input.mousePosition) && onPedia){StartCoroutine(buttonAnimation(btPedia.gameObject));onPedia=false;}
					else if(btChartboost.HitTest(Input.mousePosition) && onChartboost ){StartCoroutine(buttonAnimation(btChartboost.gameObject));onChartboost=false;}
					else if(btFriend.HitTest(Input.mousePosition) && onFriend){StartCoroutine(buttonAnimation(btFriend.gameObject));onFriend=false;}
					else if(btAchievement.HitTest(Input.mousePosition) && onAchievement){StartCoroutine(buttonAnimation(btAchievement.gameObject));onAchievement=false;}
					else if(btRate.HitTest(Input.mousePosition) && onRate){StartCoroutine(buttonAnimation(btRate.gameObject));onRate=false;}	
					else if(btSpin.HitTest(Input.mousePosition) && onSpin){StartCoroutine(buttonAnimation(btSpin.gameObject));onSpin=false;}
					else if(btStat.HitTest(Input.mousePosition) && onStat){StartCoroutine(buttonAnimation(btStat.gameObject));onStat=false;}
					else if(btOK.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onOK && inPopError){StartCoroutine(buttonAnimation(btOK));onOK=false;}
					else if(btClosePartage.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onClosePartage && inPopPartage){StartCoroutine(buttonAnimation(btClosePartage));onClosePartage=false;}
					else if(btSMS.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onSMS && inPopPartage){StartCoroutine(buttonAnimation(btSMS));onSMS=false;}
					else if(btMail.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onMail && inPopPartage){StartCoroutine(buttonAnimation(btMail));onMail=false;}
					else if(btFB.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onFB && inPopPartage){StartCoroutine(buttonAnimation(btFB));onFB=false;}
					else if(Physics.Raycast(ray,out hit, 100) && onNewGame && !inPopPartage && !inPopError){
						launchGame();onNewGame=false;}
					
					// All flags are cleared on every release, so dragging off a button cancels its
					// press.
					onOK=false;
					onNewGame=false;
					onOption=false;
					onQuit=false;
					onPedia=false;
					onAchievement=false;
					onRate=false;
					onFriend=false;
					onClosePartage=false;
					onFB=false;
					onMail=false;
					onSMS=false;
					onChartboost=false;
					onSpin=false;
					onStat=false;
				}
			}
		}



	}

	/// <summary>
	/// Pulses the button in a ping-pong loop, shrinking to 0.8 or growing to 1.1 for bt_chartboost.
	/// It stops after 0.2 s and restores the saved scale so repeated clicks don't change its size.
	/// The action then depends on the GameObject's name, so renaming a button in the scene changes
	/// what it does.
	/// </summary>
	public	IEnumerator buttonAnimation(GameObject bt){

		Vector3 initSize=bt.transform.localScale;

		inAnimation=true;
		
		

		playClicSound(bt.name);

		if(bt.name!="bt_chartboost")
			iTween.ScaleTo(bt,iTween.Hash("x",bt.transform.localScale.x*0.8f,"y",bt.transform.localScale.y*0.8f,"easeType","linear","loopType","pingPong", "time",0.1f));
		else
			iTween.ScaleTo(bt,iTween.Hash("x",bt.transform.localScale.x*1.1f,"y",bt.transform.localScale.y*1.1f,"easeType","linear","loopType","pingPong", "time",0.1f));

		yield return new WaitForSeconds(0.2f);
		iTween.Stop(bt);


		bt.transform.localScale=initSize;

		if(bt.name=="bt_pedia"){
			fondu.SendMessage("fadeIn","pedia");
		}else if(bt.name=="option"){
			fondu.SendMessage("fadeIn","options");
		}else if(bt.name=="QUIT"){	
			print("QUIT");Application.Quit();
		}else if(bt.name=="bt_achievement"){
			fondu.SendMessage("fadeIn","achievement");
		}else if(bt.name=="bt_spin"){
			fondu.SendMessage("fadeIn","spin");
		}else if(bt.name=="bt_stat"){
			fondu.SendMessage("fadeIn","stats");
		}else if(bt.name=="bt_chartboost"){
		}else if(bt.name=="bt_ok"){
			// The popups hide at y=1 and show at y=0, with fadeError's alpha going back to 0.
			iTween.MoveTo(popError, iTween.Hash("y",1,"easeType","easeOutSine", "time",0.3f));
			iTween.FadeTo(fadeError, iTween.Hash("alpha",0f,"easeType","linear", "time",0.3f));
			inPopError=false;
		}else if(bt.name=="bt_mail"){

		}else if(bt.name=="bt_sms"){

		}else if(bt.name=="bt_fb"){

		}else if(bt.name=="bt_close"){
			iTween.MoveTo(popPartage, iTween.Hash("y",1,"easeType","easeOutSine", "time",0.3f));
			iTween.FadeTo(fadeError, iTween.Hash("alpha",0f,"easeType","linear", "time",0.3f));
			inPopPartage=false;
		}else if(bt.name=="bt_friend"){
			// An alpha above 0.4 counts as enabled and opens the share popup. Otherwise the error
			// popup opens with localized text 202, whose '|' marks become line breaks.
			if(bt.GetComponent<GUITexture>().color.a>0.4f){
				iTween.MoveTo(popPartage, iTween.Hash("y",0,"easeType","easeOutSine", "time",0.3f));
				iTween.FadeTo(fadeError, iTween.Hash("alpha",0.3f,"easeType","linear", "time",0.3f));
				inPopPartage=true;
			}else{
				texteInfo.text=textSplitter(""+locaManager.getTextLocalized("localization_202"));
				iTween.MoveTo(popError, iTween.Hash("y",0,"easeType","easeOutSine", "time",0.3f));
				iTween.FadeTo(fadeError, iTween.Hash("alpha",0.3f,"easeType","linear", "time",0.3f));
				inPopError=true;
			}
		}else if(bt.name=="bt_rate"){
		}
		inAnimation=false;
	}

	/// <summary>
	/// An empty currentSavedLevel, which is also what a missing key returns, sends "storyPanel".
	/// Otherwise it sends "map" and, 0.2 s later, moves the loading object on-screen.
	/// </summary>
	public	IEnumerator buttonAnimationPlay(GameObject bt){
		
		inAnimation=true;
		
		playClicSound(bt.name);

		iTween.ScaleTo(bt,iTween.Hash("x",bt.transform.localScale.x*0.8f,"y",bt.transform.localScale.y*0.8f,"easeType","linear","loopType","pingPong", "time",0.1f));

		yield return new WaitForSeconds(0.2f);
		iTween.Stop(bt);


		string currentSavedLevel=PlayerPrefs.GetString("currentSavedLevel");
		if(currentSavedLevel.Length<1)fondu.SendMessage("fadeIn","storyPanel");
		else{
			fondu.SendMessage("fadeIn","map");
			yield return new WaitForSeconds(0.2f);
			
			Vector3 posload=loading.transform.position;
			posload.x=0;
			loading.transform.position=posload;
		}
		
		
		inAnimation=false;
				
	}

	/// <summary>
	/// Picks a clip by object name, and any name not listed gets clicSound. It needs an AudioSource
	/// on this same GameObject.
	/// </summary>
	public	void playClicSound(string type){

		if(type=="btPlay")
			GetComponent<AudioSource>().PlayOneShot(clicSoundNewGame);
		else if(type=="bt_close_popup")
			GetComponent<AudioSource>().PlayOneShot(soundClosePopup);	
		else if(type=="bt_close")
			GetComponent<AudioSource>().PlayOneShot(soundCloseShare);	
		else
			GetComponent<AudioSource>().PlayOneShot(clicSound);		

	}

	/// <summary>
	/// Saves the id's ToString() under "linkFB" and sends fadeIn "stats". inAnimation is set here
	/// and not cleared, so clicks and Escape on this screen stay blocked afterwards.
	/// </summary>
	public	void fbLink(Array id){
		inAnimation=true;

		string link =id.ToString();
		PlayerPrefs.SetString("linkFB",link);
		fondu.SendMessage("fadeIn","stats");

	}
}
