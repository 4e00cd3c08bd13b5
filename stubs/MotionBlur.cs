// Stand-in for the Standard Assets image effect MotionBlur: the map camera holds one; it draws nothing.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}
