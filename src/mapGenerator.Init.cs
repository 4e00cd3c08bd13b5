/*
 * Builds a level's grid on screen from arMap and then either starts play or shows the level intro.
 * Init finds or creates the container and centres it, then for each row and column it converts the
 * map cell with itemConversion and instantiates element. It sets up the cell's "plank" child by
 * item kind, parents the cell and places it, optionally dropping it in with iTween. After the loop
 * it refreshes the grid hash and starts timing, or shows levelInfo; hideLevelInfo later removes
 * that intro and runs the same start steps.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public partial class mapGenerator : MonoBehaviour {

	public IEnumerator  Init(){
         
		if( !GameObject.Find("gameContainer")){
			gameContainer = new GameObject();
			gameContainer.name = "gameContainer";	   
		}else gameContainer = GameObject.Find("gameContainer");

		// Leftover width after the grid, out of a width of 1, is split in half to centre it; for
		// example widthMap 8 and spacingElementX 0.1 give 0.2 left over and a container x of 0.1.
		float space100 = 1-(widthMap*spacingElementX);
		float positionXCamera = space100/2;
		gameContainer.transform.position = new Vector3(positionXCamera, 0.23f, gameContainer.transform.position.z);

		for (int index = 0; index < heightMap ; index++){
			for (int j = 0; j < widthMap ; j++){
                // arMap is indexed row first, then column, and each cell is itself an Array whose
                // first two entries are later passed on to whoIam.
                var arBlock = (arMap[index] as Array)[j] as Array; //inception !! Attention lors de l'edition des levels
				// The result is read as type string at index 0, number at index 1 and bonus flag
				// at index 2.
				var arTypeAndNumber = itemConversion(arBlock);
				string prefab = null;

				// Cell centre in local units; with spacingElementX 0.1, column 3 gives 0.05 + 0.3
				// = 0.35.
				float positionX = spacingElementX/2+spacingElementX*j;
				float positionY = spacingElementY/2+spacingElementY*index;

				if((arTypeAndNumber[0] as string)=="monkey"){
					playSound("monkeyLaugh");
					prefab = "prefabs/monkey"+ arTypeAndNumber[1];
					// Records column and row, with a third value of 0, for each monkey placed.
					monkeyInGrid.Push(new int[] {j,index,0});
				}else if((arTypeAndNumber[0] as string) == "bananabunch"){
					prefab = "" + (arTypeAndNumber[0]) + string.Empty;
				}else if(((arTypeAndNumber[0] as string) != "dynamite") &&((arTypeAndNumber[0] as string) != "spray")){
					// Other kinds are keyed as number, underscore, type; dynamite and spray leave
					// prefab null.
					prefab = "" + (arTypeAndNumber[1]) + "_" + (arTypeAndNumber[0]);
				}


				Texture2D texture = null;
				GameObject monkeyprefab = null;
				// Monkeys show the first monkeyItem prefab instead of a texture from obElement.
				if((arTypeAndNumber[0] as string)!="monkey"){
					texture = obElement[prefab] as Texture2D;
				}else{
					monkeyprefab = monkeyItem[0] as GameObject;
				}


				// Created far off screen so nothing appears until the cell is moved into place
				// below.
				var obj = Instantiate(element, new Vector3(1000,1000,0), Quaternion.identity);

				// Only plain items get setMyObject, and whoIam only when the grid falls in
				// animated.
				if(((arTypeAndNumber[0] as string)!="monkey")&&((arTypeAndNumber[0] as string)!="bananabunch")&&((arTypeAndNumber[0] as string)!="dynamite")&&((arTypeAndNumber[0] as string)!="spray")){
					obj.SendMessage("setMyObject",arTypeAndNumber[1]);
					if(animateGridFall){
						Array arDataOb = new Array (new object[] { arTypeAndNumber[0], arTypeAndNumber[1], arBlock[0], arBlock[1] });
						obj.SendMessage("whoIam",arDataOb); 
					}
				}
				// Name and tag both encode column and row, so column 3 of row 2 gives "3_2".
				obj.name = (j+"_"+index);
				obj.tag = (j+"_"+index);

				if (((arTypeAndNumber[0] as string) == "monkey") || ((arTypeAndNumber[0] as string) == "bananabunch")){
					if ((arTypeAndNumber[0] as string) == "monkey"){						
						// The monkey cell's own texture is made fully transparent because the
						// monkey prefab added below carries the visuals.
						var newColor = obj.GetComponent<GUITexture>().color;
						newColor.a = 0;
						obj.GetComponent<GUITexture>().color = newColor;

						monkeyOnScreen++;
						obj.SendMessage("setNeeded", 1);
					}else  bunchOnScreen++;

					

                    // The "plank" child is renamed "bananaGain" for bunches or "monkey" for
                    // monkeys, and its texture is cleared or its GUITexture disabled.
                    IEnumerator monkeyEnum = obj.transform.GetEnumerator();
                    while (monkeyEnum.MoveNext()) {
                        Transform aTransform = (Transform)monkeyEnum.Current;
                        if (aTransform.name == "plank") {
                            if ((arTypeAndNumber[0] as string) == "bananabunch") {
                                aTransform.name = "bananaGain";
                                GUITexture gunit = aTransform.GetComponent<GUITexture>();
                                gunit.texture = null;
                            }
                            else {
                                if ((arTypeAndNumber[0] as string) == "monkey") {
                                    aTransform.name = "monkey";
                                    aTransform.GetComponent<GUITexture>().enabled = false;
                                }
                            }
                        }
                    }
				}else if((arTypeAndNumber[0] as string) == "dynamite"){
                    IEnumerator dyEnum = obj.transform.GetEnumerator();
                    while (dyEnum.MoveNext()) {
                        Transform aTransform = (Transform)dyEnum.Current;
                        if (aTransform.name == "plank") {
                            aTransform.name = "dynamite";
                            GUITexture gunit = aTransform.GetComponent<GUITexture>();
                            gunit.texture = null;
                        }
                    }

                }else if((arTypeAndNumber[0] as string) == "spray"){
					// The spray effect becomes a child of the cell, and its local x and y are
					// zeroed so it sits on the cell centre.
					Vector3 position = new Vector3(1000,1000,1);
					GameObject myobj = Instantiate(Resources.Load("prefabs/shiny_spray",typeof(GameObject)), position, Quaternion.identity) as GameObject;
					myobj.transform.parent = obj.transform;
					Vector3 sprayPositionX = myobj.transform.localPosition;
					sprayPositionX.x = 0;
					myobj.transform.localPosition = sprayPositionX;
					Vector3 sprayPositionY = myobj.transform.localPosition;
					sprayPositionY.y = 0;
					myobj.transform.localPosition = sprayPositionY;
                    
					
                    IEnumerator sprEnum = obj.transform.GetEnumerator();
                    while (sprEnum.MoveNext()) {
                        Transform aTransform = (Transform)sprEnum.Current;
                        if (aTransform.name == "plank") {
                            aTransform.name = "spray";
                            GUITexture gunit = aTransform.GetComponent<GUITexture>();
                            gunit.texture = null;
                        }
                    }


                    //Chaine With Bonus
                }else if(Equals(arTypeAndNumber[2], 1)){
					Vector3 vPosition = obj.transform.position;
					// Places the bonus effect 10 further along z than the cell.
					vPosition.z= vPosition.z+10;
					var myobj = Instantiate(Resources.Load("prefabs/bonusEffect",typeof(GameObject)), vPosition, Quaternion.identity) as GameObject;
					myobj.transform.parent = obj.transform;


					
                    IEnumerator bonusEnum = obj.transform.GetEnumerator();
                    while (bonusEnum.MoveNext()) {
                        Transform aTransform = (Transform)bonusEnum.Current;
                        if (aTransform.name == "plank") {
                            var gunit = aTransform.GetComponent<GUITexture>();
                            aTransform.name = "bonus";
                            gunit.texture = null;
                        }
                    }                    
                }else{
                    // Plain items keep the "plank" name and only lose its texture.
                    IEnumerator otherEnum = obj.transform.GetEnumerator();
                        
                    while (otherEnum.MoveNext()) {
                        Transform aTransform = (Transform)otherEnum.Current;
                        if (aTransform.name == "plank") {
                            GUITexture gunit = aTransform.GetComponent<GUITexture>();
                            gunit.texture = null;
                        }
                    }                    
				}            
               

				// Parenting happens before positioning so the local coordinates below are relative
				// to the centred container.
				obj.transform.parent = gameContainer.transform;
			
				if((arTypeAndNumber[0] as string)!="monkey"){
					obj.GetComponent<GUITexture>().texture = texture;
					var newColor = obj.GetComponent<GUITexture>().color;
					// Non-monkey cells show their texture at half alpha.
					newColor.a = 0.5f;
					obj.GetComponent<GUITexture>().color = newColor;
				}else{
					var hPosition = obj.transform.position;
					var monkeyp = Instantiate(monkeyprefab, hPosition, Quaternion.identity);
					monkeyp.transform.parent = obj.transform;

					// The monkey prefab is created at the cell's current position and told to play
					// animation 3.
					monkeyp.BroadcastMessage("setAnimation",3);
					
				}

				Vector3 localX = obj.transform.localPosition;
				localX.x = positionX;
				obj.transform.localPosition = localX;
				// When animating, the cell starts at local y 1.3 and moves to its row in 0.3 s,
				// with 0.02 s between cells so the grid drops one cell at a time.
				if(animateGridFall){
					Vector3 startFall = obj.transform.localPosition;
					startFall.y = 1.3f;
					obj.transform.localPosition = startFall;
					iTween.MoveTo(obj,iTween.Hash("y",positionY,"easeType",iTween.EaseType.linear,"islocal",true,"time",.3f));
					yield return new WaitForSeconds(0.02f);
				}else{
					Vector3 endFall = obj.transform.localPosition;
					endFall.y = positionY;
					obj.transform.localPosition = endFall;
				}

			}
		}
		// Runs once every cell exists, after the loop.
		updateHashGridObject();

		// Play starts at once after the first launch, for boss levels, or for lvl1 and lvl2;
		// otherwise the intro panel is shown first.
		if((firstLaunchDone==true)||(typeLevel=="boss")||(nameLevel=="lvl1")||(nameLevel=="lvl2")){
			startTime = Time.time;

            if (modeTutorial) {
                // The tutorial coroutine starts only at phase 0 and not for the boss tutorial.
                if(tutoPhase==0){
					tutoLength = hashTutorial.Count;
                    if(currentTutoName!="boss")StartCoroutine(tutorial(string.Empty));
				}
			}
			if(modeTutorial==false){
				// Later builds animate the fall; move is not enabled for boss levels or when
				// allDisable is set.
				animateGridFall=true;
				if(!allDisable)if(typeLevel!="boss")move = true;
			}
		}else{
            // Intro: dims fadeBoss to alpha 0.3 and bounces levelInfo down to y 0.5, then after
            // half a second marks the first launch done.
            iTween.FadeTo(fadeBoss, iTween.Hash("alpha",.3f,"easeType",iTween.EaseType.linear,"time",.2f));
            iTween.MoveTo(levelInfo, iTween.Hash("y",.5f,"easeType",iTween.EaseType.easeOutBounce,"time",1));
            yield return new WaitForSeconds(0.5f);

			firstLaunchDone = true;
			move = true;
            launchable = true;
		}

	}

	/// <summary>
	/// Stops play and any running levelInfo tween, fades and slides the panel out to y 1.5, and
	/// waits its 0.3 s before resetting startTime.
	/// </summary>
	public IEnumerator hideLevelInfo(){
        move = false;
		iTween.Stop(levelInfo);
        iTween.FadeTo(fadeBoss, iTween.Hash("alpha", 0, "easeType", iTween.EaseType.linear, "time", .2f));
        iTween.MoveTo(levelInfo, iTween.Hash("y",1.5f,"easeType",iTween.EaseType.linear,"time",.3f));
        yield return new WaitForSeconds(0.3f);
		startTime = Time.time;

        // Same start steps as in Init, so the two must be changed together.
        if (modeTutorial) {
			if(tutoPhase==0){
				tutoLength = hashTutorial.Count;
                if (currentTutoName != "boss") StartCoroutine(tutorial(string.Empty));
			}
		}
		if(modeTutorial==false){
			animateGridFall=true;
            if(!allDisable)if(typeLevel!="boss")move = true;
		}
		
		// Cleared last, after the start steps, so the intro's launchable state ends once the panel
		// is hidden.
		launchable=false;
	}
}
