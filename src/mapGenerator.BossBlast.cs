/*
 * Runs one paint blast as a Unity coroutine on the tile grid stored in arMap. It picks a random
 * tile for which both itsAMonkey and itsAWildLoot return false, trying interior cells first and
 * falling back to the outer ring. It then repaints that tile and a pattern of its neighbours
 * chosen by blastLevel, swapping each tile's GUITexture and overwriting entry 0 of its arMap cell
 * with the paint colour. Neighbours are painted one at a time with 0.1-second pauses, and then all
 * painted objects pulse in scale together. allDisable is set true at the start, noMoreMove is
 * awaited at the end, and movePossible then decides between the no-more-moves message with the
 * result screen and main.clearData.
 */
#pragma warning disable 109
using UnityEngine;

using System.Collections;

using System.Collections.Generic;

using System;



public partial class mapGenerator : MonoBehaviour
{    
    /// <summary>
    /// Callers must run this through StartCoroutine for the waits to take effect. blastLevel
    /// selects the pattern: 0 paints left and right, 1 paints the four orthogonal neighbours, and 2
    /// or more paints all eight surrounding cells. bossMode controls the usage counter, the face
    /// animation, the fallback paint colour and which paint animation is started.
    /// </summary>
    public virtual IEnumerator boss(int blastLevel, bool bossMode)
    {
        // Only non-boss blasts are counted in nbBlastUsedInGame.
        if (!bossMode)
        {
            nbBlastUsedInGame += 1;
        }
        // Set before the first yield, so the flag is already true while the blast runs. It is
        // cleared on the early-exit path and in the final else branch, but not when the result
        // screen is shown.
        allDisable = true;

        // Each candidate is an int[2] holding {x, y}.
        UnityScript.Lang.Array listCandidateBlast = new UnityScript.Lang.Array();

        // The bounds skip the first and last row and column, so for widthMap 8 the scan covers x
        // from 1 to 6.
        for ( int indexX = 1; (indexX < this.widthMap - 1); indexX+=1 )
        {
            for ( int indexY = 1; (indexY < this.heightMap - 1); indexY+=1 )
            {
                bool itsAMonkey = this.itsAMonkey(indexX, indexY);
                bool itsAWildLoot = this.itsAWildLoot(indexX, indexY);
                if (((itsAMonkey == false) && (itsAWildLoot == false)))
                {
                    listCandidateBlast.Push(new int[]{indexX, indexY});
                }
            }
        }
        // The fallback runs only when no interior cell qualified, and it tests border cells only,
        // so interior cells are never checked twice.
        if(listCandidateBlast.length < 1)
        {
            for ( int indexX = 0; (indexX < this.widthMap); indexX+=1 )
            {
                for ( int indexY = 0; (indexY < this.heightMap); indexY+=1 )
                {
                    // Border test: on an 8 by 8 map, a cell qualifies when x or y is 0 or 7.
                    if(indexX == 0 || indexX == this.widthMap - 1 || indexY == 0 || indexY == this.heightMap - 1)
                    {
                        bool itsAMonkey = this.itsAMonkey(indexX, indexY);
                        bool itsAWildLoot = this.itsAWildLoot(indexX, indexY);
                        if (((itsAMonkey == false) && (itsAWildLoot == false)))
                        {
                            listCandidateBlast.Push(new int[]{indexX, indexY});
                        }
                    }
                }
            }
        }
        // No cell can be blasted, so the lock is released here, before the move check, because
        // nothing will be painted.
        if(listCandidateBlast.length < 1)
        {
            allDisable = false;
            // Starts noMoreMove by name and waits for it to finish; its outcome is read afterwards
            // from movePossible.
            yield return StartCoroutine("noMoreMove");
            // The game ends when no move is possible and no cheese remains, and either shuffling
            // is off or every blast is disabled. The same test is repeated at the end of a normal
            // blast.
            if ((!movePossible && !main.shuffleEnable && nbCheese <= 0) || (!movePossible && allBlastDisabled && nbCheese <= 0))
            {
                // Spawns the nomore prefab and passes it the localized text through its init
                // message, then starts the losing result screen without waiting for it.
                GameObject noMoreMessage = UnityEngine.Object.Instantiate<GameObject>(nomore, new Vector3(0.5F, 0.55F, 2000F), Quaternion.identity);
                noMoreMessage.SendMessage("init", locaManager.getTextLocalized("localization_190"));
                StartCoroutine(resultScreen(false, "move"));
            }
            else
            {
                // The game continues, so main.clearData runs and the coroutine stops without
                // painting.
                main.clearData();
            }
            yield break;
        }
        if (bossMode)
        {
            // In boss mode, the face animation finishes before a tile is chosen, so painting never
            // overlaps it.
            yield return StartCoroutine(bossFaceAnimation());
        }
        // The int overload of Random.Range excludes its maximum, so the index runs from 0 to
        // length - 1.
        UnityScript.Lang.Array bossPos = (UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce(listCandidateBlast[UnityEngine.Random.Range(0, listCandidateBlast.length)], typeof(UnityScript.Lang.Array));
        // arMap is indexed by row (y) first and then by column (x). The cell is read through this
        // reference, so the write to entry 0 below changes the cell inside arMap.
        UnityScript.Lang.Array originalColors = (UnityScript.Lang.Array)(this.arMap[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(bossPos[1])] as UnityScript.Lang.Array)[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(bossPos[0])];
        int paintColor = 0;
        // With a predefined paint colour, ids below 10 are used as they are. For ids of 10 or
        // more, a normal blast uses colorCondition and a boss blast uses 3.
        if (paramManager.predefinedPaintColor)
        {
            if (paramManager.predefinedPaintColorId < 10)
            {
                paintColor = paramManager.predefinedPaintColorId;
            }
            else
            {
                if (!bossMode)
                {
                    paintColor = colorCondition;
                }
                else
                {
                    paintColor = 3;
                }
            }
            // The centre cell takes the new colour before itemConversion runs, so currentColors
            // reflects the paint colour and the centre check below reads it back.
            originalColors[0] = paintColor;
        }
        else
        {
            // Without a predefined colour, the blast spreads the centre tile's own colour to its
            // neighbours.
            paintColor = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(originalColors[0]);
        }
        // currentColors[0] is the colour part of every texture key and the name passed to the
        // paint animations.
        UnityScript.Lang.Array currentColors = itemConversion(originalColors);
        int centerX = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(bossPos[0]);
        int centerY = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(bossPos[1]);
        UnityScript.Lang.Array center = null;
        UnityScript.Lang.Array left = null;
        UnityScript.Lang.Array right = null;
        UnityScript.Lang.Array down = null;
        UnityScript.Lang.Array top = null;
        UnityScript.Lang.Array diagDownLeft = null;
        UnityScript.Lang.Array diagDownRight = null;
        UnityScript.Lang.Array diagTopLeft = null;
        UnityScript.Lang.Array diagTopRight = null;
        GameObject paintedElmt = null;
        string elementToPaint = null;
        UnityScript.Lang.Array currentColor = null;
        int color = 0;
        Vector3 scalePainted = default(Vector3);
        // Collects the GameObjects whose texture changed, for the pulse at the end.
        UnityScript.Lang.Array listPaintedElmt = new UnityScript.Lang.Array();

        // The centre tile is redrawn only when a predefined colour is set. Otherwise it keeps its
        // texture, and only the neighbours change.
        if (paramManager.predefinedPaintColor)
        {
            center = (UnityScript.Lang.Array)(this.arMap[centerY] as UnityScript.Lang.Array)[centerX];
            color = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(center[0]);
            currentColor = itemConversion(center);
            // Cells whose entry 0 is 10 or more are left untouched. The same rule applies to every
            // neighbour below.
            if (color < 10)
            {
                // Each scene tile must carry the tag "x_y" of its cell; for example, cell (3, 5)
                // is found by the tag "3_5".
                paintedElmt = GameObject.FindWithTag("" + centerX + "_" + centerY);
                listPaintedElmt.Push(paintedElmt);
                scalePainted = paintedElmt.transform.localScale;
                // The texture key joins entry 1 of the cell's converted values with the new
                // colour: a converted value s and colour c give the key "s_c" in obElement.
                elementToPaint = "" + currentColor[1] + "_" + currentColors[0];
                paintedElmt.GetComponent<GUITexture>().texture = (Texture)obElement[elementToPaint];
                // Updating entry 0 in arMap keeps the logical grid in step with the texture just
                // assigned.
                center[0] = paintColor;
                (this.arMap[centerY] as UnityScript.Lang.Array)[centerX] = center;
                if (!bossMode)
                {
                    // The paint animation is started without waiting for it, so it runs alongside
                    // the neighbour painting.
                    StartCoroutine(paintAnimation("" + currentColors[0], paintedElmt.transform.position, blastLevel));
                }
                else
                {
                    StartCoroutine(paintAnimationBoss("" + currentColors[0], paintedElmt.transform.position, blastLevel));
                }
            }
        }
        // The sound name is built from the level plus one, so level 0 plays "blast_paint1" and
        // level 2 plays "blast_paint3".
        playSound("blast_paint" + (blastLevel + 1));

        // Level 0 paints the left neighbour and then the right one.
        if (blastLevel == 0)
        {
            // Bounds checks are needed because the fallback can place the centre on the map edge.
            if (centerX - 1 >= 0)
            {
                left = (UnityScript.Lang.Array)(this.arMap[centerY] as UnityScript.Lang.Array)[centerX - 1];
                color = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(left[0]);
                currentColor = itemConversion(left);
                if (color < 10)
                {
                    paintedElmt = GameObject.FindWithTag("" + (centerX - 1) + "_" + centerY);
                    listPaintedElmt.Push(paintedElmt);
                    scalePainted = paintedElmt.transform.localScale;
                    elementToPaint = "" + currentColor[1] + "_" + currentColors[0];
                    paintedElmt.GetComponent<GUITexture>().texture = (Texture)obElement[elementToPaint];
                    left[0] = paintColor;
                    (this.arMap[centerY] as UnityScript.Lang.Array)[centerX - 1] = left;
                }
            }
            // The pause runs even when the previous cell was skipped, so the timing does not
            // depend on which cells could be painted.
            yield return new WaitForSeconds(0.1F);
            // The right neighbour must lie inside widthMap; a centre at x = widthMap - 1 skips
            // this cell.
            if (centerX + 1 < widthMap)
            {
                right = (UnityScript.Lang.Array)(this.arMap[centerY] as UnityScript.Lang.Array)[centerX + 1];
                color = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(right[0]);
                currentColor = itemConversion(right);
                if (color < 10)
                {
                    paintedElmt = GameObject.FindWithTag("" + (centerX + 1) + "_" + centerY);
                    listPaintedElmt.Push(paintedElmt);
                    scalePainted = paintedElmt.transform.localScale;
                    elementToPaint = "" + currentColor[1] + "_" + currentColors[0];
                    paintedElmt.GetComponent<GUITexture>().texture = (Texture)obElement[elementToPaint];
                    right[0] = paintColor;
                    (this.arMap[centerY] as UnityScript.Lang.Array)[centerX + 1] = right;
                }
            }
        }
        else if (blastLevel == 1)
        {
            // Level 1 paints left, right, down and top in that order, with three 0.1-second pauses
            // between them.
            if (centerX - 1 >= 0)
            {
                left = (UnityScript.Lang.Array)(this.arMap[centerY] as UnityScript.Lang.Array)[centerX - 1];
                color = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(left[0]);
                currentColor = itemConversion(left);
                if (color < 10)
                {
                    paintedElmt = GameObject.FindWithTag("" + (centerX - 1) + "_" + centerY);
                    listPaintedElmt.Push(paintedElmt);
                    scalePainted = paintedElmt.transform.localScale;
                    elementToPaint = "" + currentColor[1] + "_" + currentColors[0];
                    paintedElmt.GetComponent<GUITexture>().texture = (Texture)obElement[elementToPaint];
                    left[0] = paintColor;
                    (this.arMap[centerY] as UnityScript.Lang.Array)[centerX - 1] = left;
                }
            }
            yield return new WaitForSeconds(0.1F);
            if (centerX + 1 < widthMap)
            {
                right = (UnityScript.Lang.Array)(this.arMap[centerY] as UnityScript.Lang.Array)[centerX + 1];
                color = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(right[0]);
                currentColor = itemConversion(right);
                if (color < 10)
                {
                    paintedElmt = GameObject.FindWithTag("" + (centerX + 1) + "_" + centerY);
                    listPaintedElmt.Push(paintedElmt);
                    scalePainted = paintedElmt.transform.localScale;
                    elementToPaint = "" + currentColor[1] + "_" + currentColors[0];
                    paintedElmt.GetComponent<GUITexture>().texture = (Texture)obElement[elementToPaint];
                    right[0] = paintColor;
                    (this.arMap[centerY] as UnityScript.Lang.Array)[centerX + 1] = right;
                }
            }
            yield return new WaitForSeconds(0.1F);
            // Down means y + 1, because rows are indexed by y and grow downward in arMap.
            if (centerY + 1 < heightMap)
            {
                down = (UnityScript.Lang.Array)(this.arMap[centerY + 1] as UnityScript.Lang.Array)[centerX];
                color = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(down[0]);
                currentColor = itemConversion(down);
                if (color < 10)
                {
                    paintedElmt = GameObject.FindWithTag("" + centerX + "_" + (centerY + 1));
                    listPaintedElmt.Push(paintedElmt);
                    scalePainted = paintedElmt.transform.localScale;
                    elementToPaint = "" + currentColor[1] + "_" + currentColors[0];
                    paintedElmt.GetComponent<GUITexture>().texture = (Texture)obElement[elementToPaint];
                    down[0] = paintColor;
                    (this.arMap[centerY + 1] as UnityScript.Lang.Array)[centerX] = down;
                }
            }
            yield return new WaitForSeconds(0.1F);
            // Top needs y - 1 to be at least 0, so a centre on row 0 skips it.
            if (centerY - 1 >= 0)
            {
                top = (UnityScript.Lang.Array)(this.arMap[centerY - 1] as UnityScript.Lang.Array)[centerX];
                color = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(top[0]);
                currentColor = itemConversion(top);
                if (color < 10)
                {
                    paintedElmt = GameObject.FindWithTag("" + centerX + "_" + (centerY - 1));
                    listPaintedElmt.Push(paintedElmt);
                    scalePainted = paintedElmt.transform.localScale;
                    elementToPaint = "" + currentColor[1] + "_" + currentColors[0];
                    paintedElmt.GetComponent<GUITexture>().texture = (Texture)obElement[elementToPaint];
                    top[0] = paintColor;
                    (this.arMap[centerY - 1] as UnityScript.Lang.Array)[centerX] = top;
                }
            }
        }
        else if (blastLevel >= 2)
        {
            // Level 2 and above paint the ring clockwise from the top-left cell: top-left, top,
            // top-right, right, down-right, down, down-left and left. The seven pauses add about
            // 0.7 seconds.
            if (centerX - 1 >= 0 && centerY - 1 >= 0)
            {
                diagTopLeft = (UnityScript.Lang.Array)(this.arMap[centerY - 1] as UnityScript.Lang.Array)[centerX - 1];
                color = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(diagTopLeft[0]);
                currentColor = itemConversion(diagTopLeft);
                if (color < 10)
                {
                    paintedElmt = GameObject.FindWithTag("" + (centerX - 1) + "_" + (centerY - 1));
                    listPaintedElmt.Push(paintedElmt);
                    scalePainted = paintedElmt.transform.localScale;
                    elementToPaint = "" + currentColor[1] + "_" + currentColors[0];
                    paintedElmt.GetComponent<GUITexture>().texture = (Texture)obElement[elementToPaint];
                    diagTopLeft[0] = paintColor;
                    (this.arMap[centerY - 1] as UnityScript.Lang.Array)[centerX - 1] = diagTopLeft;
                }
            }
            yield return new WaitForSeconds(0.1F);
            if (centerY - 1 >= 0)
            {
                top = (UnityScript.Lang.Array)(this.arMap[centerY - 1] as UnityScript.Lang.Array)[centerX];
                color = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(top[0]);
                currentColor = itemConversion(top);
                if (color < 10)
                {
                    paintedElmt = GameObject.FindWithTag("" + centerX + "_" + (centerY - 1));
                    listPaintedElmt.Push(paintedElmt);
                    scalePainted = paintedElmt.transform.localScale;
                    elementToPaint = "" + currentColor[1] + "_" + currentColors[0];
                    paintedElmt.GetComponent<GUITexture>().texture = (Texture)obElement[elementToPaint];
                    top[0] = paintColor;
                    (this.arMap[centerY - 1] as UnityScript.Lang.Array)[centerX] = top;
                }
            }
            yield return new WaitForSeconds(0.1F);
            // A diagonal cell needs both of its coordinates inside the map, so a corner centre
            // paints only three of the eight cells.
            if (centerX + 1 < widthMap && centerY - 1 >= 0)
            {
                diagTopRight = (UnityScript.Lang.Array)(this.arMap[centerY - 1] as UnityScript.Lang.Array)[centerX + 1];
                color = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(diagTopRight[0]);
                currentColor = itemConversion(diagTopRight);
                if (color < 10)
                {
                    paintedElmt = GameObject.FindWithTag("" + (centerX + 1) + "_" + (centerY - 1));
                    listPaintedElmt.Push(paintedElmt);
                    scalePainted = paintedElmt.transform.localScale;
                    elementToPaint = "" + currentColor[1] + "_" + currentColors[0];
                    paintedElmt.GetComponent<GUITexture>().texture = (Texture)obElement[elementToPaint];
                    diagTopRight[0] = paintColor;
                    (this.arMap[centerY - 1] as UnityScript.Lang.Array)[centerX + 1] = diagTopRight;
                }
            }
            yield return new WaitForSeconds(0.1F);
            if (centerX + 1 < widthMap)
            {
                right = (UnityScript.Lang.Array)(this.arMap[centerY] as UnityScript.Lang.Array)[centerX + 1];
                color = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(right[0]);
                currentColor = itemConversion(right);
                if (color < 10)
                {
                    paintedElmt = GameObject.FindWithTag("" + (centerX + 1) + "_" + centerY);
                    listPaintedElmt.Push(paintedElmt);
                    scalePainted = paintedElmt.transform.localScale;
                    elementToPaint = "" + currentColor[1] + "_" + currentColors[0];
                    paintedElmt.GetComponent<GUITexture>().texture = (Texture)obElement[elementToPaint];
                    right[0] = paintColor;
                    (this.arMap[centerY] as UnityScript.Lang.Array)[centerX + 1] = right;
                }
            }
            yield return new WaitForSeconds(0.1F);
            // The down-right cell needs x + 1 below widthMap and y + 1 below heightMap.
            if (centerX + 1 < widthMap && centerY + 1 < heightMap)
            {
                diagDownRight = (UnityScript.Lang.Array)(this.arMap[centerY + 1] as UnityScript.Lang.Array)[centerX + 1];
                color = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(diagDownRight[0]);
                currentColor = itemConversion(diagDownRight);
                if (color < 10)
                {
                    paintedElmt = GameObject.FindWithTag("" + (centerX + 1) + "_" + (centerY + 1));
                    listPaintedElmt.Push(paintedElmt);
                    scalePainted = paintedElmt.transform.localScale;
                    elementToPaint = "" + currentColor[1] + "_" + currentColors[0];
                    paintedElmt.GetComponent<GUITexture>().texture = (Texture)obElement[elementToPaint];
                    diagDownRight[0] = paintColor;
                    (this.arMap[centerY + 1] as UnityScript.Lang.Array)[centerX + 1] = diagDownRight;
                }
            }
            yield return new WaitForSeconds(0.1F);
            if (centerY + 1 < heightMap)
            {
                down = (UnityScript.Lang.Array)(this.arMap[centerY + 1] as UnityScript.Lang.Array)[centerX];
                color = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(down[0]);
                currentColor = itemConversion(down);
                if (color < 10)
                {
                    paintedElmt = GameObject.FindWithTag("" + centerX + "_" + (centerY + 1));
                    listPaintedElmt.Push(paintedElmt);
                    scalePainted = paintedElmt.transform.localScale;
                    elementToPaint = "" + currentColor[1] + "_" + currentColors[0];
                    paintedElmt.GetComponent<GUITexture>().texture = (Texture)obElement[elementToPaint];
                    down[0] = paintColor;
                    (this.arMap[centerY + 1] as UnityScript.Lang.Array)[centerX] = down;
                }
            }
            yield return new WaitForSeconds(0.1F);
            // The down-left cell needs x - 1 of at least 0 and y + 1 below heightMap.
            if (centerX - 1 >= 0 && centerY + 1 < heightMap)
            {
                diagDownLeft = (UnityScript.Lang.Array)(this.arMap[centerY + 1] as UnityScript.Lang.Array)[centerX - 1];
                color = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(diagDownLeft[0]);
                currentColor = itemConversion(diagDownLeft);
                if (color < 10)
                {
                    paintedElmt = GameObject.FindWithTag("" + (centerX - 1) + "_" + (centerY + 1));
                    listPaintedElmt.Push(paintedElmt);
                    scalePainted = paintedElmt.transform.localScale;
                    elementToPaint = "" + currentColor[1] + "_" + currentColors[0];
                    paintedElmt.GetComponent<GUITexture>().texture = (Texture)obElement[elementToPaint];
                    diagDownLeft[0] = paintColor;
                    (this.arMap[centerY + 1] as UnityScript.Lang.Array)[centerX - 1] = diagDownLeft;
                }
            }
            yield return new WaitForSeconds(0.1F);
            // The left cell comes last in the clockwise order, which closes the ring.
            if (centerX - 1 >= 0)
            {
                left = (UnityScript.Lang.Array)(this.arMap[centerY] as UnityScript.Lang.Array)[centerX - 1];
                color = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(left[0]);
                currentColor = itemConversion(left);
                if (color < 10)
                {
                    paintedElmt = GameObject.FindWithTag("" + (centerX - 1) + "_" + centerY);
                    listPaintedElmt.Push(paintedElmt);
                    scalePainted = paintedElmt.transform.localScale;
                    elementToPaint = "" + currentColor[1] + "_" + currentColors[0];
                    paintedElmt.GetComponent<GUITexture>().texture = (Texture)obElement[elementToPaint];
                    left[0] = paintColor;
                    (this.arMap[centerY] as UnityScript.Lang.Array)[centerX - 1] = left;
                }
            }
        }

        paintedElmt = null;
        // scalePainted holds the local scale of the last element painted, and every element pulses
        // to 1.5 times that scale; a scale of 1 by 1 grows to 1.5 by 1.5. When nothing was
        // painted, both loops do nothing.
        for (int indexElmt = 0; indexElmt < listPaintedElmt.length; indexElmt++)
        {
            paintedElmt = (GameObject)Boo.Lang.Runtime.RuntimeServices.Coerce(listPaintedElmt[indexElmt], typeof(GameObject));
            // pingPong with a time of 0.2 makes each element grow and shrink repeatedly until it
            // is stopped.
            iTween.ScaleTo(paintedElmt, iTween.Hash(new object[]{"x", (scalePainted.x * 1.5F), "y", (scalePainted.y * 1.5F), "easeType", "EaseOutSine", "islocal", true, "loopType", "pingPong", "time", 0.2F}));
        }
        // 0.4 seconds allows one full grow-and-shrink cycle at 0.2 seconds each way.
        yield return new WaitForSeconds(0.4F);
        for (int indexElmt = 0; indexElmt < listPaintedElmt.length; indexElmt++)
        {
            paintedElmt = (GameObject)Boo.Lang.Runtime.RuntimeServices.Coerce(listPaintedElmt[indexElmt], typeof(GameObject));
            // The stop is required because a pingPong tween never ends on its own. The scale is
            // then reset so elements do not stay partly enlarged.
            iTween.Stop(paintedElmt);
            paintedElmt.transform.localScale = scalePainted;
        }
        // Move availability is checked again because the blast has changed colours on the board.
        yield return StartCoroutine("noMoreMove");
        if ((!movePossible && !main.shuffleEnable && nbCheese <= 0) || (!movePossible && allBlastDisabled && nbCheese <= 0))
        {
            GameObject noMoreMessage = UnityEngine.Object.Instantiate<GameObject>(nomore, new Vector3(0.5F, 0.55F, 2000F), Quaternion.identity);
            noMoreMessage.SendMessage("init", locaManager.getTextLocalized("localization_190"));
            // allDisable is not cleared in this branch, so the board stays locked while the result
            // screen shows.
            StartCoroutine(resultScreen(false, "move"));
        }
        else
        {
            // The game continues: main.clearData runs and the board lock is released.
            main.clearData();
            allDisable = false;
            // Waits one frame before the coroutine finishes.
            yield return null;
        }
    }
}
