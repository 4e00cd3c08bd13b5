/*
 * Two coroutines drive a boss attack on the board. paintMonkey collects inner cells holding
 * neither a monkey nor a wild loot, and tries the border cells only if none are found. If there
 * are still none, it clears data and stops. Otherwise it plays the boss face animation, pops a
 * random free cell and its left and right neighbours whose value is under 10, and starts a red
 * paint sweep through paintAnimationBoss. allDisable is set true while this runs.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public partial class mapGenerator : MonoBehaviour {

	/// <summary>
	/// Moves a paint sprite, loaded by colour name, around the target position; type selects the
	/// path: 0 sweeps right, 1 sweeps right then down, 2 traces a rectangle.
	/// </summary>
	public IEnumerator paintAnimationBoss(string c, Vector3 pos, int type)
	{
		allDisable= true;
		// Starting one column left means a sweep to pos.x plus two spacings crosses the target;
		// with pos.x 5 and spacing 1 it runs from 4 to 6.
		pos.x= pos.x - spacingElementX;
		GameObject anime= Instantiate(Resources.Load("prefabs/blastAnimation/paintAnimation_"+c, typeof(GameObject)), pos, Quaternion.identity) as GameObject;
		if(type==0)
		{
			iTween.MoveTo(anime, iTween.Hash("x", pos.x+(spacingElementX *2), "easeType", "EaseOutSine", "time", 0.5f));
			// The wait equals the tween time, so Destroy runs only after the move ends.
			yield return new WaitForSeconds(0.5f);
			Destroy(anime);
		}
		else if(type==1)
		{
			iTween.MoveTo(anime, iTween.Hash("x", pos.x+(spacingElementX *2), "easeType", "EaseOutSine", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			Vector3 animePos= anime.transform.position;
			// Recentres on the target column and lifts the sprite one row above it, so the two-row
			// downward sweep passes through the target.
			animePos.x= pos.x+spacingElementX;
			anime.transform.position= animePos;
			animePos= anime.transform.position;
			animePos.y= pos.y+spacingElementY;
			anime.transform.position= animePos;
			iTween.MoveTo(anime, iTween.Hash("y", pos.y+spacingElementY-(spacingElementY*2), "easeType", "EaseOutSine", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			Destroy(anime);
		}
		else if(type==2)
		{
			Vector3 animePos= anime.transform.position;
			// Dropping one row below makes the rectangle traced next enclose the target cell.
			animePos.y= pos.y-spacingElementY;
			anime.transform.position= animePos;

			iTween.MoveTo(anime, iTween.Hash("x", pos.x+(spacingElementX *2), "easeType", "EaseOutSine", "time", 0.3f));
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo(anime, iTween.Hash("y", anime.transform.position.y+(spacingElementY*2), "easeType", "EaseOutSine", "time", 0.2f));
			yield return new WaitForSeconds(0.2f);

			iTween.MoveTo(anime, iTween.Hash("x", pos.x, "easeType", "EaseOutSine", "time", 0.3f));
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo(anime, iTween.Hash("y", pos.y-spacingElementY, "easeType", "EaseOutSine", "time", 0.2f));
			yield return new WaitForSeconds(0.2f);
			Destroy(anime);
		}
		allDisable= false;
		
	}

	public IEnumerator paintMonkey()
	{
		int i;
		int j;
		int val;
		
		allDisable= true;
		// Each entry is an int array of column then row; the inner pass skips the outer ring.
		Array freeSlot= new Array(); //SLOT CANDIDATI AD OSPITARE IL LANCIATORE
		for (j=1;j<widthMap-1;j++)
		{
			for (i=1;i<heightMap-1;i++)
		    {
		    		bool isM= itsAMonkey(j,i); //SE FACCIO PARTIRE UN BERSAGLIO QUI?
		    		bool isB= itsAWildLoot(j,i);
		    		if(!isM && !isB) freeSlot.Push(new int[]{j,i});
		    }
		}
		if(freeSlot.length <1) //SE NON HO SCELTE PROVO ANCHE SUI BORDI
		{
			for (j=0;j<widthMap;j++)
			{
				for (i=0;i<heightMap;i++)
			    {
			    	if(j==0 || j==widthMap-1 || i==0 || i==heightMap-1) //BORDI
			    	{
			    		bool isM2= itsAMonkey(j,i);
		    			bool isB2= itsAWildLoot(j,i);
		    			if(!isM2 && !isB2) freeSlot.Push(new int[]{j,i});
			   		}
			   }
			}
		}

		if(freeSlot.length<1) //NIENTE DA FARE, RESETTO TUTTO
		{
			allDisable= false;
			main.clearData();
			yield break;
		}
		//OTTENGO SLOT LIBERO

		yield return StartCoroutine(bossFaceAnimation()); //ANIMAZIONE VOLTO DEL BOSS


		// With int bounds Random.Range excludes the upper value, so the index stays inside
		// freeSlot.
		int[] randSlot= (int[])freeSlot[Random.Range(0, freeSlot.length)];
		int x= randSlot[0];
		int y= randSlot[1];

		Array itemLeft;
		Array itemRight;

		//FACCIO SCOPPIARE SLOT CENTRALE
		GameObject ob= GameObject.FindWithTag(x+"_"+y);
		StartCoroutine(monkeyPop(x,y,true));
		StartCoroutine(paintAnimationBoss("red", ob.transform.position, 0));
		//FACCIO SCOPPIARE IL SINISTRO?
		if(x-1 >= 0)
		{
			// arMap is indexed by row then column, and a cell's first element is read as its
			// value.
			itemLeft= (arMap[y] as Array)[x-1] as Array;
			val= System.Convert.ToInt32(itemLeft[0]);
			if(val < 10)
			{
				StartCoroutine(monkeyPop(x-1,y,true));
			}
		}
		// This delay staggers the right pop after the left one.
		yield return new WaitForSeconds(0.1f);
		//FACCIO SCOPPIARE IL DESTRO?
		if(x+1 < widthMap)
		{
			itemRight= (arMap[y] as Array)[x+1] as Array;
			val= System.Convert.ToInt32(itemRight[0]);
			if(val < 10)
			{
				StartCoroutine(monkeyPop(x+1,y,true));
			}
		}
		// As Morgan's paint, the board is checked for moves once the monkeys are in.
		yield return StartCoroutine("noMoreMove");
		// The game ends when no move is possible, no cheese remains, and either shuffle or every
		// blast is disabled.
		if((!movePossible && !main.shuffleEnable && nbCheese <= 0) || (!movePossible && allBlastDisabled && nbCheese <= 0))
		{
			GameObject obNoMoreEnd= (GameObject)Instantiate(nomore, new Vector3(0.5f, 0.55f, 2000f), Quaternion.identity);
			obNoMoreEnd.SendMessage("init", locaManager.getTextLocalized("localization_190"));
			StartCoroutine(resultScreen(false, "move"));
			yield break;
		}
		// Data is cleared and input re-enabled only on the path where play continues.
		main.clearData();
		allDisable= false;
		
	}

}
