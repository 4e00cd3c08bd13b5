// Stand-in for the UnityScript runtime's UnityRuntimeServices (UnityScript.Lang), written from the game's calls.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	/// <summary>Enumeration helpers that compiled UnityScript <c>for (x in y)</c> loops call.</summary>
	public static class UnityRuntimeServices
	{
		/// <summary>
		/// An enumerator over any enumerable (a Transform's children, an Array, a list). Over an
		/// Array or a list it can write a changed loop variable back (see Update).
		/// </summary>
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			IList list = obj as IList;
			if (list != null && !list.IsReadOnly)
				return new ListUpdateableEnumerator(list);
			IEnumerable enumerable = obj as IEnumerable;
			if (enumerable != null)
				return enumerable.GetEnumerator();
			throw new InvalidCastException("Cannot enumerate " + obj.GetType().FullName);
		}

		/// <summary>
		/// Writes the loop variable back into the current slot when the enumerator came from
		/// GetEnumerator over an Array or a list; otherwise does nothing.
		/// </summary>
		public static void Update(IEnumerator enumerator, object newValue)
		{
			ListUpdateableEnumerator updateable = enumerator as ListUpdateableEnumerator;
			if (updateable != null)
				updateable.Update(newValue);
		}

		private sealed class ListUpdateableEnumerator : IEnumerator
		{
			private readonly IList list;
			private int index = -1;

			public ListUpdateableEnumerator(IList list)
			{
				this.list = list;
			}

			public object Current
			{
				get { return list[index]; }
			}

			public bool MoveNext()
			{
				index++;
				return index < list.Count;
			}

			public void Reset()
			{
				index = -1;
			}

			public void Update(object newValue)
			{
				list[index] = newValue;
			}
		}
	}
}
