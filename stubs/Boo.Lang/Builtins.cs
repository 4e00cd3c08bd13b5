// Stand-in for the Boo runtime's Builtins (Boo.Lang), written from the game's calls.
using System.Collections;
using System.Text;

namespace Boo.Lang
{
	public static class Builtins
	{
		/// <summary>The items' ToString() joined with the separator (a null item gives "").</summary>
		public static string join(IEnumerable items, string separator)
		{
			StringBuilder sb = new StringBuilder();
			bool first = true;
			foreach (object item in items)
			{
				if (!first)
					sb.Append(separator);
				first = false;
				if (item != null)
					sb.Append(item.ToString());
			}
			return sb.ToString();
		}
	}
}
