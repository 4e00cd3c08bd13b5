/*
 * Runs an item-selection screen. Items are read from a language-specific XML resource and shown as
 * a horizontal strip of instantiated item objects under coverFlow, which the player drags left or
 * right; the centred item can be bound to one of two shortcut buttons before play. init must run
 * first: it resets the shortcuts, records the template scale and starts XMLdata, which fills the
 * parallel item arrays and owned counts and then starts setItems to build the strip. Update turns
 * presses and releases into drags, binds and button actions, and calls tweenTo to move the strip
 * and change the enlarged item. Counts, unlock flags, shortcuts and the remembered item persist in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class myItem : MonoBehaviour {
	public ReportHF HFmanager;
	public GameObject mainObject;
	public shopScript shopSc;
	
	/// <summary>
	/// Owned count per item, indexed like listName and filled from PlayerPrefs keys named after
	/// each item.
	/// </summary>
	private Array arItemOwn = new Array(13);
	public GameObject coverFlow;
	public GameObject itemShop;
	
	/// <summary>
	/// Parallel arrays: index i in listName, blastOrCharm, listRealName, arDescrItem and lockLevel
	/// all describe the same item. listName is also the PlayerPrefs key for its count and part of
	/// its texture path.
	/// </summary>
	public Array listName = new Array();
	/// <summary>
	/// Item type per index; "blast" items show a bare count, every other type shows the count
	/// prefixed with "L".
	/// </summary>
	public Array blastOrCharm = new Array();
	public Array listRealName = new Array();
	
	public GUITexture zoneDrag;

	public GUITexture play;
	public GUITexture shop;
	public GUITexture close;
	
	public Texture2D textureItemNormal;
	public Texture2D textureItemOver;
	public Texture2D textureItemJail;
	
	/// <summary>
	/// True while tweenTo or a tutorial step is animating; Update ignores presses, releases and
	/// drag movement while it is set.
	/// </summary>
	private bool inMove;
	/// <summary>
	/// Item currently enlarged as the selection, set by setItems and tweenTo.
	/// </summary>
	private GameObject selectedItem;
	
	/// <summary>
	/// Dims shop to 0.3 alpha until first play and the item tutorial are both done, and play while
	/// the tutorial is pending. Update only accepts shop presses above 0.3 alpha, so a dimmed shop
	/// button does nothing until tutoNextStep raises it to 0.5.
	/// </summary>
	public void Start () {
		// reset the shortcut
		PlayerPrefs.SetString("option1", string.Empty);
		PlayerPrefs.SetString("option2", string.Empty);
		playerLevel = PlayerPrefs.GetInt("playerLevel");
		if(PlayerPrefs.GetInt("firstPlay") == 0 || PlayerPrefs.GetInt("tutoItemSelect") == 0) {
			setAlpha(shop, 0.3f);
			if(PlayerPrefs.GetInt("tutoItemSelect") == 0) {
				setAlpha(play, 0.3f);
			}
		}
		
	}
	
	public IEnumerator XMLdata() {
		if(listName.length < 3) {
			TextAsset txtAsset = (TextAsset)Resources.Load("gameData_" + PlayerPrefs.GetString("langue"), typeof(TextAsset));
			// Resources.Load has already returned the asset; yielding it only resumes the
			// coroutine a frame later.
			yield return txtAsset;
			XMLParser parser = new XMLParser();
			XMLNode node = parser.Parse(txtAsset.text);
			string strLengthShopItem = node.GetValue("allText>0>shopItem>0>@nb");
			// The nb attribute sets how many item elements the loop reads.
			int lengthShopItem = UnityBuiltins.parseInt(strLengthShopItem);
			title.text = node.GetValue("allText>0>shopItem>0>@titleChooseItem");
			for(int i = 0; i < lengthShopItem; i++) {
				
				string nameItem = node.GetValue("allText>0>shopItem>0>item>" + i + ">@name");
				string realNameItem = node.GetValue("allText>0>shopItem>0>item>" + i + ">@realName");
				string descrItem = node.GetValue("allText>0>shopItem>0>item>" + i + ">description>0>_text");
				string typeItem = node.GetValue("allText>0>shopItem>0>item>" + i + ">@type");
				string strUnlockItem = node.GetValue("allText>0>shopItem>0>item>" + i + ">@unlock");
				int unlockItem = UnityBuiltins.parseInt(strUnlockItem);
				
				listName.Push(nameItem);
				listRealName.Push(realNameItem);
				// Descriptions go through textSplitter so each '|' becomes a line break.
				arDescrItem.Push(textSplitter(descrItem));
				blastOrCharm.Push(typeItem);
				lockLevel.Push(unlockItem);
			}
			
			string unlockData = PlayerPrefs.GetString("unlocked");
			
			// A stored string shorter than 5 characters (empty on first run) is replaced by
			// defaults: "1" for items whose unlock level exceeds 1, "0" otherwise. Levels 1,3,1
			// give "0,1,0", which is saved. setItems treats "1" as still jailed while the player
			// level is below the item's level.
			if(unlockData.Length < 5) {
				for(int j = 0; j < lockLevel.length; j++) {
					int n = (int)lockLevel[j];
					if(n > 1)
						tabUnlocked.Push("1");
					else
						tabUnlocked.Push("0");
				}
				string strTab = Boo.Lang.Builtins.join(tabUnlocked, ",");
				PlayerPrefs.SetString("unlocked", strTab);
			}
			else {
				string strUnlock = PlayerPrefs.GetString("unlocked");
				// Restores the saved flags, one per item in listName order.
				tabUnlocked = (Array)strUnlock.Split(","[0]);
			}
			
		}
		// Runs on every call, so counts changed elsewhere since the last visit are picked up; a
		// key never set reads as 0.
		for(int k = 0; k < listName.length; k++) {
			arItemOwn[k] = PlayerPrefs.GetInt((string)listName[k]);
		}
		// The strip is built only after the arrays and counts are ready.
		StartCoroutine(setItems());
	}
	
	/// <summary>
	/// Splits on '|' and appends each piece followed by a newline, so "a|b" becomes "a\nb\n" with a
	/// trailing newline. Text without '|' is returned unchanged with none. strReturn starts null,
	/// which C# concatenation treats as empty.
	/// </summary>
	public string textSplitter(string t) {
		Array strChain = (Array)t.Split("|"[0]);
		string strReturn = null;
		if(strChain.length > 1) {
			for(int i = 0; i < strChain.length; i++) {
				strReturn = strReturn + (string)strChain[i] + "\n";
			}
			return strReturn;
		}
		else {
			return t;
		}
	}
	
	/// <summary>
	/// Prepares the screen; it must run before the strip exists because it records the template
	/// size and then starts XMLdata.
	/// </summary>
	public void init() {
		fondu = GameObject.Find("fondu");
		// While the tutorial is pending, sets a count of 1 under these two keys before XMLdata
		// reads counts, so any matching items in listName are owned and can be bound during the
		// tutorial.
		if(PlayerPrefs.GetInt("tutoItemSelect") == 0) {
			PlayerPrefs.SetInt("banana_blast", 1);
			PlayerPrefs.SetInt("red_blast", 1);
		}
		prefixResolution = GetPrefixResolution.getPrefix();
		// reset the shortcut
		PlayerPrefs.SetString("option1", string.Empty);
		PlayerPrefs.SetString("option2", string.Empty);
		// -1 means no item is bound; alpha 0 hides both shortcut buttons until a bind.
		btOption1ID = -1;
		btOption2ID = -1;
		setAlpha(btOption1, 0);
		setAlpha(btOption2, 0);
		setDoublon(PlayerPrefs.GetInt("doublon"));
		
		// tweenTo compares item scales with this template scale to tell whether an item is
		// currently enlarged.
		initSizeItem = itemShop.transform.localScale;
		StartCoroutine(XMLdata());
	}
	
	/// <summary>
	/// Writes the count to the main GUIText and to every child GUIText so all copies match, then
	/// persists it.
	/// </summary>
	public void setDoublon(int nb) {
		doublon = nb;
		txtDoublon.GetComponent<GUIText>().text = "" + doublon;
		foreach(Transform child in txtDoublon.transform) {
			GUIText guiShadow = child.GetComponent<GUIText>();
			guiShadow.GetComponent<GUIText>().text = "" + doublon;
		}
		PlayerPrefs.SetInt("doublon", doublon);
	}
	/// <summary>
	/// Writes every count to PlayerPrefs and reads them back; Update calls it on play after the
	/// bound items' counts have been set to 0.
	/// </summary>
	public void saveArItemOwn() {
		for(int i = 0; i < listName.length; i++) {
			PlayerPrefs.SetInt((string)listName[i], (int)arItemOwn[i]);
		}
		for(int j = 0; j < listName.length; j++) {
			arItemOwn[j] = PlayerPrefs.GetInt((string)listName[j]);
		}
	}
	
	private bool drag;
	/// <summary>
	/// Strip x when the press began or the last tween ended; drag offsets and snap-backs are
	/// measured from it.
	/// </summary>
	private float initPos;
	/// <summary>
	/// Mouse x at press as a fraction of screen width, so drag distances are independent of
	/// resolution.
	/// </summary>
	private float initPosDrag;
	
	private float maxDrag;
	/// <summary>
	/// Smoothed strip x fed back into SmoothDamp each frame, with zVelocity as its velocity state.
	/// </summary>
	private float lissage;
	private float zVelocity;
	
	/// <summary>
	/// Copy of initPos at press; on release, equality with initPos shows that no tweenTo moved the
	/// rest position during the drag.
	/// </summary>
	private float oldPosition;
	/// <summary>
	/// Index of the centred item, also the suffix of its "item" + index object name used with
	/// GameObject.Find.
	/// </summary>
	private int idItem;
	
	private Vector3 initSizeItem;
	
	private string prefixResolution;
	
	/// <summary>
	/// Set once play or shop is pressed, so a second press during the button animation or fade does
	/// nothing.
	/// </summary>
	private bool clicked;
	
	private GameObject fondu;
	public GUIText txtItemName;
	
	public GUITexture btOption1;
	public GUITexture btOption2;
	private string option1;
	private string option2;
	
	/// <summary>
	/// "name|count|type" of the centred item when its owned count is above 0, empty otherwise; a
	/// non-empty value is what gets bound to a shortcut and saved as option1 or option2.
	/// </summary>
	private string selectedStringOption;
	/// <summary>
	/// Texture of the centred item, copied onto a shortcut button when it is bound.
	/// </summary>
	private Texture2D selectedTextureOption;
	
	/// <summary>
	/// Index of the item bound to each shortcut, or -1 when none is.
	/// </summary>
	private int btOption1ID = -1;
	private int btOption2ID = -1;

	/// <summary>
	/// Set on a press over a shortcut button and checked on release, so only a press and release on
	/// the same button binds it.
	/// </summary>
	private bool onOption1;
	private bool onOption2;
	
	private int playerLevel;
	public Array lockLevel = new Array();
	/// <summary>
	/// One "0" or "1" flag per item, persisted comma-separated under "unlocked".
	/// </summary>
	private Array tabUnlocked = new Array();
	private Array arDescrItem = new Array();
	public GUIText descrText;
	public GUIText title;
	
	private bool tutoMode;
	/// <summary>
	/// Current tutorial step; steps 1 to 4 are shown and reaching 5 ends the tutorial.
	/// </summary>
	private int idTutoScreen = 1;
	private GameObject currentBubble;
	
	public GameObject txtDoublon;
	private int doublon;
	public void Update () {
		// Forces the strip's local y to 0.6 every frame, whatever tweens are running.
		Vector3 linearPos = coverFlow.transform.localPosition;
		linearPos.y = 0.6f;
		coverFlow.transform.localPosition = linearPos;
		
		if(Input.GetMouseButtonDown(0) && !inMove) {
			
			// tuto
			if(tutoMode && idTutoScreen > 2) {
				// On steps 3 and 4 any click only advances the tutorial; steps 1 and 2 wait for a
				// bind on the shortcut buttons.
				StartCoroutine(tutoNextStep());
				return;
			}
				
				
			// Starting a drag records the strip and mouse positions that the drag code below
			// measures from.
			if(zoneDrag.GetComponent<GUITexture>().HitTest(Input.mousePosition) && !tutoMode) {
				initPos = coverFlow.transform.position.x;
				oldPosition = initPos;
				initPosDrag = Input.mousePosition.x / Screen.width;
				lissage = initPos;
				drag = true;
			}
			else if(close.HitTest(Input.mousePosition) && !tutoMode) {
				// Slides the panel below the screen, tells the main object the panel is gone and
				// clears the remembered item.
				iTween.MoveTo(gameObject,iTween.Hash("y", -1.1f,"easeType", "easeOutSine", "time", 0.3f));
				mainObject.SendMessage("setShopHere", false);
				PlayerPrefs.SetInt("idItemSelect", 0);
			}
			else if(shop.HitTest(Input.mousePosition) && shop.color.a > 0.3f && !tutoMode && !clicked) {
				StartCoroutine(buttonAnimationShop(shop.gameObject));
				clicked = true;
			}
			else if(play.HitTest(Input.mousePosition) && !clicked && !tutoMode) {
				clicked = true;
				// Play uses up the bound items: each bound item's whole count is set to 0 and
				// saved before the scene fades, so an item held 3 times is saved as 0.
				if(btOption1ID > -1)
					arItemOwn[btOption1ID] = 0;
				if(btOption2ID > -1)
					arItemOwn[btOption2ID] = 0;
				saveArItemOwn();
				StartCoroutine(buttonAnimationPlay(play.gameObject));
			}
			
			// reset shortcut
			else if(btOption1.HitTest(Input.mousePosition))
				onOption1 = true;
			else if(btOption2.HitTest(Input.mousePosition))
				onOption2 = true;
		}
		
		else if(Input.GetMouseButtonUp(0) && !inMove) {
			// Releases are handled only when the panel has finished rising to y 0, which setItems
			// tweens it to.
			if(transform.position.y == 0) {
				if(drag) {
					// When no item switch happened during the drag, the strip is slid back to its
					// rest x.
					if(oldPosition == initPos) {
						if(coverFlow.transform.position.x != initPos) {
							StartCoroutine(tweenTo(initPos, false));
						}
					}
					drag = false;
				}
				
				// Binds the centred item to shortcut 1 when the press and release were both over
				// the button.
				if((btOption1.HitTest(Input.mousePosition) && onOption1) || (btOption1.HitTest(Input.mousePosition) && tutoMode && idTutoScreen == 1 && onOption1)) {
					
					
						string type = (string)blastOrCharm[idItem];
						
						// Only owned items produce a non-empty option string, so unowned items
						// cannot be bound.
						if(selectedStringOption != string.Empty) {
							GameObject goClicked = GameObject.Find("item"+idItem);
							// When shortcut 1 already holds an item, the new item is marked as
							// taken first and then the previous item's label and lock are
							// restored. The early return inside the first loop happens before the
							// previous item is touched, so a cancelled bind leaves the old binding
							// intact.
							if(btOption1ID >= 0) {
								GameObject ob = GameObject.Find("item"+btOption1ID);
								foreach(Transform child in goClicked.transform) {
									if(child.name == "nb") {
										// A bound blast item shows "0"; other types get an empty
										// label and a visible lock.
										if(type != "blast") {
											child.GetComponent<GUIText>().text = string.Empty;
										}
										else {
											child.GetComponent<GUIText>().text = "0";
										}
									}
									else if(child.name == "cadenas") {
										// A lock already showing means the item is locked or
										// already taken by the other shortcut. The handler returns
										// at once, and the press is cancelled.
										if(child.GetComponent<GUITexture>().enabled)
											{ onOption1 = false; return; }
										if(type != "blast") {
											child.GetComponent<GUITexture>().enabled = true;
										}
									}
								}
								
								
								// init the last btOption
								foreach(Transform child in ob.transform) {
									if(child.name == "nb") {
										string typeOption = (string)blastOrCharm[btOption1ID];
										if(typeOption != "blast") {
											// Restored labels use the same format as setItems: "L"
											// plus the count for non-blast items, the bare count
											// for blast.
											child.GetComponent<GUIText>().text = "L" + arItemOwn[btOption1ID] + "";
										}
										else {
											child.GetComponent<GUIText>().text = "" + arItemOwn[btOption1ID] + "";
										}
									}
									else if(child.name == "cadenas") {
										child.GetComponent<GUITexture>().enabled = false;
									}
								}
							}
							else {
								foreach(Transform child in goClicked.transform) {
									if(child.name == "nb") {
										if(type != "blast") {
											child.GetComponent<GUIText>().text = string.Empty;
										}
										else {
											child.GetComponent<GUIText>().text = "0";
										}
									}
									else if(child.name == "cadenas") {
										if(child.GetComponent<GUITexture>().enabled)
											{ onOption1 = false; return; }
										if(type != "blast") {
											child.GetComponent<GUITexture>().enabled = true;
										}
									}
								}
							}
							
							// The binding is recorded only after the labels are updated; alpha 0.5
							// makes the shortcut button visible with the item's texture.
							btOption1ID = idItem;
							setAlpha(btOption1, 0.5f);
							btOption1.texture = selectedTextureOption;
							PlayerPrefs.SetString("option1", selectedStringOption);
							
							// tuto
							if(tutoMode)
								StartCoroutine(tutoNextStep());
						}
					onOption1 = false;
				}
				else if((btOption2.HitTest(Input.mousePosition) && onOption2) || (btOption2.HitTest(Input.mousePosition) && tutoMode && idTutoScreen == 2 && onOption2)) {
						// Same binding steps as shortcut 1, applied to shortcut 2 and option2.
						string type2 = (string)blastOrCharm[idItem];
						if(selectedStringOption != string.Empty) {
							GameObject goClicked2 = GameObject.Find("item"+idItem);
							if(btOption2ID >= 0) {
								GameObject ob2 = GameObject.Find("item"+btOption2ID);
								foreach(Transform child in goClicked2.transform) {
									if(child.name == "nb") {
										if(type2 != "blast") {
											child.GetComponent<GUIText>().text = string.Empty;
										}
										else {
											child.GetComponent<GUIText>().text = "0";
										}
									}
									else if(child.name == "cadenas") {
										if(child.GetComponent<GUITexture>().enabled)
											{ onOption2 = false; return; }
										if(type2 != "blast") {
											child.GetComponent<GUITexture>().enabled = true;
										}
									}
								}
								
								
								// init the last btOption
								foreach(Transform child in ob2.transform) {
									if(child.name == "nb") {
										string typeOption2 = (string)blastOrCharm[btOption2ID];
										if(typeOption2 != "blast") {
											child.GetComponent<GUIText>().text = "L" + arItemOwn[btOption2ID] + "";
										}
										else {
											child.GetComponent<GUIText>().text = "" + arItemOwn[btOption2ID] + "";
										}
									}
									else if(child.name == "cadenas") {
										child.GetComponent<GUITexture>().enabled = false;
									}
								}
							}
							else {
								foreach(Transform child in goClicked2.transform) {
									if(child.name == "nb") {
										if(type2 != "blast") {
											child.GetComponent<GUIText>().text = string.Empty;
										}
										else {
											child.GetComponent<GUIText>().text = "0";
										}
									}
									else if(child.name == "cadenas") {
										if(child.GetComponent<GUITexture>().enabled)
											{ onOption2 = false; return; }
										if(type2 != "blast") {
											child.GetComponent<GUITexture>().enabled = true;
										}
									}
								}
							}

							btOption2ID = idItem;
							setAlpha(btOption2, 0.5f);
							btOption2.texture = selectedTextureOption;
							PlayerPrefs.SetString("option2", selectedStringOption);
						
							// tuto
							if(tutoMode)
								StartCoroutine(tutoNextStep());
						}
					onOption2 = false;
				}
				
				// if option1 is alereay selected => need to reset
				else if(onOption1 && btOption1ID >= 0) {
					// Reached when a press on bound shortcut 1 is released somewhere other than
					// that button: the binding is cleared, the saved option emptied and the item's
					// label restored with its lock hidden.
					setAlpha(btOption1, 0);
					PlayerPrefs.SetString("option1", string.Empty);
					GameObject goClicked3 = GameObject.Find("item"+btOption1ID);
					foreach(Transform child in goClicked3.transform) {
						if(child.name == "nb") {
							string type3 = (string)blastOrCharm[btOption1ID];
							if(type3 != "blast") {
								child.GetComponent<GUIText>().text = "L" + arItemOwn[btOption1ID] + "";
							}
							else {
								child.GetComponent<GUIText>().text = "" + arItemOwn[btOption1ID] + "";
							}
						}
						else if(child.name == "cadenas") {
							child.GetComponent<GUITexture>().enabled = false;
						}
					}
					btOption1ID = -1;
					onOption1 = false;
				}
				else if(onOption2 && btOption2ID >= 0) {
					// Same unbinding for shortcut 2.
					setAlpha(btOption2, 0);
					PlayerPrefs.SetString("option2", string.Empty);
					GameObject goClicked4 = GameObject.Find("item"+btOption2ID);
					foreach(Transform child in goClicked4.transform) {
						if(child.name == "nb") {
							string type4 = (string)blastOrCharm[btOption2ID];
							if(type4 != "blast") {
								child.GetComponent<GUIText>().text = "L" + arItemOwn[btOption2ID] + "";
							}
							else {
								child.GetComponent<GUIText>().text = "" + arItemOwn[btOption2ID] + "";
							}
						}
						else if(child.name == "cadenas") {
							child.GetComponent<GUITexture>().enabled = false;
						}
					}
					btOption2ID = -1;
					onOption2 = false;
				}
			}
		}
		
		// While dragging, the strip follows the mouse with smoothing, and a long enough drag
		// switches to the neighbouring item.
		if(drag && !inMove) {
			// Leaving the drag zone slides the strip back to its rest x and ends the drag.
			if(!zoneDrag.GetComponent<GUITexture>().HitTest(Input.mousePosition)) {
				StartCoroutine(tweenTo(initPos, false));
				drag = false;
			}
			
			// Positive when the mouse moved left: a press at 0.6 and a current x of 0.35 give
			// 0.25.
			float dif = initPosDrag - Input.mousePosition.x / Screen.width;
			
			// Movements under 5% of screen width are ignored.
			if(Mathf.Abs(dif) >= 0.05f) {
				// Target x is initPos - dif / 1.5; with initPos 0.5 and dif 0.25 that is about
				// 0.333, approached with a 0.3 s smooth time.
				lissage = Mathf.SmoothDamp(lissage, initPos + (initPosDrag - Input.mousePosition.x / Screen.width)*-1/1.5f, ref zVelocity, 0.3f);
				
				
				Vector3 tempVariable = coverFlow.transform.position;
				tempVariable.x = lissage;
				coverFlow.transform.position = tempVariable;
		
				// Beyond 20% of screen width the strip moves 0.3 to the neighbour, unless the
				// current item is already the last or first. tweenTo clears drag, so each drag
				// switches at most one item. idItem changes after tweenTo has shrunk the old item
				// and before its 0.05 s wait ends, so the new item is the one enlarged.
				if(Mathf.Abs(dif) > 0.2f) {
					if(dif > 0.2f) {
						if(idItem < listName.length-1) {
							StartCoroutine(tweenTo(initPos - 0.3f, true));
							idItem++;
				        }
					} else if(dif < -0.2f && idItem > 0) {
						StartCoroutine(tweenTo(initPos + 0.3f, true));
						idItem--;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the strip: resets it to x 0.5 and scale 1, destroys the old children and
	/// instantiates one copy of itemShop per item, 0.25 apart in local x. Each copy is named "item"
	/// + index so other methods can find it by name. It then restores the remembered item and
	/// starts the tutorial if pending.
	/// </summary>
	public IEnumerator setItems() {
		idItem = 0;
		Vector3 coverFlowPosition = coverFlow.transform.position;
		coverFlowPosition.x = 0.5f;
		coverFlow.transform.position = coverFlowPosition;
		coverFlow.transform.localScale = new Vector3(1, 1, 1);
		foreach(Transform itemInCoverflow in coverFlow.transform) {
			Destroy(itemInCoverflow.gameObject);
		}
		Texture2D assetItem = null;
		for(int i = 0; i < listName.length; i++) {
			Vector3 pos = new Vector3(0.25f * i, 0.05f, 2005);
			// Created out of camera view, then parented and placed.
			GameObject item = Instantiate(itemShop, new Vector3(1000, 1000, 1000), Quaternion.identity); // init the item out of cam
			item.name = "item" + i;
			item.transform.parent = coverFlow.transform;
			item.transform.localPosition = pos;
			
			// fill the contents
			assetItem = (Texture2D)Resources.Load("items" + prefixResolution + "/shopItem/" + "item_" + listName[i], typeof(Texture2D));
			int nbItem = (int)arItemOwn[i];
			string type = (string)blastOrCharm[i];
			bool jailed = false;
			// An item is jailed only when the player level is below its unlock level and its
			// stored flag is not "0".
			int l = (int)lockLevel[i];
			if(playerLevel < l)
				if((string)tabUnlocked[i] == "0")
					jailed = false;
				else
					jailed = true;
			
			foreach(Transform obItem in item.transform) {
				if(obItem.name == "item") {
					obItem.GetComponent<GUITexture>().texture = assetItem;
					selectedTextureOption = assetItem;
				}
				else if(obItem.name == "nb") {
					obItem.GetComponent<GUIText>().enabled = true;
					if(nbItem > 0) {
						if(type != "blast") {
							obItem.GetComponent<GUIText>().text = "L" + arItemOwn[i] + "";
						}
						else {
							obItem.GetComponent<GUIText>().text = "" + arItemOwn[i] + "";
						}
					}
					else if(nbItem == 0 && !jailed){
						if(type == "blast") {
							obItem.GetComponent<GUIText>().text = "0";
						}
						else {
							obItem.GetComponent<GUIText>().text = string.Empty;
						}
					}
					else {
						obItem.GetComponent<GUIText>().text = string.Empty;
					}
				}
				else if(obItem.name == "cadenas") {
					// The lock shows on every jailed item, and on unjailed non-blast items with a
					// count of 0; an unjailed blast item at 0 shows no lock.
					if(nbItem == 0 || jailed) {
						if(!jailed) {
							if(type != "blast") {
								obItem.GetComponent<GUITexture>().enabled = true;
							}
						}
						else {
							obItem.GetComponent<GUITexture>().enabled = true;
						}
					}
				}
				else if(obItem.name == "purse") {
					// Gives the purse child this item's index through SendMessage.
					obItem.SendMessage("setId", i);
				}
			}
			
		}
		
		// Slides the panel up to y 0, the position Update requires before it handles releases.
		iTween.MoveTo(gameObject,iTween.Hash("y", 0,"easeType", "easeOutSine", "time", 0.3f));
		
		yield return new WaitForSeconds(0.3f);
		
		// Item index remembered from a previous visit, e.g. set by goToShop; 0 when none.
		idItem = PlayerPrefs.GetInt("idItemSelect");
		
		maxDrag = (0.25f * (listName.length-3) + 0.125f)*-1;
		GameObject itemToScale = GameObject.Find("item" + idItem);
		// Only item 0 sets up its option texture and purse here; the purse shows at 0.5 alpha when
		// item 0 is unowned and its flag is "0".
		if(idItem == 0)	{
			foreach(Transform child in itemToScale.transform) {
				if(child.name == "item") {
					Texture2D texItem = (Texture2D)child.GetComponent<GUITexture>().texture;
					selectedTextureOption = texItem;
				}
			}
			if((string)tabUnlocked[0] == "0") {
				foreach(Transform obItem in itemToScale.transform) {
					if(obItem.name == "purse") {
						if((int)arItemOwn[0] == 0) {
							setAlpha(obItem.GetComponent<GUITexture>(), 0.5f);
						}
						else {
							setAlpha(obItem.GetComponent<GUITexture>(), 0);
						}
					}
				}
			}
			
		}
		// Enlarges the selection by 1.25 and gives it the highlighted texture; tweenTo divides by
		// 1.25 to shrink it again.
		iTween.ScaleTo(itemToScale, iTween.Hash("x",itemToScale.transform.localScale.x * 1.25f,
												"y" ,itemToScale.transform.localScale.y * 1.25f,
												"easeType", "easeOutSine",
												"islocal", true,
												"time",0.2f));
		
		itemToScale.GetComponent<GUITexture>().texture = textureItemOver;
		selectedItem = itemToScale;
		
		coverFlowPosition = coverFlow.transform.position;
		coverFlowPosition.x = 0.5f;
		coverFlow.transform.position = coverFlowPosition;
		
		// The option string and texts come from item 0 here; for a restored item, the tweenTo call
		// below recomputes them for idItem.
		int nbItemOwn = (int)arItemOwn[0];
		if(nbItemOwn > 0)	
			selectedStringOption = listName[0] + "|" + nbItemOwn + "|" + blastOrCharm[0];
		else
			selectedStringOption = string.Empty;
			
		txtItemName.text = (string)listRealName[0];
		descrText.text = (string)arDescrItem[0];
		
		// After this scaling, the 0.25 local spacing times 1.2 equals the 0.3 step that tweenTo
		// moves per item.
		coverFlow.transform.localScale *= 1.2f;
		
		if(PlayerPrefs.GetInt("tutoItemSelect") == 0) {
			tutoMode = true;
			
			StartCoroutine(tutorial());
		}
		else {
			initPos = 0.5f;
			
			// check if idItem != 0 ==> go to this item
			if(idItem > 0) {
				Vector3 tempVar = coverFlow.transform.position;
				tempVar.x = initPos;
				coverFlow.transform.position = tempVar;
				// Jumps to the restored item at 0.3 per index: idItem 3 gives x = 0.5 - 0.9 =
				// -0.4.
				StartCoroutine(tweenTo(initPos - 0.3f*idItem, true));
				
			}
			else {
				Vector3 tempVar = coverFlow.transform.position;
				tempVar.x = 0.5f;
				coverFlow.transform.position = tempVar;
				yield return new WaitForSeconds(0.3f);
			}
		}
		
		// Clears the remembered item, so the next visit starts at item 0 unless goToShop stores
		// another.
		PlayerPrefs.SetInt("idItemSelect", 0);
	}
	
	/// <summary>
	/// Slides the strip to x. When b is true it also changes the enlarged item: it shrinks the item
	/// at the current idItem, waits 0.05 s, then enlarges whatever idItem is by then and refreshes
	/// the purse, texts and option string. inMove blocks input until the end, and initPos takes the
	/// strip's final x.
	/// </summary>
	public IEnumerator tweenTo(float x, bool b) {
		GameObject itemToScale = null;
		inMove = true;
		drag = false;
		
		if(b) {
			for(int i = 0; i < listName.length; i++) {
				GameObject itemToInitScale = GameObject.Find("item"+idItem);
				// An item larger than the template scale is the enlarged one, so only it is
				// shrunk, given the normal texture and has its purse hidden.
				if(itemToInitScale.transform.localScale.x > initSizeItem.x) {

					iTween.ScaleTo(itemToInitScale, iTween.Hash("x", itemToInitScale.transform.localScale.x / 1.25f,
																"y", itemToInitScale.transform.localScale.y / 1.25f,
																"easeType", "easeOutSine",
																"islocal", true,
																"time",0.05f));
					itemToInitScale.GetComponent<GUITexture>().texture = textureItemNormal;
					
					// remove the purse
					foreach(Transform child in itemToInitScale.transform) {
						if(child.name == "purse") {
							setAlpha(child.GetComponent<GUITexture>(), 0);
						}
					}
				}
			}
			yield return new WaitForSeconds(0.05f);
			itemToScale = GameObject.Find("item" + idItem);
		}
		iTween.MoveTo(coverFlow, iTween.Hash("x", x,"easeType", "easeOutSine", "time", 0.15f));
		if(b) {
			iTween.ScaleTo(itemToScale, iTween.Hash("x",itemToScale.transform.localScale.x * 1.25f,
													"y" ,itemToScale.transform.localScale.y * 1.25f,
													"easeType", "easeOutSine",
													"islocal", true,
													"time",0.15f));
			selectedItem = itemToScale;
			// Waits for the 0.15 s scale and move before the highlight texture is applied.
			yield return new WaitForSeconds(0.15f);
			itemToScale.GetComponent<GUITexture>().texture = textureItemOver;
			
			// if can select for first selectedoption
			bool buyable = false;
			foreach(Transform child in itemToScale.transform) {
				if(child.name == "item") {
					Texture2D texItem = (Texture2D)child.GetComponent<GUITexture>().texture;
					selectedTextureOption = texItem;
				}
				else if(child.name == "cadenas") {
					// The purse is shown when the item is locked or unowned.
					if(child.GetComponent<GUITexture>().enabled || (int)arItemOwn[idItem] == 0)
						buyable = true;
				}
			}
			if(buyable) {
				foreach(Transform obItem in itemToScale.transform) {
					if(obItem.name == "purse") {
						setAlpha(obItem.GetComponent<GUITexture>(), 0.5f);
					}
				}
			}
			
			txtItemName.text = (string)listRealName[idItem];
			descrText.text = (string)arDescrItem[idItem];
		
			int nbItemOwn = (int)arItemOwn[idItem];
			print(listName[idItem] + "|" + nbItemOwn + "|" + blastOrCharm[idItem]);
			if(nbItemOwn > 0)	
				selectedStringOption = listName[idItem] + "|" + nbItemOwn + "|" + blastOrCharm[idItem];
			else
				selectedStringOption = string.Empty;
		}
		initPos = coverFlow.transform.position.x;
		inMove = false;
	}
	
	/// <summary>
	/// Plays the click sound, pulses the button to 0.8 scale for 0.2 s, updates the daily streak
	/// and fades to the game scene.
	/// </summary>
	public IEnumerator buttonAnimationPlay(GameObject bt) {
		
		mainObject.SendMessage("playClicSound", "defaut");
		iTween.ScaleTo(bt, iTween.Hash("x",bt.transform.localScale.x*0.8f,"y", bt.transform.localScale.y*0.8f,"easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(bt);
		// Only the day of the month is compared: a play the day after the last one adds to the
		// streak, a play on the same day keeps it, and any other day resets it to 0.
		int day = System.DateTime.Now.Day;
		int currentDay = PlayerPrefs.GetInt("currentDay");
		if(currentDay == System.DateTime.Now.AddDays(-1).Day) {
			int dayInRow = PlayerPrefs.GetInt("dayInRow");
			dayInRow++;
			// Every play-day streak of 10 or more reports full progress on "diehard"; for example,
			// a stored day of 14 and a play on the 15th adds one.
			if(dayInRow >= 10)
				HFmanager.ReportProgress("diehard", 100);
			PlayerPrefs.SetInt("dayInRow", dayInRow);
			PlayerPrefs.SetInt("currentDay", day);
		}
		else if(currentDay != day) {
			PlayerPrefs.SetInt("dayInRow", 0);
			PlayerPrefs.SetInt("currentDay", day);
		}
		
		fondu.SendMessage("fadeIn", "game");
	}
	
	/// <summary>
	/// Clears the remembered item, flags that the shop was opened from this screen, pulses the
	/// button and fades to the shop.
	/// </summary>
	public IEnumerator buttonAnimationShop(GameObject bt) {
		PlayerPrefs.SetInt("idItemSelect", 0);
		mainObject.SendMessage("playClicSound", "defaut");
		PlayerPrefs.SetInt("fromItemSelect", 1);
		iTween.ScaleTo(bt, iTween.Hash("x",bt.transform.localScale.x*0.8f,"y", bt.transform.localScale.y*0.8f,"easeType", "linear", "loopType", "pingPong", "time", 0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.Stop(bt);
		fondu.SendMessage("fadeIn", "shop");
	}
	
	/// <summary>
	/// Removes the arrow, blocks input, advances the step and slides the bubble away. Steps below 5
	/// show the next tutorial screen; otherwise it raises play and shop to 0.5 alpha, ends tutorial
	/// mode, saves the tutorial as done and unblocks input.
	/// </summary>
	public IEnumerator tutoNextStep() {
		// kill arrow
		GameObject arrow1 = GameObject.Find("arrow");
		if(arrow1)
			Destroy(arrow1);
		inMove = true;
		idTutoScreen++;
		iTween.MoveTo(currentBubble,iTween.Hash("y", 1,"easeType", "easeOutSine", "time", 0.3f));
		yield return new WaitForSeconds(0.5f);
		Destroy(currentBubble);
		if(idTutoScreen < 5)
			StartCoroutine(tutorial());
		else {
			setAlpha(play, 0.5f);
			setAlpha(shop, 0.5f);
			tutoMode = false;
			PlayerPrefs.SetInt("tutoItemSelect" ,1);
			inMove = false;
		}
	}
	/// <summary>
	/// Shows the bubble for the current step from the language's tutorial XML. A position of
	/// "type,x,y" adds a "prefabs/arrow" + type arrow at those coordinates; a single field means no
	/// arrow.
	/// </summary>
	public IEnumerator tutorial() {
		// kill bubble
		inMove = true;
		TextAsset txtAsset = (TextAsset)Resources.Load("tuto_" + PlayerPrefs.GetString("langue"), typeof(TextAsset));
		
		XMLParser parser = new XMLParser();
		XMLNode node = parser.Parse(txtAsset.text);

		string text = node.GetValue("tutorial>0>phaseItemSelect" + idTutoScreen + ">0>texte>0>_text");
		string strCoord = node.GetValue("tutorial>0>phaseItemSelect" + idTutoScreen + ">0>position>0>_text");
		Array coordAr = (Array)strCoord.Split(","[0]);
		
		string typeArrow = null;
		string strXX = null;
		string strYY = null;
		
		// Bubble x and final y; the bubble starts at y 1 and slides down to yy.
		float xx = 0.5f;
		float yy = 0.862f;
		
		if(coordAr.length > 1) {
			typeArrow = (string)coordAr[0];
			strXX = (string)coordAr[1];
			strYY = (string)coordAr[2];
			
		}
		GameObject isBubble = GameObject.Find("bulle");
		
		// An existing bubble slides down and is destroyed only when the new text has more than one
		// character.
		if(text.Length > 1 && isBubble) {
			iTween.MoveTo(isBubble, iTween.Hash("y", -0.2f,"easeType", "easeOutSine", "time", 0.3f));
			yield return new WaitForSeconds(0.3f);
			Destroy(isBubble);
		}
		
		if(!isBubble) {
			currentBubble = Instantiate((GameObject)Resources.Load("prefabs/bulle4", typeof(GameObject)), new Vector3(xx, 1, 2009), Quaternion.identity);
			currentBubble.name = "bulle";
			foreach(Transform texte in currentBubble.transform) {
				if(texte.name == "texte") {
					// Splits on '|' and adds a newline after each piece, like textSplitter.
					Array arText = (Array)text.Split("|"[0]);
					string strText = null;
					for(int i = 0; i < arText.length; i++) {
						strText = strText + arText[i] + "\n";
					}
					texte.GetComponent<GUIText>().text = strText;
				}
				else if(texte.name == "btClose") {
					// The bubble's close button is hidden during the tutorial.
					texte.GetComponent<GUITexture>().enabled = false;
				}
			}
			iTween.MoveTo(currentBubble,iTween.Hash("y", yy,"easeType", "easeOutSine", "time", 0.3f));
			yield return new WaitForSeconds(0.3f);
		}
		
		// Step 2 moves the strip to the next item as a right-to-left drag would.
		if(idTutoScreen == 2) {
			initPos = coverFlow.transform.position.x;
			StartCoroutine(tweenTo(initPos - 0.3f, true));
			idItem++;
			yield return new WaitForSeconds(0.15f);
		}
		if(coordAr.length > 1) {
			GameObject arrow = Instantiate((GameObject)Resources.Load("prefabs/arrow" + typeArrow, typeof(GameObject)), new Vector3(UnityBuiltins.parseFloat(strXX), UnityBuiltins.parseFloat(strYY), 4000), Quaternion.identity);
			// Named so tutoNextStep can find and destroy it.
			arrow.name = "arrow";
		}
		inMove = false;
	}
	
	/// <summary>
	/// Remembers the item so setItems restores it when this screen opens again, then fades to the
	/// shop.
	/// </summary>
	public void goToShop(int id) {
		PlayerPrefs.SetInt("fromItemSelect", 1);
		PlayerPrefs.SetInt("idItemSelect", id);
		fondu.SendMessage("fadeIn", "shop");
	}
	
	public void Main () {
	}
	
	/// <summary>
	/// Color is a struct, so the copy is changed and assigned back; changing guiTexture.color.a
	/// directly would not compile.
	/// </summary>
	private static void setAlpha(GUITexture guiTexture, float alpha) {
		Color color = guiTexture.color;
		color.a = alpha;
		guiTexture.color = color;
	}
}
