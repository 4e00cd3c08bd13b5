/*
 * Drives the map game's pirate boss encounter and monkey spawning as Unity coroutines. Each
 * generator class stores its arguments, each GetEnumerator hands them to a new Enumerator, and
 * each Enumerator's MoveNext builds a C# iterator on its first call and forwards every yielded
 * wait through Yield until the iterator ends. All of them act on the shared mapGenerator owner
 * (self_ in the popup and map enumerators) and read and write its flags, such as allDisable, move,
 * pirateHere, dead, life and nbKillBoss, so the order they run in matters. setPirateTurn counts
 * turns down and starts the boss at zero, showBoss brings in the pirate bar and sets pirateHere,
 * rewardDone counts hits until the third defeats the pirate, retry restores the session-start
 * values and brings the ship back, monkeyPop places one monkey in a grid cell, and createMap steps
 * through the owner's createMap iterator.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class mapGenerator : MonoBehaviour
{
    internal sealed partial class bossPopupGenerator
    {
        internal sealed partial class bossPopupEnumerator
        {
            private IEnumerator<WaitForSeconds> steps;

            public override bool MoveNext()
            {
                // The iterator is built on the first MoveNext, so none of ShowBossStart runs until
                // the coroutine is first stepped; later calls keep advancing the same iterator.
                if (steps == null)
                    steps = ShowBossStart();
                // Each wait the iterator yields is passed on through Yield; once the iterator is
                // exhausted, YieldDefault runs and false tells the caller the coroutine has
                // finished. Every Enumerator below follows this same pattern.
                if (steps.MoveNext())
                    return Yield(2, steps.Current);
                YieldDefault(1);
                return false;
            }

            /// <summary>
            /// Blocks input and pauses time while the boss popup is prepared, and keeps the OK
            /// button off until the slide-in is done. Only the eight listed monkey_ modes fill in
            /// the content and wait for the tween; any other currentBossMode goes straight to
            /// enabling OK and ending the pause, with no yield at all.
            /// </summary>
            private IEnumerator<WaitForSeconds> ShowBossStart()
            {
                self_.allDisable = true;
                self_.pauseTime();
                self_.popupBossText.SetActiveRecursively(true);
                popup = self_.popupBossText.GetComponent<popupBoss>();
                popup.setButtonOK(false);
                switch (self_.currentBossMode)
                {
                    case "monkey_first":
                    case "monkey_morgan":
                    case "monkey_anne":
                    case "monkey_robert":
                    case "monkey_ivory":
                    case "monkey_white":
                    case "monkey_hector":
                    case "monkey_Omalley":
                        popup.setContent("bossStart", bossName, abilityText, self_.currentBossMode, string.Empty, self_.eliteBool, null);
                        // The 0.3 s wait below matches the tween time, so OK only becomes
                        // clickable once the popup has reached y 0.
                        iTween.MoveTo(self_.popupBossText, iTween.Hash("y", 0, "easeType", "easeOutSine", "time", 0.3f));
                        yield return new WaitForSeconds(0.3f);
                        break;
                }
                popup.setButtonOK(true);
                self_.pauseEnd();
            }
        }
    }

    /// <summary>
    /// Holds the retry price and the owner. Each GetEnumerator call returns a new Enumerator with
    /// its own copies of both fields, so enumerating again restarts from the first step.
    /// </summary>
    [System.Serializable]
    internal sealed class retryGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal int price;
        internal mapGenerator owner;

        public retryGenerator(int price, mapGenerator owner)
        {
            this.price = price;
            this.owner = owner;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(price, owner);
        }

        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal int price;
            internal mapGenerator owner;
            private IEnumerator<WaitForSeconds> steps;

            public Enumerator(int price, mapGenerator owner)
            {
                this.price = price;
                this.owner = owner;
            }

            public override bool MoveNext()
            {
                if (steps == null)
                    steps = RestartSession();
                if (steps.MoveNext())
                    return Yield(2, steps.Current);
                YieldDefault(1);
                return false;
            }

            /// <summary>
            /// Rolls the session back to the snapshots taken at its start (score, banana count,
            /// difficulty), refreshes the score and banana displays, clears the dead and pirate
            /// flags and stops the smoke, then charges the retry price and brings the ship back.
            /// </summary>
            private IEnumerator<WaitForSeconds> RestartSession()
            {
                owner.move = false;
                owner.allDisable = true;
                owner.main.score = owner.pointAtSessionStart;
                owner.main.banana = owner.bananaAtSessionStart;
                owner.difficulty = owner.difficultyAtStart;
                owner.setDifficulty(owner.difficulty);
                owner.main.setScore();
                owner.main.setBanana();
                owner.pointAtSessionStart = owner.main.score;
                owner.dead = false;
                owner.pirateHere = false;
                owner.smoke.GetComponent<ParticleEmitter>().emit = false;
                // The price is passed negated, so a price of 5 reaches setDoublon as -5; it runs
                // as its own coroutine and is not waited on.
                owner.StartCoroutine(owner.setDoublon(-price, false));
                // The ship's running tweens are stopped first, so an earlier MoveTo cannot keep
                // moving it during the flip and reposition below.
                iTween.Stop(owner.bateau);

                // Vector3 is a struct, so the scale is copied, its x is negated to mirror the ship
                // horizontally, and the whole vector is written back; the position below works the
                // same way and parks the ship at x -0.1.
                Vector3 scale = owner.bateau.transform.localScale;
                scale.x = scale.x * -1;
                owner.bateau.transform.localScale = scale;

                Vector3 position = owner.bateau.transform.position;
                position.x = -0.1f;
                owner.bateau.transform.position = position;

                // The chained-boss path runs only when modeChainBoss holds the string "true" and
                // nbBossKill is above 0; rewardDone's HitPirate raises nbBossKill when isTutorial
                // is 1.
                if (owner.modeChainBoss == "true" && owner.nbBossKill > 0)
                {
                    // With the counter at 0, the setPirateTurn started below decrements it to -1.
                    // That is at most 0, and pirateHere was cleared above, so the boss sequence
                    // starts at once unless the player is dead.
                    owner.currentPirateTurn = 0;
                    owner.generateArMap();
                    // The 7 s wait matches the tween time, so the arrival sound and the two ship
                    // animations play only after the ship has reached local x 0.79.
                    iTween.MoveTo(owner.bateau, iTween.Hash("x", 0.79f, "easeType", "easeOutSine", "islocal", true, "time", 7));
                    yield return new WaitForSeconds(7f);
                    owner.bateau.SendMessage("playSound", "arrive");
                    owner.bateau.SendMessage("setAnimation", 1);
                    yield return new WaitForSeconds(0.5f);
                    owner.bateau.SendMessage("setAnimation", 3);
                    yield return new WaitForSeconds(0.5f);
                    owner.StartCoroutine(owner.setPirateTurn());
                    owner.allDisable = false;
                }
                else
                {
                    // Here the 2 s slide to local x 0.1 is not waited on: the map is regenerated
                    // and input re-enabled while the ship is still moving.
                    iTween.MoveTo(owner.bateau, iTween.Hash("x", 0.1f, "easeType", "easeOutSine", "islocal", true, "time", 2));
                    owner.allDisable = false;
                    owner.generateArMap();
                    owner.allDisable = false;
                }
                // Both paths reset the hit counter, so the next pirate needs three new hits, and
                // both end the pause.
                owner.nbKillBoss = 0;
                owner.pauseEnd();
            }
        }
    }

    /// <summary>
    /// column and row name the target cell; passing 10 for both asks PopMonkey to choose an empty
    /// cell itself.
    /// </summary>
    [System.Serializable]
    internal sealed class monkeyPopGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal int column;
        internal int row;
        internal bool isBoss;
        internal mapGenerator owner;

        public monkeyPopGenerator(int column, int row, bool isBoss, mapGenerator owner)
        {
            this.column = column;
            this.row = row;
            this.isBoss = isBoss;
            this.owner = owner;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(column, row, isBoss, owner);
        }

        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal int column;
            internal int row;
            internal bool isBoss;
            internal mapGenerator owner;
            private IEnumerator<WaitForSeconds> steps;

            public Enumerator(int column, int row, bool isBoss, mapGenerator owner)
            {
                this.column = column;
                this.row = row;
                this.isBoss = isBoss;
                this.owner = owner;
            }

            public override bool MoveNext()
            {
                if (steps == null)
                    steps = PopMonkey();
                if (steps.MoveNext())
                    return Yield(2, steps.Current);
                YieldDefault(1);
                return false;
            }

            /// <summary>
            /// Places one monkey in a cell of arMap and on the matching tile, or gives up. It does
            /// nothing when the player is dead or the monkeyCheese tutorial is active, and it stops
            /// before touching inMonkeyPop when no empty place is found.
            /// </summary>
            private IEnumerator<WaitForSeconds> PopMonkey()
            {
                if (owner.dead || owner.currentTutoName == "monkeyCheese")
                    yield break;

                int x;
                int y;
                // 10,10 requests a free choice: the boss variant picks from
                // listEmptyPlaceForMonkeyRobert and the normal one from listEmptyPlaceForMonkey.
                if (column == 10 && row == 10)
                {
                    System.Array emptyPlace = isBoss
                        ? (System.Array)owner.listEmptyPlaceForMonkeyRobert()
                        : (System.Array)owner.listEmptyPlaceForMonkey();
                    if (emptyPlace == null)
                        yield break;
                    // The returned array holds the row at index 0 and the column at index 1, so a
                    // result of [4, 2] places the monkey at x 2, y 4.
                    x = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(emptyPlace.GetValue(1));
                    y = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(emptyPlace.GetValue(0));
                }
                else
                {
                    x = column;
                    y = row;
                }

                // inMonkeyPop stays true from here until one of the two exits below, and both of
                // them reset it.
                owner.inMonkeyPop = true;
                // Tiles are found by a tag built as column_row, so x 3 and y 5 give "3_5". The
                // tile is dimmed to alpha 0.3 while the pop is pending, and its position is
                // recorded to detect movement.
                GameObject tile = GameObject.FindWithTag(x + "_" + y);
                Color dimmed = tile.GetComponent<GUITexture>().color;
                dimmed.a = 0.3f;
                tile.GetComponent<GUITexture>().color = dimmed;
                Vector3 startPosition = tile.transform.position;

                bool inDestroyList = false;
                // In the mode where monkeyTurnBased is 0, the pop waits one second and then checks
                // whether the cell is queued for destruction. In any other mode it clears
                // allMonkeyKill, so a leftover kill flag cannot cancel this pop.
                if (owner.monkeyTurnBased == 0)
                {
                    yield return new WaitForSeconds(1f);
                    inDestroyList = owner.checkIfInDestroyList(x, y);
                }
                else
                {
                    owner.allMonkeyKill = false;
                }

                // The pop is abandoned if the tile was destroyed during the wait (Unity's bool
                // conversion is false for destroyed objects), if the cell is queued for
                // destruction, if a kill-all is pending, if the tile moved vertically, or if the
                // arMap cell equals 0. The surviving tile's alpha is then set to 0.5 and both
                // flags are cleared.
                if (!tile || inDestroyList || owner.allMonkeyKill || tile.transform.position.y != startPosition.y
                    || Boo.Lang.Runtime.RuntimeServices.EqualityOperator((owner.arMap[y] as UnityScript.Lang.Array)[x], 0))
                {
                    if (tile)
                    {
                        Color restored = tile.GetComponent<GUITexture>().color;
                        restored.a = 0.5f;
                        tile.GetComponent<GUITexture>().color = restored;
                    }
                    owner.inMonkeyPop = false;
                    owner.allMonkeyKill = false;
                    yield break;
                }

                owner.allMonkeyKill = false;
                // Random.Range with int bounds excludes the maximum, so this gives 1 or 2, and 2
                // is remapped to 4. monkeyKind is therefore 1 or 4, which selects monkeyItem index
                // 0 or 3 below.
                int monkeyKind = Random.Range(1, 3);
                if (monkeyKind == 2)
                    monkeyKind = 4;
                owner.clearPossibility();

                // Slot 0 of the cell gets 10, slot 1 the monkey kind and slot 2 is zeroed. The
                // position is pushed onto monkeyInGrid as x, y, 0 before main.check and
                // itemConversion see the updated cell.
                UnityScript.Lang.Array cell = (owner.arMap[y] as UnityScript.Lang.Array)[x] as UnityScript.Lang.Array;
                cell[0] = 10;
                cell[1] = monkeyKind;
                cell[2] = 0;
                owner.monkeyInGrid.Push(new int[] { x, y, 0 });
                owner.main.check();
                owner.itemConversion((owner.arMap[y] as UnityScript.Lang.Array)[x] as UnityScript.Lang.Array);

                owner.playSound("monkeyLaugh");
                GameObject monkeyPrefab = (GameObject)owner.monkeyItem[monkeyKind - 1];
                Vector3 spawnPosition = tile.transform.position;

                // The tile itself is made fully transparent and re-initialised, so only the monkey
                // instance, parented to the tile below, shows in that place.
                Color hidden = tile.GetComponent<GUITexture>().color;
                hidden.a = 0;
                tile.GetComponent<GUITexture>().color = hidden;
                tile.SendMessage("init");
                if (owner.robertHere)
                    owner.fx_bossAttack(spawnPosition);

                // The monkey is spawned at the tile's position and parented to the tile, so it
                // follows the tile. monkeyOnScreen goes up by one for each monkey placed.
                GameObject monkey = UnityEngine.Object.Instantiate<GameObject>(monkeyPrefab, spawnPosition, Quaternion.identity);
                monkey.BroadcastMessage("setAnimation", 3);
                monkey.transform.parent = tile.transform;
                owner.monkeyOnScreen = owner.monkeyOnScreen + 1;
                tile.SendMessage("setNeeded", 1);

                // Each child named plank is renamed monkey and its texture is disabled.
                foreach (Transform child in tile.transform)
                {
                    if (child.name == "plank")
                    {
                        child.name = "monkey";
                        child.GetComponent<GUITexture>().enabled = false;
                    }
                }

                // After a successful pop, the pop timer restarts and totalPause is zeroed.
                owner.startTimerMonkeyPop = Time.time;
                owner.inMonkeyPop = false;
                owner.totalPause = 0;
            }
        }
    }

    /// <summary>
    /// Typed on YieldInstruction because PirateArrival yields both a WaitForSeconds and the
    /// Coroutine returned by StartCoroutine, and both derive from YieldInstruction.
    /// </summary>
    [System.Serializable]
    internal sealed class showBossGenerator : Boo.Lang.GenericGenerator<YieldInstruction>
    {
        internal mapGenerator owner;

        public showBossGenerator(mapGenerator owner)
        {
            this.owner = owner;
        }

        public override IEnumerator<YieldInstruction> GetEnumerator()
        {
            return new Enumerator(owner);
        }

        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<YieldInstruction>, System.Collections.IEnumerator
        {
            internal mapGenerator owner;
            private IEnumerator<YieldInstruction> steps;

            public Enumerator(mapGenerator owner)
            {
                this.owner = owner;
            }

            public override bool MoveNext()
            {
                if (steps == null)
                    steps = PirateArrival();
                if (steps.MoveNext())
                    return Yield(2, steps.Current);
                YieldDefault(1);
                return false;
            }

            /// <summary>
            /// Re-enables input, calls setRewarded and restarts the monkey pop timer before the
            /// pirate bar comes in.
            /// </summary>
            private IEnumerator<YieldInstruction> PirateArrival()
            {
                owner.allDisable = false;
                owner.setRewarded();
                owner.startTimerMonkeyPop = Time.time;
                // Only for a living player does the bar slide to y 0 over 0.3 s. After that wait,
                // pirateHere is set, which rewardDone needs and which makes setPirateTurn skip its
                // turn, and moves are allowed unless this is the boss tutorial.
                if (!owner.dead)
                {
                    iTween.MoveTo(owner.obPirateBar, iTween.Hash("y", 0, "easeType", "easeOutSine", "islocal", true, "time", 0.3f));
                    yield return new WaitForSeconds(0.3f);
                    owner.pirateHere = true;
                    if (!owner.isTutoBoss)
                        owner.move = true;
                    owner.shipArrived = false;
                }
                if (owner.stoleBananaBunch)
                {
                    owner.bossPowerInit = true;
                    owner.stoleBanana = true;
                    // Yielding the Coroutine makes this generator wait until clearBananaBunch,
                    // started by name, has finished before the tutorial step below.
                    yield return owner.StartCoroutine("clearBananaBunch");
                }
                if (owner.modeTutorial && owner.currentTutoName == "boss")
                    owner.StartCoroutine(owner.tutoNextStep());
            }
        }
    }

    [System.Serializable]
    internal sealed class setPirateTurnGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal mapGenerator owner;

        public setPirateTurnGenerator(mapGenerator owner)
        {
            this.owner = owner;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(owner);
        }

        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal mapGenerator owner;
            private IEnumerator<WaitForSeconds> steps;

            public Enumerator(mapGenerator owner)
            {
                this.owner = owner;
            }

            public override bool MoveNext()
            {
                if (steps == null)
                    steps = PirateTurn();
                if (steps.MoveNext())
                    return Yield(2, steps.Current);
                YieldDefault(1);
                return false;
            }

            /// <summary>
            /// Runs one turn of the pirate countdown and is skipped while the pirate is present.
            /// Counting down from 4: 3 plays the arrival sound once, 2 plays ship animation 1, 1
            /// plays animation 3, and 0 starts the boss. Moves then stop, and after 0.3 s frenzy is
            /// cleared, life is set to 3, and setLife and bossAnimation are started.
            /// </summary>
            private IEnumerator<WaitForSeconds> PirateTurn()
            {
                if (owner.pirateHere)
                    yield break;

                owner.clearHashtable();
                owner.currentPirateTurn = owner.currentPirateTurn - 1;
                // A dead player never takes the boss branch. The countdown then falls into the
                // else branch, where only the arrival sound can still play.
                if (owner.currentPirateTurn <= 0 && !owner.dead)
                {
                    owner.move = false;
                    yield return new WaitForSeconds(0.3f);
                    owner.frenzyPoint = 0;
                    owner.life = 3;
                    owner.StartCoroutine(owner.setLife());
                    owner.StartCoroutine(owner.bossAnimation());
                }
                else
                {
                    // shipArrived limits the arrival sound to one play per approach; PirateArrival
                    // clears it again.
                    if (owner.currentPirateTurn <= 3 && !owner.shipArrived)
                    {
                        owner.bateau.SendMessage("playSound", "arrive");
                        owner.shipArrived = true;
                    }
                    if (owner.currentPirateTurn == 2 && owner.shipArrived)
                        owner.bateau.SendMessage("setAnimation", 1);
                    else if (owner.currentPirateTurn == 1 && owner.shipArrived)
                        owner.bateau.SendMessage("setAnimation", 3);
                }
            }
        }
    }

    [System.Serializable]
    internal sealed class rewardDoneGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal mapGenerator owner;

        public rewardDoneGenerator(mapGenerator owner)
        {
            this.owner = owner;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new Enumerator(owner);
        }

        [System.Serializable]
        internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal mapGenerator owner;
            private IEnumerator<WaitForSeconds> steps;

            public Enumerator(mapGenerator owner)
            {
                this.owner = owner;
            }

            public override bool MoveNext()
            {
                if (steps == null)
                    steps = HitPirate();
                if (steps.MoveNext())
                    return Yield(2, steps.Current);
                YieldDefault(1);
                return false;
            }

            /// <summary>
            /// Counts one hit on the pirate while it is present: it destroys any flame, raises
            /// nbKillBoss, lowers life and blocks input. Hits 1 and 2 change the ship animation and
            /// take the short branch; hit 3 runs the defeat sequence.
            /// </summary>
            private IEnumerator<WaitForSeconds> HitPirate()
            {
                if (!owner.pirateHere)
                    yield break;
                if (owner.flame)
                    UnityEngine.Object.Destroy(owner.flame);
                owner.nbKillBoss = owner.nbKillBoss + 1;
                owner.life = owner.life - 1;
                owner.allDisable = true;
                if (owner.nbKillBoss == 1)
                    owner.bateau.SendMessage("setAnimation", 1);
                else if (owner.nbKillBoss == 2)
                    owner.bateau.SendMessage("setAnimation", 2);

                if (owner.nbKillBoss == 3)
                {
                    owner.move = false;
                    owner.objectifCompleted = true;
                    owner.bossKilled = true;
                    // The counter is raised from 3 to 4 here, and retry later resets it to 0.
                    owner.nbKillBoss = owner.nbKillBoss + 1;
                    owner.bossAction("none");
                    if (owner.isTutorial == 1)
                        owner.nbBossKill = owner.nbBossKill + 1;
                    owner.obPirateBar.BroadcastMessage("setAnimation", 1, SendMessageOptions.DontRequireReceiver);
                    owner.canonObject.SendMessage("init");
                    // The waits pace the defeat: 1.5 s before ship animation 3, then 0.7 s before
                    // the life loss, then 0.3 s before the ship leaves toward x -0.2 over 7 s
                    // while the pirate bar slides back to local y 0.3.
                    yield return new WaitForSeconds(1.5f);

                    owner.bateau.SendMessage("setAnimation", 3);
                    yield return new WaitForSeconds(0.7f);

                    owner.playSound("loseLife");
                    owner.StartCoroutine(owner.setLife());
                    yield return new WaitForSeconds(0.3f);

                    owner.bateau.SendMessage("playSound", "leave");
                    iTween.MoveTo(owner.bateau, iTween.Hash("x", -0.2f, "easeType", "EaseInOutSine", "time", 7));
                    iTween.MoveTo(owner.obPirateBar, iTween.Hash("y", 0.3f, "easeType", "easeOutSine", "islocal", true, "time", 0.3f));
                    owner.nbPirateKill = owner.nbPirateKill + 1;
                    // The pirate kill total is saved under the pirateKill key and shown in both
                    // txtPirateKill and ombrePirateKill; appending an empty string turns the
                    // number into text.
                    PlayerPrefs.SetInt("pirateKill", owner.nbPirateKill);
                    owner.txtPirateKill.text = owner.nbPirateKill + string.Empty;
                    owner.ombrePirateKill.text = owner.nbPirateKill + string.Empty;
                    owner.additionnalTimeForPirate = 0;
                    owner.frenzyPoint = 0;

                    // As with the ship's scale, the copied scale must be written back for the
                    // zeroed x to take effect.
                    Vector3 timeBarScale = owner.obTimeBar.localScale;
                    timeBarScale.x = 0;
                    owner.obTimeBar.localScale = timeBarScale;

                    owner.totalPause = 0;
                    owner.killAllMonkey(0);
                    owner.currentTurnBeforeMonkey = 0;
                    owner.pauseTime();
                    owner.launchBalloon();
                    owner.musicPlayer.SendMessage("fadeSound");
                    // Five seconds after the pause, balloon and music fade, the bossEnd popup with
                    // the fruit slides in. pirateHere is cleared only after that, so it stays true
                    // for the whole sequence.
                    yield return new WaitForSeconds(5f);

                    owner.popupBossText.SetActiveRecursively(true);
                    popupBoss popup = owner.popupBossText.GetComponent<popupBoss>();
                    popup.setContent("bossEnd", string.Empty, string.Empty, string.Empty, string.Empty, owner.eliteBool, owner.fruit);
                    owner.playSound("gainFruit");
                    iTween.MoveTo(owner.popupBossText, iTween.Hash("y", 0, "easeType", "easeOutSine", "time", 0.3f));
                    owner.pirateHere = false;
                }
                else
                {
                    owner.move = false;
                    owner.clearHashtable();
                    owner.canonObject.SendMessage("init");
                    // Hits 1 and 2 wait 2.2 s after the cannon is re-initialised before the life
                    // loss is shown. The second hit also starts the smoke, which retry stops.
                    yield return new WaitForSeconds(2.2f);

                    owner.playSound("loseLife");
                    owner.StartCoroutine(owner.setLife());
                    owner.setRewarded();
                    if (owner.nbKillBoss == 2)
                        owner.smoke.GetComponent<ParticleEmitter>().emit = true;
                    // When killAllMonkeyAfterRewarded holds the string "true", the monkey timers
                    // are reset and killAllMonkey runs with monkeyKillPerHearth while move stays
                    // false; otherwise moves are re-enabled. Input is re-enabled in both cases.
                    if (owner.killAllMonkeyAfterRewarded == "true")
                    {
                        owner.startTimerMonkeyPop = Time.time;
                        owner.inMonkeyPop = false;
                        owner.totalPause = 0;
                        owner.killAllMonkey(owner.monkeyKillPerHearth);
                        owner.currentTurnBeforeMonkey = 0;
                    }
                    else
                    {
                        owner.move = true;
                    }
                    owner.allDisable = false;
                }
            }
        }
    }

    [System.Serializable]
    internal sealed partial class createMapGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        internal mapGenerator self_;

        public createMapGenerator(mapGenerator self_)
        {
            this.self_ = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new createMapEnumerator(self_);
        }

        [System.Serializable]
        internal sealed partial class createMapEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal int aol;
            internal int aom;
            internal UnityScript.Lang.Array aon;
            internal UnityScript.Lang.Array aoo;
            internal string aop;
            internal float aoq;
            internal float aor;
            internal Texture2D aos;
            internal GameObject aot;
            internal GameObject aou;
            internal UnityScript.Lang.Array aov;
            internal int aow;
            internal int aox;
            internal int aoy;
            internal Transform aoz;
            internal System.Collections.IEnumerator apa;
            internal Transform apb;
            internal System.Collections.IEnumerator apc;
            internal Vector3 apd;
            internal GameObject ape;
            internal Transform apf;
            internal System.Collections.IEnumerator apg;
            internal Vector3 aph;
            internal GameObject api;
            internal Transform apj;
            internal GUITexture apk;
            internal System.Collections.IEnumerator apl;
            internal Transform apm;
            internal System.Collections.IEnumerator apn;
            internal Vector3 apo;
            internal GameObject app;
            internal float apq;
            internal Vector3 apr;
            internal float aps;
            internal Vector3 apt;
            internal float apu;
            internal Color apv;
            internal int apw;
            internal Vector3 apx;
            internal int apy;
            internal Vector3 apz;
            internal float aqa;
            internal Color aqb;
            internal float aqc;
            internal Vector3 aqd;
            internal float aqe;
            internal Vector3 aqf;
            internal float aqg;
            internal Vector3 aqh;
            internal mapGenerator self_;

            public createMapEnumerator(mapGenerator self_)
            {
                this.self_ = self_;
            }

            private System.Collections.IEnumerator steps;

            // Runs the live twin, createMap(), one step per MoveNext.
            public override bool MoveNext()
            {
                if (steps == null)
                    steps = self_.createMap();
                // The cast accepts WaitForSeconds or null; any other type yielded by createMap
                // throws InvalidCastException here.
                if (steps.MoveNext())
                    return Yield(2, (WaitForSeconds)steps.Current);
                YieldDefault(1);
                return false;
            }
        }
    }
}
