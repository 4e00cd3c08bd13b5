[System.Serializable]
public partial class mapGenerator : UnityEngine.MonoBehaviour
{

    /// <summary>
    /// Coroutine that instantiates one tile per arMap cell under gameContainer, with i as the row
    /// (vertical) and j as the column (horizontal). Each tile is named and tagged "j_i", and
    /// updateHashGridObject and fallDown find it again only through that tag. After the grid is
    /// built it either plays the level-info intro, which launchIt later dismisses, or starts play
    /// directly.
    /// </summary>
    public virtual System.Collections.IEnumerator createMap()
    {
        UnityEngine.Texture2D elementToLoad = null;
        UnityEngine.GameObject obToLoad = null;
        // An existing container found by name is reused, so repeated calls fill the same parent
        // instead of creating another one.
        if (!(bool)UnityEngine.GameObject.Find("gameContainer"))
        {
            gameContainer = new UnityEngine.GameObject();
            gameContainer.name = "gameContainer";
        }
        else
            gameContainer = UnityEngine.GameObject.Find("gameContainer");
        UnityEngine.Vector3 containerPosition = gameContainer.transform.position;
        // Centres the grid horizontally in 0..1 screen space. With widthMap 8 and spacingElementX
        // 0.1 the container sits at x 0.1, so the columns span 0.1 to 0.9.
        containerPosition.x = (1 - widthMap * spacingElementX) / 2;
        gameContainer.transform.position = containerPosition;
        // The vertical offset is fixed at 0.23 whatever the map size.
        containerPosition = gameContainer.transform.position;
        containerPosition.y = 0.23f;
        gameContainer.transform.position = containerPosition;
        for (int i = 0; i < heightMap; i +=1)
            for (int j = 0; j < widthMap; j +=1)
            {
                // Each row of arMap holds per-cell arrays. Values that are not already a
                // UnityScript Array are coerced so item can be indexed.
                object cell = ((UnityScript.Lang.Array)arMap[i])[j];
                if (!(cell is UnityScript.Lang.Array))
                    cell = Boo.Lang.Runtime.RuntimeServices.Coerce(cell, typeof(UnityScript.Lang.Array));
                UnityScript.Lang.Array item = (UnityScript.Lang.Array)cell;
                // arItem[0] is the kind tested below ("monkey", "bananabunch", "dynamite", "spray"
                // or anything else). arItem[1] is part of the texture key and goes to setMyObject.
                // arItem[2] equal to 1 marks a bonus tile.
                UnityScript.Lang.Array arItem = itemConversion(item);
                string strItemToLoad = null;
                // This is the cell centre in container-local units. For example, spacingElementY
                // 0.1 and row 2 give 0.05 + 0.2 = 0.25, and row 0 is the lowest row.
                float x = spacingElementX / 2 + spacingElementX * j;
                float y = spacingElementY / 2 + spacingElementY * i;
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[0], "monkey"))
                {
                    playSound("monkeyLaugh");
                    strItemToLoad = ((string)(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "prefabs/monkey", arItem[1])));
                    // The monkey is recorded as [column, row, 0]. fallDown rewrites the row when
                    // the column collapses and keeps the third value.
                    monkeyInGrid.Push(new int[]
                        {
                            j,
                            i,
                            0
                        });
                }
                else
                    if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[0], "bananabunch"))
                        strItemToLoad = ((string)(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", arItem[0], string.Empty)));
                    else if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[0], "dynamite") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[0], "spray"))
                        strItemToLoad = ((string)(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", arItem[1], "_"), arItem[0])));
                // Monkeys take their visual from the monkeyItem[0] prefab instead of from a
                // texture.
                if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[0], "monkey"))
                    elementToLoad = ((UnityEngine.Texture2D)obElement[strItemToLoad]);
                else
                    obToLoad = ((UnityEngine.GameObject)monkeyItem[0]);
                // The tile is spawned far off screen at 1000, 1000 and only placed in its cell at
                // the end of this iteration.
                UnityEngine.GameObject ob = UnityEngine.Object.Instantiate(element, new UnityEngine.Vector3(1000, 1000, 0), UnityEngine.Quaternion.identity);
                // Only ordinary tiles receive setMyObject. When the fall is animated they also
                // receive whoIam with kind, arItem[1], item[0] and item[1].
                if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[0], "monkey") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[0], "bananabunch") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[0], "dynamite") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[0], "spray"))
                {
                    ob.SendMessage("setMyObject", arItem[1]);
                    if (animateGridFall)
                    {
                        UnityScript.Lang.Array arDataOb = new UnityScript.Lang.Array(arItem[0], arItem[1], item[0], item[1]);
                        ob.SendMessage("whoIam", arDataOb);
                    }
                }
                // Name and tag share the "column_row" string, so column 3 row 5 gives "3_5". Unity
                // only accepts tags defined in the project's tag list, so every such combination
                // has to exist there.
                ob.name = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(j, "_"), i);
                ob.tag = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(j, "_"), i);
                // Monkeys and bunches increment their on-screen counters and relabel their "plank"
                // child.
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[0], "monkey") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[0], "bananabunch"))
                {
                    if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[0], "monkey"))
                    {
                        // Alpha 0 hides the base tile of a monkey. What shows instead is the
                        // monkey prefab attached as a child further down.
                        UnityEngine.Color monkeyColor = ob.GetComponent<UnityEngine.GUITexture>().color;
                        monkeyColor.a = 0;
                        ob.GetComponent<UnityEngine.GUITexture>().color = monkeyColor;
                        monkeyOnScreen++;
                        ob.SendMessage("setNeeded", 1);
                    }
                    else
                        bunchOnScreen++;
                    // The loop covers direct children only. A child named "plank" becomes
                    // "bananaGain" with its texture cleared for a bunch, or "monkey" with its
                    // GUITexture disabled for a monkey.
                    foreach (UnityEngine.Transform t in ob.transform)
                        if (t.name == "plank")
                            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[0], "bananabunch"))
                            {
                                t.name = "bananaGain";
                                t.GetComponent<UnityEngine.GUITexture>().texture = null;
                            }
                            else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[0], "monkey"))
                            {
                                t.name = "monkey";
                                t.GetComponent<UnityEngine.GUITexture>().enabled = false;
                            }
                }
                else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[0], "dynamite"))
                {
                    // Dynamite, and spray below, rename the plank child to their kind and clear
                    // its texture.
                    foreach (UnityEngine.Transform t in ob.transform)
                        if (t.name == "plank")
                        {
                            t.name = "dynamite";
                            t.GetComponent<UnityEngine.GUITexture>().texture = null;
                        }
                }
                else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[0], "spray"))
                {
                    UnityEngine.Vector3 posEffect = new UnityEngine.Vector3(1000, 1000, 1);
                    // The spray effect is parented to the tile and then set to local x and y of 0,
                    // which centres it on the tile whatever its spawn point was.
                    UnityEngine.GameObject uglyEffect = UnityEngine.Object.Instantiate(((UnityEngine.GameObject)UnityEngine.Resources.Load("prefabs/shiny_spray", typeof(UnityEngine.GameObject))), posEffect, UnityEngine.Quaternion.identity);
                    uglyEffect.transform.parent = ob.transform;
                    UnityEngine.Vector3 effectPosition = uglyEffect.transform.localPosition;
                    effectPosition.x = 0;
                    uglyEffect.transform.localPosition = effectPosition;
                    effectPosition = uglyEffect.transform.localPosition;
                    effectPosition.y = 0;
                    uglyEffect.transform.localPosition = effectPosition;
                    foreach (UnityEngine.Transform t in ob.transform)
                        if (t.name == "plank")
                        {
                            t.name = "spray";
                            t.GetComponent<UnityEngine.GUITexture>().texture = null;
                        }
                }
                else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[2], 1))
                {
                    UnityEngine.Vector3 posShinyEffectBonus = ob.transform.position;
                    posShinyEffectBonus.z = posShinyEffectBonus.z + 10;
                    UnityEngine.GameObject shinyEffectBonus = UnityEngine.Object.Instantiate(((UnityEngine.GameObject)UnityEngine.Resources.Load("prefabs/bonusEffect", typeof(UnityEngine.GameObject))), posShinyEffectBonus, UnityEngine.Quaternion.identity);
                    shinyEffectBonus.transform.parent = ob.transform;
                    foreach (UnityEngine.Transform t in ob.transform)
                        if (t.name == "plank")
                        {
                            UnityEngine.GUITexture bonus = t.GetComponent<UnityEngine.GUITexture>();
                            // Setting name on the GUITexture component renames its GameObject, so
                            // the plank child ends up named "bonus".
                            bonus.name = "bonus";
                            bonus.texture = null;
                        }
                }
                else
                {
                    // Ordinary tiles keep the plank child under its own name, with only its
                    // texture cleared.
                    foreach (UnityEngine.Transform t in ob.transform)
                        if (t.name == "plank")
                        {
                            t.GetComponent<UnityEngine.GUITexture>().texture = null;
                        }
                }
                // Parenting to the container makes the localPosition values set below relative to
                // the offsets computed at the top.
                ob.transform.parent = gameContainer.transform;
                if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(arItem[0], "monkey"))
                {
                    ob.GetComponent<UnityEngine.GUITexture>().texture = elementToLoad;
                    UnityEngine.Color elementColor = ob.GetComponent<UnityEngine.GUITexture>().color;
                    elementColor.a = 0.5f;
                    ob.GetComponent<UnityEngine.GUITexture>().color = elementColor;
                }
                else
                {
                    UnityEngine.Vector3 posMonkey = ob.transform.position;
                    // The monkey visual is a separate instance made a child of the tile, so it
                    // follows the tile when it moves. setAnimation 3 is broadcast to it and all of
                    // its children.
                    UnityEngine.GameObject typeMonkey = UnityEngine.Object.Instantiate(obToLoad, posMonkey, UnityEngine.Quaternion.identity);
                    typeMonkey.transform.parent = ob.transform;
                    typeMonkey.BroadcastMessage("setAnimation", 3);
                }
                // x is always set at once. Only y differs between the animated path and the
                // instant path.
                UnityEngine.Vector3 obPosition = ob.transform.localPosition;
                obPosition.x = x;
                ob.transform.localPosition = obPosition;
                if (animateGridFall)
                {
                    obPosition = ob.transform.localPosition;
                    // In the animated fall each tile starts at local y 1.3 and tweens linearly to
                    // its row in 0.3 s. The 0.02 s pause per tile staggers the tiles, so an 8 by 8
                    // grid takes about 64 × 0.02 = 1.28 s to release them all.
                    obPosition.y = 1.3f;
                    ob.transform.localPosition = obPosition;
                    iTween.MoveTo(ob, iTween.Hash(new object[]
                        {
                            "y",
                            y,
                            "easeType",
                            "linear",
                            "islocal",
                            true,
                            "time",
                            0.3f
                        }));
                    yield return new UnityEngine.WaitForSeconds(0.02f);
                }
                else
                {
                    obPosition = ob.transform.localPosition;
                    obPosition.y = y;
                    ob.transform.localPosition = obPosition;
                }
            }
        // This runs only after every tile exists and is tagged, because the hash is built from tag
        // lookups.
        updateHashGridObject();
        // The intro path is skipped once firstLaunchDone is set, and for boss levels and for
        // levels named "lvl1" and "lvl2". It dims fadeBoss to alpha 0.3 and bounces levelInfo down
        // to y 0.5. After 0.5 s it sets launchable so launchIt can dismiss the intro.
        if (!firstLaunchDone && typeLevel != "boss" && nameLevel != "lvl1" && nameLevel != "lvl2")
        {
            iTween.FadeTo(fadeBoss, iTween.Hash(new object[]
                {
                    "alpha",
                    0.3f,
                    "easeType",
                    "linear",
                    "time",
                    0.2f
                }));
            iTween.MoveTo(levelInfo, iTween.Hash(new object[]
                {
                    "y",
                    0.5f,
                    "easeType",
                    "EaseOutBounce",
                    "time",
                    1
                }));
            yield return new UnityEngine.WaitForSeconds(0.5f);
            firstLaunchDone = true;
            move = true;
            launchable = true;
        }
        else
        {
            // Direct start uses the same steps as the end of launchIt. It records startTime and
            // starts the tutorial when tutoPhase is 0 and the tutorial is not "boss". Outside
            // tutorial mode it turns on the animated fall for later rebuilds, and sets move unless
            // allDisable is set or the level is a boss level.
            startTime = UnityEngine.Time.time;
            if (modeTutorial && tutoPhase == 0)
            {
                tutoLength = hashTutorial.Count;
                if (currentTutoName != "boss")
                    StartCoroutine(tutorial(string.Empty));
            }
            if (!modeTutorial)
            {
                animateGridFall = true;
                if (!allDisable && typeLevel != "boss")
                    move = true;
            }
        }
    }

    /// <summary>
    /// Dismisses the intro shown by createMap and starts play. The running levelInfo tween is
    /// stopped first so the move to y 1.5 does not compete with it. The 0.3 s wait matches that
    /// tween's duration, after which the steps mirror createMap's direct-start branch and
    /// launchable is cleared.
    /// </summary>
    public virtual System.Collections.IEnumerator launchIt()
    {
        // move stays false while the intro slides away.
        move = false;
        iTween.Stop(levelInfo);
        iTween.FadeTo(fadeBoss, iTween.Hash(new object[]
            {
                "alpha",
                0,
                "easeType",
                "linear",
                "time",
                0.2f
            }));
        iTween.MoveTo(levelInfo, iTween.Hash(new object[]
            {
                "y",
                1.5f,
                "easeType",
                "linear",
                "time",
                0.3f
            }));
        yield return new UnityEngine.WaitForSeconds(0.3f);
        startTime = UnityEngine.Time.time;
        if (modeTutorial && tutoPhase == 0)
        {
            tutoLength = hashTutorial.Count;
            if (currentTutoName != "boss")
                StartCoroutine(tutorial(string.Empty));
        }
        if (!modeTutorial)
        {
            animateGridFall = true;
            if (!allDisable && typeLevel != "boss")
                move = true;
        }
        launchable = false;
    }

    public virtual void updateHashGridObject()
    {
        // Rebuilds the "column_row" to tile map from scratch. FindWithTag returns null when no
        // active object carries the tag, so empty cells are stored as null and every grid key is
        // present.
        hashGridObject.Clear();
        for (int i = 0; i < heightMap; i +=1)
        {
            for (int j = 0; j < widthMap; j +=1)
            {
                UnityEngine.GameObject ob = UnityEngine.GameObject.FindWithTag(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(j, "_"), i));
                hashGridObject.Add(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(j, "_"), i), ob);
            }
        }
    }

    /// <summary>
    /// Resolves the end of a chain. It rates the chain length, collapses each column downward over
    /// cells whose arMap value is 0, retags and moves the surviving tiles, and refills the board.
    /// It then runs the turn bookkeeping, the loss checks and the tutorial stepping. It ends either
    /// by setting endReloadGrid, plus move outside tutorial mode, or with an early yield break that
    /// leaves both unset.
    /// </summary>
    public virtual System.Collections.IEnumerator fallDown()
    {
        int x = 0;
        int y = 0;
        // Chains of three or more are logged. The rating bands are 7–12, 13–18, 19–24 and 25
        // upward, each with its own messageChain index and counter, and shorter chains get no
        // message.
        if (nbItemInLastChain > 2)
            tabAllLengthChainDone.Push(nbItemInLastChain);
        if (nbItemInLastChain > 6 && nbItemInLastChain < 13)
        {
            messageChain(0);
            totalGoodChain++;
            if (typeLevel == "collectBanana")
                bunchForNextScreen = 1;
        }
        else if (nbItemInLastChain > 12 && nbItemInLastChain < 19)
        {
            messageChain(1);
            totalExcellentChain++;
            if (typeLevel == "collectBanana")
                bunchForNextScreen = 2;
        }
        else if (nbItemInLastChain > 18 && nbItemInLastChain < 25)
        {
            messageChain(2);
            totalAmazingChain++;
            // Random.Range with int bounds excludes the maximum, so this gives 2 or 3.
            if (typeLevel == "collectBanana")
                bunchForNextScreen = UnityEngine.Random.Range(2, 4);
        }
        else if (nbItemInLastChain >= 25)
        {
            messageChain(3);
            playSound("ahoy");
            totalAhoyChain++;
            if (typeLevel == "collectBanana")
                bunchForNextScreen = 3;
        }
        yield return new UnityEngine.WaitForSeconds(0.3f);
        // The inner for has no initializer, so y is reset to 0 at the bottom of this loop before
        // the next column.
        while (x <= widthMap - 1)
        {
            UnityScript.Lang.Array col = new UnityScript.Lang.Array();
            // Scans the column from row 0 upward, pushing non-empty cells into col in order, so
            // each cell's new row is col.length - 1 after its push. For example, rows [A, 0, B, 0,
            // C] become col [A, B, C]: B moves from row 2 to row 1 and C from row 4 to row 2.
            for (; y <= heightMap - 1; y +=1)
                if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(((UnityScript.Lang.Array)arMap[y])[x], 0))
                {
                    col.Push(((UnityScript.Lang.Array)arMap[y])[x]);
                    int color = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(((UnityScript.Lang.Array)((UnityScript.Lang.Array)arMap[y])[x])[0]);
                    // The tile is found by its old tag before being retagged. Going bottom-up, a
                    // new row is never above the old one, so a new tag only reuses a row already
                    // visited and lookups for higher rows still find the right tile.
                    UnityEngine.GameObject obRename = UnityEngine.GameObject.FindWithTag(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(x, "_"), y));
                    // For a cell whose first value is 10, the monkeyInGrid entry matching the old
                    // column and row is moved to the new row, keeping its third value.
                    if (color == 10)
                        for (int currentMonkey = 0; currentMonkey < monkeyInGrid.length; currentMonkey +=1)
                        {
                            object monkeyEntry = monkeyInGrid[currentMonkey];
                            if (!(monkeyEntry is UnityScript.Lang.Array))
                                monkeyEntry = Boo.Lang.Runtime.RuntimeServices.Coerce(monkeyEntry, typeof(UnityScript.Lang.Array));
                            UnityScript.Lang.Array currentMonkeyData = (UnityScript.Lang.Array)monkeyEntry;
                            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(currentMonkeyData[0], x) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(currentMonkeyData[1], y))
                                monkeyInGrid[currentMonkey] = new object[]
                                    {
                                        x,
                                        col.length - 1,
                                        currentMonkeyData[2]
                                    };
                        }
                    if ((bool)obRename)
                    {
                        obRename.name = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(x, "_"), col.length - 1);
                        obRename.tag = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(x, "_"), col.length - 1);
                    }
                }
            // A full column with no zeros needs no change, because every cell keeps its row.
            if (col.length < heightMap)
            {
                // The compacted column is padded with zeros at the top and written back to arMap.
                // Non-zero entries come first, so inc equals each tile's new row. Each retagged
                // tile is sent its new local y; for example, spacingElementY 0.1 and new row 1
                // give 0.15.
                int toAdd = heightMap - col.length;
                for (int i = 0; i < toAdd; i +=1)
                    col.Push(0);
                int inc = 0;
                for (int j = 0; j < heightMap; j +=1)
                {
                    ((UnityScript.Lang.Array)arMap[j])[x] = col[j];
                    if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(col[j], 0))
                    {
                        UnityEngine.GameObject ob = UnityEngine.GameObject.FindWithTag(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(x, "_"), inc));
                        if ((bool)ob)
                            ob.SendMessage("move", spacingElementY / 2 + spacingElementY * inc);
                        inc +=1;
                    }
                }
            }
            x +=1;
            y = 0;
        }
        UnityEngine.GameObject arrow = UnityEngine.GameObject.Find("arrow");
        if ((bool)arrow)
            UnityEngine.Object.Destroy(arrow);
        // This dead check and the ones below stop the coroutine before any further board or turn
        // change.
        if (dead)
            yield break;
        // The refill is the full one (refillBoardGenerator/refillBoardEnumerator: new tiles, drop rates, bunches, condition loot);
        // addElement only writes codes that nothing reads and creates no tiles.
        yield return StartCoroutine(new refillBoardGenerator(this).GetEnumerator());
        yield return new UnityEngine.WaitForSeconds(0.2f);
        // turn rises only when none of these flags is set. turnIncrease then keeps it from rising
        // again until it is cleared at the end of the non-tutorial branch.
        if (!bossPowerInit && !isMonkey && !isDynamite && !isChainCombo && !modeTutorial && !stoleBanana && !isBossAction)
        {
            if (dead)
                yield break;
            if (!turnIncrease)
            {
                turn +=1;
                turnIncrease = true;
            }
        }
        if (dead)
            yield break;
        // These flags are cleared only after the turn check has read them. isMonkey is kept
        // because the branch below still reads it.
        stoleBanana = false;
        isBossAction = false;
        isAllMonkeyKill = false;
        isDynamite = false;
        isStole = false;
        nbChainCombo = 0;
        comboEnd = false;
        bossPowerInit = false;
        nbItemInChain = 0;
        yield return new UnityEngine.WaitForSeconds(0.3f);
        initBlast(currentBlastInAction);
        // The multiplier applies once and is then reset. For example, 120 points with
        // totalMultiplier 3 become 360.
        if (totalMultiplier > 0)
        {
            scoreForThisTurn *= totalMultiplier;
            totalMultiplier = 0;
        }
        multiplierInGrid = false;
        // Adds a sixth of the turn's score per boss killed. For example, 360 points with
        // nbBossKill 2 give 360 + floor(2 × 60) = 480.
        StartCoroutine(main.EvaluateScore((int)(scoreForThisTurn + UnityEngine.Mathf.Floor((float)(nbBossKill * (scoreForThisTurn / 6))))));
        main.giveBananaCombo(bananaForThisTurn);
        scoreForThisTurn = 0;
        bananaForThisTurn = 0;
        comboBonusMultiplier = 0;
        // When objectifCompleted and bossKilled are both set, the coroutine ends here and leaves
        // move and endReloadGrid unchanged.
        if (objectifCompleted && bossKilled)
            yield break;
        if (!modeTutorial)
        {
            // When isMonkey is set, kills are tallied first. If robertHere is set, the boss face
            // animation and an extra monkeyPop run as well, all before the move check.
            if (isMonkey)
            {
                updateMonkeyKill();
                if (robertHere)
                {
                    yield return StartCoroutine(bossFaceAnimation());
                    yield return StartCoroutine(monkeyPop(10, 10, true));
                }
                yield return StartCoroutine("noMoreMove");
                // && binds tighter than ||. The level is lost when movePossible is false and
                // nbCheese is 0 or less, and either paint and shuffle are both off or
                // allBlastDisabled is set. The same test appears twice more below.
                if (!movePossible && !main.paintEnable && !main.shuffleEnable && nbCheese <= 0 || !movePossible && allBlastDisabled && nbCheese <= 0)
                {
                    // Shows the localized popup at viewport 0.5, 0.55 and opens the result screen
                    // with false and "move".
                    UnityEngine.GameObject obNoMore2 = UnityEngine.Object.Instantiate(nomore, new UnityEngine.Vector3(0.5f, 0.55f, 2000), UnityEngine.Quaternion.identity);
                    obNoMore2.SendMessage("init", locaManager.getTextLocalized("localization_190"));
                    StartCoroutine(resultScreen(false, "move"));
                    yield break;
                }
            }
            if (turnIncrease)
            {
                // On a monkeyChase level with totalTurn 0 and cheese held, giveCheeseFromGenerator
                // is started for the monkey chosen by selectOneMonkey and the coroutine stops.
                // turnIncrease is still set, so the per-turn updates below are skipped on this
                // pass.
                if (typeLevel == "monkeyChase" && totalTurn == 0 && nbCheese > 0)
                {
                    UnityScript.Lang.Array getAmonkey = selectOneMonkey();
                    if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(getAmonkey, null))
                    {
                        int xRandMonkey = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(getAmonkey[0]);
                        int yRandMonkey = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(getAmonkey[1]);
                        UnityEngine.GameObject obRandMonkey = UnityEngine.GameObject.FindWithTag(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(xRandMonkey, "_"), yRandMonkey));
                        StartCoroutine(main.giveCheeseFromGenerator(1, obRandMonkey, xRandMonkey, yRandMonkey));
                        yield break;
                    }
                }
                if (typeLevel == "boss")
                    turnInBossMode +=1;
                bunchForNextScreen = 0;
                currentTurnBeforeChangeCondition +=1;
                currentTurnForMonkeyDecrementation +=1;
                main.updateCoolDown();
                updateChain(nbItemInLastChain);
                updateSurvival();
                checkBananaCollect();
                if (!objectifCompleted)
                {
                    updateTurn();
                    yield return StartCoroutine(moveMonkey());
                    currentTurnBeforeMonkey +=1;
                    // Every nbTurnBeforeMonkeyPop counted turns, nbMonkeyPerPop monkeyPop calls
                    // run one after another. Then setMonkeyPop runs and the counter restarts.
                    if (currentTurnBeforeMonkey >= nbTurnBeforeMonkeyPop)
                    {
                        int pop;
                        for (pop = 0; pop < nbMonkeyPerPop; pop +=1)
                            yield return StartCoroutine(monkeyPop(10, 10, false));
                        setMonkeyPop();
                        currentTurnBeforeMonkey = 0;
                    }
                }
                yield return StartCoroutine("noMoreMove");
                if (!movePossible && !main.paintEnable && !main.shuffleEnable && nbCheese <= 0 || !movePossible && allBlastDisabled && nbCheese <= 0)
                {
                    UnityEngine.GameObject obNoMore = UnityEngine.Object.Instantiate(nomore, new UnityEngine.Vector3(0.5f, 0.55f, 2000), UnityEngine.Quaternion.identity);
                    obNoMore.SendMessage("init", locaManager.getTextLocalized("localization_190"));
                    StartCoroutine(resultScreen(false, "move"));
                    yield break;
                }
                if (currentTurnForMonkeyDecrementation >= nbTurnBeforeMonkeyPopDecrementation)
                    updateMonkeyPop();
                main.updateArmorBlast();
                currentTurnForDifficulty +=1;
                // A value of -1 turns difficulty growth off. Otherwise difficulty rises one step
                // every nbTurnBeforeDifficultyIncrementation turns and stops at nbStepDifficulty -
                // 1; with 5 steps and 4 turns it reaches 4 after 16 counted turns.
                if (nbTurnBeforeDifficultyIncrementation != -1)
                    if (currentTurnForDifficulty >= nbTurnBeforeDifficultyIncrementation)
                        if (difficulty < paramManager.nbStepDifficulty - 1)
                        {
                            difficulty +=1;
                            currentTurnForDifficulty = 0;
                            setDifficulty(difficulty);
                        }
                // A new cheese condition is set only if cheese was gained this turn and more than
                // turnBeforeChangeCheeseCondition turns have passed. The label resets to "0/"
                // followed by nbForCondition.
                if (cheeseGainThisTurn && currentTurnBeforeChangeCondition > turnBeforeChangeCheeseCondition)
                {
                    currentTurnBeforeChangeCondition = 0;
                    currentNbForCondition = 0;
                    txtObCondition.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(currentNbForCondition, "/"), nbForCondition);
                    setCheeseCondition();
                }
                cheeseGainThisTurn = false;
                yield return StartCoroutine(bossSpecialAttack());
            }
            // turnIncrease is cleared only here, after the bookkeeping, which lets the next
            // qualifying chain count a turn again.
            turnIncrease = false;
        }
        isMonkey = false;
        // A boss attack in the grid ends this pass here, without setting endReloadGrid or move.
        if (bossAttackInGrid)
        {
            bossAttackInGrid = false;
            yield break;
        }
        // The monkeyCheese tutorial step is inserted once, as soon as cheese is held.
        // monkeyTutoFeed keeps it from repeating.
        if (currentTutoName == "monkeyCheese" && nbCheese >= 1 && !monkeyTutoFeed)
        {
            modeTutorial = true;
            monkeyTutoFeed = true;
            StartCoroutine(tutorial(string.Empty));
            yield break;
        }
        // Zero pv opens the result screen with "life" and marks the reload as finished.
        if (pv == 0)
        {
            StartCoroutine(resultScreen(false, "life"));
            endReloadGrid = true;
            yield break;
        }
        if (!modeTutorial)
        {
            yield return StartCoroutine("noMoreMove");
            if (!movePossible && !main.paintEnable && !main.shuffleEnable && nbCheese <= 0 || !movePossible && allBlastDisabled && nbCheese <= 0)
            {
                UnityEngine.GameObject obNoMoreEnd = UnityEngine.Object.Instantiate(nomore, new UnityEngine.Vector3(0.5f, 0.55f, 2000), UnityEngine.Quaternion.identity);
                obNoMoreEnd.SendMessage("init", locaManager.getTextLocalized("localization_190"));
                StartCoroutine(resultScreen(false, "move"));
                yield break;
            }
        }
        else
        {
            // A manual tutorial step with no pirate advances tutoPhase and slides the bubble off,
            // down to y -0.2 or up to 1.15. After 1 s the bubble is destroyed. Then the next
            // tutorial map loads, or tutoNextStep runs once tutoLength phases are done.
            if (tutoMode == "manuel" && !pirateHere)
            {
                tutoPhase +=1;
                nbItemInChain = 0;
                main.totalBanana = 0;
                // The else pairs with the inner popupTutoPosition test, so a null bubble skips
                // both tweens.
                if (currentBubble != null)
                    if (popupTutoPosition == "down")
                        iTween.MoveTo(currentBubble, iTween.Hash(new object[]
                            {
                                "y",
                                -0.2f,
                                "easeType",
                                "easeOutSine",
                                "time",
                                0.3f
                            }));
                    else
                        if (popupTutoPosition == "up")
                            iTween.MoveTo(currentBubble, iTween.Hash(new object[]
                                {
                                    "y",
                                    1.15f,
                                    "easeType",
                                    "easeOutSine",
                                    "time",
                                    0.3f
                                }));
                yield return new UnityEngine.WaitForSeconds(1);
                UnityEngine.Object.Destroy(currentBubble);
                arDestroy.Clear();
                if (tutoPhase < tutoLength)
                {
                    createTutoMap();
                    yield return new UnityEngine.WaitForSeconds(1);
                    if (currentTutoName != "boss")
                        StartCoroutine(tutorial(string.Empty));
                }
                else
                    StartCoroutine(tutoNextStep());
            }
            // With a pirate present the bubble is dismissed the same way, but the phase does not
            // advance and no new map is loaded.
            if (tutoMode == "manuel" && pirateHere)
            {
                nbItemInChain = 0;
                main.totalBanana = 0;
                if (currentBubble != null)
                    if (popupTutoPosition == "down")
                        iTween.MoveTo(currentBubble, iTween.Hash(new object[]
                            {
                                "y",
                                -0.2f,
                                "easeType",
                                "easeOutSine",
                                "time",
                                0.3f
                            }));
                    else
                        if (popupTutoPosition == "up")
                            iTween.MoveTo(currentBubble, iTween.Hash(new object[]
                                {
                                    "y",
                                    1.15f,
                                    "easeType",
                                    "easeOutSine",
                                    "time",
                                    0.3f
                                }));
                yield return new UnityEngine.WaitForSeconds(1);
                UnityEngine.Object.Destroy(currentBubble);
                arDestroy.Clear();
            }
        }
        // Marks the reload as finished. move is set again only outside tutorial mode.
        endReloadGrid = true;
        bossAttackInGrid = false;
        if (!modeTutorial)
            move = true;
    }
}
