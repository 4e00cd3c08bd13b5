/*
 * Bobs an object back and forth forever with iTween, choosing the direction once in Start from
 * type and the distance from amplitude. Each move is local, linear and ping-pong looped, so the
 * object swings between its start position and the offset point, taking timer seconds per leg.
 */
using UnityEngine;
public class arrowAnimation : UnityEngine.MonoBehaviour
{
    public float amplitude;
    public float timer;
    public int type;
    public arrowAnimation()
    {
        // Default leg duration in seconds; a value saved on the component in the Inspector
        // replaces it.
        timer = 0.3f;
    }
    public virtual void Start()
    {
        // Types 0 and 1 both move down on y by amplitude, 2 moves left on x, 3 moves up and right
        // together and 4 up and left (for a positive amplitude); any other type starts no tween.
        // Example: type 0, amplitude 10 and local y 50 swing between 50 and 40.
        if (type == 0)
            iTween.MoveTo(gameObject, iTween.Hash(new object[]
                {
                    "y",
        transform.localPosition.y - amplitude,
        "easeType",
        "linear",
        "loopType",
        "pingPong",
        "islocal",
        true,
        "time",
        timer
                }));
        else if (type == 1)
            iTween.MoveTo(gameObject, iTween.Hash(new object[]
                {
                    "y",
        transform.localPosition.y - amplitude,
        "easeType",
        "linear",
        "loopType",
        "pingPong",
        "islocal",
        true,
        "time",
        timer
                }));
        else if (type == 2)
            iTween.MoveTo(gameObject, iTween.Hash(new object[]
                {
                    "x",
        transform.localPosition.x - amplitude,
        "easeType",
        "linear",
        "loopType",
        "pingPong",
        "islocal",
        true,
        "time",
        timer
                }));
        else if (type == 3)
            iTween.MoveTo(gameObject, iTween.Hash(new object[]
                {
                    "x",
        transform.localPosition.x + amplitude,
        "y",
        transform.localPosition.y + amplitude,
        "easeType",
        "linear",
        "loopType",
        "pingPong",
        "islocal",
        true,
        "time",
        timer
                }));
        else if (type == 4)
            iTween.MoveTo(gameObject, iTween.Hash(new object[]
                {
                    "x",
        transform.localPosition.x - amplitude,
        "y",
        transform.localPosition.y + amplitude,
        "easeType",
        "linear",
        "loopType",
        "pingPong",
        "islocal",
        true,
        "time",
        timer
                }));
    }
    public virtual void Main()
    {
    }
}
