/*
 * Drives an options screen with Back, Help and Credit buttons and a language slider, where a flag
 * is dragged sideways between fixed stops. Update records which button a press landed on and acts
 * only if the release lands on the same button. A release starts buttonAnimation, which pulses the
 * button for 0.2 s and then dispatches by GameObject name to help, credit, leaving, or the yes/no
 * answers of a language confirmation popup. The animationDone, helpHere, creditHere and
 * confirmOpen flags gate input, so only one of these interactions runs at a time.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class option : MonoBehaviour
{
	private localizationManager locaManager;

	public GameObject fondu;

	public GameObject btBack;

	public GameObject btHelp;

	public GameObject btCredit;

	private Vector3 initSizeBtSocial;

	private Vector3 initSizeBtHelp;

	private Vector3 initSizeBtPedia;

	private Vector3 initSizeBtCredit;

	private Array listHelpText;

	private bool animationDone;

	private bool onHelp;

	private bool onPedia;

	private bool onBack;

	private bool onCredit;

	public AudioClip clicSound;

	public AudioClip backSound;

	public AudioClip soundClosePopup;

	public AudioClip slideSound;

	public AudioClip openSound;

	public AudioClip confirmSound;

	public AudioClip cancelSound;

	public GameObject help;

	private bool helpHere;

	public GameObject credit;

	private bool creditHere;

	public GameObject alphaHelp;

	public Texture2D[] flagLangue;

	public string[] nomLangue;

	public string[] nomTraduitLangue;

	public GUITexture btLangue;

	public GameObject popupConfirm;

	public GameObject fonduConfirm;

	public GUIText txtConfirm;

	public GameObject btYes;

	public GameObject btNo;

	private bool onYes;

	private bool onNo;

	private bool confirmOpen;

	private bool onLangue;

	private float Xcran;

	private bool scrolling;

	private int currentIdLangue;

	private float currentPosLangue;

	private int lastId;

	public option()
	{
		listHelpText = new Array();
	}

	/// <summary>
	/// Turns each '|' into a line break, so "A|B" becomes "A\nB". Text without '|' comes back
	/// unchanged.
	/// </summary>
	public virtual string textSplitter(string t)
	{
		Array parts = (Array)(System.Array)t.Split("|"[0]);
		string result;
		if (parts.length > 1)
		{
			string joined = null;
			for (int i = 0; i < parts.length; i++)
			{
				object obj = parts[i];
				if (!(obj is string))
				{
					obj = RuntimeServices.Coerce(obj, typeof(string));
				}
				string part = (string)obj;
				// Only parts after the first get a "\n" in front, so there is no leading or
				// trailing break.
				joined = ((i <= 0) ? RuntimeServices.op_Addition(joined, part) : RuntimeServices.op_Addition(joined, RuntimeServices.op_Addition("\n", part)));
			}
			result = joined;
		}
		else
		{
			result = t;
		}
		return result;
	}

	public virtual void Start()
	{
		locaManager = (localizationManager)GameObject.Find("localizationManager").GetComponent(typeof(localizationManager));
		PlayerPrefs.SetInt("comeFrom", 2);
		initSizeBtCredit = btCredit.transform.localScale;
		initSizeBtHelp = btHelp.transform.localScale;
		// Xcran is the distance between flag stops, spreading them over 0.6 of the width: with 4
		// flags it is 0.6 / 3 = 0.2, and the stops sit at 0, 0.2, 0.4 and 0.6.
		Xcran = 0.6f / (float)(flagLangue.Length - 1);
		currentIdLangue = PlayerPrefs.GetInt("id_langue");
		string savedLangue = PlayerPrefs.GetString("langueSelected");
		// A stored id of 0 is checked against the saved language name, and the matching index is
		// adopted and saved. If several names match, the last one wins.
		if (currentIdLangue == 0 && savedLangue != "English")
		{
			for (int i = 0; i < nomLangue.Length; i++)
			{
				if (savedLangue == nomLangue[i])
				{
					currentIdLangue = i;
					PlayerPrefs.SetInt("id_langue", currentIdLangue);
				}
			}
		}
		// lastId holds the committed language, so closePopupConfirm can snap the slider back if
		// the change is refused.
		lastId = currentIdLangue;
		Vector3 localPosition = btLangue.transform.localPosition;
		localPosition.x = Xcran * (float)currentIdLangue;
		btLangue.transform.localPosition = localPosition;
		btLangue.GetComponent<GUITexture>().texture = flagLangue[currentIdLangue];
		fondu.SendMessage("fadeOut");
	}

	/// <summary>
	/// Clearing helpHere re-enables the main button handling in Update and fades the shared dimming
	/// overlay out.
	/// </summary>
	public virtual void helpClose()
	{
		helpHere = false;
		iTween.FadeTo(alphaHelp, iTween.Hash("alpha", 0, "easeType", "linear", "time", 0.2f));
	}

	public virtual void creditClose()
	{
		creditHere = false;
		iTween.FadeTo(alphaHelp, iTween.Hash("alpha", 0, "easeType", "linear", "time", 0.2f));
	}

	/// <summary>
	/// Picks a sound from the button's GameObject name and falls back to the generic click.
	/// </summary>
	public virtual void playClicSound(string type)
	{
		if (type == "bt_close_popup")
		{
			GetComponent<AudioSource>().PlayOneShot(soundClosePopup);
		}
		else if (type == "btBack")
		{
			GetComponent<AudioSource>().PlayOneShot(backSound);
		}
		else
		{
			GetComponent<AudioSource>().PlayOneShot(clicSound);
		}
	}

	public virtual void helpScreen()
	{
		GetComponent<AudioSource>().PlayOneShot(openSound);
		iTween.FadeTo(alphaHelp, iTween.Hash("alpha", 0.4f, "easeType", "linear", "time", 0.4f));
		helpHere = true;
		help.SetActiveRecursively(true);
		iTween.MoveTo(help, iTween.Hash("y", 0, "easeType", "easeOutBounce", "time", 0.8f));
	}

	public virtual void creditScreen()
	{
		GetComponent<AudioSource>().PlayOneShot(openSound);
		iTween.FadeTo(alphaHelp, iTween.Hash("alpha", 0.4f, "easeType", "linear", "time", 0.4f));
		creditHere = true;
		credit.SetActiveRecursively(true);
		iTween.MoveTo(credit, iTween.Hash("y", 0, "easeType", "easeOutBounce", "time", 0.8f));
	}

	/// <summary>
	/// Buttons use a two-phase press: the down event sets an on* flag, and only an up event over
	/// the same button with its flag still set fires buttonAnimation.
	/// </summary>
	public virtual void Update()
	{
		// While the popup is open, only yes and no are handled. The early return also suspends
		// slider dragging and Escape.
		if (confirmOpen)
		{
			if (Input.GetMouseButtonDown(0))
			{
				if (btYes.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onYes)
				{
					onYes = true;
				}
				else if (btNo.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onNo)
				{
					onNo = true;
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				if (btYes.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onYes)
				{
					StartCoroutine(buttonAnimation(btYes));
					onYes = false;
				}
				else if (btNo.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onNo)
				{
					StartCoroutine(buttonAnimation(btNo));
					onNo = false;
				}
			}
			return;
		}
		// New presses are ignored during a button animation or while help or credits are shown.
		if (!animationDone && Input.GetMouseButtonDown(0) && !helpHere && !creditHere)
		{
			if (btBack.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onBack)
			{
				onBack = true;
			}
			else if (btHelp.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onHelp)
			{
				onHelp = true;
			}
			else if (btCredit.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onCredit)
			{
				onCredit = true;
			}
			else if (btLangue.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onLangue)
			{
				scrolling = true;
				onLangue = true;
			}
		}
		else if (Input.GetMouseButtonUp(0) && !helpHere && !creditHere)
		{
			if (btHelp.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onHelp)
			{
				StartCoroutine(buttonAnimation(btHelp));
				onHelp = false;
			}
			else if (btBack.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onBack)
			{
				StartCoroutine(buttonAnimation(btBack));
				onBack = false;
			}
			else if (btCredit.GetComponent<GUITexture>().HitTest(Input.mousePosition) && onCredit)
			{
				StartCoroutine(buttonAnimation(btCredit));
				onCredit = false;
			}
			// A release anywhere after dragging the flag asks for confirmation, which
			// openPopupConfirm skips if the language did not change.
			if (onLangue && scrolling)
			{
				openPopupConfirm();
				onLangue = false;
			}
			// Press flags are reset on every release, so pressing one button and releasing
			// elsewhere cancels it.
			onPedia = false;
			onHelp = false;
			onBack = false;
			scrolling = false;
			onCredit = false;
		}
		if (scrolling)
		{
			// The pointer's viewport x is compared with the flag's world x. Each frame moves at
			// most one stop, once the pointer is a full Xcran beyond the flag: with Xcran 0.2,
			// flag at 0.2 and pointer at 0.45, the gap of 0.25 moves the flag to 0.4.
			Vector3 pointer = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			currentPosLangue = btLangue.transform.position.x;
			if (currentIdLangue < flagLangue.Length - 1 && !(pointer.x - currentPosLangue < Xcran))
			{
				currentIdLangue++;
				Vector3 localPosition = btLangue.transform.localPosition;
				localPosition.x = Xcran * (float)currentIdLangue;
				btLangue.transform.localPosition = localPosition;
				btLangue.GetComponent<GUITexture>().texture = flagLangue[currentIdLangue];
				GetComponent<AudioSource>().PlayOneShot(slideSound);
			}
			else if (currentIdLangue > 0 && !(pointer.x - currentPosLangue > 0f - Xcran))
			{
				currentIdLangue--;
				Vector3 localPosition = btLangue.transform.localPosition;
				localPosition.x = Xcran * (float)currentIdLangue;
				btLangue.transform.localPosition = localPosition;
				btLangue.GetComponent<GUITexture>().texture = flagLangue[currentIdLangue];
				GetComponent<AudioSource>().PlayOneShot(slideSound);
			}
		}
		// Escape acts like a Back click, under the same gating as mouse presses.
		if (Input.GetKeyDown(KeyCode.Escape) && !animationDone && !helpHere && !creditHere)
		{
			StartCoroutine(buttonAnimation(btBack));
		}
	}

	public virtual void validLanguage()
	{
		// Both the name and the index are stored, which are the two values Start reads back. The
		// fade message carries "kill".
		PlayerPrefs.SetString("langueSelected", nomLangue[currentIdLangue]);
		PlayerPrefs.SetInt("id_langue", currentIdLangue);
		fondu.SendMessage("fadeIn", "kill");
	}

	public virtual void closePopupConfirm()
	{
		confirmOpen = false;
		iTween.MoveTo(popupConfirm, iTween.Hash("y", 1, "easeType", "easeOutSine", "time", 0.3f));
		iTween.FadeTo(fonduConfirm, iTween.Hash("alpha", 0f, "easeType", "linear", "time", 0.3f));
		// Reverts both the slider and its flag texture to the last committed language.
		currentIdLangue = lastId;
		Vector3 localPosition = btLangue.transform.localPosition;
		localPosition.x = Xcran * (float)currentIdLangue;
		btLangue.transform.localPosition = localPosition;
		btLangue.GetComponent<GUITexture>().texture = flagLangue[currentIdLangue];
	}

	/// <summary>
	/// The popup opens only when the slider index differs from the saved one.
	/// </summary>
	public virtual void openPopupConfirm()
	{
		if (currentIdLangue != PlayerPrefs.GetInt("id_langue"))
		{
			GetComponent<AudioSource>().PlayOneShot(openSound);
			// The message is the localized prompt, then '|', then the translated language name, so
			// textSplitter shows them on two lines.
			object confirmText = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", locaManager.getTextLocalized("localization_118"), "|"), locaManager.getTextLocalized(nomTraduitLangue[currentIdLangue]));
			if (!(confirmText is string))
			{
				confirmText = RuntimeServices.Coerce(confirmText, typeof(string));
			}
			txtConfirm.text = textSplitter((string)confirmText);
			confirmOpen = true;
			iTween.MoveTo(popupConfirm, iTween.Hash("y", 0, "easeType", "easeOutSine", "time", 0.3f));
			iTween.FadeTo(fonduConfirm, iTween.Hash("alpha", 0.3f, "easeType", "linear", "time", 0.3f));
		}
	}

	/// <summary>
	/// animationDone stays true for the whole coroutine, blocking new presses in Update until the
	/// action has been dispatched.
	/// </summary>
	public virtual IEnumerator buttonAnimation(GameObject bt)
	{
		animationDone = true;
		Vector3 initSize = bt.transform.localScale;
		if (bt.name != "bt_no" && bt.name != "bt_yes")
		{
			playClicSound(bt.name);
		}
		else if (bt.name == "bt_no")
		{
			GetComponent<AudioSource>().PlayOneShot(cancelSound);
		}
		else
		{
			GetComponent<AudioSource>().PlayOneShot(confirmSound);
		}
		// The button ping-pongs to 80% scale every 0.1 s. After 0.2 s the tween is stopped and the
		// saved scale restored, because stopping would otherwise leave it mid-shrink.
		iTween.ScaleTo(bt, iTween.Hash("x", bt.transform.localScale.x * 0.8f, "y", bt.transform.localScale.y * 0.8f, "easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(bt);
		bt.transform.localScale = initSize;
		// The dispatch relies on GameObject names, so renaming a button in the scene silently
		// disables its action.
		if (bt.name == "bt_help")
		{
			helpScreen();
		}
		else if (bt.name == "bt_credit")
		{
			creditScreen();
		}
		else if (bt.name == "btBack")
		{
			fondu.SendMessage("fadeIn", "intro");
		}
		else if (bt.name == "bt_yes")
		{
			validLanguage();
		}
		else if (bt.name == "bt_no")
		{
			closePopupConfirm();
		}
		animationDone = false;
	}
}
