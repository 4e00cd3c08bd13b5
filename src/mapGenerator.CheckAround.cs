/*
 * Finds which of the up to eight cells around a grid position can link to the item there, and
 * manages the highlight shown on those cells. checkAround fills the shared arPossibility list with
 * pairs of a neighbour position and its converted item. With animation on, it first restores
 * earlier highlights through clearPossibility and then lights the new cells. checkIfPossible later
 * tests a position against that list, so it reflects only the most recent checkAround. The grid
 * arMap is read as rows indexed by y, then by x. The file also sets colorID and typeID from a
 * difficulty step and plays named sound effects.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public partial class mapGenerator : MonoBehaviour {
	
	/// <summary>
	/// Cells can hold either a UnityScript Array or a plain array (object[], int[]); all come back
	/// as an Array. Any other value gives null.
	/// </summary>
	private static Array toArray(object o)
	{
		// A UnityScript Array is returned as is. A plain array falls through to the cast below,
		// and any other value, such as a boxed int, leaves ar null.
		Array ar = o as Array;
		if(ar == null && o is System.Array)
			ar = (System.Array)o;
		return ar;
	}
	
	/// <summary>
	/// addElement's per-cell check, made before the drawn code is written to the cell. The code
	/// comes by value and the call's result is dropped, and nothing read afterwards depends on
	/// it, so the check changes nothing (unlike checkAround, it must not touch arPossibility).
	/// </summary>
	public virtual void checkArounditem(Vector2 c, int item)
	{
	}
	
	/// <summary>
	/// Coroutine that rebuilds arPossibility for cell c. Each neighbour inside the grid is kept
	/// when the shared test passes and checkIfInDestroyList returns false for it. Entries are
	/// pushed row y-1 (x-1, x+1, x), then row y (x-1, x+1), then row y+1 (x-1, x+1, x). For
	/// example, c = (0,0) on a grid of at least 2x2 checks only (1,0), (1,1) and (0,1).
	/// </summary>
	public virtual IEnumerator  checkAround( Vector2 c ,   bool animation  )
	{
		// Waiting for the end of the frame delays all of the work, including the clearing, by one
		// frame.
		yield return new WaitForEndOfFrame();
		
		// The list must be emptied before pushing, since checkIfPossible scans all of it. The
		// animated path also swaps the old cells' textures back, while the plain path just drops
		// the entries.
		if(animation)
			yield return StartCoroutine("clearPossibility");
		else
			arPossibility.Clear();
		
		// A cell holding the int 0 yields no candidates, which leaves arPossibility empty after
		// the clear above.
		if(Equals((arMap[(int)c.y] as Array)[(int)c.x], 0))
			yield break;
		
		Array item = toArray((arMap[(int)c.y] as Array)[(int)c.x]);
		// itemConversion's result is read at index 0, which is compared to names such as monkey
		// and dynamite, and at index 1, which is used in texture names. The current item and each
		// neighbour both go through it, so they compare alike.
		Array arItem = itemConversion(item);
		
		//check Gauche En Haut
		if(c.y > 0)
		{
			if(c.x > 0)
			{
				// Row c.y-1, column c.x-1; the c.y > 0 and c.x > 0 guards keep both indexes at 0
				// or above.
				Array DLitem = toArray((arMap[(int)(c.y-1)] as Array)[(int)(c.x-1)]);
				Array arDLitem = itemConversion(DLitem);
				
				// Shared test, repeated for every neighbour. With shapeOrColor 0, index 0 must
				// match; with 1, index 1 must match; with 2, either may. Apart from that, a
				// bananabunch or spray neighbour always passes, and a current bananabunch or spray
				// passes any neighbour but monkey or dynamite. While isSpray is set, monkey on
				// either side passes. Example: a current spray, a dynamite neighbour, no index
				// match and isSpray false give no entry.
				if(((Equals(arDLitem[0], arItem[0]) && (shapeOrColor == 0 || shapeOrColor == 2)) || (Equals(arDLitem[1], arItem[1]) && (shapeOrColor == 1 || shapeOrColor == 2) ) || ( (Equals(arItem[0], "monkey") && isSpray) || (Equals(arDLitem[0], "monkey") && isSpray))) || ( (Equals(arDLitem[0], "bananabunch") || Equals(arDLitem[0], "spray") ) || (Equals(arItem[0], "bananabunch") && !Equals(arDLitem[0], "monkey") && !Equals(arDLitem[0], "dynamite")) || (Equals(arItem[0], "spray") && !Equals(arDLitem[0], "monkey") && !Equals(arDLitem[0], "dynamite")) ) )
					if(!checkIfInDestroyList((int)(c.x - 1), (int)(c.y -1)))
						arPossibility.Push(new object[]{ new Vector2(c.x - 1,c.y -1)  , arDLitem });
			}
			
			//check Droite En Haut
			if(c.x < widthMap - 1)
			{
				// The bound is widthMap - 1, so column c.x+1 stays inside the row.
				Array DRitem = toArray((arMap[(int)(c.y-1)] as Array)[(int)(c.x+1)]);
				Array arDRitem = itemConversion(DRitem);
				
				if(((Equals(arDRitem[0], arItem[0]) && (shapeOrColor == 0 || shapeOrColor == 2)) || (Equals(arDRitem[1], arItem[1]) && (shapeOrColor == 1 || shapeOrColor == 2) ) || ( (Equals(arItem[0], "monkey") && isSpray) || (Equals(arDRitem[0], "monkey") && isSpray))) || ( (Equals(arDRitem[0], "bananabunch") || Equals(arDRitem[0], "spray") ) || (Equals(arItem[0], "bananabunch") && !Equals(arDRitem[0], "monkey") && !Equals(arDRitem[0], "dynamite")) || (Equals(arItem[0], "spray") && !Equals(arDRitem[0], "monkey") && !Equals(arDRitem[0], "dynamite")) ) )
					if(!checkIfInDestroyList((int)(c.x + 1), (int)(c.y -1)))
						arPossibility.Push(new object[]{ new Vector2(c.x + 1, c.y -1)  , arDRitem });
			}	
			
			//check En Haut
			Array Ditem = toArray((arMap[(int)(c.y-1)] as Array)[(int)c.x]);
			// The straight neighbour in row c.y-1 needs only the row guard, so it is checked even
			// at the left or right edge.
			Array arDitem = itemConversion(Ditem);
			
			if(((Equals(arDitem[0], arItem[0]) && (shapeOrColor == 0 || shapeOrColor == 2)) || (Equals(arDitem[1], arItem[1]) && (shapeOrColor == 1 || shapeOrColor == 2) ) || ( (Equals(arItem[0], "monkey") && isSpray) || (Equals(arDitem[0], "monkey") && isSpray))) || ( (Equals(arDitem[0], "bananabunch") || Equals(arDitem[0], "spray") ) || (Equals(arItem[0], "bananabunch") && !Equals(arDitem[0], "monkey") && !Equals(arDitem[0], "dynamite")) || (Equals(arItem[0], "spray") && !Equals(arDitem[0], "monkey") && !Equals(arDitem[0], "dynamite")) ) )
				if(!checkIfInDestroyList((int)(c.x), (int)(c.y -1)))
					arPossibility.Push(new object[]{ new Vector2(c.x ,c.y -1)  , arDitem });
		}
		
		
		//check Gauche
		if(c.x > 0)
		{
			Array Litem = toArray((arMap[(int)c.y] as Array)[(int)(c.x-1)]);
			Array arLitem = itemConversion(Litem);
			
			if(((Equals(arLitem[0], arItem[0]) && (shapeOrColor == 0 || shapeOrColor == 2)) || (Equals(arLitem[1], arItem[1]) && (shapeOrColor == 1 || shapeOrColor == 2) ) || ( (Equals(arItem[0], "monkey") && isSpray) || (Equals(arLitem[0], "monkey") && isSpray))) || ( (Equals(arLitem[0], "bananabunch") || Equals(arLitem[0], "spray") ) || (Equals(arItem[0], "bananabunch") && !Equals(arLitem[0], "monkey") && !Equals(arLitem[0], "dynamite")) || (Equals(arItem[0], "spray") && !Equals(arLitem[0], "monkey") && !Equals(arLitem[0], "dynamite")) ) )
				if(!checkIfInDestroyList((int)(c.x-1), (int)(c.y)))
					arPossibility.Push(new object[]{ new Vector2(c.x - 1,c.y)  , arLitem });
		}
		
		//check Droite
		if(c.x < widthMap - 1)
		{
			Array Ritem = toArray((arMap[(int)c.y] as Array)[(int)(c.x+1)]);
			Array arRitem = itemConversion(Ritem);
			
			if(((Equals(arRitem[0], arItem[0]) && (shapeOrColor == 0 || shapeOrColor == 2)) || (Equals(arRitem[1], arItem[1]) && (shapeOrColor == 1 || shapeOrColor == 2) ) || ( (Equals(arItem[0], "monkey") && isSpray) || (Equals(arRitem[0], "monkey") && isSpray))) || ( (Equals(arRitem[0], "bananabunch") || Equals(arRitem[0], "spray") ) || (Equals(arItem[0], "bananabunch") && !Equals(arRitem[0], "monkey") && !Equals(arRitem[0], "dynamite")) || (Equals(arItem[0], "spray") && !Equals(arRitem[0], "monkey") && !Equals(arRitem[0], "dynamite")) ) )
				if(!checkIfInDestroyList((int)(c.x + 1), (int)(c.y)))
					arPossibility.Push(new object[]{ new Vector2(c.x + 1 ,c.y)  , arRitem });
		}	
		
		//check Gauche En Bas
		if(c.y < heightMap - 1)
		{
			if(c.x > 0)
			{
				// Row c.y+1 exists only while c.y < heightMap - 1, mirroring the c.y > 0 guard for
				// the row above.
				Array ULitem = toArray((arMap[(int)(c.y+1)] as Array)[(int)(c.x-1)]);
				Array arULitem = itemConversion(ULitem);
				
				if(((Equals(arULitem[0], arItem[0]) && (shapeOrColor == 0 || shapeOrColor == 2)) || (Equals(arULitem[1], arItem[1]) && (shapeOrColor == 1 || shapeOrColor == 2) ) || ( (Equals(arItem[0], "monkey") && isSpray) || (Equals(arULitem[0], "monkey") && isSpray))) || ( (Equals(arULitem[0], "bananabunch") || Equals(arULitem[0], "spray") ) || (Equals(arItem[0], "bananabunch") && !Equals(arULitem[0], "monkey") && !Equals(arULitem[0], "dynamite")) || (Equals(arItem[0], "spray") && !Equals(arULitem[0], "monkey") && !Equals(arULitem[0], "dynamite")) ) )
					if(!checkIfInDestroyList((int)(c.x - 1), (int)(c.y +1)))
						arPossibility.Push(new object[]{ new Vector2(c.x - 1,c.y +1)  , arULitem });
			}
			
			//check Droite En Bas
			if(c.x < widthMap - 1)
			{
				Array URitem = toArray((arMap[(int)(c.y+1)] as Array)[(int)(c.x+1)]);
				Array arURitem = itemConversion(URitem);
				
				if(((Equals(arURitem[0], arItem[0]) && (shapeOrColor == 0 || shapeOrColor == 2)) || (Equals(arURitem[1], arItem[1]) && (shapeOrColor == 1 || shapeOrColor == 2) ) || ( (Equals(arItem[0], "monkey") && isSpray) || (Equals(arURitem[0], "monkey") && isSpray))) || ( (Equals(arURitem[0], "bananabunch") || Equals(arURitem[0], "spray") ) || (Equals(arItem[0], "bananabunch") && !Equals(arURitem[0], "monkey") && !Equals(arURitem[0], "dynamite")) || (Equals(arItem[0], "spray") && !Equals(arURitem[0], "monkey") && !Equals(arURitem[0], "dynamite")) ) )
					if(!checkIfInDestroyList((int)(c.x + 1), (int)(c.y +1)))
						arPossibility.Push(new object[]{ new Vector2(c.x + 1 ,c.y + 1)  , arURitem });
			}	
			
			//check En Bas
			Array Uitem = toArray((arMap[(int)(c.y+1)] as Array)[(int)c.x]);
			Array arUitem = itemConversion(Uitem);
			
			if(((Equals(arUitem[0], arItem[0]) && (shapeOrColor == 0 || shapeOrColor == 2)) || (Equals(arUitem[1], arItem[1]) && (shapeOrColor == 1 || shapeOrColor == 2) ) || ( (Equals(arItem[0], "monkey") && isSpray) || (Equals(arUitem[0], "monkey") && isSpray))) || ( (Equals(arUitem[0], "bananabunch") || Equals(arUitem[0], "spray") ) || (Equals(arItem[0], "bananabunch") && !Equals(arUitem[0], "monkey") && !Equals(arUitem[0], "dynamite")) || (Equals(arItem[0], "spray") && !Equals(arUitem[0], "monkey") && !Equals(arUitem[0], "dynamite")) ) )
				if(!checkIfInDestroyList((int)(c.x ), (int)(c.y +1)))
					arPossibility.Push(new object[]{ new Vector2(c.x ,c.y +1)  , arUitem });
		}
		
		if(animation)
		{
			// Lights each candidate. The scene object is found by a tag built from the position,
			// e.g. (3,2) gives 3_2, and entries with no such tagged object are skipped.
			for(int i = 0; i < (arPossibility.length); i++)
			{
				Array arDataItem = toArray(arPossibility[i]);
				Vector2 pos = (Vector2)arDataItem[0];
				Array arLoad = toArray(arDataItem[1]);
				
				GameObject obPossible = GameObject.FindWithTag((pos.x)+"_"+(pos.y));
				
				if(obPossible != null)
				{
					// A cell whose GUITexture alpha is 0.4 or less is left unlit and gets no yoyo
					// message. It still stays in arPossibility and still counts in
					// checkIfPossible.
					if(obPossible.GetComponent<GUITexture>().color.a <= 0.4f)
						continue;
					
					obPossible.SendMessage("yoyo");
			
					string strItemToLoad = null;
				
					// Ordinary items build the key from index 1, then index 0, then _light, e.g.
					// {A, B} gives B_A_light. bananabunch, dynamite and spray use only their name,
					// e.g. spray_light.
					if(!Equals(arLoad[0], "bananabunch") && !Equals(arLoad[0], "dynamite") && !Equals(arLoad[0], "spray"))
						strItemToLoad = arLoad[1]+"_"+arLoad[0]+"_light";
					else
						strItemToLoad = arLoad[0]+"_light";
				
					Texture2D elementToLoad	= (Texture2D)obElement[strItemToLoad];
				
					obPossible.GetComponent<GUITexture>().texture = elementToLoad;
				}
			}
		}
	}


	/// <summary>
	/// Undoes the highlight made by checkAround. Each candidate's tagged object gets init and the
	/// texture key without _light, e.g. B_A instead of B_A_light. The alpha test is not applied
	/// here, so every object found is reset, and the list is emptied afterwards.
	/// </summary>
	public virtual void clearPossibility()
	{
		for(int i = 0; i < (arPossibility.length); i++)
		{
			Array arDataItem = toArray(arPossibility[i]);
			Vector2 pos = (Vector2)arDataItem[0];
			Array arLoad = toArray(arDataItem[1]);
			
			GameObject obPossible = GameObject.FindWithTag((pos.x)+"_"+(pos.y));
		
			if(obPossible != null)
			{
				obPossible.SendMessage("init");
		
				string strItemToLoad = null;
			
				// Appending string.Empty leaves the key unchanged, so the naming rule is
				// checkAround's without the suffix.
				if(!Equals(arLoad[0], "bananabunch") && !Equals(arLoad[0], "dynamite") && !Equals(arLoad[0], "spray"))
					strItemToLoad = arLoad[1]+"_"+arLoad[0]+string.Empty;
				else
					strItemToLoad = arLoad[0]+string.Empty;
			
				Texture2D elementToLoad	= (Texture2D)obElement[strItemToLoad];
			
				obPossible.GetComponent<GUITexture>().texture = elementToLoad;
			}
		}
		
		// Cleared only after the loop, because the loop reads the same entries it resets.
		arPossibility.Clear();
	}
	
	/// <summary>
	/// True when v is exactly one of the positions from the last checkAround. The compare is exact
	/// float equality, so v should hold the same whole-number cell coordinates.
	/// </summary>
	public virtual bool checkIfPossible(Vector2 v)
	{
		for(int i = 0; i < (arPossibility.length); i++)
		{
			Array arDataItem = toArray(arPossibility[i]);
			Vector2 pos = (Vector2)arDataItem[0];
			
			if(pos.x == v.x && pos.y == v.y)
				return true;
		}
		
		return false;
	}
	
	public virtual void setDifficulty(int id)
	{
		// Only the upper end is clamped: with nbStepDifficulty 5, id 7 becomes 4, while a negative
		// id passes through unchanged.
		if(id >= paramManager.nbStepDifficulty)
			id = paramManager.nbStepDifficulty-1;
	
		// The getters' results go through Convert.ToInt32, so any convertible value they return
		// becomes an int. Both IDs come from the same step.
		colorID = System.Convert.ToInt32(paramManager.getColorDifficulty(id));
		typeID = System.Convert.ToInt32(paramManager.getTypeDifficulty(id));
		
	}	
	
	public virtual void playSound(string s)
	{
		// Pitch goes back to 1 before every sound, so only connect plays at a raised pitch on
		// fxPlayer.
		fxPlayer.pitch = 1;
		
		// A name that matches no case plays nothing. Each case maps a name to a fixed slot in
		// soundFXlist, which must be long enough for the highest slot used.
		switch(s)
		{
			case "connect":
				// Pitch rises 0.1 per chained item and is capped at 2: nbItemInChain 4 gives 1.4,
				// while 10 or more gives 2.
				float pitch = 1+nbItemInChain*0.1f;
				if(pitch > 2)
					pitch = 2;
				fxPlayer.pitch = pitch;
				fxPlayer.PlayOneShot(soundFXlist[0]);
			break;
			
			case "connectBack":
				fxPlayer.PlayOneShot(soundFXlist[1]);
			break;
	
			case "connectCancel":
				fxPlayer.PlayOneShot(soundFXlist[2]);
			break;
	
			case "loseLife":
				fxPlayer.PlayOneShot(soundFXlist[3]);
			break;
	
			case "gameLose":
				fxPlayer.PlayOneShot(soundFXlist[4]);
			break;
	
			case "gameStart":
				fxPlayer.PlayOneShot(soundFXlist[5]);
			break;
	
			case "monkeyLaugh":
				// Random.Range with ints excludes the upper bound, so any clip in monkeySoundList
				// can be picked. Monkey sounds go to monkeyPlayer, whose pitch is not reset here.
				int r = Random.Range(0, monkeySoundList.Length);
				monkeyPlayer.PlayOneShot(monkeySoundList[r]);
			break;
	
			case "monkeyEat":
				int id = Random.Range(0, monkeyEatList.Length);
				monkeyPlayer.PlayOneShot(monkeyEatList[id]);
			break;
	
			case "throw":
				fxPlayer.PlayOneShot(soundFXlist[6]);
			break;	
			
			case "explosion":
				fxPlayer.pitch = 1f;
				fxPlayer.PlayOneShot(soundFXlist[7]);
			break;	
			
			case "loadIn":
				fxPlayer.PlayOneShot(soundFXlist[8]);
			break;
			
			case "mediumGain":
				fxPlayer.PlayOneShot(soundFXlist[9]);
			break;
			
			case "trap":
				fxPlayer.PlayOneShot(soundFXlist[10]);
			break;
			
			case "gainLife":
				fxPlayer.PlayOneShot(soundFXlist[11]);
			break;
			
			case "warning":
				fxPlayer.PlayOneShot(soundFXlist[13]);
			break;	
			
			case "click":
				fxPlayer.PlayOneShot(soundFXlist[14]);
			break;	
			
			case "buy":
				fxPlayer.PlayOneShot(soundFXlist[15]);
			break;
			
			case "closePopup":
				fxPlayer.PlayOneShot(soundFXlist[16]);
			break;
			
			case "win":
				fxPlayer.PlayOneShot(soundFXlist[45]);
			break;
			
			case "ahoy":
				fxPlayer.PlayOneShot(soundFXlist[18]);
			break;
			
			case "blast_heart":
				fxPlayer.PlayOneShot(soundFXlist[19]);
			break;
			
			case "blast_paint1":
				fxPlayer.PlayOneShot(soundFXlist[20]);
			break;
			
			case "blast_paint2":
				fxPlayer.PlayOneShot(soundFXlist[21]);
			break;
			
			case "blast_paint3":
				fxPlayer.PlayOneShot(soundFXlist[22]);
			break;
			
			case "star":
				fxPlayer.PlayOneShot(soundFXlist[23]);
			break;

			case "gainFruit":
				fxPlayer.PlayOneShot(soundFXlist[24]);
			break;
			
			case "popupApparition":
				fxPlayer.PlayOneShot(soundFXlist[25]);
			break;

			case "cancelButton":
				fxPlayer.PlayOneShot(soundFXlist[26]);
			break;
			
			case "confirmButton":
				fxPlayer.PlayOneShot(soundFXlist[27]);
			break;
			
			case "touchScreen":
				fxPlayer.PlayOneShot(soundFXlist[28]);
			break;	
			
			case "touchScreenApparition":
				fxPlayer.PlayOneShot(soundFXlist[29]);
			break;		
			
			case "shuffle":
				fxPlayer.PlayOneShot(soundFXlist[30]);
			break;	
			
			case "monkey_first":
				fxPlayer.PlayOneShot(soundFXlist[31]);
			break;	
			
			case "monkey_morgan":
				fxPlayer.PlayOneShot(soundFXlist[32]);
			break;	
			
			case "monkey_anne":
				fxPlayer.PlayOneShot(soundFXlist[33]);
			break;		
			
			case "monkey_robert":
				fxPlayer.PlayOneShot(soundFXlist[34]);
			break;		
			
			case "monkey_ivory":
				fxPlayer.PlayOneShot(soundFXlist[35]);
			break;	

			case "monkey_white":
				fxPlayer.PlayOneShot(soundFXlist[36]);
			break;				
			
			case "monkey_hector":
				fxPlayer.PlayOneShot(soundFXlist[37]);
			break;	

			case "monkey_Omalley":
				fxPlayer.PlayOneShot(soundFXlist[38]);
			break;	

			case "apparition_tutorial":
				fxPlayer.PlayOneShot(soundFXlist[39]);
			break;	

			case "getCheese":
				fxPlayer.PlayOneShot(soundFXlist[40]);
			break;	

			case "angry1":
				fxPlayer.PlayOneShot(soundFXlist[41]);
			break;	

			case "angry2":
				fxPlayer.PlayOneShot(soundFXlist[42]);
			break;	

			case "goldIn":
				fxPlayer.PlayOneShot(soundFXlist[43]);
			break;	

			case "goldOut":
				fxPlayer.PlayOneShot(soundFXlist[44]);
			break;								
		}
	}	
}
