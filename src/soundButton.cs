/*
 * A GUITexture on/off button saves its state in PlayerPrefs under the key in type, where 0 means
 * on and 1 off. A click is counted only when the mouse is pressed and then released over the
 * texture. After each change it sends setSound to the main camera for "sfx", and otherwise to
 * "musicGame" in the game scene or to "music" elsewhere.
 */
using UnityEngine;

[System.Serializable]
public class soundButton : MonoBehaviour {

	public Texture2D textureOn , textureOff;
	public string type;
	bool onButton;
	int sound;
	GameObject help , credit;
	
	public virtual void Start(){
		// A key that was never saved reads as 0, so the button starts as on.
		sound = PlayerPrefs.GetInt(type);
		if(sound == 0){GetComponent<GUITexture>().texture = textureOn;}else{GetComponent<GUITexture>().texture = textureOff;}
		if(Application.loadedLevelName == "options"){
			help = GameObject.Find("popup_help");
			credit = GameObject.Find("popup_credit");
		}
	}
	public virtual void initSoundBT(){
		sound = PlayerPrefs.GetInt(type);
		if(sound == 0){GetComponent<GUITexture>().texture = textureOn;}else{GetComponent<GUITexture>().texture = textureOff;}
	}
	public virtual void Update(){
		if(Input.GetMouseButtonDown(0)){
			// In the options scene, clicks are ignored unless both popup objects sit at y of 1 or
			// more.
			if(Application.loadedLevelName == "options"){if(help.transform.position.y < 1 || !(credit.transform.position.y >= 1)){return;}}
			// Pressing only arms the button. The toggle happens on release.
			if(GetComponent<GUITexture>().HitTest(Input.mousePosition) && !onButton){
				onButton = true;
			}
		}else if(Input.GetMouseButtonUp(0)){
			if(Application.loadedLevelName == "options"){if(help.transform.position.y < 1 || !(credit.transform.position.y >= 1)){return;}}
			if(GetComponent<GUITexture>().HitTest(Input.mousePosition) && onButton){onButton = false;
				if(sound == 0){
					GetComponent<GUITexture>().texture = textureOff;
					PlayerPrefs.SetInt(type , 1);
					sound = 1;
					if(type == "sfx"){
						Camera.main.SendMessage("setSound");
					}else if(Application.loadedLevelName == "game"){
						GameObject.Find("musicGame").SendMessage("setSound");
					}else{
						GameObject.Find("music").SendMessage("setSound");
					}
				}else{
					GetComponent<GUITexture>().texture = textureOn;
					PlayerPrefs.SetInt(type , 0);
					sound = 0;
					// Only turning on through a click resets the global listener volume to 1.
					AudioListener.volume = 1;
					if(type == "sfx"){
						Camera.main.SendMessage("setSound");
					}else if(Application.loadedLevelName == "game"){
						GameObject.Find("musicGame").SendMessage("setSound");
					}else{
						GameObject.Find("music").SendMessage("setSound");
					}
				}
			}
		}
	}
	/// <summary>
	/// Sets the state directly, where false stores 1 and true stores 0, and notifies the same
	/// receivers as a click.
	/// </summary>
	public virtual void setAutomatically(bool b){
		if(b == false){
			GetComponent<GUITexture>().texture = textureOff;
			PlayerPrefs.SetInt(type , 1);
			sound = 1;
			if(type == "sfx"){
				Camera.main.SendMessage("setSound");
			}else if(Application.loadedLevelName == "game"){
				GameObject.Find("musicGame").SendMessage("setSound");
			}else{
				GameObject.Find("music").SendMessage("setSound");
			}
		}else{
			GetComponent<GUITexture>().texture = textureOn;
			PlayerPrefs.SetInt(type , 0);
			sound = 0;
			if(type == "sfx"){
				Camera.main.SendMessage("setSound");
			}else if(Application.loadedLevelName == "game"){
				GameObject.Find("musicGame").SendMessage("setSound");
			}else{
				GameObject.Find("music").SendMessage("setSound");
			}
		}
	}
}
