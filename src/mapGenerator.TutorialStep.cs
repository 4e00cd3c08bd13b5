/*
 * Runs one tutorial phase as a coroutine. It reads the phase's settings from hashTutorial, swaps
 * the speech bubble, can replay a preselected chain of cells, places an arrow, and then either
 * returns control or moves on. While it runs it sets allDisable and tutoAction. Fields such as
 * tutoPhase, popupTutoPosition, dynamikArrow and currentBubble carry state between calls and are
 * shared with the rest of the class. The exits differ: in "auto" mode with autoNextStep 1 it calls
 * launchNextStep, the "resetChain" phase 2 returns early, and "boss" leaves input disabled.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class mapGenerator : MonoBehaviour
{
    public virtual IEnumerator showTutorialStep()
    {
        // A phase still running (tutoAction) or control already handed back (move) makes a new
        // call do nothing.
        if (tutoAction || move)
        {
            yield break;
        }
        allDisable = true;
        // The key is "phase" joined with tutoPhase, so tutoPhase 3 reads the entry "phase3".
        Hashtable phase = (Hashtable)RuntimeServices.Coerce(hashTutorial[RuntimeServices.op_Addition("phase", tutoPhase)], typeof(Hashtable));
        tutoAction = true;
        destroyTutoItem = "false";
        string text = (string)RuntimeServices.Coerce(phase["texte"], typeof(string));
        string position = (string)RuntimeServices.Coerce(phase["position"], typeof(string));
        // With more than one part, parts 0, 1 and 2 become the arrow prefab suffix and its x and y
        // spawn values.
        UnityScript.Lang.Array positionParts = (UnityScript.Lang.Array)position.Split(',');
        string preselect = (string)RuntimeServices.Coerce(phase["preselect"], typeof(string));
        string popup = (string)RuntimeServices.Coerce(phase["popup"], typeof(string));
        tutoMode = (string)RuntimeServices.Coerce(phase["mode"], typeof(string));
        currentTutoName = (string)RuntimeServices.Coerce(phase["nameTuto"], typeof(string));
        string autoNext = (string)RuntimeServices.Coerce(phase["autoNextStep"], typeof(string));
        autoNextStep = UnityBuiltins.parseInt(autoNext);
        // Outside the "blast" tutorial pointiller is destroyed; in "blast" it is kept and
        // re-enabled once the arrow is placed.
        if (currentTutoName != "blast")
        {
            UnityEngine.Object.Destroy(pointiller);
        }
        // In "manuel" mode an itemMode longer than one character replaces tutoKillingList;
        // otherwise the previous list stays.
        if (tutoMode == "manuel")
        {
            string itemMode = (string)RuntimeServices.Coerce(phase["itemMode"], typeof(string));
            if (itemMode != null && itemMode.Length > 1)
            {
                tutoKillingList = (UnityScript.Lang.Array)itemMode.Split(',');
            }
        }
        string arrowType = null;
        string arrowX = null;
        string arrowY = null;
        if (positionParts.length > 1)
        {
            arrowType = (string)RuntimeServices.Coerce(positionParts[0], typeof(string));
            arrowX = (string)RuntimeServices.Coerce(positionParts[1], typeof(string));
            arrowY = (string)RuntimeServices.Coerce(positionParts[2], typeof(string));
        }
        // bubbleY is the slide-in target and is switched when the bubble comes from the top.
        float bubbleX = 0.5f;
        float bubbleY = 0.061f;
        // An existing bubble slides out the way it came in, then is destroyed before any new one
        // is created.
        if (currentBubble)
        {
            if (popupTutoPosition == "down")
            {
                iTween.MoveTo(currentBubble, iTween.Hash("y", -0.2f, "easeType", "easeOutSine", "time", 0.3f));
            }
            else if (popupTutoPosition == "up")
            {
                iTween.MoveTo(currentBubble, iTween.Hash("y", 1.15f, "easeType", "easeOutSine", "time", 0.3f));
            }
            yield return new WaitForSeconds(0.3f);
            UnityEngine.Object.Destroy(currentBubble);
            currentBubble = null;
        }
        // Recording the direction lets the next call slide this bubble out the same way.
        popupTutoPosition = popup;
        // Text of two characters or fewer, or a popup neither "down" nor "up", means no bubble for
        // this phase.
        if (currentBubble == null && text.Length > 2 && (popup == "down" || popup == "up"))
        {
            if (popup == "down")
            {
                currentBubble = UnityEngine.Object.Instantiate(obBulleDown, new Vector3(bubbleX, -0.1f, 300f), Quaternion.identity);
            }
            else if (popup == "up")
            {
                currentBubble = UnityEngine.Object.Instantiate(obBulleUp, new Vector3(bubbleX, 1.15f, 300f), Quaternion.identity);
                bubbleY = 0.96f;
            }
            currentBubble.name = "bulle";
            // Bubble children are matched by name: "texte" gets the split text and "btClose" is
            // hidden.
            IEnumerator bubbleChildren = UnityRuntimeServices.GetEnumerator(currentBubble.transform);
            while (bubbleChildren.MoveNext())
            {
                Transform child = (Transform)RuntimeServices.Coerce(bubbleChildren.Current, typeof(Transform));
                if (child.name == "texte")
                {
                    child.GetComponent<GUIText>().text = textSplitter(text);
                    UnityRuntimeServices.Update(bubbleChildren, child);
                }
                else if (child.name == "btClose")
                {
                    child.GetComponent<GUITexture>().enabled = false;
                    UnityRuntimeServices.Update(bubbleChildren, child);
                }
            }
            if (currentBubble != null)
            {
                iTween.MoveTo(currentBubble, iTween.Hash("y", bubbleY, "easeType", "easeOutSine", "time", 0.3f));
                playSound("apparition_tutorial");
            }
            // Waiting longer than the 0.3 second slide keeps the cell replay from starting under a
            // moving bubble.
            yield return new WaitForSeconds(0.4f);
        }
        // A preselect longer than three characters lists cells as comma-separated "column-row"
        // pairs, e.g. "2-3,3-3", which map to the tags "2_3" and "3_3".
        if (UnityScript.Lang.Extensions.get_length(preselect) > 3)
        {
            destroyTutoItem = (string)RuntimeServices.Coerce(phase["preselect"], typeof(string));
            UnityScript.Lang.Array items = (UnityScript.Lang.Array)destroyTutoItem.Split(',');
            // Selected cells are keyed by tag; a repeated pair in preselect makes Hashtable.Add
            // throw.
            Hashtable selected = new Hashtable();
            for (int i = 0; i < items.length; i++)
            {
                string item = (string)RuntimeServices.Coerce(items[i], typeof(string));
                UnityScript.Lang.Array coords = (UnityScript.Lang.Array)item.Split('-');
                string column = (string)RuntimeServices.Coerce(coords[0], typeof(string));
                string row = (string)RuntimeServices.Coerce(coords[1], typeof(string));
                GameObject cell = GameObject.FindWithTag(RuntimeServices.op_Addition(RuntimeServices.op_Addition(column, "_"), row));
                selected.Add(RuntimeServices.op_Addition(RuntimeServices.op_Addition(column, "_"), row), cell);
            }
            // Every grid cell not selected is sent "fadeMe" with true, so an x_y tag must exist
            // for each cell of widthMap by heightMap.
            for (int y = 0; y < heightMap; y++)
            {
                for (int x = 0; x < widthMap; x++)
                {
                    string tag = RuntimeServices.op_Addition(RuntimeServices.op_Addition(x, "_"), y);
                    if (!selected.ContainsKey(tag))
                    {
                        GameObject.FindWithTag(tag).SendMessage("fadeMe", true);
                    }
                }
            }
            // The second pass replays the chain in listed order, 0.1 seconds apart. Each cell
            // position is treated as viewport coordinates and turned into a world point at the
            // near clip plane for main.drawLine, and then the cell is passed to itemToDestroy.
            for (int i = 0; i < items.length; i++)
            {
                string item = (string)RuntimeServices.Coerce(items[i], typeof(string));
                UnityScript.Lang.Array coords = (UnityScript.Lang.Array)item.Split('-');
                string column = (string)RuntimeServices.Coerce(coords[0], typeof(string));
                string row = (string)RuntimeServices.Coerce(coords[1], typeof(string));
                int columnIndex = UnityBuiltins.parseInt(column);
                int rowIndex = UnityBuiltins.parseInt(row);
                // main.totalBanana is reset from nbItemInChain on each item, before itemToDestroy
                // runs.
                main.totalBanana = nbItemInChain;
                // This tag is rebuilt from parsed integers, so "02-3" looks up "2_3" here but
                // "02_3" in the first pass.
                GameObject cell = GameObject.FindWithTag(RuntimeServices.op_Addition(RuntimeServices.op_Addition(columnIndex, "_"), rowIndex));
                Vector3 linePoint = Camera.main.ViewportToWorldPoint(new Vector3(cell.transform.position.x, cell.transform.position.y, Camera.main.nearClipPlane));
                // Only the last cell of the chain is stored in main.oldCoord.
                if (i == items.length - 1)
                {
                    main.oldCoord = new Vector2(columnIndex, rowIndex);
                }
                main.drawLine(linePoint);
                itemToDestroy((UnityScript.Lang.Array)new int[] { columnIndex, rowIndex });
                yield return new WaitForSeconds(0.1f);
            }
        }
        if (positionParts.length > 1)
        {
            // A non-zero dynamikArrow overrides the arrow coordinates and raises y by 0.11. It is
            // zeroed below, so it applies to a single phase.
            if (dynamikArrow != Vector3.zero)
            {
                arrowX = RuntimeServices.op_Addition(string.Empty, dynamikArrow.x);
                arrowY = RuntimeServices.op_Addition(dynamikArrow.y + 0.11f, string.Empty);
            }
            // The prefab path is "prefabs/arrow" followed by the type part of position.
            GameObject arrow = UnityEngine.Object.Instantiate((GameObject)Resources.Load(RuntimeServices.op_Addition("prefabs/arrow", arrowType), typeof(GameObject)), new Vector3(UnityBuiltins.parseFloat(arrowX), UnityBuiltins.parseFloat(arrowY), 4500f), Quaternion.identity);
            arrow.name = "arrow";
            if (currentTutoName == "blast")
            {
                pointiller.GetComponent<GUITexture>().enabled = true;
            }
        }
        dynamikArrow = Vector3.zero;
        // From here tutoAction no longer blocks a new call, and move is not yet set during the
        // waits that follow.
        tutoAction = false;
        // Phase 2 of "resetChain" plays tutorialAnimation instead of the mode handling below and
        // sets onTutoResetChain before returning control.
        if (tutoPhase == 2 && currentTutoName == "resetChain")
        {
            GameObject animation = UnityEngine.Object.Instantiate((GameObject)Resources.Load("prefabs/tutorialAnimation", typeof(GameObject)), Vector3.zero, Quaternion.identity);
            // Yielding a plain object makes Unity resume on the next frame.
            yield return animation;
            animation.name = "TUTO_ANIMATION";
            IEnumerator animationChildren = UnityRuntimeServices.GetEnumerator(animation.transform);
            while (animationChildren.MoveNext())
            {
                Transform child = (Transform)RuntimeServices.Coerce(animationChildren.Current, typeof(Transform));
                if (child.name == "parchemin3D")
                {
                    iTween.MoveTo(child.gameObject, iTween.Hash("x", 0f, "easeType", "easeOutSine", "time", 0.3f));
                    UnityRuntimeServices.Update(animationChildren, child);
                }
            }
            yield return new WaitForSeconds(1f);
            onTutoResetChain = true;
            move = true;
            allDisable = false;
            yield break;
        }
        if (tutoMode == "auto")
        {
            // An autoNextStep of 1 advances by itself after two seconds, with input still
            // disabled.
            if (autoNextStep == 1)
            {
                yield return new WaitForSeconds(2f);
                launchNextStep();
            }
            else
            {
                // Otherwise tapToContinue bounces in and main.tapPossible waits for the player's
                // tap.
                yield return new WaitForSeconds(0.5f);
                playSound("touchScreenApparition");
                iTween.MoveTo(tapToContinue, iTween.Hash("y", 0.6f, "easeType", "easeOutBounce", "time", 0.8f));
                yield return new WaitForSeconds(0.6f);
                main.tapPossible = true;
                move = true;
                allDisable = false;
            }
            yield break;
        }
        // For "boss", move and allDisable are left as they are, so control is not returned here.
        if (currentTutoName != "boss")
        {
            move = true;
            allDisable = false;
        }
    }
}
