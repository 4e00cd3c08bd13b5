using UnityEngine;

[System.Serializable]
public class GetPrefixResolution : MonoBehaviour {

	/// <summary>
	/// The suffix put after "items" in texture paths. The art ships at one resolution, under
	/// "items" itself, so the suffix is empty (mapGenerator and dataLoader set it to "" too).
	/// </summary>
	public static string getPrefix() {
		return "";
	}
}
