/*
 * Keeps the level running for mapGenerator: it copies level settings from paramManager into
 * fields, lays out the barrel row, starts the game, and runs the pause popup, the boss popup and
 * the retry flow. Pause time is tracked through pauseTime and pauseEnd, which share paused,
 * pauseTimer, totalPause and totalPauseBlast, and Update subtracts totalPause when timing monkey
 * pops. On a boss level, initGame must load preloadedBossAnimation before bossAnimation
 * instantiates it. bossAnimationFinish then calls bossAction, which places the boss head and opens
 * the boss popup, or undoes every boss effect when the id is "none".
 */
using System.Collections;
using UnityEngine;

public partial class mapGenerator : MonoBehaviour
{
    //level settings read from the loaded parameters
    public void XMLdata()
    {
        pv = paramManager.lifePoint;
        tabBanana = paramManager.tabBanana;
        pirateTurn = paramManager.pirateTurn;
        // The current pirate-turn counter starts at the full turn count read from the parameters.
        currentPirateTurn = paramManager.pirateTurn;
        maxMonkeyInGrid = paramManager.maxMonkeyInGrid;
        // monkeyTurnBased is forced to 1 whatever the parameters say, so the timed monkey pop in
        // Update, which needs monkeyTurnBased == 0, does not fire from here.
        monkeyTurnBased = 1;
        turnMonkeyPop = paramManager.turnMonkeyPop;
        enableChainCombo = paramManager.enableChainCombo;
        enableWildLootCollection = paramManager.enableWildLootCollection;
        killAllMonkeyAfterRewarded = paramManager.killAllMonkeyAfterRewarded;
        modeChainBoss = paramManager.modeChainBoss;
        nbMonkeyPerTurnMonkeyPop = paramManager.nbMonkeyPerTurnMonkeyPop;
        monkeyKillPerHearth = paramManager.monkeyKillPerHearth;
        shapeOrColor = paramManager.shapeOrColor;
        nbDoublonWinPerPirate = paramManager.nbDoublonWinPerPirate;
        clearingDoubloon = paramManager.clearingDoubloon;
        matchPoint = paramManager.matchPoint;
        matchXP = paramManager.matchXP;
        comboPoint = paramManager.comboPoint;
        comboXP = paramManager.comboXP;
        comboBanana = paramManager.comboBanana;
        monkeyPoint = paramManager.monkeyPoint;
        monkeyXP = paramManager.monkeyXP;
        monkeyBanana = paramManager.monkeyBanana;
        bossPoint = paramManager.bossPoint;
        bossXP = paramManager.bossXP;
        clearingPoint = paramManager.clearingPoint;
        clearingXP = paramManager.clearingXP;
        clearingBanana = paramManager.clearingBanana;
        dropRateMonkey = paramManager.dropMonkey;
        dropRateBananaBunch = paramManager.dropWild;
        dropRateDynamite = paramManager.dropDynamite;
        dropRateCheese = paramManager.dropCheese;
        // The per-item score is kept in two places, main.elementScore and scoreItem.
        main.elementScore = paramManager.scorePerItem;
        scoreItem = paramManager.scorePerItem;
    }

    //replaces every "|" by a line break
    public string textSplitter(string text)
    {
        // Split always returns at least one part, so text with no "|" comes back unchanged; "a|b"
        // becomes "a\nb".
        string[] parts = text.Split('|');
        if (parts.Length > 1)
        {
            return string.Join("\n", parts);
        }
        return text;
    }

    public void setBarrel()
    {
        float posY = 0.8f;
        float minX = 0.1f;
        float maxX = 0.816f;
        float range = maxX - minX;
        // Example: pirateTurn 4 gives range 0.716 and step 0.179. The loop runs for i = 1 to 3, so
        // index is 3, 2, 1 and x is 0.637, 0.458, 0.279. A pirateTurn of 1 or less creates no
        // barrels.
        float step = range / pirateTurn;
        int rightTexture = 0;
        // Barrels go in from right to left, so barrel1 is the rightmost. Their textures alternate,
        // starting with texBarrelD.
        for (int i = 1; i < pirateTurn; i++)
        {
            int index = pirateTurn - i;
            float posX = minX + index * step;
            GameObject newBarrel = Instantiate<GameObject>(barrel, new Vector3(posX, posY, 5f), Quaternion.identity);
            newBarrel.name = "barrel" + i;
            if (rightTexture == 0)
            {
                newBarrel.GetComponent<GUITexture>().texture = texBarrelD;
                rightTexture = 1;
            }
            else
            {
                newBarrel.GetComponent<GUITexture>().texture = texBarrelG;
                rightTexture = 0;
            }
        }
    }

    public void StartSound()
    {
        playSound("loadIn");
    }

    public IEnumerator initGame()
    {
        monkeyItem = paramManager.ob_monkeyItem;
        explosion = paramManager.ob_explosion;
        obElement = paramManager.ob_element;
        preloadedResultScreen = paramManager.ob_preloadedResultScreen;
        if (modeTutorial)
        {
            obBulleDown = paramManager.ob_obBulleDown;
            obBulleUp = paramManager.ob_obBulleUp;
        }
        if (typeLevel == "boss")
        {
            preloadedBossAnimation = (GameObject)Resources.Load("MonkeyBossAnimation/" + currentBossMode + "/" + currentBossMode, typeof(GameObject));
            // Yielding a plain object makes the coroutine wait one frame before music starts.
            yield return preloadedBossAnimation;
            musicPlayer.clip = bossMusic;
            musicPlayer.Play();
        }
        else
        {
            musicPlayer.clip = basicMusic;
            musicPlayer.Play();
        }
        texCheeseCloche.enabled = false;
        txtNbCheese.text = "";
        txtNbCheeseShadow.text = "";
        initShipPos = bateau.transform.position;
        initShipSize = bateau.transform.localScale;
        // setDoublon runs as its own coroutine, and initGame goes on without waiting for it.
        StartCoroutine(setDoublon(nbDoublon, false));
        fondu = GameObject.Find("fondu");
        fondu.SendMessage("fadeOut");
        setDifficulty(difficulty);
        setCheeseCondition();
        setMonkeyPop();
        StartSound();
        main.initGame();
        // With move false, Update does not start timed monkey pops until tapToContinue has dropped
        // below viewport y 0.65.
        if (isTutorial == 0)
        {
            move = false;
        }
    }

    public void destroyAllTuto()
    {
        // The tutorial and the shop tutorial are marked finished, and "tutoShop" is saved so the
        // shop tutorial stays done. The arrow is only searched for when a bubble exists.
        isTutorial = 1;
        isTutoShop = false;
        tutoShop = 1;
        PlayerPrefs.SetInt("tutoShop", 1);
        if (currentBubble)
        {
            Destroy(currentBubble);
            GameObject arrow = GameObject.Find("arrow");
            if (arrow)
            {
                Destroy(arrow);
            }
        }
    }

    public void quitGame()
    {
        // The saved doubloon count is put back to its value at level start, so doubloons gained or
        // spent this session are dropped before fading to the map.
        PlayerPrefs.SetInt("doublon", nbDoubloonAtStart);
        fondu.SendMessage("fadeIn", "map");
    }

    public void hidePopupPause()
    {
        // The pause popup moves on local x: 0.5 is on screen, 1.5 is off to the right, and
        // closePopupPause sends it to -0.5 on the left.
        iTween.MoveTo(popupPause, iTween.Hash("x", 1.5f, "easeType", "easeOutSine", "islocal", true, "time", 0.3f));
    }

    public void showPopupPause()
    {
        iTween.MoveTo(popupPause, iTween.Hash("x", 0.5f, "easeType", "easeOutSine", "islocal", true, "time", 0.3f));
    }

    public void activePopupPause()
    {
        // The popup is activated before the sound buttons are told to initialise and before it
        // slides in with the background dimmed to alpha 0.4.
        popupPause.SetActiveRecursively(true);
        popupPause.BroadcastMessage("initSoundBT");
        iTween.FadeTo(bkgLifeSaver, iTween.Hash("alpha", 0.4f, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(popupPause, iTween.Hash("x", 0.5f, "easeType", "easeOutSine", "islocal", true, "time", 0.3f));
    }

    public IEnumerator closePopupPause()
    {
        iTween.FadeTo(bkgLifeSaver, iTween.Hash("alpha", 0, "easeType", "linear", "time", 0.2f));
        iTween.MoveTo(popupPause, iTween.Hash("x", -0.5f, "easeType", "easeOutSine", "islocal", true, "time", 0.3f));
        // The 0.5 s wait outlasts the 0.3 s slide, so the popup is off screen before it is
        // deactivated. pauseEnd then closes the paused interval.
        yield return new WaitForSeconds(0.5f);
        popupPause.SetActiveRecursively(false);
        isDead = false;
        main.pauseOpen = false;
        pauseEnd();
    }

    public IEnumerator setPopupBoss(string abilityText, string bossName)
    {
        // Input stays blocked through allDisable, and the clock stays paused until the popup has
        // arrived. The OK button is only enabled after the 0.3 s slide.
        allDisable = true;
        pauseTime();
        popupBossText.SetActiveRecursively(true);
        popupBoss scPopupBoss = (popupBoss)popupBossText.GetComponent(typeof(popupBoss));
        scPopupBoss.setButtonOK(false);
        // For an unlisted boss mode the popup is activated but neither filled nor moved, and OK is
        // enabled at once.
        switch (currentBossMode)
        {
            case "monkey_first":
            case "monkey_morgan":
            case "monkey_anne":
            case "monkey_robert":
            case "monkey_ivory":
            case "monkey_white":
            case "monkey_hector":
            case "monkey_Omalley":
                scPopupBoss.setContent("bossStart", bossName, abilityText, currentBossMode, "", eliteBool, null);
                iTween.MoveTo(popupBossText, iTween.Hash("y", 0, "easeType", "easeOutSine", "time", 0.3f));
                yield return new WaitForSeconds(0.3f);
                break;
        }
        scPopupBoss.setButtonOK(true);
        pauseEnd();
    }

    public void bossHead(string id)
    {
        // Old heads are removed first, so pirateFace holds at most the head created here. An
        // unknown id leaves it empty.
        foreach (Transform child in pirateFace.transform)
        {
            Destroy(child.gameObject);
        }

        int headIndex = -1;
        switch (id)
        {
            case "monkey_first": headIndex = 6; break;
            case "monkey_morgan": headIndex = 7; break;
            case "monkey_anne": headIndex = 2; break;
            case "monkey_robert": headIndex = 9; break;
            case "monkey_ivory": headIndex = 4; break;
            case "monkey_white": headIndex = 5; break;
            case "monkey_hector": headIndex = 8; break;
            case "monkey_Omalley": headIndex = 1; break;
        }
        if (headIndex >= 0)
        {
            // Each boss id maps to a fixed slot in monkeyItem. The head is created far away and
            // then reparented and placed in local space under pirateFace at 0.9 scale.
            monkeyHead = (GameObject)Instantiate((Object)monkeyItem[headIndex], new Vector3(1000f, 1000f, 3000f), Quaternion.identity);
            monkeyHead.name = "boss";
            monkeyHead.transform.parent = pirateFace.transform;
            monkeyHead.transform.localPosition = new Vector3(0f, 0f, 3000f);
            monkeyHead.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
        }
    }

    public IEnumerator bossAnimation()
    {
        yield return new WaitForSeconds(1f);
        // Dims the screen to alpha 0.3, then parents the boss animation under the ANIMATIONBOSS
        // camera prefab.
        iTween.FadeTo(fadeBoss, iTween.Hash("alpha", 0.3f, "easeType", "linear", "time", 0.2f));
        GameObject cameraForAnimation = Instantiate<GameObject>((GameObject)Resources.Load("Prefabs/ANIMATIONBOSS", typeof(GameObject)), Vector3.zero, Quaternion.identity);
        GameObject animation_boss = Instantiate<GameObject>(preloadedBossAnimation, Vector3.zero, Quaternion.identity);
        yield return animation_boss;
        animation_boss.transform.parent = cameraForAnimation.transform;
    }

    public void bossAnimationFinish()
    {
        // Applies the effects for the current boss and clears the dimming. On the boss tutorial it
        // also resumes the tutorial.
        bossAction(currentBossMode);
        iTween.FadeTo(fadeBoss, iTween.Hash("alpha", 0f, "easeType", "linear", "time", 0.2f));
        if (currentTutoName == "boss")
        {
            StartCoroutine(tutorial(""));
        }
    }

    public void bossAction(string bossId)
    {
        // "none" skips bossHead, so the current head stays while the other effects are reset.
        if (bossId != "none")
        {
            bossHead(bossId);
        }

        int bossIndex = -1;
        // Each known boss id gives index 0 to 7 into the localised ability and name lists for the
        // popup. "none" and unknown ids open no popup.
        switch (bossId)
        {
            case "monkey_first": bossIndex = 0; break;
            case "monkey_morgan": bossIndex = 1; break;
            case "monkey_anne": bossIndex = 2; break;
            case "monkey_robert": bossIndex = 3; break;
            case "monkey_ivory": bossIndex = 4; break;
            case "monkey_white":
                // The dark ambience object is kept in thunder so that the "none" case can later
                // tell it to disappear.
                thunder = Instantiate<GameObject>((GameObject)Resources.Load("prefabs/darkAmbience", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity);
                bossIndex = 5;
                break;
            case "monkey_hector": bossIndex = 6; break;
            case "monkey_Omalley": bossIndex = 7; break;
            case "none":
                if (thunder)
                {
                    thunder.BroadcastMessage("disappear");
                }
                minChainLength = 3;
                bigChain = false;
                // Banana numbers on monkeys are reset only while doubling is still active, before
                // the flag is cleared.
                if (doubleMonkeyBanana)
                {
                    setBananaNumberOnMonkey(false);
                }
                doubleMonkeyMove = false;
                doubleMonkeyBanana = false;
                main.divideBananaNumber = 0;
                dinamyteDisable = false;
                stoleBananaBunch = false;
                cheeseDisable = false;
                // The option button is re-enabled only if a boss had disabled it.
                if (optionDisabled)
                {
                    main.enableOptionButton();
                }
                optionDisabled = false;
                break;
        }
        if (bossIndex >= 0)
        {
            string ability = (string)locaManager.monkeyBossAbility[bossIndex];
            string bossName = (string)locaManager.monkeyBossName[bossIndex];
            StartCoroutine(setPopupBoss(ability, bossName));
        }
    }

    public void pauseTime()
    {
        paused = true;
        // A pauseTimer of 0 means no pause is running. Repeated calls keep the first start time,
        // so overlapping pauses count from the earliest one.
        if (pauseTimer == 0)
        {
            pauseTimer = Time.time;
        }
    }

    public void pauseEnd()
    {
        if (pirateHere)
        {
            // Example: pause at 10 s, end at 14 s while the pirate is present: totalPause grows by
            // 4. Blast time is counted separately in totalPauseBlast.
            totalPause += Time.time - pauseTimer;
        }
        if (inBlast)
        {
            totalPauseBlast += Time.time - pauseTimer;
        }
        paused = false;
        pauseTimer = 0;
    }

    public void Update()
    {
        if (!move && tapToContinue.transform.position.y < 0.65f)
        {
            move = true;
        }
        // The pop fires once unpaused time since startTimerMonkeyPop reaches timerMonkeyPop - 1.
        // With start 20, totalPause 3 and timer 10, it fires at Time.time 32 or later, while no
        // pop is running.
        if (pirateHere && !paused && !inMonkeyPop && monkeyTurnBased == 0 && Time.time - totalPause - startTimerMonkeyPop >= timerMonkeyPop - 1 && move && !dead)
        {
            StartCoroutine(monkeyPop(10, 10, false));
        }
        if (smoke)
        {
            // The ship's position is read as viewport coordinates, moved 0.02 down and turned into
            // world space, so the smoke follows just below the ship.
            Vector3 smokePos = Camera.main.ViewportToWorldPoint(new Vector3(bateau.transform.position.x, bateau.transform.position.y - 0.02f, 0f));
            smokePos.z = 0;
            smoke.transform.localPosition = smokePos;
        }
        if (Time.frameCount % 30 == 0)
        {
            // Forces a full garbage collection once every 30 frames.
            System.GC.Collect();
        }
    }

    public IEnumerator retry(int price)
    {
        move = false;
        allDisable = true;
        // Score, bananas and difficulty go back to their session-start values, and the retry price
        // is taken as negative doubloons.
        main.score = pointAtSessionStart;
        main.banana = bananaAtSessionStart;
        difficulty = difficultyAtStart;
        setDifficulty(difficulty);
        main.setScore();
        main.setBanana();
        pointAtSessionStart = main.score;
        dead = false;
        pirateHere = false;
        smoke.GetComponent<ParticleEmitter>().emit = false;
        StartCoroutine(setDoublon(-price, false));
        iTween.Stop(bateau);

        //turn the ship around and put it back at the left edge
        Vector3 shipScale = bateau.transform.localScale;
        // Mirroring the x scale turns the ship around, and x -0.1 puts it just beyond the left
        // edge.
        shipScale.x = shipScale.x * -1;
        bateau.transform.localScale = shipScale;
        Vector3 shipPos = bateau.transform.position;
        shipPos.x = -0.1f;
        bateau.transform.position = shipPos;

        // In chain-boss mode after at least one boss kill, the turn counter is reset and the ship
        // sails in over 7 s. It plays its arrival sound and animations 1 and 3, then the pirate
        // turn starts.
        if (modeChainBoss == "true" && nbBossKill > 0)
        {
            currentPirateTurn = 0;
            generateArMap();
            iTween.MoveTo(bateau, iTween.Hash("x", 0.79f, "easeType", "easeOutSine", "islocal", true, "time", 7));
            yield return new WaitForSeconds(7f);
            bateau.SendMessage("playSound", "arrive");
            bateau.SendMessage("setAnimation", 1);
            yield return new WaitForSeconds(0.5f);
            bateau.SendMessage("setAnimation", 3);
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(setPirateTurn());
            allDisable = false;
        }
        else
        {
            // Otherwise the ship slides to x 0.1 in 2 s while the map is regenerated at once, and
            // input is unblocked without waiting for the slide.
            iTween.MoveTo(bateau, iTween.Hash("x", 0.1f, "easeType", "easeOutSine", "islocal", true, "time", 2));
            allDisable = false;
            generateArMap();
            allDisable = false;
        }
        // Both paths reset the boss kill count and close any open pause interval.
        nbKillBoss = 0;
        pauseEnd();
    }

    public void riskIt(int price)
    {
    }
}
