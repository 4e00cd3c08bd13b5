// Stand-in for the Boo runtime's GenericGenerator<T> (Boo.Lang), written from the game's calls.
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	/// <summary>Base of a compiled Boo/UnityScript generator: an enumerable whose enumerator runs the body.</summary>
	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
