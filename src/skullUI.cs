/*
 * Runs a timed iTween sequence: it moves the object named "lifeSaver" up to y 1.2, lowers this
 * object to local y 0.965, holds it there, then reverses both moves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class skullUI : MonoBehaviour {
    public virtual IEnumerator animation() {
        GameObject lifeSaver = GameObject.Find("lifeSaver");

        iTween.MoveTo(lifeSaver, iTween.Hash("y", 1.2f, "easeType", "easeOutSine", "time", 0.3f));
        // Each 0.3-second wait matches the tween's time, so each move finishes before the next one
        // starts.
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(gameObject, iTween.Hash("y", 0.965f, "easeType", "easeOutSine", "islocal", true, "time", 0.3f));
        // This object stays at local y 0.965 for three seconds before it rises again.
        yield return new WaitForSeconds(3);
        iTween.MoveTo(gameObject, iTween.Hash("y", 1.2f, "easeType", "easeOutSine", "islocal", true, "time", 0.3f));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(lifeSaver, iTween.Hash("y", 0.946f, "easeType", "easeOutSine", "islocal", true, "time", 0.3f));
    }

    public virtual void Main() {
    }
}
