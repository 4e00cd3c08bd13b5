using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.Security.Cryptography; 
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class myStats : MonoBehaviour {

	public ReportHF HFmanager;

	private GameObject fondu;
	private bool onBack=false;
	public GUITexture btBack;
	//boutton en cours d'animation ?
	private bool inAnimation=false;

	//page actuelle des achievements
	public int  nbAchievementPerPage=8;
	public int nbAchievementPerLine=4;
	public int  currentPage=0;
	public GameObject containerAchievement;

	private float playerXP;
	private float playerLevel;
	private int score;
	public GameObject xpBar;
	public GUIText xpText;

	//titre de la page des stats
	public GUIText xpTitle;
	public GUIText achievementTitle;
	public GUIText titleScreen;
	public GUIText highscoreTitle;
	public GUIText rewardText;

	private int XPforNextLevel;
	private int initXp;

	private string prefixResolution;

	public GameObject obAchievement;

	private Array listAchievement;
	private Array listAchievementDescription=new Array();
	private Array listAchievementName=new Array();
	//prix de l'achievement eventuel en option
	private Array listAchievementReward=new Array();

	public GUITexture downArrow;
	public GUITexture upArrow;
	public bool onDown=false;
	public bool onUp=false;
	public bool onClosePopup=false;
	private Vector3 initSizeClose;
	private Vector3 initSizeArrow;

	//affichage du score
	public GUIText scoreText;
	public GUIText ombreScoreText;

	public GameObject txtDoublon;
	public GameObject nbPirateKill;

	//drag pour le scroll au doight
	public GUITexture drag;
	private bool onDrag=false;
	private Vector2 startDrag;

	//popup des achievements
	public GameObject popupAchievement;
	public GUIText descrAchievement;
	public GUIText nameAchievement;
	public GUITexture imgAchievement;
	public GUITexture lootAchievement;
	public bool popHere;
	private Vector3 initSizeItem;
	public GUITexture btClosePopup;

	public AudioClip soundClic;
	public AudioClip soundClicBack;
	
	public GUIText namePlayer;
	private Hashtable hashResult;

	//est-ce un ami où moi ?
	private bool isFriend=false;

	//nb d'achievement debloqué sur le nb total
	public GUIText txtNbAchievement;
	private string currentIdFriend;
	
	void Start () {

		//pour dire au script popup qu'il ne vient pas du shop mais des stats php la fonction appel cancel et pas ok
		PlayerPrefs.SetInt("comeFrom",0);

		prefixResolution=GetPrefixResolution.getPrefix();
		
		initSizeClose=btClosePopup.transform.localScale;
		initSizeArrow=downArrow.transform.localScale;

		playerXP=PlayerPrefs.GetInt("playerXP");
		playerLevel=PlayerPrefs.GetInt("playerLevel");
		XMLdata();
		

	}

	public void pullPlayerData(Array ar){

	}

	public void setDoublon(int nb){
		txtDoublon.GetComponent<GUIText>().text=""+nb;
	
		// les automatiques pour le grand format

		foreach (Transform go in txtDoublon.transform){

			GUIText guiTxt=go.gameObject.GetComponent<GUIText>();
			guiTxt.GetComponent<GUIText>().text=""+nb;

		}

	}

	//when pressing touch screen or left click
	void Update () {

		if(Input.GetMouseButtonDown(0)){
			if(btBack.HitTest(Input.mousePosition) && !onBack && !inAnimation){
				onBack=true;
			}else if(downArrow.HitTest(Input.mousePosition) && !onDown && !inAnimation && !popHere){
				onDown=true;
			}else if(upArrow.HitTest(Input.mousePosition) && !onUp && !inAnimation && !popHere){
				onUp=true;
			}else if(drag.HitTest(Input.mousePosition) && !onUp && !inAnimation && !popHere){
				onDrag=true;
				startDrag=Input.mousePosition;
			}else if(btClosePopup.HitTest(Input.mousePosition) && !onClosePopup && !inAnimation && popHere){
				onClosePopup=true;
			}

		}else if(Input.GetMouseButtonUp(0)){
			if(btBack.HitTest(Input.mousePosition) && onBack && !inAnimation){
				onBack=false;
				StartCoroutine(buttonAnimation(btBack.gameObject));
			}else if(downArrow.HitTest(Input.mousePosition) && onDown && !inAnimation && !popHere){
				onDown=false;
				StartCoroutine(buttonAnimation(downArrow.gameObject));
			}else if(upArrow.HitTest(Input.mousePosition) && onUp && !inAnimation && !popHere){
				onUp=false;
				StartCoroutine(buttonAnimation(upArrow.gameObject));
			}else if(btClosePopup.HitTest(Input.mousePosition) && onClosePopup && !inAnimation && popHere){
				onClosePopup=false;
				StartCoroutine(buttonAnimation(btClosePopup.gameObject));
			}else if(onDrag){

				Vector2 endDrag=Input.mousePosition;
				float draging=(endDrag.y/Screen.height)-(startDrag.y/Screen.height);
				
				// Dragging the finger up by more than a tenth of the screen height turns the page
				// forward, and dragging down turns it back. Dividing by Screen.height keeps the
				// threshold the same at every resolution.
				if(draging>0.1f){

					// Hidden arrows are parked at x=100, so x<1 means the page exists in that
					// direction.
					if(downArrow.transform.position.x<1){
						StartCoroutine(buttonAnimation(downArrow.gameObject));
					}

				}else if(draging<-0.1f){

					if(upArrow.transform.position.x<1){
						StartCoroutine(buttonAnimation(upArrow.gameObject));
					}

				}

				onDrag=false;

			}

		}

	}

	public void initXPbar(){

		//sauvegarde du level up

		initXp=(int)playerXP;
		
		// A stored XP of 0 becomes 1 so it can act as a marker. Both the text and the bar below
		// show that 1 as 0.
		if(playerXP==0){playerXP=1;}
		if(playerLevel==0){playerLevel=1;}
		
		// playerLevel is a float, so playerLevel/2 does not truncate. Level 1 needs 5000*1*0.5 =
		// 2500 XP and level 4 needs 5000*4*2 = 40000.
		XPforNextLevel=(int)(5000*playerLevel*(playerLevel/2));
		
		//check xp bar
		float nb;
		if(playerXP==1){
		nb=0;
		}else{
		nb=playerXP;
		}
		xpText.text=""+Mathf.Round(nb)+"/"+XPforNextLevel;

		//barre XP

		float pourcent=(playerXP/XPforNextLevel);

		// With 1250 of 2500 XP the bar's x scale is 0.5. XP above the threshold gives a scale
		// above 1.
		if(playerXP==1){
			pourcent=0;
		}

		Vector3 s_bg=xpBar.transform.localScale;
		s_bg.x=pourcent;
		xpBar.transform.localScale=s_bg;

	}

	public IEnumerator buttonAnimation(GameObject bt) {
		
		// This flag blocks every other press in Update until the animation ends.
		inAnimation=true;

		// These checks depend on the GameObject names matching exactly.
		if(bt.name=="btBack" || bt.name=="bt_close_popup"){
			GetComponent<AudioSource>().PlayOneShot(soundClicBack);
		}

		// With pingPong, 0.1s shrinks the button to 80% and the 0.2s wait brings it back. The
		// scale is then reset from the stored sizes because Stop may leave it mid-tween.
		iTween.ScaleTo(bt, iTween.Hash("x",bt.transform.localScale.x*0.8f,"y",bt.transform.localScale.y*0.8f,"easeType", "linear", "loopType", "pingPong","time",0.1f));
		
		yield return new WaitForSeconds(0.2f);
		
		iTween.Stop(bt);

		if(bt.name=="btBack"){
			// fondu is only looked up in buildPage, so a page must have been built before Back
			// works.
			fondu.SendMessage("fadeIn","intro");
		}else if(bt.name=="downArrow"){
			bt.transform.localScale=initSizeArrow;
			currentPage=currentPage+1;
			//build page
			if(!isFriend){
				buildPage();
			}else{
				buildPlayerPage(hashResult);
			}
		}else if(bt.name=="upArrow"){
			bt.transform.localScale=initSizeArrow;
			currentPage=currentPage-1;
			//build page
			if(!isFriend){
				buildPage();
			}else{
				buildPlayerPage(hashResult);
			}
		}else if(bt.name=="bt_close_popup"){

			bt.transform.localScale=initSizeClose;

			iTween.MoveTo(this.popupAchievement,iTween.Hash("x",-1,"easeType","easeOutSine","time",0.3f));
			// popHere stays true until the popup has finished sliding out to x=-1. This stops a
			// second popup from opening while it is still moving.
			yield return new WaitForSeconds(0.3f);
			popHere=false;
		}


		inAnimation=false;
	}

	private void setPositionX(GUITexture element,float x){
		Vector3 pos=element.transform.position;
		pos.x=x;
		element.transform.position=pos;
	}

	private bool hashValueIs(object value,int expected){
		return value!=null && !(value is string) && Convert.ToDouble(value)==expected;
	}

	public void buildPage(){

		//destruction des anciens prefabs j'aurai pu les rendre invisible plutot

		foreach (Transform dd in containerAchievement.transform){
		
	 		Destroy(dd.gameObject);
		}

		//mise au point

		float nb_ligne =0;
		float nb_position=0;

		setDoublon(PlayerPrefs.GetInt("doublon"));
		nbPirateKill.GetComponent<GUIText>().text=""+PlayerPrefs.GetInt("pirateKill");

		
		// les automatiques pour le grand format

		foreach (Transform go in nbPirateKill.transform){

			GUIText guiTxt=go.gameObject.GetComponent<GUIText>();
			guiTxt.GetComponent<GUIText>().text=""+nbPirateKill.GetComponent<GUIText>().text;

		}

		//score
		int score=PlayerPrefs.GetInt("localHighScore");

		scoreText.text=""+score;
		ombreScoreText.text=""+score;

		initXPbar();

		//gestion des flash

		if(currentPage==0){//if first page flash to 100 pour upArrow
			// Parking an arrow at x=100 moves it off screen. Page 0 has no previous page, so the
			// up arrow is hidden there.
			setPositionX(downArrow,0.5f);
			setPositionX(upArrow,100);

		}else{

			if(currentPage>=1){
				setPositionX(downArrow,0.5f);
			}

			setPositionX(upArrow,0.5f);

		}

		// The page starts at page*8, so page 2 shows indices 16 to 23.
		int position_page=currentPage*nbAchievementPerPage;

		int totalLength=listAchievement.length;

		//gestion des point des achivements deja debloqué
		int nbAchievementDebug=0;
		for(int nAch=0;nAch<totalLength;nAch++){ 
			if(PlayerPrefs.GetInt(""+listAchievement[nAch])==1){
				nbAchievementDebug++;
			}
		}


		for ( int i=position_page; i<nbAchievementPerPage+position_page;i++ ) {

			Texture2D txtr_img=null;

			//teste si achievement debloqué ou pas

			if(PlayerPrefs.GetInt(""+listAchievement[i])==0){
				txtr_img=(Texture2D)Resources.Load("achivements/silhouette_achievements/silhouette_"+listAchievement[i],typeof(Texture2D));
			}else{
				txtr_img=(Texture2D)Resources.Load("achivements/"+listAchievement[i],typeof(Texture2D));
			}

			// After 4 items the next row starts. The item at page offset 5 lands at (0.175,
			// -0.115), because the first coordinate steps by column and the second by row.
			if(i==position_page+nbAchievementPerLine){
				nb_ligne++;
				nb_position=0;
			}

			float posX=(0.175f)*nb_position;
			float posY=(-0.115f)*nb_ligne;
			
			nb_position+=1;

			GameObject ao=GameObject.Instantiate((GameObject)Resources.Load("prefabs/obAchievement",typeof(GameObject)),new Vector3(1000,1000,0),Quaternion.identity);
		
			ao.SendMessage("setID",i);
			ao.GetComponent<GUITexture>().texture=txtr_img;

			ao.transform.parent=containerAchievement.transform;
			ao.transform.localPosition=new Vector3(posX,posY,2050);

			//deux pages..
			if(i==listAchievement.length-1){
				setPositionX(downArrow,100);
				break;
			}
		}

		//affichage le nb d'achievement possedé
		txtNbAchievement.text=""+nbAchievementDebug+"/"+totalLength;

		fondu=GameObject.Find("fondu");
		fondu.SendMessage("fadeOut");

	}

	//build la page stats mais en recuperant les infos du player via l'id rentré
	public void buildPlayerPage(Hashtable hash){

		//destruction des anciens prefabs j'aurai pu les rendre invisible plutot

		foreach (Transform dd in containerAchievement.transform){
		
	 		Destroy(dd.gameObject);
		}

		//mise au point

		float nb_ligne =0;
		float nb_position=0;

		string doublon="" + hash["doubloon"];
		string kill="" + hash["nbKill"];

		// The XP and level from the friend data overwrite the player's own values, and initXPbar
		// draws the friend's bar from them.
		int xp=Convert.ToInt32(hash["playerXP"]);
		string level=""+hash["playerLevel"];

		playerXP=xp;
		playerLevel=float.Parse(level);

		setDoublon(int.Parse(doublon));
		nbPirateKill.GetComponent<GUIText>().text=""+kill;
		
		// les automatiques pour le gros text

		foreach (Transform go in nbPirateKill.transform){

			GUIText guiTxt=go.gameObject.GetComponent<GUIText>();
			guiTxt.GetComponent<GUIText>().text=""+nbPirateKill.GetComponent<GUIText>().text;

		}

		int score=Convert.ToInt32(hash["bestScore"]);

		scoreText.text=""+score;
		ombreScoreText.text=""+score;

		initXPbar();

		//gestion des flash

		if(currentPage==0){//if first page flash to 100 pour upArrow
			setPositionX(downArrow,0.5f);
			setPositionX(upArrow,100);

		}else{

			if(currentPage>=1){
				setPositionX(downArrow,0.5f);
			}

			setPositionX(upArrow,0.5f);

		}

		int position_page=currentPage*nbAchievementPerPage;

		int totalLength=listAchievement.length;

		//gestion des point des achivements deja debloqué
		int nbAchievementDebug=0;
		for(int nAch=0;nAch<totalLength;nAch++){ 
			if(hashValueIs(hash[listAchievement[nAch]],1)){
				nbAchievementDebug++;
			}
		}


		for ( int i=position_page; i<nbAchievementPerPage+position_page;i++ ) {

			Texture2D txtr_img=null;

			//teste si achievement debloqué ou pas

			if(hashValueIs(hash[listAchievement[i]],0)){
				txtr_img=(Texture2D)Resources.Load("achivements/silhouette_achievements/silhouette_"+listAchievement[i],typeof(Texture2D));
			}else{
				txtr_img=(Texture2D)Resources.Load("achivements/"+listAchievement[i],typeof(Texture2D));
			}

			if(i==position_page+nbAchievementPerLine){
				nb_ligne++;
				nb_position=0;
			}

			float posX=(0.175f)*nb_position;
			float posY=(-0.115f)*nb_ligne;

			nb_position+=1;

			GameObject ao=GameObject.Instantiate((GameObject)Resources.Load("prefabs/obAchievement",typeof(GameObject)),new Vector3(1000,1000,0),Quaternion.identity);
		
			ao.SendMessage("setID",i);
			ao.GetComponent<GUITexture>().texture=txtr_img;

			ao.transform.parent=containerAchievement.transform;
			ao.transform.localPosition=new Vector3(posX,posY,2050);

			//deux pages..
			if(i==listAchievement.length-1){
				setPositionX(downArrow,100);
				break;
			}
		}

		//affichage le nb d'achievement possedé
		txtNbAchievement.text=""+nbAchievementDebug+"/"+totalLength;

		fondu=GameObject.Find("fondu");
		fondu.SendMessage("fadeOut");

		// This runs after every page change, but a profile that is already listed returns early
		// and is not counted twice.
		checkNbProfilView(currentIdFriend);

	}

	//vérification du nb de profil visité
	public void checkNbProfilView(string p){

		string getProfilView=PlayerPrefs.GetString("profilView");
		//si il ya deja des profils visités alors voir s'il ya le nb d'ami requis
		Array profilCheck=null;

		if(getProfilView.Length>5){

			profilCheck=new Array(getProfilView.Split(','));

			bool trouve=false;

			for(int i=0;i<profilCheck.length;i++){

				// The player's own id counts as already seen, so viewing your own profile never
				// adds an entry.
				if(p==(string)profilCheck[i] || p==PlayerPrefs.GetString("idFacebook") ){
					trouve=true;
					break;
				}

			}

			if(trouve){
			//deja en data done rien ne faire
				return;
			}else{
				//j'ajoute le nombre d'amis dans le tableau
				profilCheck.Push(p);
				// The count includes the profile just added, so the third distinct profile reports
				// the achievement.
				if(profilCheck.length>=3){
					HFmanager.ReportProgress ("thespy", 100);
				}

				//converti le tableau en string pour le reenregistrer et mettre a jour
				string jointProfil=profilCheck.Join(",");
				PlayerPrefs.SetString("profilView",jointProfil);
			}


		}
		// The first profile seen starts the list; your own stats pass no id, and your own id is
		// never listed.
		else if(p!=null && p!=PlayerPrefs.GetString("idFacebook")) PlayerPrefs.SetString("profilView",p);
	}

	//on recupere les donnée du settings xml
	public void XMLdata(){

		string dataText=PlayerPrefs.GetString("gameParameter");
		XMLParser xmlParser = new XMLParser();
		
		XMLNode node = xmlParser.Parse(dataText);

		//langage data
		string gameText=PlayerPrefs.GetString("textData");
		XMLNode gameTextParsed=xmlParser.Parse(gameText);

		rewardText.text=gameTextParsed.GetValue("allText>0>statText>0>@rewardPopup");

		xpTitle.text=gameTextParsed.GetValue("allText>0>statText>0>@xp");
		highscoreTitle.text=gameTextParsed.GetValue("allText>0>statText>0>@high");
		achievementTitle.text=gameTextParsed.GetValue("allText>0>statText>0>@achievement");
		titleScreen.text=gameTextParsed.GetValue("allText>0>statText>0>@title");

		string achievementsList=node.GetValue("allParameter>0>achievements>0>@list");
		// This order fixes the IDs passed to setID and the indices used in the name, description
		// and reward lists.
		listAchievement=new Array(achievementsList.Split(','));	//split every line or column

		//ICI autoriser le return des stats vers le shop ou ailleurs!
		PlayerPrefs.SetInt("comeFrom",1);

		for(int lA=0;lA<listAchievement.length;lA++){
			listAchievementName.Push(gameTextParsed.GetValue("allText>0>achievements>0>"+listAchievement[lA]+">0>@name"));
			listAchievementDescription.Push(textSplitter(gameTextParsed.GetValue("allText>0>achievements>0>"+listAchievement[lA]+">0>_text")));
			listAchievementReward.Push(node.GetValue("allParameter>0>achievements>0>"+listAchievement[lA]+">0>@reward"));
		}

		string friends=PlayerPrefs.GetString("linkFB");

		print(friends);

		buildPage();

	}

	public string textSplitter(string t){

		Array split=new Array(t.Split('|'));
		//hardcode on one row
		string st=null;
		
		if(split.length>1){
			for(int i=0;i<split.length;i++){
				string st_2=(string)split[i];
				// Every piece gets a trailing newline, so "a|b" becomes "a\nb\n". Adding to a null
				// string treats the null as empty.
				st+=st_2+"\n";
			}
			return st;
		}else{
			// Text with no '|' is returned unchanged.
			return t;
		}

	}

	public void setDescription(Array data){
		//si deja un popup qui tourne ne pas laisser en créer un deuxieme. Or en evitant de bloquer le menu en interaction

		if(popHere){ 
			return;
		}

		popHere=true;

		// data[0] holds the achievement index and data[1] holds its texture.
		int nb=Convert.ToInt32(data[0]);
		Texture2D img=(Texture2D)data[1];

		print (listAchievementName[nb]+"     "+listAchievementDescription[nb] );

		descrAchievement.text=""+listAchievementDescription[nb];
		nameAchievement.text=""+listAchievementName[nb];
		imgAchievement.texture=img;

		lootAchievement.texture=null;
		rewardText.enabled=false;

		string reward=""+listAchievementReward[nb];

		// An empty or one-character reward shows no loot image and no reward text.
		if(reward.Length>1){
			//loot reward
			rewardText.enabled=true;
			lootAchievement.texture=(Texture2D)Resources.Load("items"+prefixResolution+"/shopItem/item_"+reward,typeof(Texture2D));

		}
		

		// The popup slides in to x=0. Closing moves it back to x=-1.
		iTween.MoveTo(popupAchievement,iTween.Hash("x",0,"easeType","easeOutSine","time",0.3f));

	}

}
