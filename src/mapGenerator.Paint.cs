/*
 * Runs a paint blast as a coroutine. It picks a random paintable cell of the grid in arMap and
 * recolors that cell and a pattern of neighbours that grows with the blast level. Each recolor
 * writes the new color id into element 0 of the cell's Array in arMap and swaps the GUITexture on
 * the scene object tagged "x_y", so the grid data and the shown tiles change together. Cells are
 * painted one by one with short pauses and then pulsed together. Afterwards noMoreMove is awaited,
 * and either the out-of-moves result screen starts or main.clearData runs.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class mapGenerator : MonoBehaviour
{
    /// <summary>
    /// lvl picks the neighbour pattern: 0 paints left and right, 1 adds the cells at y + 1 and y -
    /// 1, and 2 or more paints all eight surrounding cells. A negative lvl paints no neighbours.
    /// isBossAttack skips the blast counter, waits for the boss face animation, and selects the
    /// boss travel animation and the boss fallback color.
    /// </summary>
    public virtual IEnumerator paint(int lvl, bool isBossAttack)
    {
        // Only player blasts are counted. Boss attacks reuse this routine without touching the
        // counter.
        if (!isBossAttack)
            nbBlastUsedInGame++;
        // Raised before the first yield, so it stays set across every pause below until one of the
        // exit paths clears it.
        allDisable = true;
        // Each entry is an int pair {column, row}. arMap is indexed as arMap[row][column], so
        // entry 0 is x and entry 1 is y.
        Array freeSlot = new Array();
        // Only the interior is scanned; the outer ring of columns and rows is skipped. For
        // example, widthMap 8 scans columns 1 to 6, so a cell found here has all eight neighbours
        // in range.
        for (int j = 1; j < widthMap - 1; j++)
        {
            for (int i = 1; i < heightMap - 1; i++)
            {
                bool isM = itsAMonkey(j, i);
                bool isB = itsAWildLoot(j, i);
                if (!isM && !isB)
                    freeSlot.Push(new int[] { j, i });
            }
        }
        // Fallback when every interior cell holds a monkey or wild loot: only the border ring is
        // scanned. A border target is why each neighbour step below still checks bounds.
        if (freeSlot.length < 1)
        {
            for (int k = 0; k < widthMap; k++)
            {
                for (int l = 0; l < heightMap; l++)
                {
                    if (k == 0 || k == widthMap - 1 || l == 0 || l == heightMap - 1)
                    {
                        bool isM2 = itsAMonkey(k, l);
                        bool isB2 = itsAWildLoot(k, l);
                        if (!isM2 && !isB2)
                            freeSlot.Push(new int[] { k, l });
                    }
                }
            }
        }
        // No cell can be painted at all, so the board is left unchanged, but the move check still
        // runs. nbBlastUsedInGame has already been incremented on this path.
        if (freeSlot.length < 1)
        {
            allDisable = false;
            yield return StartCoroutine("noMoreMove");
            // The game ends only when no move remains, nbCheese is zero or less, and either
            // shuffling is off or every blast is disabled. For example, movePossible false,
            // shuffleEnable true and allBlastDisabled false keeps play going.
            if ((!movePossible && !main.shuffleEnable && nbCheese <= 0) || (!movePossible && allBlastDisabled && nbCheese <= 0))
            {
                // The banner gets its localized text through SendMessage("init"). The result
                // screen is started with false and reason "move" and is not awaited before the
                // coroutine stops.
                GameObject obNoMore = (GameObject)Instantiate(nomore, new Vector3(0.5f, 0.55f, 2000f), Quaternion.identity);
                obNoMore.SendMessage("init", locaManager.getTextLocalized("localization_190"));
                StartCoroutine(resultScreen(false, "move"));
                yield break;
            }
            main.clearData();
            yield break;
        }
        if (isBossAttack)
        {
            // Boss attacks wait for the face animation to finish before a target cell is chosen
            // and painted.
            yield return StartCoroutine(bossFaceAnimation());
        }
        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // length - 1.
        Array randSlot = (Array)RuntimeServices.Coerce(freeSlot[UnityEngine.Random.Range(0, freeSlot.length)], typeof(Array));
        // Reads the target's cell data from arMap using y as the row and x as the column.
        Array slotData = (Array)RuntimeServices.Coerce(((Array)arMap[RuntimeServices.UnboxInt32(randSlot[1])])[RuntimeServices.UnboxInt32(randSlot[0])], typeof(Array));
        int colorSlot = 0;
        // With a predefined paint color, ids below 10 are used as given. Otherwise a player blast
        // uses colorCondition and a boss attack uses 3. Without a predefined color, the blast
        // takes the target cell's current color, so the center needs no repaint.
        if (paramManager.predefinedPaintColor)
        {
            if (paramManager.predefinedPaintColorId < 10)
                colorSlot = paramManager.predefinedPaintColorId;
            else if (!isBossAttack)
                colorSlot = colorCondition;
            else
                colorSlot = 3;
            // Written before itemConversion runs, so itemConverti is built from the new color.
            slotData[0] = colorSlot;
        }
        else
        {
            colorSlot = RuntimeServices.UnboxInt32(slotData[0]);
        }
        // itemConverti[0] becomes the color suffix of every texture key below and the name passed
        // to the travel animation.
        Array itemConverti = itemConversion(slotData);
        int x = RuntimeServices.UnboxInt32(randSlot[0]);
        int y = RuntimeServices.UnboxInt32(randSlot[1]);
        Array itemCentral = null;
        Array itemLeft = null;
        Array itemRight = null;
        Array itemUp = null;
        Array itemDown = null;
        Array itemUpLeft = null;
        Array itemUpRight = null;
        Array itemDownLeft = null;
        Array itemDownRight = null;
        GameObject ob = null;
        string itemToLoad = null;
        Array convert = null;
        int valColor = 0;
        Vector3 size = default(Vector3);
        Array arToAnimate = new Array();
        // The center is repainted only when the color was overridden. Without an override it
        // already has colorSlot.
        if (paramManager.predefinedPaintColor)
        {
            itemCentral = (Array)RuntimeServices.Coerce(((Array)arMap[y])[x], typeof(Array));
            valColor = RuntimeServices.UnboxInt32(itemCentral[0]);
            convert = itemConversion(itemCentral);
            // Cells whose element 0 is 10 or more are never repainted or pulsed. The same test
            // guards every neighbour below.
            if (valColor < 10)
            {
                ob = GameObject.FindWithTag(x + "_" + y);
                arToAnimate.Push(ob);
                size = ob.transform.localScale;
                // The key joins the cell's own converted element 1 with the new color's converted
                // element 0. The item keeps its shape, takes the blast's color, and the texture is
                // looked up in obElement by that key.
                itemToLoad = convert[1] + "_" + itemConverti[0];
                ob.GetComponent<GUITexture>().texture = (Texture)RuntimeServices.Coerce(obElement[itemToLoad], typeof(Texture));
                itemCentral[0] = colorSlot;
                ((Array)arMap[y])[x] = itemCentral;
                // Only the center gets the travel animation, and it is started without waiting.
                if (!isBossAttack)
                    StartCoroutine(paintAnimation((string)itemConverti[0], ob.transform.position, lvl));
                else
                    StartCoroutine(paintAnimationBoss((string)itemConverti[0], ob.transform.position, lvl));
            }
        }
        // The sound name is one-based: lvl 0 plays "blast_paint1" and lvl 2 plays "blast_paint3".
        playSound("blast_paint" + (lvl + 1));
        if (lvl == 0)
        {
            // The bounds check matters only for a border target. x - 1 + "_" + y evaluates x - 1
            // first, so x = 3 and y = 5 give the tag "2_5".
            if (x - 1 >= 0)
            {
                itemLeft = (Array)RuntimeServices.Coerce(((Array)arMap[y])[x - 1], typeof(Array));
                valColor = RuntimeServices.UnboxInt32(itemLeft[0]);
                convert = itemConversion(itemLeft);
                if (valColor < 10)
                {
                    ob = GameObject.FindWithTag(x - 1 + "_" + y);
                    arToAnimate.Push(ob);
                    size = ob.transform.localScale;
                    itemToLoad = convert[1] + "_" + itemConverti[0];
                    ob.GetComponent<GUITexture>().texture = (Texture)RuntimeServices.Coerce(obElement[itemToLoad], typeof(Texture));
                    itemLeft[0] = colorSlot;
                    ((Array)arMap[y])[x - 1] = itemLeft;
                }
            }
            // The pause runs even when the left cell was skipped. In total, lvl 0 spends 0.1 s,
            // lvl 1 0.3 s and lvl 2 or more 0.7 s before the pulse.
            yield return new WaitForSeconds(0.1f);
            if (x + 1 < widthMap)
            {
                itemRight = (Array)RuntimeServices.Coerce(((Array)arMap[y])[x + 1], typeof(Array));
                valColor = RuntimeServices.UnboxInt32(itemRight[0]);
                convert = itemConversion(itemRight);
                if (valColor < 10)
                {
                    ob = GameObject.FindWithTag(x + 1 + "_" + y);
                    arToAnimate.Push(ob);
                    size = ob.transform.localScale;
                    itemToLoad = convert[1] + "_" + itemConverti[0];
                    ob.GetComponent<GUITexture>().texture = (Texture)RuntimeServices.Coerce(obElement[itemToLoad], typeof(Texture));
                    itemRight[0] = colorSlot;
                    ((Array)arMap[y])[x + 1] = itemRight;
                }
            }
        }
        else if (lvl == 1)
        {
            // lvl 1 paints left, right, then y + 1 and y - 1. With the center, this forms a plus
            // shape of up to five cells.
            if (x - 1 >= 0)
            {
                itemLeft = (Array)RuntimeServices.Coerce(((Array)arMap[y])[x - 1], typeof(Array));
                valColor = RuntimeServices.UnboxInt32(itemLeft[0]);
                convert = itemConversion(itemLeft);
                if (valColor < 10)
                {
                    ob = GameObject.FindWithTag(x - 1 + "_" + y);
                    arToAnimate.Push(ob);
                    size = ob.transform.localScale;
                    itemToLoad = convert[1] + "_" + itemConverti[0];
                    ob.GetComponent<GUITexture>().texture = (Texture)RuntimeServices.Coerce(obElement[itemToLoad], typeof(Texture));
                    itemLeft[0] = colorSlot;
                    ((Array)arMap[y])[x - 1] = itemLeft;
                }
            }
            yield return new WaitForSeconds(0.1f);
            if (x + 1 < widthMap)
            {
                itemRight = (Array)RuntimeServices.Coerce(((Array)arMap[y])[x + 1], typeof(Array));
                valColor = RuntimeServices.UnboxInt32(itemRight[0]);
                convert = itemConversion(itemRight);
                if (valColor < 10)
                {
                    ob = GameObject.FindWithTag(x + 1 + "_" + y);
                    arToAnimate.Push(ob);
                    size = ob.transform.localScale;
                    itemToLoad = convert[1] + "_" + itemConverti[0];
                    ob.GetComponent<GUITexture>().texture = (Texture)RuntimeServices.Coerce(obElement[itemToLoad], typeof(Texture));
                    itemRight[0] = colorSlot;
                    ((Array)arMap[y])[x + 1] = itemRight;
                }
            }
            yield return new WaitForSeconds(0.1f);
            // The row above the target is bounded by heightMap, and the row below is bounded by
            // zero.
            if (y + 1 < heightMap)
            {
                itemUp = (Array)RuntimeServices.Coerce(((Array)arMap[y + 1])[x], typeof(Array));
                valColor = RuntimeServices.UnboxInt32(itemUp[0]);
                convert = itemConversion(itemUp);
                if (valColor < 10)
                {
                    ob = GameObject.FindWithTag(x + "_" + (y + 1));
                    arToAnimate.Push(ob);
                    size = ob.transform.localScale;
                    itemToLoad = convert[1] + "_" + itemConverti[0];
                    ob.GetComponent<GUITexture>().texture = (Texture)RuntimeServices.Coerce(obElement[itemToLoad], typeof(Texture));
                    itemUp[0] = colorSlot;
                    ((Array)arMap[y + 1])[x] = itemUp;
                }
            }
            yield return new WaitForSeconds(0.1f);
            if (y - 1 >= 0)
            {
                itemDown = (Array)RuntimeServices.Coerce(((Array)arMap[y - 1])[x], typeof(Array));
                valColor = RuntimeServices.UnboxInt32(itemDown[0]);
                convert = itemConversion(itemDown);
                if (valColor < 10)
                {
                    ob = GameObject.FindWithTag(x + "_" + (y - 1));
                    arToAnimate.Push(ob);
                    size = ob.transform.localScale;
                    itemToLoad = convert[1] + "_" + itemConverti[0];
                    ob.GetComponent<GUITexture>().texture = (Texture)RuntimeServices.Coerce(obElement[itemToLoad], typeof(Texture));
                    itemDown[0] = colorSlot;
                    ((Array)arMap[y - 1])[x] = itemDown;
                }
            }
        }
        else if (lvl >= 2)
        {
            // Walks the ring from (x-1, y-1) through (x, y-1), (x+1, y-1), (x+1, y), (x+1, y+1),
            // (x, y+1) and (x-1, y+1), ending at (x-1, y). Diagonals need both coordinates in
            // range.
            if (x - 1 >= 0 && y - 1 >= 0)
            {
                itemDownLeft = (Array)RuntimeServices.Coerce(((Array)arMap[y - 1])[x - 1], typeof(Array));
                valColor = RuntimeServices.UnboxInt32(itemDownLeft[0]);
                convert = itemConversion(itemDownLeft);
                if (valColor < 10)
                {
                    ob = GameObject.FindWithTag(x - 1 + "_" + (y - 1));
                    arToAnimate.Push(ob);
                    size = ob.transform.localScale;
                    itemToLoad = convert[1] + "_" + itemConverti[0];
                    ob.GetComponent<GUITexture>().texture = (Texture)RuntimeServices.Coerce(obElement[itemToLoad], typeof(Texture));
                    itemDownLeft[0] = colorSlot;
                    ((Array)arMap[y - 1])[x - 1] = itemDownLeft;
                }
            }
            yield return new WaitForSeconds(0.1f);
            if (y - 1 >= 0)
            {
                itemDown = (Array)RuntimeServices.Coerce(((Array)arMap[y - 1])[x], typeof(Array));
                valColor = RuntimeServices.UnboxInt32(itemDown[0]);
                convert = itemConversion(itemDown);
                if (valColor < 10)
                {
                    ob = GameObject.FindWithTag(x + "_" + (y - 1));
                    arToAnimate.Push(ob);
                    size = ob.transform.localScale;
                    itemToLoad = convert[1] + "_" + itemConverti[0];
                    ob.GetComponent<GUITexture>().texture = (Texture)RuntimeServices.Coerce(obElement[itemToLoad], typeof(Texture));
                    itemDown[0] = colorSlot;
                    ((Array)arMap[y - 1])[x] = itemDown;
                }
            }
            yield return new WaitForSeconds(0.1f);
            // A target in the last column skips this cell and the other two x + 1 cells, but the
            // pauses between them still run.
            if (x + 1 < widthMap && y - 1 >= 0)
            {
                itemDownRight = (Array)RuntimeServices.Coerce(((Array)arMap[y - 1])[x + 1], typeof(Array));
                valColor = RuntimeServices.UnboxInt32(itemDownRight[0]);
                convert = itemConversion(itemDownRight);
                if (valColor < 10)
                {
                    ob = GameObject.FindWithTag(x + 1 + "_" + (y - 1));
                    arToAnimate.Push(ob);
                    size = ob.transform.localScale;
                    itemToLoad = convert[1] + "_" + itemConverti[0];
                    ob.GetComponent<GUITexture>().texture = (Texture)RuntimeServices.Coerce(obElement[itemToLoad], typeof(Texture));
                    itemDownRight[0] = colorSlot;
                    ((Array)arMap[y - 1])[x + 1] = itemDownRight;
                }
            }
            yield return new WaitForSeconds(0.1f);
            if (x + 1 < widthMap)
            {
                itemRight = (Array)RuntimeServices.Coerce(((Array)arMap[y])[x + 1], typeof(Array));
                valColor = RuntimeServices.UnboxInt32(itemRight[0]);
                convert = itemConversion(itemRight);
                if (valColor < 10)
                {
                    ob = GameObject.FindWithTag(x + 1 + "_" + y);
                    arToAnimate.Push(ob);
                    size = ob.transform.localScale;
                    itemToLoad = convert[1] + "_" + itemConverti[0];
                    ob.GetComponent<GUITexture>().texture = (Texture)RuntimeServices.Coerce(obElement[itemToLoad], typeof(Texture));
                    itemRight[0] = colorSlot;
                    ((Array)arMap[y])[x + 1] = itemRight;
                }
            }
            yield return new WaitForSeconds(0.1f);
            if (x + 1 < widthMap && y + 1 < heightMap)
            {
                itemUpRight = (Array)RuntimeServices.Coerce(((Array)arMap[y + 1])[x + 1], typeof(Array));
                valColor = RuntimeServices.UnboxInt32(itemUpRight[0]);
                convert = itemConversion(itemUpRight);
                if (valColor < 10)
                {
                    ob = GameObject.FindWithTag(x + 1 + "_" + (y + 1));
                    arToAnimate.Push(ob);
                    size = ob.transform.localScale;
                    itemToLoad = convert[1] + "_" + itemConverti[0];
                    ob.GetComponent<GUITexture>().texture = (Texture)RuntimeServices.Coerce(obElement[itemToLoad], typeof(Texture));
                    itemUpRight[0] = colorSlot;
                    ((Array)arMap[y + 1])[x + 1] = itemUpRight;
                }
            }
            yield return new WaitForSeconds(0.1f);
            if (y + 1 < heightMap)
            {
                itemUp = (Array)RuntimeServices.Coerce(((Array)arMap[y + 1])[x], typeof(Array));
                valColor = RuntimeServices.UnboxInt32(itemUp[0]);
                convert = itemConversion(itemUp);
                if (valColor < 10)
                {
                    ob = GameObject.FindWithTag(x + "_" + (y + 1));
                    arToAnimate.Push(ob);
                    size = ob.transform.localScale;
                    itemToLoad = convert[1] + "_" + itemConverti[0];
                    ob.GetComponent<GUITexture>().texture = (Texture)RuntimeServices.Coerce(obElement[itemToLoad], typeof(Texture));
                    itemUp[0] = colorSlot;
                    ((Array)arMap[y + 1])[x] = itemUp;
                }
            }
            yield return new WaitForSeconds(0.1f);
            // The last two steps finish the ring on the x - 1 side, so every in-range neighbour is
            // visited exactly once.
            if (x - 1 >= 0 && y + 1 < heightMap)
            {
                itemUpLeft = (Array)RuntimeServices.Coerce(((Array)arMap[y + 1])[x - 1], typeof(Array));
                valColor = RuntimeServices.UnboxInt32(itemUpLeft[0]);
                convert = itemConversion(itemUpLeft);
                if (valColor < 10)
                {
                    ob = GameObject.FindWithTag(x - 1 + "_" + (y + 1));
                    arToAnimate.Push(ob);
                    size = ob.transform.localScale;
                    itemToLoad = convert[1] + "_" + itemConverti[0];
                    ob.GetComponent<GUITexture>().texture = (Texture)RuntimeServices.Coerce(obElement[itemToLoad], typeof(Texture));
                    itemUpLeft[0] = colorSlot;
                    ((Array)arMap[y + 1])[x - 1] = itemUpLeft;
                }
            }
            yield return new WaitForSeconds(0.1f);
            if (x - 1 >= 0)
            {
                itemLeft = (Array)RuntimeServices.Coerce(((Array)arMap[y])[x - 1], typeof(Array));
                valColor = RuntimeServices.UnboxInt32(itemLeft[0]);
                convert = itemConversion(itemLeft);
                if (valColor < 10)
                {
                    ob = GameObject.FindWithTag(x - 1 + "_" + y);
                    arToAnimate.Push(ob);
                    size = ob.transform.localScale;
                    itemToLoad = convert[1] + "_" + itemConverti[0];
                    ob.GetComponent<GUITexture>().texture = (Texture)RuntimeServices.Coerce(obElement[itemToLoad], typeof(Texture));
                    itemLeft[0] = colorSlot;
                    ((Array)arMap[y])[x - 1] = itemLeft;
                }
            }
        }
        // Every painted tile pulses toward 1.5 times size. size holds the local scale of the last
        // painted tile, so a scale of (0.1, 0.1, 1) peaks at 0.15 on x and y.
        GameObject obInAnimate = null;
        for (int m = 0; m < arToAnimate.length;)
        {
            obInAnimate = (GameObject)RuntimeServices.Coerce(arToAnimate[m], typeof(GameObject));
            // With pingPong and time 0.2, each tile grows and shrinks back in about 0.4 s,
            // matching the wait below.
            iTween.ScaleTo(obInAnimate, iTween.Hash("x", size.x * 1.5f, "y", size.y * 1.5f, "easeType", "EaseOutSine", "islocal", true, "loopType", "pingPong", "time", 0.2f));
            m++;
        }
        yield return new WaitForSeconds(0.4f);
        // The tween loops until it is stopped, so each tile is stopped and then snapped back to
        // size.
        for (int n = 0; n < arToAnimate.length;)
        {
            obInAnimate = (GameObject)RuntimeServices.Coerce(arToAnimate[n], typeof(GameObject));
            iTween.Stop(obInAnimate);
            obInAnimate.transform.localScale = size;
            n++;
        }
        // Runs after painting so that movePossible reflects the recolored board.
        yield return StartCoroutine("noMoreMove");
        // Same end condition as the empty-board path above.
        if ((!movePossible && !main.shuffleEnable && nbCheese <= 0) || (!movePossible && allBlastDisabled && nbCheese <= 0))
        {
            GameObject obNoMoreEnd = (GameObject)Instantiate(nomore, new Vector3(0.5f, 0.55f, 2000f), Quaternion.identity);
            obNoMoreEnd.SendMessage("init", locaManager.getTextLocalized("localization_190"));
            StartCoroutine(resultScreen(false, "move"));
            // allDisable stays true on this exit.
            yield break;
        }
        // main.clearData runs first, and allDisable is cleared last.
        main.clearData();
        allDisable = false;
    }
}
