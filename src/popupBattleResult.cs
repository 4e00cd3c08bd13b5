/*
 * Shows the end-of-battle popup. It picks the win or lose texts and lays out the Retry, Risk and
 * Menu buttons by moving them on or off screen. On a win it reads earned doubloons, score and XP
 * from PlayerPrefs, animates the XP bar through any level-ups and writes the new XP and level
 * back. Start caches button scales, finds both managers and calls XMLdata, which loads texts and
 * prices and then deactivates the popup; init relies on those prices. Update pairs press and
 * release on a button and hands it to buttonAnimation, which blocks input through inAnimation and
 * then fades to the loader, calls generator.riskIt or starts generator.retry.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class popupBattleResult: MonoBehaviour
{	
	//PUBLIC
	public ReportHF HFmanager;
	public mapGenerator generator;
	private localizationManager locaManager;
	private parameterManager paramManager;
	public mainScript main;
	public GameObject btRetry;
	public GameObject btMenu;
    public GameObject btRisk;
    public GameObject fondu;
    
	public GUIText txtResult;
	public GUIText txt;
	
	//PRIVE
	private string txtDataWin;
	private string txtDataLose;
	private string txtDataWin2;
	private string txtDataLose2;
	
	private bool onMenu;
	private bool onRetry;
	private bool onRisk;
	
	private Vector3 initBtSize;
    private Vector3 initBtSizeMenu;
	private bool inAnimation;
	
	private int riskitPrice;
	private int retryPrice;
	
	public GUIText priceRiskText;
	public GUIText ombrePriceRiskText;
	public GUIText priceRetryText;
	public GUIText ombrePriceRetryText;
	
	public GameObject txtScore;
    public GameObject txtBanana;
    public GameObject txtEarned;
    public GUIText xpTitleText;
    private float playerXP;
    private float playerLevel;
    
    private int score;
    
    public GameObject xpBar;
	public GUIText xpText;
    private int xpBonus;
    private int XPforNextLevel;
    private int initXp;
    private int currentScore;
    private bool scoreDone;
    
    public GameObject resultLog;
    
	public void Start()
	{	
        // Cached here so buttonAnimation can restore the exact size after stopping the ping-pong
        // tween; Risk and Retry share initBtSize, which is taken from Retry.
        initBtSize = btRetry.transform.localScale;
        initBtSizeMenu = btMenu.transform.localScale;
		paramManager = GameObject.Find("parameterManager").GetComponent<parameterManager>();
		locaManager = GameObject.Find("localizationManager").GetComponent<localizationManager>();
		// XMLdata reads both managers found above, so it must run after them.
		XMLdata();
	}
	
	/// <summary>
	/// Only the exact string "win" selects the win layout; any other value takes the lose layout.
	/// </summary>
	public void init(string result)
	{
		// Menu starts at x 0.27 and moves to 0.5 only if a check below hides Risk or Retry.
		Vector3 menuPos = btMenu.transform.localPosition;
		menuPos.x = 0.27f;
		btMenu.transform.localPosition = menuPos;
		
		if(result=="win")
		{
			txtResult.text = txtDataWin;
			txt.text = txtDataWin2;
			
			Vector3 retryPos = btRetry.transform.localPosition;
			// An x of -1.5 puts a button out of view; the later checks hide buttons with the same
			// value.
			retryPos.x = -1.5f;
			btRetry.transform.localPosition = retryPos;
			
			Vector3 riskPos = btRisk.transform.localPosition;
			riskPos.x = 0.63f;
			btRisk.transform.localPosition = riskPos;
			
	       	Vector3 logPos = resultLog.transform.localPosition;
	        logPos.x = 0;
	        resultLog.transform.localPosition = logPos;
            
            // The XP and score animation runs only on a win; on a loss the result log is pushed
            // out of view at x 1000.
            StartCoroutine(initXpAndScore());

           
		}else
		{
			txtResult.text = txtDataLose;
			txt.text = txtDataLose2;
			
			Vector3 riskPos = btRisk.transform.localPosition;
			riskPos.x = -1.5f;
			btRisk.transform.localPosition = riskPos;
            
			Vector3 retryPos = btRetry.transform.localPosition;
			retryPos.x = 0.63f;
			btRetry.transform.localPosition = retryPos;
            
	       	Vector3 logPos = resultLog.transform.localPosition;
	        logPos.x = 1000;
	        resultLog.transform.localPosition = logPos;
		}
		// These checks run after the win/lose layout, so they can hide a button the branch just
		// showed, such as Risk on a win when nbDoublon is below riskitPrice.
		if(riskitPrice>generator.nbDoublon)
		{
			float hiddenRiskX = -1.5f;
			Vector3 hiddenRiskPos = btRisk.transform.localPosition;
			hiddenRiskPos.x = hiddenRiskX;
			btRisk.transform.localPosition = hiddenRiskPos;
			
			float centerMenuX = 0.5f;
			Vector3 centerMenuPos = btMenu.transform.localPosition;
			centerMenuPos.x = centerMenuX;
			btMenu.transform.localPosition = centerMenuPos;
		}
		
		// Retry is also hidden when nbBossKill equals 1, whatever the price.
		if(retryPrice>generator.nbDoublon || generator.nbBossKill==1)
		{
			float hiddenRetryX = -1.5f;
			Vector3 hiddenRetryPos = btRetry.transform.localPosition;
			hiddenRetryPos.x = hiddenRetryX;
			btRetry.transform.localPosition = hiddenRetryPos;
			
			float centerMenuX = 0.5f;
			Vector3 centerMenuPos = btMenu.transform.localPosition;
			centerMenuPos.x = centerMenuX;
			btMenu.transform.localPosition = centerMenuPos;
		}
		
		// Slides the popup to x 0 over 0.3 seconds; buttonAnimation later slides it back to x -1.
		iTween.MoveTo(gameObject,iTween.Hash("x",0,"easeType","easeOutSine","time",0.3f));
	}

    public void initXPbar()
    {
        // initXp is taken before the zero guard, so the counter in xpGain starts from 0 even when
        // the bar shows 1.
        initXp = (int)playerXP;
        if(playerXP == 0){
       playerXP = 1;
	    }
       if(playerLevel == 0){
       playerLevel = 1;
       }
       // The threshold is 5000 * level * (level/2) in float math: level 1 gives 2500, level 2
       // gives 10000, level 3 gives 22500.
       XPforNextLevel = (int)(5000 * playerLevel * (playerLevel/2));
      
       xpText.text = Mathf.Round(playerXP)+"/"+XPforNextLevel;
       
		
		// Bar width is the fraction of the threshold, e.g. 1250 of 2500 sets scale x to 0.5;
		// nothing here caps it at 1.
		float xpRatioAdd = playerXP / XPforNextLevel;
        
        Vector3 scale = xpBar.transform.localScale;
        scale.x = xpRatioAdd;
        xpBar.transform.localScale = scale;
    }
	
	public IEnumerator initXpAndScore()
	{		
        // GetInt returns 0 for any key that is not stored.
        int nbDoubloonEarned = PlayerPrefs.GetInt("doubloonEarned");
		playerXP = PlayerPrefs.GetInt("playerXP");
	  	playerLevel = PlayerPrefs.GetInt("playerLevel");
		txtEarned.GetComponent<GUIText>().text = "" + nbDoubloonEarned;
        GUIText obOmbre = null;
	    foreach (Transform ombre in txtEarned.transform) {
            obOmbre = ombre.GetComponent<GUIText>();
	        obOmbre.text = "" + nbDoubloonEarned;
	    }
		txtBanana.GetComponent<GUIText>().text = ""+main.banana;
        GUIText obOmbreBanana = null;
        foreach (Transform ombre in txtBanana.transform) {
            obOmbreBanana = ombre.GetComponent<GUIText>();
            obOmbreBanana.text = ""+main.banana;
        }
	    initXPbar();
	    // Earned doubloons are cleared once shown, so the next result starts from zero.
	    PlayerPrefs.SetInt("doubloonEarned", 0);
        
        //SCORE
        score = PlayerPrefs.GetInt("score");
		// The score becomes the local best only when strictly greater.
		if(score>PlayerPrefs.GetInt("localHighScore"))
	    PlayerPrefs.SetInt("localHighScore",score);
       
	     txtScore.GetComponent<GUIText>().text = ""+score;
		foreach (Transform ombre in txtScore.transform) {
	        obOmbre = ombre.GetComponent<GUIText>();
	        obOmbre.text = ""+score;
	    }
        
        // Waits 0.01 s per earned doubloon before the XP animation, so 200 doubloons delay about 2
        // seconds; incDoubloon is only counted.
        int incDoubloon = 0;
        for(int i=0;i<nbDoubloonEarned;i++)
		{
             incDoubloon++;
            yield return new WaitForSeconds(0.01f);
        }
        StartCoroutine(xpGain());
	}
    /// <summary>
    /// Receives each value from the iTween ValueTo onupdate callback and shows it rounded against
    /// the current threshold.
    /// </summary>
    public void updateFloat(float f){
    	xpText.text = Mathf.Round(f)+"/"+XPforNextLevel;
    }
    public IEnumerator xpGain()
    {
        inAnimation = true;
    	// Pending XP is floored to whole points and cleared at once, so it is applied a single
    	// time.
    	int gain = (int)Mathf.Floor(PlayerPrefs.GetFloat("totalXpGain"));
    	PlayerPrefs.SetFloat("totalXpGain",0);
    	playerXP +=gain;
    	
    	XPforNextLevel = (int)(5000 * playerLevel * (playerLevel/2));
      
    	float xpRatio = playerXP / XPforNextLevel;
    	float xpToAdd = 0;
    	// Above the threshold the bar fills to 1 and the overflow is carried into the loop; each
    	// fill lasts ratio*2 seconds, so a full bar takes 2 seconds.
    	if(xpRatio>1)
    	{
    		xpToAdd = playerXP - XPforNextLevel;
    		xpRatio=1;
    		iTween.ValueTo(gameObject,iTween.Hash("from",initXp,"to",XPforNextLevel,"easeType","linear","time",xpRatio*2,"onupdate","updateFloat"));
    	}else{
            iTween.ValueTo(gameObject,iTween.Hash("from",initXp,"to",playerXP,"easeType","linear","time",xpRatio*2,"onupdate","updateFloat"));
        }
        iTween.ScaleTo(xpBar,iTween.Hash("x",xpRatio,"easeType","linear","islocal",true,"time",xpRatio*2));
        
        yield return new WaitForSeconds(xpRatio*2+0.2f);
        // Each pass empties the bar, raises the level and fills again with the carried overflow.
        // With 2000 XP at level 1 and a gain of 9000, the first fill caps at 2500 and carries
        // 8500; at level 2 the threshold is 10000, so the bar ends at 0.85.
        while(xpToAdd>0)
    	{

            Vector3 scale = xpBar.transform.localScale;
            scale.x = 0;
            xpBar.transform.localScale = scale;
    		playerXP = xpToAdd;
    		playerLevel+=1;
    		XPforNextLevel = (int)(5000 * playerLevel * (playerLevel/2));
    		print(XPforNextLevel);
    		
			float xpRatioAdd = playerXP / XPforNextLevel;
			if(xpRatioAdd>1)
    		{
    			xpToAdd = playerXP - XPforNextLevel;
    			xpRatioAdd=1;
				iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",XPforNextLevel,"easeType","linear","time",xpRatioAdd*2,"onupdate","updateFloat"));
    		}else
    		{
    			iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",xpToAdd,"easeType","linear","time",xpRatioAdd*2,"onupdate","updateFloat"));
    			xpToAdd = 0;
    		}
    		// Waits one physics step after zeroing the scale before the next scale tween starts.
    		yield return new WaitForFixedUpdate();
    		iTween.ScaleTo(xpBar,iTween.Hash("x",xpRatioAdd,"easeType","linear","islocal",true,"time",xpRatioAdd*2));
    		
    		
			yield return new WaitForSeconds(xpRatioAdd*2+0.2f);
		}
		inAnimation = false;
        // XP and level are saved only after every level-up finishes; the gain key was already
        // cleared at the start.
        PlayerPrefs.SetInt("playerXP", (int)playerXP);
        PlayerPrefs.SetInt("playerLevel", (int)playerLevel);
    }
    /// <summary>
    /// Only prints the flag it receives.
    /// </summary>
    public void scorePosted(bool b)
    {
        print(b);
    }
    public void postOnGC(bool b){
    	print("post on GC done");
	    
	}	
	public void XMLdata()
	{		
		XMLParser parser = new XMLParser();
		// The parameter data holds the prices and the localization data holds the texts; GetValue
		// walks a path of node names, indexes and @attributes.
		XMLNode doc = parser.Parse(paramManager.data);
		XMLNode loc = parser.Parse(locaManager.localizationData);
		
		txtDataWin = textSplitter(loc.GetValue("allText>0>battleResultText>0>@win"));
		txtDataLose = textSplitter(loc.GetValue("allText>0>battleResultText>0>@lose"));
		
		txtDataWin2 = textSplitter(loc.GetValue("allText>0>battleResultText>0>@txtWin"));
		txtDataLose2 = textSplitter(loc.GetValue("allText>0>battleResultText>0>@txtLose"));
		
		xpTitleText.text = loc.GetValue("allText>0>gameOverText>0>@xp");
		
		string riskPriceText = doc.GetValue("allParameter>0>parameter>0>@riskitPrice");
		string retryPriceText = doc.GetValue("allParameter>0>parameter>0>@retryPrice");
		
		priceRiskText.text = riskPriceText;
		ombrePriceRiskText.text = riskPriceText;
		// int.Parse throws on a missing or non-numeric price, which ends this method before the
		// popup is deactivated.
		riskitPrice = int.Parse(riskPriceText);
		retryPrice = int.Parse(retryPriceText);
		
		priceRetryText.text = retryPriceText;
		ombrePriceRetryText.text = retryPriceText;
		
		// The popup and its children stay hidden from here until something reactivates them.
		gameObject.SetActiveRecursively(false);
	}
	
	public IEnumerator buttonAnimation(GameObject bt)
	{
		// While true, Update ignores all clicks, so only one button runs at a time.
		inAnimation = true;
		Camera.main.SendMessage("playSound","click");
		// Pulses the button to 80% in a 0.1 s ping-pong; it is stopped after 0.2 s and reset to
		// the cached scale, so it never stays mid-shrink.
		iTween.ScaleTo(bt.gameObject,iTween.Hash("x",bt.transform.localScale.x*0.8f,"y",bt.transform.localScale.y*0.8f,"easeType","linear","loopType","pingPong","time",0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(bt);
		
		// The action is chosen by GameObject name; any other name only plays the click and the
		// pulse.
		if(bt.name=="btMenu")
		{
			
			// The menu path sends fadeIn with "loader" to fondu and leaves the popup where it is.
			bt.transform.localScale = initBtSizeMenu;
			fondu.SendMessage("fadeIn","loader");
		}else if(bt.name=="bt_riskit")
		{
			bt.transform.localScale = initBtSize;
			
			int outX = -1;
			iTween.MoveTo(gameObject,iTween.Hash("x",outX,"easeType","easeOutSine","time",0.3f));
			yield return new WaitForSeconds(0.3f);
			// The popup has already slid off to x -1 before riskIt is charged the price.
			generator.riskIt(riskitPrice);
			
			inAnimation = false;
			gameObject.SetActiveRecursively(false);
			
		}else if(bt.name=="bt_retry")
		{
			bt.transform.localScale = initBtSize;
			int ib = -1;
			iTween.MoveTo(gameObject,iTween.Hash("x",ib,"easeType","easeOutSine","time",0.3f));
			yield return new WaitForSeconds(0.3f);
			// Movement and generator input are switched off before the retry coroutine starts with
			// the retry price.
			generator.move=false;
			generator.allDisable=true;
			StartCoroutine(generator.retry(retryPrice));
			inAnimation = false;
			gameObject.SetActiveRecursively(false);
		}
		inAnimation = false;
	}
	

	public void Update()
	 {	
	   // A button fires only when both the press and the release land on it. Any release clears
	   // every flag.
	   if (Input.GetMouseButtonDown (0)  && !inAnimation)
		{   
          // Only one flag is set per press, checked in the order Menu, Retry, Risk when buttons
          // overlap.
          if (btMenu.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onMenu)
          {           
             onMenu = true;
           
          }else if (btRetry.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onRetry)
          {           
             onRetry = true;
          }else if (btRisk.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onRisk)
          {           
             onRisk = true;
          }  
        }
        else if (Input.GetMouseButtonUp (0)  && !inAnimation)
        {
        	if (btMenu.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onMenu)
            {
              
              StartCoroutine(buttonAnimation(btMenu));
              
		    }else if (btRetry.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onRetry)
            {
              
              StartCoroutine(buttonAnimation(btRetry));
              
		    }else if (btRisk.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onRisk)
            {
              
              StartCoroutine(buttonAnimation(btRisk));
              
		    }
		    onMenu = onRetry = onRisk = false;
        }
		
	}
	
	/// <summary>
	/// Splits on '|' and joins the pieces with newlines, so "A|B|C" becomes three lines and "A|"
	/// ends with a newline; text without '|' is returned unchanged.
	/// </summary>
	public string textSplitter(string t)
	{
		// "|"[0] is the char '|', which is what Split takes here.
		string[] text = t.Split("|"[0]);
		string str = null;
		if(text.Length>1)
		{
			for (int i = 0; i < text.Length; i++)
			{
			   string tex = text[i];
			   if(i>0)
			   str = str+"\n"+tex;
			   else
			   str += tex;
		    }
		}else{
			str = t;
		}
		return str;
	}
}
