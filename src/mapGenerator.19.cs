using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang;

public partial class mapGenerator : UnityEngine.MonoBehaviour
{
    internal sealed partial class gd : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal sealed partial class ge : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Coroutine step for the refill: scans rows (ark) then columns (arl), fills each cell
            /// whose map entry is 0 and yields after each one, so pieces appear one at a time.
            /// State 2 means resume after a yield; state 1 means finished.
            /// </summary>
            public override bool MoveNext()
            {
                switch ( _state )
                {
                    case 1:
                        return false;
                    case 2:
                        // Resuming after a yield: the cell just filled is skipped so the scan
                        // continues at the next column of the same row.
                        arl++;
                        break;
                    default:
                        // First entry: arj counts cells filled in this pass; ark and arl start at
                        // the top-left cell.
                        arj = 0;
                        ark = 0;
                        arl = 0;
                        break;
                }
                while (ark < atq.heightMap)
                {
                    while (arl < atq.widthMap)
                    {
                        // Only cells holding the plain value 0 are refilled; a cell that already
                        // holds a three-element array is left as it is.
                        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(((UnityScript.Lang.Array)atq.arMap[ark])[arl], 0))
                        {
                            arm = default(int);
                            arn = default(int);
                            aro = default(bool);
                            arp = null;
                            // The on-screen counters are clamped at 0 before use, so a counter
                            // that went negative elsewhere cannot hold back or skew the caps
                            // checked below.
                            if (atq.monkeyOnScreen < 0)
                                atq.monkeyOnScreen = 0;
                            if (atq.bunchOnScreen < 0)
                                atq.bunchOnScreen = 0;
                            if (atq.sprayOnScreen < 0)
                                atq.sprayOnScreen = 0;
                            if (atq.dynamiteOnScreen < 0)
                                atq.dynamiteOnScreen = 0;
                            // One draw from the level's drop rules per empty cell; the string
                            // result picks the special piece, if any.
                            arq = atq.dropRate();
                            // A monkey never spawns in rows 0 to 2, nor while the repellent is on
                            // or a cheese blast is running; in those cases the cell falls through
                            // to the other rules.
                            if (arq == "monkey" && ark > 2 && !atq.monkeyRepellent && atq.currentBlastInAction != "cheese_blast")
                            {
                                // Monkey cells are coded 10 in slot 0; slot 1 is the variant,
                                // either 1 or 4, since Random.Range(1, 3) gives 1 or 2 and 2 is
                                // remapped to 4.
                                arm = 10;
                                arn = UnityEngine.Random.Range(1, 3);
                                if (arn == 2)
                                    arn = 4;
                                ((UnityScript.Lang.Array)atq.arMap[ark])[arl] = new UnityScript.Lang.Array(3);
                                ((UnityScript.Lang.Array)((UnityScript.Lang.Array)atq.arMap[ark])[arl])[0] = arm;
                                ((UnityScript.Lang.Array)((UnityScript.Lang.Array)atq.arMap[ark])[arl])[1] = arn;
                                ((UnityScript.Lang.Array)((UnityScript.Lang.Array)atq.arMap[ark])[arl])[2] = 0;
                                // Monkey cells are not pushed to addedElements; they are tracked
                                // through monkeyInGrid further down.
                                atq.monkeyOnScreen = atq.monkeyOnScreen + 1;
                            }
                            else
                            {
                                // 0 to 3 inclusive: in a banana-collection level a bunch can spawn
                                // only when this roll is 0, a one-in-four chance per eligible
                                // cell.
                                arr = UnityEngine.Random.Range(0, 4);
                                // A bunch spawns either in a banana-collection level with bunches
                                // still owed and fewer than 3 on screen, or in other levels after
                                // a chain of 10 or more with wild loot on, isTutorial equal to 1,
                                // no bunch on screen, tutorial name not lvl17 and no pirate.
                                if ((atq.typeLevel == "collectBanana" && atq.bunchForNextScreen > 0 && atq.bunchOnScreen < 3 && arr == 0) || (atq.typeLevel != "collectBanana" && atq.nbItemInLastChain >= 10 && atq.enableWildLootCollection == "true" && atq.isTutorial == 1 && atq.bunchOnScreen <= 0 && atq.nameForTuto != "lvl17" && !atq.pirateHere))
                                {
                                    // Codes 11, 12 and 13 mark bunch, dynamite and spray; slot 1
                                    // is 0 for each.
                                    arm = 11;
                                    arn = 0;
                                    atq.bunchForNextScreen = atq.bunchForNextScreen - 1;
                                    atq.bunchOnScreen = atq.bunchOnScreen + 1;
                                }
                                else if (arq == "dynamite" && atq.isTutorial == 1)
                                {
                                    arm = 12;
                                    arn = 0;
                                    atq.dynamiteOnScreen = atq.dynamiteOnScreen + 1;
                                }
                                else if (arq == "cheese" && atq.isTutorial == 1)
                                {
                                    arm = 13;
                                    arn = 0;
                                    // The "cheese" drop result places code 13 and counts toward
                                    // sprayOnScreen.
                                    atq.sprayOnScreen = atq.sprayOnScreen + 1;
                                }
                                else
                                {
                                    // ars is a coin flip (0 or 1) that decides whether a pirate
                                    // reward replaces the random piece; art is a 0 to 100 roll for
                                    // the condition loot.
                                    ars = UnityEngine.Random.Range(0, 2);
                                    art = UnityEngine.Random.Range(0f, 100f);
                                    if (ars == 0 && atq.pirateHere)
                                    {
                                        // A random reward index is chosen first; the loop walks
                                        // every reward, and only the one at that index sets the
                                        // colour and type.
                                        aru = UnityEngine.Random.Range(0, atq.arReward.length);
                                        // Each reward entry is read as an array with its item name
                                        // at index 2 and colour name at index 3.
                                        arv = 0;
                                        while (arv < atq.arReward.length)
                                        {
                                            object reward = atq.arReward[arv];
                                            if (!( reward is UnityScript.Lang.Array ))
                                                reward = Boo.Lang.Runtime.RuntimeServices.Coerce(reward, typeof(UnityScript.Lang.Array));
                                            arw = (UnityScript.Lang.Array)reward;
                                            object rewardItem = arw[2];
                                            if (!( rewardItem is string ))
                                                rewardItem = Boo.Lang.Runtime.RuntimeServices.Coerce(rewardItem, typeof(string));
                                            arx = (string)rewardItem;
                                            object rewardColor = arw[3];
                                            if (!( rewardColor is string ))
                                                rewardColor = Boo.Lang.Runtime.RuntimeServices.Coerce(rewardColor, typeof(string));
                                            ary = (string)rewardColor;
                                            // A name missing from colorName or itemName leaves its
                                            // index at 0, so an unknown reward falls back to
                                            // colour 0 or type 0.
                                            arz = default(int);
                                            asa = default(int);
                                            asb = 0;
                                            while (asb < atq.colorName.Length)
                                            {
                                                asc = atq.colorName[asb];
                                                // No break: if a name appears twice, the last match
                                                // wins.
                                                if (ary == asc)
                                                    asa = asb;
                                                asb++;
                                            }
                                            asd = 0;
                                            while (asd < atq.itemName.Length)
                                            {
                                                ase = atq.itemName[asd];
                                                if (arx == ase)
                                                    arz = asd;
                                                asd++;
                                            }
                                            if (arv == aru)
                                            {
                                                arm = asa;
                                                arn = arz;
                                            }
                                            arv++;
                                        }
                                    }
                                    else if ((art < atq.chanceToObtainLootForCondition && atq.nbCheese < atq.maxCheese) || (art < atq.chanceToObtainLootForCondition && atq.maxCheese == -1))
                                    {
                                        arn = atq.typeCondition;
                                        arm = atq.colorCondition;
                                    }
                                    else
                                    {
                                        // At most one multiplier is in the grid at once; a chain
                                        // of 5 or more outside the tutorial case places one on
                                        // this cell, with power from setMultiplier.
                                        if (atq.nbItemInLastChain >= 5 && !atq.multiplierInGrid && atq.isTutorial == 1)
                                        {
                                            atq.multiplierPower = atq.setMultiplier(atq.nbItemInLastChain);
                                            aro = true;
                                            atq.multiplierInGrid = true;
                                        }
                                        // Upper bounds are exclusive, so colour is 0 to colorID-1
                                        // and type 0 to typeID-1.
                                        arm = UnityEngine.Random.Range(0, atq.colorID);
                                        arn = UnityEngine.Random.Range(0, atq.typeID);
                                    }
                                }
                                ((UnityScript.Lang.Array)atq.arMap[ark])[arl] = new UnityScript.Lang.Array(3);
                                ((UnityScript.Lang.Array)((UnityScript.Lang.Array)atq.arMap[ark])[arl])[0] = arm;
                                ((UnityScript.Lang.Array)((UnityScript.Lang.Array)atq.arMap[ark])[arl])[1] = arn;
                                // Slot 2 holds the multiplier power, or 0 for a plain piece.
                                if (aro)
                                    ((UnityScript.Lang.Array)((UnityScript.Lang.Array)atq.arMap[ark])[arl])[2] = atq.multiplierPower;
                                else
                                    ((UnityScript.Lang.Array)((UnityScript.Lang.Array)atq.arMap[ark])[arl])[2] = 0;
                                // Entry layout is column, row, colour or code, type.
                                atq.addedElements.Push(new int[] {arl, ark, arm, arn});
                            }

                            object cell = ((UnityScript.Lang.Array)atq.arMap[ark])[arl];
                            if (!( cell is UnityScript.Lang.Array ))
                                cell = Boo.Lang.Runtime.RuntimeServices.Coerce(cell, typeof(UnityScript.Lang.Array));
                            asf = (UnityScript.Lang.Array)cell;
                            // itemConversion turns the numeric cell into names: index 0 the kind
                            // (monkey, bananabunch, dynamite, spray or an item), index 1 the
                            // variant or colour, index 2 a bonus flag checked further down.
                            asg = atq.itemConversion(asf);
                            // Target centre of the cell. With a spacing of 0.1 and column 3, x is
                            // 0.05 + 0.3 = 0.35; y is computed the same way from the row.
                            ash = atq.spacingElementX / 2 + atq.spacingElementX * arl;
                            asi = atq.spacingElementY / 2 + atq.spacingElementY * ark;
                            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "monkey"))
                            {
                                atq.playSound("monkeyLaugh");
                                object monkeyPath = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "prefabs/monkey", asg[1]);
                                if (!( monkeyPath is string ))
                                    monkeyPath = Boo.Lang.Runtime.RuntimeServices.Coerce(monkeyPath, typeof(string));
                                arp = (string)monkeyPath;
                                atq.monkeyInGrid.Push(new int[] {arl, ark, 0});
                            }
                            else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "bananabunch") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "dynamite") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "spray"))
                            {
                                // The bunch, dynamite and spray texture keys are the kind name alone
                                // (as checkAround's "_light" keys); coloured items use "colour_item".
                                object bunchName = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", asg[0], string.Empty);
                                if (!( bunchName is string ))
                                    bunchName = Boo.Lang.Runtime.RuntimeServices.Coerce(bunchName, typeof(string));
                                arp = (string)bunchName;
                            }
                            else if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "dynamite") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "spray"))
                            {
                                object textureName = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", asg[1], "_"), asg[0]);
                                if (!( textureName is string ))
                                    textureName = Boo.Lang.Runtime.RuntimeServices.Coerce(textureName, typeof(string));
                                arp = (string)textureName;
                            }

                            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "monkey"))
                            {
                                object texture = atq.obElement[arp];
                                if (!( texture is UnityEngine.Texture2D ))
                                    texture = Boo.Lang.Runtime.RuntimeServices.Coerce(texture, typeof(UnityEngine.Texture2D));
                                asj = (UnityEngine.Texture2D)texture;
                            }
                            else
                            {
                                // Monkey prefabs are picked by variant minus one, so variant 1
                                // uses index 0 and variant 4 uses index 3.
                                object monkeyPrefab = atq.monkeyItem[arn - 1];
                                if (!( monkeyPrefab is UnityEngine.GameObject ))
                                    monkeyPrefab = Boo.Lang.Runtime.RuntimeServices.Coerce(monkeyPrefab, typeof(UnityEngine.GameObject));
                                ask = (UnityEngine.GameObject)monkeyPrefab;
                            }
                            // Spawned far off-screen at 1000,1000 so it is not seen before it is
                            // positioned and labelled.
                            asl = UnityEngine.Object.Instantiate(atq.element, new UnityEngine.Vector3(1000, 1000, 0), UnityEngine.Quaternion.identity);
                            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "monkey") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "bananabunch") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "dynamite") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "spray"))
                            {
                                asl.SendMessage("setMyObject", asg[1]);
                                asm = new UnityScript.Lang.Array();
                                asm.Add(asg[0]);
                                asm.Add(asg[1]);
                                asm.Add(asf[0]);
                                asm.Add(asf[1]);
                                asl.SendMessage("whoIam", asm);
                            }
                            // Name and tag are both "column_row", e.g. "3_5", and serve as the key
                            // for finding the piece by cell.
                            asl.name = arl + "_" + ark;
                            asl.tag = arl + "_" + ark;

                            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "monkey") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "bananabunch"))
                            {
                                // asn is how many the piece needs: a monkey one cheese, as
                                // createMap and monkeyPop ask (the (difficulty + 1) * 10 written
                                // here was over the cheese cap, so it could never be fed); bunches
                                // take a random 1 + floor(chain/2) up to 3 + floor(chain/2), e.g. 3
                                // to 5 after a 4-chain.
                                asn = default(int);
                                aso = default(int);
                                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "monkey"))
                                    asn = 1;
                                else
                                {
                                    if (atq.turn == 0)
                                        aso = 0;
                                    else
                                        aso = atq.turn / 20;
                                    if (aso < 1)
                                        aso = 0;
                                    asn = ((int)(UnityEngine.Random.Range(1 + UnityEngine.Mathf.Floor(atq.nbItemInLastChain / 2), 4 + UnityEngine.Mathf.Floor(atq.nbItemInLastChain / 2))));
                                }
                                // The need is at least 1, doubled for monkeys under
                                // doubleMonkeyBanana, and anything over 100 becomes 99; exactly
                                // 100 is kept.
                                if (asn < 1)
                                    asn = 1;
                                if (atq.doubleMonkeyBanana && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "monkey"))
                                    asn *= 2;
                                if (asn > 100)
                                    asn = 99;
                                asq = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(asl.transform);
                                while (asq.MoveNext())
                                {
                                    object child = asq.Current;
                                    if (!( child is UnityEngine.Transform ))
                                        child = Boo.Lang.Runtime.RuntimeServices.Coerce(child, typeof(UnityEngine.Transform));
                                    asp = (UnityEngine.Transform)child;
                                    // The child named "plank" is renamed so its role can be found
                                    // by name later, and its texture is cleared for special
                                    // pieces.
                                    if (asp.name == "plank")
                                    {
                                        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "bananabunch"))
                                        {
                                            asp.name = "bananaGain";
                                            // Update writes the changed transform back through the
                                            // enumerator, as the UnityScript runtime expects after
                                            // changing a loop variable.
                                            UnityScript.Lang.UnityRuntimeServices.Update(asq, asp);
                                            asp.GetComponent<GUITexture>().texture = null;
                                            UnityScript.Lang.UnityRuntimeServices.Update(asq, asp);
                                        }
                                        else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "monkey"))
                                        {
                                            asp.name = "monkey";
                                            UnityScript.Lang.UnityRuntimeServices.Update(asq, asp);
                                        }
                                    }
                                }
                                asl.SendMessage("setNeeded", asn);
                            }
                            else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "dynamite"))
                            {
                                ass = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(asl.transform);
                                while (ass.MoveNext())
                                {
                                    object child = ass.Current;
                                    if (!( child is UnityEngine.Transform ))
                                        child = Boo.Lang.Runtime.RuntimeServices.Coerce(child, typeof(UnityEngine.Transform));
                                    asr = (UnityEngine.Transform)child;
                                    if (asr.name == "plank")
                                    {
                                        asr.name = "dynamite";
                                        UnityScript.Lang.UnityRuntimeServices.Update(ass, asr);
                                        asr.GetComponent<GUITexture>().texture = null;
                                        UnityScript.Lang.UnityRuntimeServices.Update(ass, asr);
                                    }
                                }
                            }
                            else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "spray"))
                            {
                                // The spray sparkle is parented to the piece and set to local x
                                // and y of 0 so it sits centred on it.
                                asu = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("prefabs/shiny_spray", typeof(UnityEngine.GameObject)) as UnityEngine.GameObject, new UnityEngine.Vector3(1000, 1000, 1), UnityEngine.Quaternion.identity);
                                asu.transform.parent = asl.transform;
                                ath = asu.transform.localPosition;
                                ath.x = 0;
                                asu.transform.localPosition = ath;
                                atj = asu.transform.localPosition;
                                atj.y = 0;
                                asu.transform.localPosition = atj;
                                asw = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(asl.transform);
                                while (asw.MoveNext())
                                {
                                    object child = asw.Current;
                                    if (!( child is UnityEngine.Transform ))
                                        child = Boo.Lang.Runtime.RuntimeServices.Coerce(child, typeof(UnityEngine.Transform));
                                    asv = (UnityEngine.Transform)child;
                                    if (asv.name == "plank")
                                    {
                                        asv.name = "spray";
                                        UnityScript.Lang.UnityRuntimeServices.Update(asw, asv);
                                        asv.GetComponent<GUITexture>().texture = null;
                                        UnityScript.Lang.UnityRuntimeServices.Update(asw, asv);
                                    }
                                }
                            }
                            // The cell given the multiplier (aro): slot 2 holds its power (2 or
                            // more), which the tile keeps as bonusPower for the chain that takes it.
                            else if (aro)
                            {
                                asl.SendMessage("setBonus", atq.multiplierPower);
                                asx = asl.transform.position;
                                asx.z = asx.z + 10;
                                asy = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("prefabs/bonusEffect", typeof(UnityEngine.GameObject)) as UnityEngine.GameObject, asx, UnityEngine.Quaternion.identity);
                                asy.transform.parent = asl.transform;
                                atb = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(asl.transform);
                                while (atb.MoveNext())
                                {
                                    object child = atb.Current;
                                    if (!( child is UnityEngine.Transform ))
                                        child = Boo.Lang.Runtime.RuntimeServices.Coerce(child, typeof(UnityEngine.Transform));
                                    asz = (UnityEngine.Transform)child;
                                    if (asz.name == "plank")
                                    {
                                        ata = asz.GetComponent<GUITexture>();
                                        UnityScript.Lang.UnityRuntimeServices.Update(atb, asz);
                                        ata.name = "bonus";
                                        ata.texture = null;
                                    }
                                }
                            }
                            else
                            {
                                // Plain items: the plank texture is cleared, and a "multiplier"
                                // child is renamed "bonus" with its text emptied.
                                atd = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(asl.transform);
                                while (atd.MoveNext())
                                {
                                    object child = atd.Current;
                                    if (!( child is UnityEngine.Transform ))
                                        child = Boo.Lang.Runtime.RuntimeServices.Coerce(child, typeof(UnityEngine.Transform));
                                    atc = (UnityEngine.Transform)child;
                                    if (atc.name == "plank")
                                    {
                                        atc.GetComponent<GUITexture>().texture = null;
                                        UnityScript.Lang.UnityRuntimeServices.Update(atd, atc);
                                    }
                                    else if (atc.name == "multiplier")
                                    {
                                        atc.name = "bonus";
                                        UnityScript.Lang.UnityRuntimeServices.Update(atd, atc);
                                        atc.GetComponent<GUIText>().text = string.Empty;
                                        UnityScript.Lang.UnityRuntimeServices.Update(atd, atc);
                                    }
                                }
                            }

                            asl.transform.parent = atq.gameContainer.transform;
                            if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(asg[0], "monkey"))
                            {
                                // Non-monkey pieces show their looked-up texture at half alpha.
                                asl.GetComponent<GUITexture>().texture = asj;
                                atl = asl.GetComponent<GUITexture>().color;
                                atl.a = 0.5f;
                                asl.GetComponent<GUITexture>().color = atl;
                            }
                            else
                            {
                                // Monkeys get their own prefab as a child and animation 3 in place
                                // of a texture.
                                atf = UnityEngine.Object.Instantiate(ask, asl.transform.position, UnityEngine.Quaternion.identity);
                                atf.transform.parent = asl.transform;
                                asl.BroadcastMessage("setAnimation", 3);
                            }
                            atn = asl.transform.localPosition;
                            atn.x = ash;
                            asl.transform.localPosition = atn;
                            // Each piece starts at local y 1.3, above the board, and slides to its
                            // row in 0.35 s.
                            atp = asl.transform.localPosition;
                            atp.y = 1.3f;
                            asl.transform.localPosition = atp;
                            iTween.MoveTo(asl, iTween.Hash("y", asi, "easeType", "linear", "islocal", true, "time", 0.35f));
                            arj++;
                            // A 0.01 s pause per cell staggers the falls; resuming enters state 2.
                            return Yield(2, new WaitForSeconds(0.01f));
                        }
                        arl++;
                    }
                    ark++;
                    arl = 0;
                }
                // The scan is done; the generator ends in state 1.
                YieldDefault(1);
                return false;
            }
        }
    }
    [System.Serializable]
    internal sealed partial class gf : Boo.Lang.GenericGenerator<UnityEngine.YieldInstruction>
    {
        internal mapGenerator atr;
        /// <summary>
        /// Holds the owning mapGenerator so every enumeration runs against the same board.
        /// </summary>
        public gf(mapGenerator self_)
        {
            this.atr = self_;
        }
        public override System.Collections.Generic.IEnumerator<UnityEngine.YieldInstruction> GetEnumerator()
        {
            // Each enumeration gets a fresh enumerator with its own state.
            return new mapGenerator.gf.gg(atr);
        }
        [System.Serializable]
        internal sealed partial class gg : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.YieldInstruction>, System.Collections.IEnumerator
        {
            internal int ats;
            internal string att;
            internal string atu;
            internal string atv;
            internal int atw;
            internal int atx;
            internal int aty;
            internal System.Collections.Hashtable atz;
            internal System.Collections.Hashtable aua;
            internal bool aub;
            internal bool auc;
            internal int aud;
            internal bool aue;
            internal int auf;
            internal bool aug;
            internal UnityScript.Lang.Array auh;
            internal int aui;
            internal int auj;
            internal UnityScript.Lang.Array auk;
            internal int aul;
            internal UnityEngine.GameObject aum;
            internal UnityScript.Lang.Array aun;
            internal string auo;
            internal int aup;
            internal int auq;
            internal int aur;
            internal int aus;
            internal UnityScript.Lang.Array aut;
            internal float auu;
            internal UnityEngine.Vector3 auv;
            internal UnityEngine.GameObject auw;
            internal int aux;
            internal int auy;
            internal mapGenerator auz;
            public gg(mapGenerator self_)
            {
                this.auz = self_;
            }
        }
    }
}
