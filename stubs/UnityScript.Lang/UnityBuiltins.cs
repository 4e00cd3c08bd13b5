// Stand-in for the UnityScript runtime's UnityBuiltins (UnityScript.Lang), written from the game's calls.
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		/// <summary>int.Parse with the current culture; throws on null or bad text.</summary>
		public static int parseInt(string value)
		{
			return int.Parse(value, CultureInfo.CurrentCulture);
		}

		/// <summary>float.Parse with the current culture; throws on null or bad text.</summary>
		public static float parseFloat(string value)
		{
			return float.Parse(value, CultureInfo.CurrentCulture);
		}
	}
}
