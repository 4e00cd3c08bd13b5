/*
 * Runs a two-phase boss popup. setContent with "bossStart" swaps in a head prefab loaded from
 * Resources, fills the name and description and hides the result object. setContent with "bossEnd"
 * dims the background, shows the fruit reward with its localized name and records it in
 * PlayerPrefs. Update turns a press and release on the OK button into a buttonAnimation run, which
 * slides the popup away and hands control to the generator. The phase field, written by
 * setContent, decides whether that hand-off calls showBoss or resultScreen.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class popupBoss : MonoBehaviour
{
	private parameterManager paramManager;
	public ReportHF HFmanager;
	public mapGenerator generator;
	public mainScript main;
	public GameObject btOk;
	
	/// <summary>
	/// True only between a press that landed on the OK button and its release, so a release counts
	/// only when the press also hit the button.
	/// </summary>
	private bool onOk;
	
	/// <summary>
	/// Blocks all button input while buttonAnimation runs, so repeated clicks cannot start
	/// overlapping coroutines.
	/// </summary>
	private bool inAnimation;
	
	/// <summary>
	/// Scale captured in Start and restored after the pulse, because iTween.Stop can halt the
	/// ping-pong while the button is still shrunk.
	/// </summary>
	private Vector3 initBtSizeOk;
	
	public GameObject obResult;
	
	public GUIText score;
	public GUIText scoreOmbre;
	
	public GUIText doubloon;
	public GUIText doubloonOmbre;
	
	public GameObject containerHead;
	
	public GUIText textName;
	public GUIText descr;
	
	/// <summary>
	/// 0 after "bossStart" and 1 after "bossEnd"; buttonAnimation branches on it.
	/// </summary>
	private int phase;
	public GUITexture cross;
	
	public GameObject fondPopup;
	
	public GUITexture elite;
	
	private bool oneBoss;
	
	public void  Start ()
	{
		// Start needs a scene object named "parameterManager"; its hashLocaFruit table supplies
		// the fruit names shown at "bossEnd".
		paramManager = (parameterManager)GameObject.Find("parameterManager").GetComponent(typeof(parameterManager));
		initBtSizeOk = btOk.transform.localScale;
	}
	
	public void  setButtonOK ( bool b  )
	{
		// True puts the button at local x 0; false puts it at local x 100, keeping y and z.
		if (b)
		{
			Vector3 pos = btOk.transform.localPosition;
			pos.x = 0;
			btOk.transform.localPosition = pos;
		}
		else 
		{
			Vector3 pos2 = btOk.transform.localPosition;
			pos2.x = 100;
			btOk.transform.localPosition = pos2;
		}
	}
	
	
	public void  setContent ( string t , string bossName , string bossDescr , string headToLoad , string result , bool boolElite , Texture2D bossFruit  )
	{
		cross.enabled = false;
		if (t == "bossStart")
		{
			// Clears any head from a previous boss so only the newly loaded one remains under the
			// container.
			foreach(Transform child in containerHead.transform)
			{
				Destroy(child.gameObject);
			}
			phase = 0;
			// The prefab path is "headBoss/" plus headToLoad, and a missing prefab leaves
			// Instantiate with nothing to copy. The head is spawned at (1000,1000), then parented
			// and zeroed so it sits at the container's origin.
			GameObject head = (GameObject)Instantiate(Resources.Load("headBoss/" + headToLoad , typeof(GameObject)) , new Vector3(1000,1000,0) , Quaternion.identity);
			head.transform.parent = containerHead.transform;	
			head.transform.localPosition = Vector3.zero;
			
			obResult.SetActiveRecursively(false);
			textName.text = bossName;
			descr.text = bossDescr;
			
			// Elite shows only for an elite boss.
			elite.enabled = boolElite;
			
		}
		else if (t == "bossEnd")
		{
            iTween.FadeTo(fondPopup,iTween.Hash("alpha",0.3f,"easeType","linear","time",0.3f));
			
			cross.enabled = true;
			descr.text = string.Empty;
			
			phase = 1;
			obResult.SetActiveRecursively(true);
			
			foreach(Transform child in obResult.transform)
			{
				if ( child.name == "fruit")
				{
					child.GetComponent<GUITexture>().texture = bossFruit;
				}
				else if (child.name == "txt")
				{
					GUIText txt = child.GetComponent<GUIText>();
					// Looks up the localized name by the texture's name, so bossFruit must be
					// non-null and have a matching hashLocaFruit entry.
					txt.text = (string)paramManager.hashLocaFruit[bossFruit.name];
					
					// Marks the fruit as obtained by storing 1 under its texture name.
					PlayerPrefs.SetInt(bossFruit.name , 1);
				}
				else if (child.name == "txtOmbre")
				{
					GUIText txt = child.GetComponent<GUIText>();
					txt.text = (string)paramManager.hashLocaFruit[bossFruit.name];
				}
			}
		}
	}
	
	
	public void  Update ()
	{
		if (Input.GetMouseButtonDown(0) && !inAnimation)
		{
			// The press is latched only if it lands on the button.
			if ( btOk.GetComponent<GUITexture>().HitTest( Input.mousePosition )  && !onOk) 
				onOk = true;  
		}
		else if (Input.GetMouseButtonUp(0) && !inAnimation)
		{
			if ( btOk.GetComponent<GUITexture>().HitTest( Input.mousePosition ) && onOk)
			{
				StartCoroutine(buttonAnimation(btOk));
				onOk = false;
			}
		}
	}
	public IEnumerator  buttonAnimation ( GameObject bt  )
	{
		inAnimation = true;
		
		Camera.main.SendMessage("playSound","click");
		
		// Shrinks to 80% over 0.1 s and grows back over the next 0.1 s, so the 0.2 s wait covers
		// one full pulse before Stop.
		iTween.ScaleTo(bt.gameObject,iTween.Hash("x",bt.transform.localScale.x * 0.8f, "y" , bt.transform.localScale.y * 0.8f , "easeType","linear","loopType","pingPong","time",0.1f));
		
		yield return new WaitForSeconds(0.2f);
		
		iTween.Stop(bt);
		
		if ( bt.name == "btOk")
		{
			if (phase == 1)
			{
				iTween.FadeTo(fondPopup,iTween.Hash("alpha",0,"easeType","linear","time",0.3f));
				iTween.MoveTo(this.gameObject,iTween.Hash("y",1,"easeType","easeOutSine","time",0.3f));
				generator.endReloadGrid = true;
				// endReloadGrid is set before the result screen coroutine starts.
				StartCoroutine(generator.resultScreen(true,string.Empty));
			}
			else 
			{
				bt.transform.localScale = initBtSizeOk;
				
				iTween.MoveTo(this.gameObject,iTween.Hash("y",1,"easeType","easeOutSine","time",0.3f));
				// Waits out the 0.3 s slide so the boss appears only after the popup has moved
				// away.
				yield return new WaitForSeconds(0.3f);
				StartCoroutine(generator.showBoss());
			}
		}
		
		inAnimation = false;
	}
	
	/// <summary>
	/// Counts the shown doubloon value down from doubloonEarned minus 1 to 0, one step every 0.035
	/// s, on both the text and its shadow. With 3 earned it shows 2, 1, 0 over about 0.1 s; with 0
	/// or less the texts stay unchanged.
	/// </summary>
	public IEnumerator  killDoubloon ()
	{
		int nbTmp = PlayerPrefs.GetInt("doubloonEarned");
		
		nbTmp --;
		
		while (nbTmp >= 0) 
		{
			doubloon.GetComponent<GUIText>().text = string.Empty + nbTmp;
			doubloonOmbre.GetComponent<GUIText>().text = string.Empty + nbTmp;
			
			nbTmp --;
			
			yield return new WaitForSeconds(0.035f);
		}
	}
	public void Main() {}
}
