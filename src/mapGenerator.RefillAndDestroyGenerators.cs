/*
 * Fills every empty board cell (map entry 0) in a row-by-row scan, one cell per coroutine step,
 * and sends each new piece falling into place. For each empty cell it picks a kind from the drop
 * result, the level type, the on-screen counters, any pirate rewards, condition loot or a random
 * colour and type. It then writes a three-slot code array into arMap and builds a GameObject for
 * it: a monkey prefab, a special-item plank or an ordinary textured tile. The step reads and
 * updates shared mapGenerator state throughout: arMap, the on-screen counters, bunchForNextScreen,
 * multiplierInGrid, addedElements and monkeyInGrid. The enumerator's state, row and column let
 * each step resume after the cell it last filled. A second generator keeps the mapGenerator and
 * gives each enumeration a fresh enumerator whose fields hold the item-destroy step's working
 * values.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang;

public partial class mapGenerator : UnityEngine.MonoBehaviour
{
    internal sealed partial class refillBoardGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal sealed partial class refillBoardEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Coroutine step for the refill: scans rows (row) then columns (column), fills each cell
            /// whose map entry is 0 and yields after each one, so pieces appear one at a time.
            /// State 2 means resume after a yield; state 1 means finished.
            /// </summary>
            public override bool MoveNext()
            {
                // _state picks the entry point: 1 ends the sequence, 2 resumes after a filled
                // cell, and any other value starts a new scan.
                switch ( _state )
                {
                    case 1:
                        return false;
                    // The step returned before reaching the column++ at the bottom of the inner
                    // loop, so the column must advance here. Without this, the next step would
                    // look at the same cell again.
                    case 2:
                        column++;
                        break;
                    default:
                        // First entry: filledCount counts cells filled in this pass; row and column start at
                        // the top-left cell.
                        filledCount = 0;
                        row = 0;
                        column = 0;
                        break;
                }
                // Both loops keep going from the saved row and column rather than restarting, so a
                // resumed step carries on mid-row.
                while (row < self_.heightMap)
                {
                    // Cells are read as arMap[row][column], so arMap is indexed row first and each
                    // row is an Array of widthMap entries.
                    while (column < self_.widthMap)
                    {
                        // Only cells that equal 0 are filled; a cell that already holds a code
                        // array is skipped. Everything up to the yield, including building the
                        // piece, happens only for an empty cell.
                        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(((UnityScript.Lang.Array)self_.arMap[row])[column], 0))
                        {
                            // These per-cell values are reset so a choice made for the previous
                            // cell cannot carry into this one. hasMultiplier matters most, since
                            // it decides slot 2 and the bonus effect.
                            colorCode = default(int);
                            typeCode = default(int);
                            hasMultiplier = default(bool);
                            elementKey = null;
                            // The four on-screen counters are clamped to zero before any rule
                            // compares them. For example, a bunchOnScreen of -1 would otherwise
                            // pass the "<= 0" and "< 3" tests.
                            if (self_.monkeyOnScreen < 0)
                                self_.monkeyOnScreen = 0;
                            if (self_.bunchOnScreen < 0)
                                self_.bunchOnScreen = 0;
                            if (self_.sprayOnScreen < 0)
                                self_.sprayOnScreen = 0;
                            if (self_.dynamiteOnScreen < 0)
                                self_.dynamiteOnScreen = 0;
                            // dropRate gives a string that is matched against "monkey", "dynamite"
                            // and "cheese". Any other result falls through to the reward, loot or
                            // random choice.
                            dropResult = self_.dropRate();
                            // A monkey is placed only below the top three rows (row 3 and lower),
                            // only while no repellent is active, and only outside a cheese blast.
                            // Otherwise a "monkey" result falls through to the else branch.
                            if (dropResult == "monkey" && row > 2 && !self_.monkeyRepellent && self_.currentBlastInAction != "cheese_blast")
                            {
                                // Monkey cells carry colour code 10, and their type is drawn from
                                // 1 or 2, with 2 remapped to 4. So the type is always 1 or 4, and
                                // the monkey prefab lookup later reads monkeyItem at index 0 or 3.
                                colorCode = 10;
                                typeCode = UnityEngine.Random.Range(1, 3);
                                if (typeCode == 2)
                                    typeCode = 4;
                                ((UnityScript.Lang.Array)self_.arMap[row])[column] = new UnityScript.Lang.Array(3);
                                ((UnityScript.Lang.Array)((UnityScript.Lang.Array)self_.arMap[row])[column])[0] = colorCode;
                                ((UnityScript.Lang.Array)((UnityScript.Lang.Array)self_.arMap[row])[column])[1] = typeCode;
                                ((UnityScript.Lang.Array)((UnityScript.Lang.Array)self_.arMap[row])[column])[2] = 0;
                                // Monkey cells are written and counted here. They are not pushed
                                // to addedElements, which receives only cells from the else
                                // branch.
                                self_.monkeyOnScreen = self_.monkeyOnScreen + 1;
                            }
                            else
                            {
                                // The integer Random.Range excludes its upper bound, so bunchRoll
                                // is 0 to 3. Requiring 0 gives a one-in-four chance on
                                // collectBanana levels.
                                bunchRoll = UnityEngine.Random.Range(0, 4);
                                // On collectBanana levels a bunch needs bunches still owed for
                                // this screen, fewer than three on screen and the lucky roll. On
                                // other levels it needs a chain of 10 or more, wild loot enabled
                                // as the string "true", isTutorial equal to 1, no bunch on screen,
                                // a tutorial name other than "lvl17" and no pirate.
                                if ((self_.typeLevel == "collectBanana" && self_.bunchForNextScreen > 0 && self_.bunchOnScreen < 3 && bunchRoll == 0) || (self_.typeLevel != "collectBanana" && self_.nbItemInLastChain >= 10 && self_.enableWildLootCollection == "true" && self_.isTutorial == 1 && self_.bunchOnScreen <= 0 && self_.nameForTuto != "lvl17" && !self_.pirateHere))
                                {
                                    // Bunches use colour code 11 and type 0. Taking one moves a
                                    // count from bunchForNextScreen to bunchOnScreen.
                                    colorCode = 11;
                                    typeCode = 0;
                                    self_.bunchForNextScreen = self_.bunchForNextScreen - 1;
                                    self_.bunchOnScreen = self_.bunchOnScreen + 1;
                                }
                                else if (dropResult == "dynamite" && self_.isTutorial == 1)
                                {
                                    // A dynamite drop becomes colour code 12 only when isTutorial
                                    // is 1. Otherwise it falls through to the reward, loot or
                                    // random choice.
                                    colorCode = 12;
                                    typeCode = 0;
                                    self_.dynamiteOnScreen = self_.dynamiteOnScreen + 1;
                                }
                                else if (dropResult == "cheese" && self_.isTutorial == 1)
                                {
                                    // A "cheese" drop produces colour code 13, and it is counted
                                    // in sprayOnScreen. It is the piece later named "spray".
                                    colorCode = 13;
                                    typeCode = 0;
                                    self_.sprayOnScreen = self_.sprayOnScreen + 1;
                                }
                                else
                                {
                                    // rewardFlip is a coin flip (0 or 1) that decides whether a pirate
                                    // reward replaces the random piece; lootRoll is a 0 to 100 roll for
                                    // the condition loot.
                                    rewardFlip = UnityEngine.Random.Range(0, 2);
                                    lootRoll = UnityEngine.Random.Range(0f, 100f);
                                    if (rewardFlip == 0 && self_.pirateHere)
                                    {
                                        // One reward index is picked up front, but the loop below
                                        // resolves every entry and keeps only the codes of the
                                        // chosen one. With an empty arReward the loop never runs,
                                        // and both codes stay 0.
                                        chosenReward = UnityEngine.Random.Range(0, self_.arReward.length);
                                        rewardIndex = 0;
                                        while (rewardIndex < self_.arReward.length)
                                        {
                                            object reward = self_.arReward[rewardIndex];
                                            if (!( reward is UnityScript.Lang.Array ))
                                                reward = Boo.Lang.Runtime.RuntimeServices.Coerce(reward, typeof(UnityScript.Lang.Array));
                                            rewardEntry = (UnityScript.Lang.Array)reward;
                                            // Each reward entry is read as an Array with the item
                                            // name in slot 2 and the colour name in slot 3. Both
                                            // are coerced to strings before matching.
                                            object rewardItem = rewardEntry[2];
                                            if (!( rewardItem is string ))
                                                rewardItem = Boo.Lang.Runtime.RuntimeServices.Coerce(rewardItem, typeof(string));
                                            rewardItemName = (string)rewardItem;
                                            object rewardColor = rewardEntry[3];
                                            if (!( rewardColor is string ))
                                                rewardColor = Boo.Lang.Runtime.RuntimeServices.Coerce(rewardColor, typeof(string));
                                            rewardColorName = (string)rewardColor;
                                            // A name missing from colorName or itemName leaves its
                                            // index at the default 0. If a name appears twice, the
                                            // later position wins, because the scan never stops
                                            // early.
                                            rewardItemIndex = default(int);
                                            rewardColorIndex = default(int);
                                            colorNameIndex = 0;
                                            while (colorNameIndex < self_.colorName.Length)
                                            {
                                                colorNameEntry = self_.colorName[colorNameIndex];
                                                if (rewardColorName == colorNameEntry)
                                                    rewardColorIndex = colorNameIndex;
                                                colorNameIndex++;
                                            }
                                            itemNameIndex = 0;
                                            while (itemNameIndex < self_.itemName.Length)
                                            {
                                                itemNameEntry = self_.itemName[itemNameIndex];
                                                if (rewardItemName == itemNameEntry)
                                                    rewardItemIndex = itemNameIndex;
                                                itemNameIndex++;
                                            }
                                            // Only the entry whose position equals chosenReward
                                            // sets the cell's codes. For example, with three
                                            // rewards and chosenReward 1, the second entry's
                                            // resolved indices are used.
                                            if (rewardIndex == chosenReward)
                                            {
                                                colorCode = rewardColorIndex;
                                                typeCode = rewardItemIndex;
                                            }
                                            rewardIndex++;
                                        }
                                    }
                                    else if ((lootRoll < self_.chanceToObtainLootForCondition && self_.nbCheese < self_.maxCheese) || (lootRoll < self_.chanceToObtainLootForCondition && self_.maxCheese == -1))
                                    {
                                        // Condition loot copies the level's condition type and
                                        // colour, so the new piece matches what the level asks
                                        // for.
                                        typeCode = self_.typeCondition;
                                        colorCode = self_.colorCondition;
                                    }
                                    else
                                    {
                                        // A multiplier is granted only after a chain of at least
                                        // 5, only when none is already in the grid, and only when
                                        // isTutorial is 1. Setting multiplierInGrid keeps a second
                                        // one from appearing until that flag is cleared.
                                        if (self_.nbItemInLastChain >= 5 && !self_.multiplierInGrid && self_.isTutorial == 1)
                                        {
                                            self_.multiplierPower = self_.setMultiplier(self_.nbItemInLastChain);
                                            hasMultiplier = true;
                                            self_.multiplierInGrid = true;
                                        }
                                        // colorID and typeID are exclusive upper bounds, so the
                                        // codes run from 0 to colorID-1 and from 0 to typeID-1.
                                        colorCode = UnityEngine.Random.Range(0, self_.colorID);
                                        typeCode = UnityEngine.Random.Range(0, self_.typeID);
                                    }
                                }
                                ((UnityScript.Lang.Array)self_.arMap[row])[column] = new UnityScript.Lang.Array(3);
                                ((UnityScript.Lang.Array)((UnityScript.Lang.Array)self_.arMap[row])[column])[0] = colorCode;
                                ((UnityScript.Lang.Array)((UnityScript.Lang.Array)self_.arMap[row])[column])[1] = typeCode;
                                // Slot 2 holds multiplierPower only for the cell that won the
                                // multiplier. Every other cell gets 0.
                                if (hasMultiplier)
                                    ((UnityScript.Lang.Array)((UnityScript.Lang.Array)self_.arMap[row])[column])[2] = self_.multiplierPower;
                                else
                                    ((UnityScript.Lang.Array)((UnityScript.Lang.Array)self_.arMap[row])[column])[2] = 0;
                                // addedElements gets [column, row, colour, type] for each
                                // non-monkey cell filled here.
                                self_.addedElements.Push(new int[] {column, row, colorCode, typeCode});
                            }

                            // The code array just written is read back and turned into names by
                            // itemConversion. Name slot 0 is compared with the special kind names,
                            // and slot 1 is appended to build the prefab path and texture key.
                            object cell = ((UnityScript.Lang.Array)self_.arMap[row])[column];
                            if (!( cell is UnityScript.Lang.Array ))
                                cell = Boo.Lang.Runtime.RuntimeServices.Coerce(cell, typeof(UnityScript.Lang.Array));
                            cellCodes = (UnityScript.Lang.Array)cell;
                            cellNames = self_.itemConversion(cellCodes);
                            // The target is the centre of the cell in local units. For example,
                            // with spacingElementX 0.1 and column 3, x is 0.05 + 0.3 = 0.35.
                            targetX = self_.spacingElementX / 2 + self_.spacingElementX * column;
                            targetY = self_.spacingElementY / 2 + self_.spacingElementY * row;
                            // A monkey plays its laugh and records a prefab path as its key. Its
                            // [column, row, 0] entry goes onto monkeyInGrid.
                            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "monkey"))
                            {
                                self_.playSound("monkeyLaugh");
                                object monkeyPath = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "prefabs/monkey", cellNames[1]);
                                if (!( monkeyPath is string ))
                                    monkeyPath = Boo.Lang.Runtime.RuntimeServices.Coerce(monkeyPath, typeof(string));
                                elementKey = (string)monkeyPath;
                                self_.monkeyInGrid.Push(new int[] {column, row, 0});
                            }
                            else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "bananabunch") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "dynamite") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "spray"))
                            {
                                // The bunch, dynamite and spray texture keys are the kind name alone
                                // (as checkAround's "_light" keys); coloured items use "colour_item".
                                object bunchName = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", cellNames[0], string.Empty);
                                if (!( bunchName is string ))
                                    bunchName = Boo.Lang.Runtime.RuntimeServices.Coerce(bunchName, typeof(string));
                                elementKey = (string)bunchName;
                            }
                            else if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "dynamite") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "spray"))
                            {
                                object textureName = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", cellNames[1], "_"), cellNames[0]);
                                if (!( textureName is string ))
                                    textureName = Boo.Lang.Runtime.RuntimeServices.Coerce(textureName, typeof(string));
                                elementKey = (string)textureName;
                            }

                            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "monkey"))
                            {
                                // Non-monkey pieces take their texture from obElement under the
                                // key built above. Monkeys instead take a prefab from monkeyItem,
                                // indexed by typeCode - 1.
                                object texture = self_.obElement[elementKey];
                                if (!( texture is UnityEngine.Texture2D ))
                                    texture = Boo.Lang.Runtime.RuntimeServices.Coerce(texture, typeof(UnityEngine.Texture2D));
                                elementTexture = (UnityEngine.Texture2D)texture;
                            }
                            else
                            {
                                object monkeyPrefab = self_.monkeyItem[typeCode - 1];
                                if (!( monkeyPrefab is UnityEngine.GameObject ))
                                    monkeyPrefab = Boo.Lang.Runtime.RuntimeServices.Coerce(monkeyPrefab, typeof(UnityEngine.GameObject));
                                monkeyPrefabObject = (UnityEngine.GameObject)monkeyPrefab;
                            }
                            // The piece is created at (1000, 1000), then given its real local x
                            // and starting y once it is parented to the game container.
                            piece = UnityEngine.Object.Instantiate(self_.element, new UnityEngine.Vector3(1000, 1000, 0), UnityEngine.Quaternion.identity);
                            // Only ordinary pieces get setMyObject and the whoIam info [name0,
                            // name1, colour code, type code]. The special kinds are set up through
                            // their plank child instead.
                            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "monkey") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "bananabunch") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "dynamite") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "spray"))
                            {
                                piece.SendMessage("setMyObject", cellNames[1]);
                                pieceInfo = new UnityScript.Lang.Array();
                                pieceInfo.Add(cellNames[0]);
                                pieceInfo.Add(cellNames[1]);
                                pieceInfo.Add(cellCodes[0]);
                                pieceInfo.Add(cellCodes[1]);
                                piece.SendMessage("whoIam", pieceInfo);
                            }
                            // Name and tag both use "column_row", for example "3_5" for column 3
                            // and row 5.
                            piece.name = column + "_" + row;
                            piece.tag = column + "_" + row;

                            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "monkey") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "bananabunch"))
                            {
                                // needed is how many the piece needs: a monkey one cheese, as
                                // createMap and monkeyPop ask (the (difficulty + 1) * 10 written
                                // here was over the cheese cap, so it could never be fed); bunches
                                // take a random 1 + floor(chain/2) up to 3 + floor(chain/2), e.g. 3
                                // to 5 after a 4-chain.
                                needed = default(int);
                                turnTier = default(int);
                                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "monkey"))
                                    needed = 1;
                                else
                                {
                                    if (self_.turn == 0)
                                        turnTier = 0;
                                    else
                                        turnTier = self_.turn / 20;
                                    if (turnTier < 1)
                                        turnTier = 0;
                                    // The float Random.Range overload is used here because
                                    // Mathf.Floor returns a float. The cast to int then truncates
                                    // the result.
                                    needed = ((int)(UnityEngine.Random.Range(1 + UnityEngine.Mathf.Floor(self_.nbItemInLastChain / 2), 4 + UnityEngine.Mathf.Floor(self_.nbItemInLastChain / 2))));
                                }
                                // needed is kept at least 1. A monkey then doubles it when
                                // doubleMonkeyBanana is set, so a monkey needs 1 or 2.
                                if (needed < 1)
                                    needed = 1;
                                if (self_.doubleMonkeyBanana && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "monkey"))
                                    needed *= 2;
                                // Only values above 100 are capped, and they become 99. A value of
                                // exactly 100 stays as it is.
                                if (needed > 100)
                                    needed = 99;
                                // The child named "plank" marks what the piece is: a bunch renames
                                // it "bananaGain" and clears its texture, and a monkey renames it
                                // "monkey". Children with other names are left as they are.
                                monkeyOrBunchChildren = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(piece.transform);
                                while (monkeyOrBunchChildren.MoveNext())
                                {
                                    object child = monkeyOrBunchChildren.Current;
                                    if (!( child is UnityEngine.Transform ))
                                        child = Boo.Lang.Runtime.RuntimeServices.Coerce(child, typeof(UnityEngine.Transform));
                                    monkeyOrBunchChild = (UnityEngine.Transform)child;
                                    if (monkeyOrBunchChild.name == "plank")
                                    {
                                        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "bananabunch"))
                                        {
                                            monkeyOrBunchChild.name = "bananaGain";
                                            // Update writes the changed element back through the
                                            // UnityScript enumerator after each change.
                                            UnityScript.Lang.UnityRuntimeServices.Update(monkeyOrBunchChildren, monkeyOrBunchChild);
                                            monkeyOrBunchChild.GetComponent<GUITexture>().texture = null;
                                            UnityScript.Lang.UnityRuntimeServices.Update(monkeyOrBunchChildren, monkeyOrBunchChild);
                                        }
                                        else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "monkey"))
                                        {
                                            monkeyOrBunchChild.name = "monkey";
                                            UnityScript.Lang.UnityRuntimeServices.Update(monkeyOrBunchChildren, monkeyOrBunchChild);
                                        }
                                    }
                                }
                                // setNeeded is sent after the plank is renamed, so the piece and
                                // its renamed child are in place when it arrives.
                                piece.SendMessage("setNeeded", needed);
                            }
                            else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "dynamite"))
                            {
                                // Dynamite renames its plank child "dynamite" and clears that
                                // child's texture. It gets no needed count.
                                dynamiteChildren = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(piece.transform);
                                while (dynamiteChildren.MoveNext())
                                {
                                    object child = dynamiteChildren.Current;
                                    if (!( child is UnityEngine.Transform ))
                                        child = Boo.Lang.Runtime.RuntimeServices.Coerce(child, typeof(UnityEngine.Transform));
                                    dynamiteChild = (UnityEngine.Transform)child;
                                    if (dynamiteChild.name == "plank")
                                    {
                                        dynamiteChild.name = "dynamite";
                                        UnityScript.Lang.UnityRuntimeServices.Update(dynamiteChildren, dynamiteChild);
                                        dynamiteChild.GetComponent<GUITexture>().texture = null;
                                        UnityScript.Lang.UnityRuntimeServices.Update(dynamiteChildren, dynamiteChild);
                                    }
                                }
                            }
                            else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "spray"))
                            {
                                // The spray sparkle is parented to the piece, and its local x and
                                // y are set to 0, which centres it on the piece. Its z is left as
                                // it came from the parenting.
                                sparkle = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("prefabs/shiny_spray", typeof(UnityEngine.GameObject)) as UnityEngine.GameObject, new UnityEngine.Vector3(1000, 1000, 1), UnityEngine.Quaternion.identity);
                                sparkle.transform.parent = piece.transform;
                                sparkleXPosition = sparkle.transform.localPosition;
                                sparkleXPosition.x = 0;
                                sparkle.transform.localPosition = sparkleXPosition;
                                sparkleYPosition = sparkle.transform.localPosition;
                                sparkleYPosition.y = 0;
                                sparkle.transform.localPosition = sparkleYPosition;
                                sprayChildren = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(piece.transform);
                                while (sprayChildren.MoveNext())
                                {
                                    object child = sprayChildren.Current;
                                    if (!( child is UnityEngine.Transform ))
                                        child = Boo.Lang.Runtime.RuntimeServices.Coerce(child, typeof(UnityEngine.Transform));
                                    sprayChild = (UnityEngine.Transform)child;
                                    if (sprayChild.name == "plank")
                                    {
                                        sprayChild.name = "spray";
                                        UnityScript.Lang.UnityRuntimeServices.Update(sprayChildren, sprayChild);
                                        sprayChild.GetComponent<GUITexture>().texture = null;
                                        UnityScript.Lang.UnityRuntimeServices.Update(sprayChildren, sprayChild);
                                    }
                                }
                            }
                            // The cell given the multiplier (hasMultiplier): slot 2 holds its power (2 or
                            // more), which the tile keeps as bonusPower for the chain that takes it.
                            else if (hasMultiplier)
                            {
                                piece.SendMessage("setBonus", self_.multiplierPower);
                                // The bonus effect sits 10 units further along z than the piece
                                // and is parented to it, so it moves with the piece.
                                bonusEffectPosition = piece.transform.position;
                                bonusEffectPosition.z = bonusEffectPosition.z + 10;
                                bonusEffect = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("prefabs/bonusEffect", typeof(UnityEngine.GameObject)) as UnityEngine.GameObject, bonusEffectPosition, UnityEngine.Quaternion.identity);
                                bonusEffect.transform.parent = piece.transform;
                                bonusChildren = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(piece.transform);
                                while (bonusChildren.MoveNext())
                                {
                                    object child = bonusChildren.Current;
                                    if (!( child is UnityEngine.Transform ))
                                        child = Boo.Lang.Runtime.RuntimeServices.Coerce(child, typeof(UnityEngine.Transform));
                                    bonusChild = (UnityEngine.Transform)child;
                                    if (bonusChild.name == "plank")
                                    {
                                        bonusPlankTexture = bonusChild.GetComponent<GUITexture>();
                                        UnityScript.Lang.UnityRuntimeServices.Update(bonusChildren, bonusChild);
                                        // Setting a component's name renames its GameObject, so
                                        // this turns the plank child into "bonus" and clears its
                                        // texture.
                                        bonusPlankTexture.name = "bonus";
                                        bonusPlankTexture.texture = null;
                                    }
                                }
                            }
                            else
                            {
                                // An ordinary piece clears its plank texture. A child named
                                // "multiplier" is renamed "bonus" and its text emptied, so no
                                // multiplier label shows.
                                itemChildren = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(piece.transform);
                                while (itemChildren.MoveNext())
                                {
                                    object child = itemChildren.Current;
                                    if (!( child is UnityEngine.Transform ))
                                        child = Boo.Lang.Runtime.RuntimeServices.Coerce(child, typeof(UnityEngine.Transform));
                                    itemChild = (UnityEngine.Transform)child;
                                    if (itemChild.name == "plank")
                                    {
                                        itemChild.GetComponent<GUITexture>().texture = null;
                                        UnityScript.Lang.UnityRuntimeServices.Update(itemChildren, itemChild);
                                    }
                                    else if (itemChild.name == "multiplier")
                                    {
                                        itemChild.name = "bonus";
                                        UnityScript.Lang.UnityRuntimeServices.Update(itemChildren, itemChild);
                                        itemChild.GetComponent<GUIText>().text = string.Empty;
                                        UnityScript.Lang.UnityRuntimeServices.Update(itemChildren, itemChild);
                                    }
                                }
                            }

                            // The piece is parented to the game container before its localPosition
                            // is set. The x, y and tween target are therefore measured in the
                            // container's space.
                            piece.transform.parent = self_.gameContainer.transform;
                            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cellNames[0], "monkey"))
                            {
                                // Non-monkey pieces show the chosen texture at half opacity. A
                                // monkey instead gets its prefab as a child and is told to play
                                // animation 3.
                                piece.GetComponent<GUITexture>().texture = elementTexture;
                                pieceColor = piece.GetComponent<GUITexture>().color;
                                pieceColor.a = 0.5f;
                                piece.GetComponent<GUITexture>().color = pieceColor;
                            }
                            else
                            {
                                monkeyObject = UnityEngine.Object.Instantiate(monkeyPrefabObject, piece.transform.position, UnityEngine.Quaternion.identity);
                                monkeyObject.transform.parent = piece.transform;
                                piece.BroadcastMessage("setAnimation", 3);
                            }
                            // x is set straight to the target column, while y starts at 1.3, so
                            // the piece drops vertically into its cell.
                            pieceXPosition = piece.transform.localPosition;
                            pieceXPosition.x = targetX;
                            piece.transform.localPosition = pieceXPosition;
                            pieceYPosition = piece.transform.localPosition;
                            pieceYPosition.y = 1.3f;
                            piece.transform.localPosition = pieceYPosition;
                            // The drop is a linear 0.35 second tween of local y. It runs
                            // independently of the coroutine, so several pieces can be falling at
                            // once.
                            iTween.MoveTo(piece, iTween.Hash("y", targetY, "easeType", "linear", "islocal", true, "time", 0.35f));
                            filledCount++;
                            // State 2 is recorded, and the step waits 0.01 seconds before the next
                            // cell. This short pause gives the staggered refill.
                            return Yield(2, new WaitForSeconds(0.01f));
                        }
                        column++;
                    }
                    // At the end of a row the scan moves to the next row and resets column to 0.
                    // Once every row is done, it records state 1 and stops.
                    row++;
                    column = 0;
                }
                YieldDefault(1);
                return false;
            }
        }
    }
    [System.Serializable]
    internal sealed partial class destroyItemGenerator : Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction>
    {
        /// <summary>
        /// The mapGenerator whose board and counters the destroy step works on. It is handed to
        /// every enumerator this generator creates.
        /// </summary>
        internal mapGenerator self_;
        public destroyItemGenerator(mapGenerator self_)
        {
            this.self_ = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> GetEnumerator()
        {
            // Each enumeration gets a new enumerator with its own fields. Separate runs share only
            // the mapGenerator passed in.
            return new mapGenerator.destroyItemGenerator.destroyItemEnumerator(self_);
        }
        [System.Serializable]
        internal sealed partial class destroyItemEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator
        {
            /// <summary>
            /// These fields hold the destroy step's working values as enumerator members rather
            /// than locals, so they stay set from one MoveNext call to the next.
            /// </summary>
            internal int nbItemDestroy;
            internal string strNbItem;
            internal string strNbShape;
            internal string strNbColor;
            internal int tutoNbKilling;
            internal int tutoNbShape;
            internal int tutoNbColor;
            internal System.Collections.Hashtable hashDestroyedItemShape;
            internal System.Collections.Hashtable hashDestroyedItemColor;
            internal bool wildlootOnChain;
            internal bool cheeseOnChain;
            internal int nbMonkeyInChain;
            internal bool bonusDestroyWithDynamite;
            internal int chainIndex;
            internal bool dontDestroyIt;
            internal UnityScript.Lang.Array chainEntry;
            internal int xLine;
            internal int yLine;
            internal UnityScript.Lang.Array item;
            internal int itemKind;
            internal UnityEngine.GameObject itemObject;
            internal UnityScript.Lang.Array arItem;
            internal string destroyedItem;
            internal int nbDestroy;
            internal int shapeCount;
            internal int colorCount;
            internal int monkeyIndex;
            internal UnityScript.Lang.Array currentMonkey;
            internal float incScoreMonkey;
            internal UnityEngine.Vector3 explosionPosition;
            internal UnityEngine.GameObject explosionObject;
            internal int nbInHashDiamond;
            internal int nbInHashCoconut;
            internal mapGenerator self_;
            /// <summary>
            /// The constructor only stores the mapGenerator. All other fields start at their
            /// defaults until the step sets them.
            /// </summary>
            public destroyItemEnumerator(mapGenerator self_)
            {
                this.self_ = self_;
            }
        }
    }
}
