/*
 * Runs four of mapGenerator's coroutines as hand-built state machines: clearing a chained
 * selection from the grid, scanning the grid for any remaining move, making monkeys in the top row
 * threaten or attack, and holding state for checkAround. Each enumerator's MoveNext switches on
 * _state. Yield(n, value) hands Unity an instruction to wait on and resumes at case n on the next
 * call, while YieldDefault(1) followed by return false finishes the run. All of them share the
 * owner's arMap grid, indexed [row][column], where each cell holds either 0 or an array whose
 * first element is a kind number. The chain path reads arDestroy ([x, y] entries) and monkeyInGrid
 * ([column, row, flag] entries), and the move scan reads arPossibility after each checkAround
 * coroutine it waits on.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using Boo.Lang;

public partial class mapGenerator : MonoBehaviour
{
    internal sealed partial class destroyItemGenerator : Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction>
    {
        internal sealed partial class destroyItemEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator
        {
            /// <summary>
            /// The default case runs on the first call. Case 2 resumes after the per-item 0.04 s
            /// wait and moves to the next arDestroy entry. Case 3 follows the launchBalloon
            /// coroutine with a 2 s wait, case 4 runs the end-of-chain work, case 5 comes after an
            /// end-of-frame wait and starts fallDown, and case 1 means the run is over.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        chainIndex++;
                        return DestroyNextItem();
                    case 3:
                        return Yield(4, new UnityEngine.WaitForSeconds(2f));
                    case 4:
                        return AfterChain();
                    case 5:
                        self_.StartCoroutine(self_.fallDown());
                        return EndChain();
                    default:
                        return StartChain();
                }
            }

            private bool StartChain()
            {
                // Clears the per-chain counters and copies the current chain size into
                // nbItemInLastChain. move stays false while the chain is processed and is set back
                // to true only on the cancel paths below.
                self_.endReloadGrid = false;
                nbItemDestroy = default(int);
                self_.nbItemInLastChain = self_.nbItemInChain;
                self_.nbItemInChain = 0;
                self_.move = false;
                if (self_.modeTutorial && self_.tutoMode == "manuel")
                {
                    // In manual tutorial mode, the three entries of tutoKillingList are read as
                    // strings and parsed into the required item, shape and color counts.
                    strNbItem = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(self_.tutoKillingList[0], typeof(string));
                    strNbShape = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(self_.tutoKillingList[1], typeof(string));
                    strNbColor = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(self_.tutoKillingList[2], typeof(string));
                    tutoNbKilling = UnityScript.Lang.UnityBuiltins.parseInt(strNbItem);
                    tutoNbShape = UnityScript.Lang.UnityBuiltins.parseInt(strNbShape);
                    tutoNbColor = UnityScript.Lang.UnityBuiltins.parseInt(strNbColor);
                    // If only an item count is required (shape and color are 0) and that count is
                    // below 100, a chain shorter than it is rejected. For example, "5","0","0"
                    // with three selected cells clears the bananas and the chain, plays the cancel
                    // sound and stops here without reaching EndChain.
                    if (self_.arDestroy.length < tutoNbKilling && tutoNbShape == 0 && tutoNbColor == 0 && tutoNbKilling < 100)
                    {
                        self_.main.totalBanana = 0;
                        self_.nbItemInChain = 0;
                        self_.arDestroy.Clear();
                        self_.clearPossibility();
                        self_.playSound("connectCancel");
                        self_.move = true;
                        return false;
                    }
                    // This fade broadcast is reached only by tutorial chains that pass the check
                    // above.
                    self_.gameContainer.BroadcastMessage("fadeMe", false);
                }
                hashDestroyedItemShape = new System.Collections.Hashtable();
                hashDestroyedItemColor = new System.Collections.Hashtable();
                wildlootOnChain = default(bool);
                cheeseOnChain = default(bool);
                nbMonkeyInChain = default(int);
                bonusDestroyWithDynamite = default(bool);
                // && binds tighter than ||, so a dead player always cancels. Otherwise the chain
                // cancels only if it is shorter than minChainLength and none of isMonkey,
                // isDynamite, isStole and isBossAction is set. For example, minChainLength 3 with
                // two entries and no flags cancels.
                if (self_.arDestroy.length < self_.minChainLength && !self_.isMonkey && !self_.isDynamite && !self_.isStole && !self_.isBossAction || self_.dead)
                {
                    self_.clearPossibility();
                    self_.playSound("connectCancel");
                    self_.move = true;
                    return EndChain();
                }
                self_.clearPossibility();
                if (self_.isMonkey) self_.monkeyOnScreen = self_.monkeyOnScreen - 1;
                // The match XP bonus goes only to chains of four or more entries.
                if (self_.arDestroy.length > 3) self_.xpWin = self_.xpWin + self_.matchXP;
                // chainIndex walks arDestroy one entry per MoveNext call. DestroyNextItem handles
                // the current entry, and case 2 advances the index after the wait.
                chainIndex = 0;
                return DestroyNextItem();
            }

            /// <summary>
            /// Handles one entry and yields. Once chainIndex passes the end of arDestroy, or the
            /// player is dead, no wait is issued and control drops straight to the record and
            /// full-clear checks below.
            /// </summary>
            private bool DestroyNextItem()
            {
                if (chainIndex < self_.arDestroy.length)
                {
                    dontDestroyIt = default(bool);
                    if (!self_.dead)
                    {
                        // nbItemDestroy counts every entry visited while the player is alive, including
                        // cells already empty. It is used both for the longest-line record and for
                        // the whole-grid clear test.
                        nbItemDestroy++;
                        // Each chain entry is an array with the column at [0] and the row at [1].
                        // arMap is indexed by row first, so the lookup below is
                        // arMap[yLine][xLine].
                        chainEntry = (UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce(self_.arDestroy[chainIndex], typeof(UnityScript.Lang.Array));
                        xLine = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(chainEntry[0]);
                        yLine = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(chainEntry[1]);
                        // An empty cell (0) still counts in nbItemDestroy and still gets the 0.04
                        // s wait, but nothing else happens for it.
                        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator((self_.arMap[yLine] as UnityScript.Lang.Array)[xLine], 0))
                        {
                            item = (UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce((self_.arMap[yLine] as UnityScript.Lang.Array)[xLine], typeof(UnityScript.Lang.Array));
                            itemKind = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(item[0]);
                            // Each item's GameObject is tagged "column_row", so column 2 on row 5
                            // is found by the tag "2_5".
                            itemObject = UnityEngine.GameObject.FindWithTag(xLine + "_" + yLine);
                            if (self_.isChainCombo) self_.bananaRain(1, new UnityEngine.Vector2(itemObject.transform.position.x, itemObject.transform.position.y), true);
                            // Kinds below 10 go through itemConversion. The tally key is the
                            // converted [1] and [0] joined by an underscore, so a converted value
                            // [a, b] gives the key "b_a".
                            if (itemKind < 10)
                            {
                                arItem = self_.itemConversion(item);
                                destroyedItem = arItem[1] + "_" + arItem[0];
                                self_.updateCondition(destroyedItem, new UnityEngine.Vector2(itemObject.transform.position.x, itemObject.transform.position.y));
                                // itemInChain keeps a running count per converted key across the
                                // items of this chain.
                                nbDestroy = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(self_.itemInChain[destroyedItem]);
                                nbDestroy++;
                                self_.itemInChain[destroyedItem] = nbDestroy;
                                // hashDestroyedItemShape counts the chained items by the second converted value and
                                // hashDestroyedItemColor by the first. AfterChain and the full-clear path later
                                // compare these counts to thresholds.
                                if (!hashDestroyedItemShape.Contains(arItem[1])) hashDestroyedItemShape.Add(arItem[1], 1);
                                else
                                {
                                    shapeCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(hashDestroyedItemShape[arItem[1]]);
                                    shapeCount++;
                                    hashDestroyedItemShape[arItem[1]] = shapeCount;
                                }
                                if (!hashDestroyedItemColor.Contains(arItem[0])) hashDestroyedItemColor.Add(arItem[0], 1);
                                else
                                {
                                    colorCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(hashDestroyedItemColor[arItem[0]]);
                                    colorCount++;
                                    hashDestroyedItemColor[arItem[0]] = colorCount;
                                }
                                // Each ordinary item adds main.elementScore to the turn's score.
                                // The special kinds below score in their own way or not at all.
                                self_.scoreForThisTurn = self_.scoreForThisTurn + self_.main.elementScore;
                            }
                            else if (itemKind == 10)
                            {
                                // Kind 10: every monkeyInGrid entry whose column and row match
                                // this cell is handled. Splice removes a matched entry from
                                // monkeyInGrid.
                                monkeyIndex = 0;
                                while (monkeyIndex < self_.monkeyInGrid.length)
                                {
                                    currentMonkey = (UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce(self_.monkeyInGrid[monkeyIndex], typeof(UnityScript.Lang.Array));
                                    if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(xLine, currentMonkey[0]) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(yLine, currentMonkey[1]))
                                    {
                                        if (self_.isSpray)
                                        {
                                            // With spray active and cheese disabled, the monkey
                                            // stays on the grid. dontDestroyIt keeps its cell from being
                                            // emptied further down.
                                            if (!self_.cheeseDisable)
                                            {
                                                nbMonkeyInChain++;
                                                self_.monkeyOnScreen = self_.monkeyOnScreen - 1;
                                                self_.totalMonkeyKill = self_.totalMonkeyKill + 1;
                                                if (self_.monkeyOnScreen < 0) self_.monkeyOnScreen = 0;
                                                self_.monkeyInGrid.Splice(monkeyIndex, 1, new object[0]);
                                            }
                                            else
                                            {
                                                dontDestroyIt = true;
                                                itemObject.BroadcastMessage("setAnimation", 4);
                                            }
                                        }
                                        else
                                        {
                                            self_.monkeyOnScreen = self_.monkeyOnScreen - 1;
                                            self_.totalMonkeyKill = self_.totalMonkeyKill + 1;
                                            if (self_.monkeyOnScreen < 0) self_.monkeyOnScreen = 0;
                                            self_.monkeyInGrid.Splice(monkeyIndex, 1, new object[0]);
                                        }
                                        // The monkey score multiplier is half of totalMonkeyKill
                                        // using integer division, with a minimum of 1. With 5
                                        // kills it is 2, so a monkeyPoint of 100 adds 200; with 1
                                        // kill the result 0 is raised to 1.
                                        incScoreMonkey = self_.totalMonkeyKill / 2;
                                        if (!(incScoreMonkey >= 1)) incScoreMonkey = 1;
                                        if (!self_.isAllMonkeyKill)
                                        {
                                            self_.scoreForThisTurn = (int)(self_.scoreForThisTurn + UnityEngine.Mathf.Floor(self_.monkeyPoint * incScoreMonkey));
                                            self_.xpWin = self_.xpWin + self_.monkeyXP;
                                        }
                                    }
                                    monkeyIndex++;
                                }
                            }
                            else if (itemKind == 11)
                            {
                                // Kind 11 lowers bunchOnScreen and flags wildlootOnChain. If
                                // dynamite triggered the chain, it also sets
                                // bonusDestroyWithDynamite.
                                self_.bunchOnScreen = self_.bunchOnScreen - 1;
                                wildlootOnChain = true;
                                if (self_.isDynamite) bonusDestroyWithDynamite = true;
                            }
                            else if (itemKind == 12)
                            {
                                // Kind 12 spawns the explosion prefab at the item's position moved
                                // 10 units along z, unless dinamyteDisable is set.
                                if (!self_.dinamyteDisable)
                                {
                                    explosionPosition = itemObject.transform.position;
                                    explosionPosition.z = explosionPosition.z + 10;
                                    explosionObject = UnityEngine.Object.Instantiate(self_.explosion, explosionPosition, UnityEngine.Quaternion.identity);
                                }
                            }
                            else if (itemKind == 13)
                            {
                                // Kind 13 mirrors kind 11, but updates sprayOnScreen and
                                // cheeseOnChain instead.
                                self_.sprayOnScreen = self_.sprayOnScreen - 1;
                                cheeseOnChain = true;
                                if (self_.isDynamite) bonusDestroyWithDynamite = true;
                            }
                            // The grid cell is set to 0 before the object is animated. Boss
                            // actions and kind 10 send "die"; every other kind turns into a banana
                            // prefab loaded from a path that includes prefixResolution.
                            if (!dontDestroyIt)
                            {
                                (self_.arMap[yLine] as UnityScript.Lang.Array)[xLine] = 0;
                                if (itemObject)
                                {
                                    if (self_.isBossAction) self_.fx_bossAttack(itemObject.transform.position);
                                    if (itemKind != 10 && !self_.isBossAction) itemObject.SendMessage("transformInBanana", "Items" + self_.prefixResolution + "/bananaloot");
                                    else itemObject.SendMessage("die");
                                }
                            }
                        }
                        // Each visited entry waits 0.04 s while the player is alive, so a 10-entry
                        // chain takes at least 0.4 s before the summary checks run.
                        return Yield(2, new UnityEngine.WaitForSeconds(0.04f));
                    }
                }
                // The longest-line record in PlayerPrefs "longestline" is updated and reported
                // only outside the tutorial, with no pirate present, when the count reaches
                // minChainLength and beats the stored value.
                if (nbItemDestroy >= self_.minChainLength && !self_.modeTutorial && nbItemDestroy > UnityEngine.PlayerPrefs.GetInt("longestline") && !self_.pirateHere)
                {
                    UnityEngine.PlayerPrefs.SetInt("longestline", nbItemDestroy);
                    self_.StartCoroutine(self_.HFmanager.reportLine(nbItemDestroy));
                }
                // A full clear needs the visited count to equal the grid area; for example, a 6 by
                // 8 grid needs 48 entries. Any smaller chain goes directly to AfterChain.
                if (nbItemDestroy < self_.heightMap * self_.widthMap)
                {
                    return AfterChain();
                }
                // After a full clear, allCleared goes up, the pirate turn advances when boatGoBack
                // is set, and the color tally is emptied if it holds three or more colors.
                self_.allCleared = self_.allCleared + 1;
                if (self_.boatGoBack) self_.currentPirateTurn = self_.currentPirateTurn + 1;
                if (hashDestroyedItemColor.Count >= 3) hashDestroyedItemColor.Clear();
                // Waits for the launchBalloon coroutine (state 3), then for 2 s (state 4), and
                // then runs AfterChain.
                return Yield(3, self_.StartCoroutine("launchBalloon"));
            }

            /// <summary>
            /// Runs after every chain that is not cancelled. It is reached either directly from
            /// DestroyNextItem or after the full-clear waits.
            /// </summary>
            private bool AfterChain()
            {
                // In levels lvl1 to lvl3, a chain of under 10 entries outside the tutorial and not
                // started by a monkey shows the help bubble.
                if (nbItemDestroy < 10 && !self_.isMonkey && !self_.modeTutorial)
                    if (self_.nameLevel == "lvl1" || self_.nameLevel == "lvl2" || self_.nameLevel == "lvl3")
                        self_.StartCoroutine(self_.main.showBulleAide());
                if (self_.pirateHere && !self_.isBossAction) self_.updateRewardItem();
                // The whole shape tally is emptied once the "diamond" key reaches 5 or the
                // "coconut" key reaches 6.
                if (hashDestroyedItemShape.Contains("diamond"))
                {
                    nbInHashDiamond = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(hashDestroyedItemShape["diamond"]);
                    if (nbInHashDiamond >= 5) hashDestroyedItemShape.Clear();
                }
                if (hashDestroyedItemShape.Contains("coconut"))
                {
                    nbInHashCoconut = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(hashDestroyedItemShape["coconut"]);
                    if (nbInHashCoconut >= 6) hashDestroyedItemShape.Clear();
                }
                // A dead player skips fallDown. Otherwise the end-of-frame wait leads to state 5,
                // which starts fallDown and then ends the chain.
                if (self_.dead)
                {
                    return EndChain();
                }
                return Yield(5, new UnityEngine.WaitForEndOfFrame());
            }

            /// <summary>
            /// Clears arDestroy so the next chain starts empty, then marks the enumerator finished.
            /// </summary>
            private bool EndChain()
            {
                self_.arDestroy.Clear();
                YieldDefault(1);
                return false;
            }
        }
    }

    [System.Serializable]
    internal sealed class noMoreMoveGenerator : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
    {
        /// <summary>
        /// The mapGenerator whose grid is scanned; it is passed on to each enumerator this
        /// generator creates.
        /// </summary>
        internal mapGenerator owner;

        public noMoreMoveGenerator(mapGenerator self_)
        {
            owner = self_;
        }

        /// <summary>
        /// A new enumerator is built on every call, so each run starts at the default state with
        /// its scan cursor reset.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new mapGenerator.noMoreMoveGenerator.noMoreMoveEnumerator(owner);
        }

        [System.Serializable]
        internal sealed class noMoreMoveEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
        {
            /// <summary>
            /// row and column are the scan cursor over arMap, kept across yields so the scan
            /// resumes where it paused.
            /// </summary>
            internal int row;
            internal int column;
            /// <summary>
            /// foundMove is set once any checkAround run reports a possibility other than the cell
            /// being scanned.
            /// </summary>
            internal bool foundMove;
            /// <summary>
            /// candidates is a snapshot of arPossibility taken after the scanned cell's
            /// checkAround, so that arPossibility can be cleared and refilled by each candidate's
            /// own checkAround.
            /// </summary>
            internal UnityScript.Lang.Array candidates;
            internal int copyIndex;
            internal int candidateIndex;
            internal UnityScript.Lang.Array candidate;
            internal UnityEngine.Vector2 candidatePosition;
            internal int possibilityIndex;
            internal UnityScript.Lang.Array possibility;
            internal UnityEngine.Vector2 possibilityPosition;
            internal mapGenerator owner;

            public noMoreMoveEnumerator(mapGenerator self_)
            {
                owner = self_;
            }

            /// <summary>
            /// Default resets the cursor and starts scanning. Case 2 resumes after checkAround on a
            /// grid cell, and case 3 resumes after checkAround on one of that cell's candidates.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // The possibilities found for the scanned cell are copied into candidates,
                        // and arPossibility is cleared before the candidates are checked one by
                        // one.
                        if (owner.arPossibility.length > 0)
                        {
                            candidates = new UnityScript.Lang.Array();
                            copyIndex = 0;
                            for (; copyIndex < owner.arPossibility.length; copyIndex++)
                                candidates.Push(owner.arPossibility[copyIndex]);
                            owner.arPossibility.Clear();
                            candidateIndex = 0;
                            if (candidateIndex < candidates.length)
                            {
                                return CheckCandidate();
                            }
                        }
                        // When the scanned cell has no possibilities, the cursor moves to the next
                        // column and ScanGrid continues.
                        column++;
                        break;
                    case 3:
                        if (owner.arPossibility.length > 0)
                        {
                            possibilityIndex = 0;
                            while (possibilityIndex < owner.arPossibility.length)
                            {
                                possibility = (UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce(owner.arPossibility[possibilityIndex], typeof(UnityScript.Lang.Array));
                                possibilityPosition = (UnityEngine.Vector2)possibility[0];
                                // Any possibility that is not the cell being scanned counts as a
                                // move. Pushing row, column and candidateIndex past their limits
                                // ends every loop, so movePossible is set here.
                                if (possibilityPosition.x != column || possibilityPosition.y != row)
                                {
                                    row = owner.heightMap;
                                    column = owner.widthMap;
                                    candidateIndex = candidates.length;
                                    foundMove = true;
                                    owner.movePossible = true;
                                    break;
                                }
                                possibilityIndex++;
                            }
                        }
                        // Moves to the next candidate. After the last one, the scan advances past
                        // the current cell.
                        candidateIndex++;
                        if (candidateIndex < candidates.length)
                        {
                            return CheckCandidate();
                        }
                        column++;
                        break;
                    default:
                        row = 0;
                        column = 0;
                        foundMove = default(bool);
                        break;
                }
                return ScanGrid();
            }

            /// <summary>
            /// Reads the position stored at [0] of the current candidate and waits on checkAround
            /// for it, without animation, resuming at case 3.
            /// </summary>
            private bool CheckCandidate()
            {
                candidate = (UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce(candidates[candidateIndex], typeof(UnityScript.Lang.Array));
                candidatePosition = (UnityEngine.Vector2)candidate[0];
                return Yield(3, owner.StartCoroutine(owner.checkAround(candidatePosition, false)));
            }

            /// <summary>
            /// Scans row by row. Each non-empty cell whose kind is not 10 pauses the scan to wait
            /// on checkAround, resuming at case 2.
            /// </summary>
            private bool ScanGrid()
            {
                while (row < owner.heightMap)
                {
                    while (column < owner.widthMap)
                    {
                        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator((owner.arMap[row] as UnityScript.Lang.Array)[column], 0) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(((owner.arMap[row] as UnityScript.Lang.Array)[column] as UnityScript.Lang.Array)[0], 10))
                        {
                            return Yield(2, owner.StartCoroutine(owner.checkAround(new UnityEngine.Vector2(column, row), false)));
                        }
                        column++;
                    }
                    // movePossible is written after every row: it becomes false only after the
                    // last row finishes without a move found, and true after every earlier row.
                    // For example, on a 3-row grid it is true after rows 0 and 1, then false after
                    // row 2 unless foundMove is set.
                    if (!foundMove && row == owner.heightMap - 1) owner.movePossible = false;
                    else owner.movePossible = true;
                    column = 0;
                    row++;
                }
                YieldDefault(1);
                return false;
            }
        }
    }

    [System.Serializable]
    internal sealed class moveMonkeyGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// The mapGenerator whose monkeys, heart, lives and life labels this coroutine uses.
        /// </summary>
        internal mapGenerator owner;

        public moveMonkeyGenerator(mapGenerator self_)
        {
            owner = self_;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new mapGenerator.moveMonkeyGenerator.moveMonkeyEnumerator(owner);
        }

        [System.Serializable]
        internal sealed class moveMonkeyEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal int monkeyIndex;
            internal UnityScript.Lang.Array monkey;
            /// <summary>
            /// attackState comes from [2] of the monkeyInGrid entry; a value of 1 or more means the
            /// monkey attacks on this pass.
            /// </summary>
            internal int attackState;
            internal int column;
            internal int row;
            internal UnityEngine.GameObject monkeyObject;
            /// <summary>
            /// startPosition is saved as a local position so that the return move, which uses
            /// islocal, puts the monkey back where it was.
            /// </summary>
            internal UnityEngine.Vector3 startPosition;
            internal int angrySound;
            internal mapGenerator owner;

            public moveMonkeyEnumerator(mapGenerator self_)
            {
                owner = self_;
            }

            /// <summary>
            /// Walks monkeyInGrid in order. A monkey attacking from row 0 pauses the loop twice:
            /// 0.25 s for the lunge (state 2) and 0.4 s after the hit (state 3) before the next
            /// monkey is checked.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        iTween.ShakePosition(owner.gameContainer, iTween.Hash(new object[] { "x", 0.02f, "y", 0.02f, "easeType", "linear", "time", 0.5f }));
                        iTween.MoveTo(monkeyObject, iTween.Hash(new object[] { "x", startPosition.x, "y", startPosition.y, "easeType", "linear", "islocal", true, "time", 0.2f }));
                        owner.hitByMonkey();
                        // Unless main.invulnerable is set, a hit costs 2 lives when hectorHere is
                        // set and 1 otherwise, never going below 0. For example, pv 1 with
                        // hectorHere becomes -1 and is clamped to 0. Both life labels are then
                        // updated.
                        if (!owner.main.invulnerable)
                        {
                            if (owner.hectorHere) owner.pv = owner.pv - 2;
                            else owner.pv = owner.pv - 1;
                            if (owner.pv < 0) owner.pv = 0;
                            owner.txtLife.text = owner.pv + string.Empty;
                            owner.txtLifeShadow.text = owner.txtLife.text;
                        }
                        return Yield(3, new UnityEngine.WaitForSeconds(0.4f));
                    case 3:
                        monkeyIndex++;
                        break;
                    default:
                        monkeyIndex = 0;
                        break;
                }
                while (monkeyIndex < owner.monkeyInGrid.length)
                {
                    monkey = (UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce(owner.monkeyInGrid[monkeyIndex], typeof(UnityScript.Lang.Array));
                    attackState = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(monkey[2]);
                    column = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(monkey[0]);
                    row = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(monkey[1]);
                    monkeyObject = UnityEngine.GameObject.FindWithTag(column + "_" + row);
                    // A monkey on row 0 whose flag is already set lunges at heartObject's world
                    // position.
                    if (row == 0 && attackState >= 1)
                    {
                        monkeyObject.BroadcastMessage("setAnimation", 1);
                        startPosition = monkeyObject.transform.localPosition;
                        iTween.MoveTo(monkeyObject, iTween.Hash(new object[] { "x", owner.heartObject.transform.position.x, "y", owner.heartObject.transform.position.y, "easeType", "linear", "time", 0.2f }));
                        return Yield(2, new UnityEngine.WaitForSeconds(0.25f));
                    }
                    if (row == 0 && attackState <= 0)
                    {
                        monkeyObject.BroadcastMessage("setAnimation", 1);
                        // Random.Range with integer arguments excludes the maximum, so the result
                        // is 0 or 1 and picks one of the two angry sounds.
                        angrySound = UnityEngine.Random.Range(0, 2);
                        if (angrySound == 0) owner.playSound("angry1");
                        else owner.playSound("angry2");
                        // The entry is replaced with row 0 and flag 1, so this monkey attacks on
                        // the next pass instead of this one.
                        owner.monkeyInGrid[monkeyIndex] = new int[] { column, 0, 1 };
                    }
                    else if (row > 0) monkeyObject.BroadcastMessage("setAnimation", 3);
                    monkeyIndex++;
                }
                YieldDefault(1);
                return false;
            }
        }
    }

    [System.Serializable]
    internal sealed partial class checkAroundGenerator : Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction>
    {
        /// <summary>
        /// The arguments captured at construction and handed to every enumerator. noMoreMove calls
        /// owner.checkAround with withAnimation false and reads owner.arPossibility once the
        /// coroutine is done.
        /// </summary>
        internal UnityEngine.Vector2 position;
        internal bool withAnimation;
        internal mapGenerator owner;

        public checkAroundGenerator(UnityEngine.Vector2 c, bool animation, mapGenerator self_)
        {
            position = c;
            withAnimation = animation;
            owner = self_;
        }

        /// <summary>
        /// Each enumeration gets a fresh enumerator built from the same position, animation flag
        /// and owner.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> GetEnumerator()
        {
            return new mapGenerator.checkAroundGenerator.checkAroundEnumerator(position, withAnimation, owner);
        }

        [System.Serializable]
        internal sealed partial class checkAroundEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Per-run storage for one checkAround pass, kept in fields so that values survive
            /// across the yields of the state machine.
            /// </summary>
            internal UnityScript.Lang.Array originCell;
            internal UnityScript.Lang.Array originItem;
            internal UnityScript.Lang.Array prevRowLeftCell;
            internal UnityScript.Lang.Array prevRowLeftItem;
            internal UnityScript.Lang.Array prevRowRightCell;
            internal UnityScript.Lang.Array prevRowRightItem;
            internal UnityScript.Lang.Array prevRowCell;
            internal UnityScript.Lang.Array prevRowItem;
            internal UnityScript.Lang.Array leftCell;
            internal UnityScript.Lang.Array leftItem;
            internal UnityScript.Lang.Array rightCell;
            internal UnityScript.Lang.Array rightItem;
            internal UnityScript.Lang.Array nextRowLeftCell;
            internal UnityScript.Lang.Array nextRowLeftItem;
            internal UnityScript.Lang.Array nextRowRightCell;
            internal UnityScript.Lang.Array nextRowRightItem;
            internal UnityScript.Lang.Array nextRowCell;
            internal UnityScript.Lang.Array nextRowItem;
            /// <summary>
            /// possibilityIndex, possibility, possibilityPosition and possibilityItem are the
            /// cursor and current values for walking the owner's arPossibility list.
            /// </summary>
            internal int possibilityIndex;
            internal UnityScript.Lang.Array possibility;
            internal UnityEngine.Vector2 possibilityPosition;
            internal UnityScript.Lang.Array possibilityItem;
            internal UnityEngine.GameObject tile;
            internal string lightTextureName;
            internal UnityEngine.Vector2 position;
            internal bool withAnimation;
            internal mapGenerator owner;

            /// <summary>
            /// Copies the three values so each enumerator works on its own position and owner
            /// reference.
            /// </summary>
            public checkAroundEnumerator(UnityEngine.Vector2 c, bool animation, mapGenerator self_)
            {
                position = c;
                withAnimation = animation;
                owner = self_;
            }
        }
    }
}
