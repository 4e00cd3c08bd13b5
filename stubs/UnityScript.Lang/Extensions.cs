// Stand-in for the UnityScript runtime's Extensions (UnityScript.Lang), written from the game's calls.

namespace UnityScript.Lang
{
	/// <summary>UnityScript's <c>.length</c> on built-in arrays and strings.</summary>
	public static class Extensions
	{
		public static int get_length(System.Array array)
		{
			return array.Length;
		}

		public static int get_length(string text)
		{
			return text.Length;
		}
	}
}
