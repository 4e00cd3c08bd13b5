using UnityEngine;

[System.Serializable]
public class moveScript : MonoBehaviour {

	/// <summary>
	/// A random int from min to max - 1: the upper bound is excluded, as in Random.Range, so
	/// random(0, 101) is a percentage roll and random(0, list.Count) a valid index.
	/// </summary>
	public static int random(int min, int max) {
		return Random.Range(min, max);
	}
}
