// Stand-in for the UnityScript runtime's Array (UnityScript.Lang), written from the game's calls.
using System.Collections;
using System.Text;

namespace UnityScript.Lang
{
	/// <summary>
	/// A growable list of objects with the JavaScript-style members the game uses. Writing past the
	/// end grows the list (the gap is filled with null); reading past the end throws. It is a
	/// CollectionBase (the game casts it to one to call Clear), so Count, Clear and foreach come
	/// from there.
	/// </summary>
	public class Array : CollectionBase
	{
		public Array()
		{
		}

		/// <summary>An array of n nulls.</summary>
		public Array(int n)
		{
			for (int i = 0; i < n; i++)
				InnerList.Add(null);
		}

		/// <summary>
		/// The arguments become the items, except that a single enumerable argument (not a string)
		/// is expanded into its own items.
		/// </summary>
		public Array(params object[] values)
		{
			if (values == null)
			{
				InnerList.Add(null);
				return;
			}
			if (values.Length == 1 && values[0] is IEnumerable && !(values[0] is string))
			{
				foreach (object item in (IEnumerable)values[0])
					InnerList.Add(item);
				return;
			}
			InnerList.AddRange(values);
		}

		public static implicit operator Array(System.Array array)
		{
			if (array == null)
				return null;
			Array result = new Array();
			foreach (object item in array)
				result.InnerList.Add(item);
			return result;
		}

		public object this[int index]
		{
			get { return InnerList[index]; }
			set
			{
				while (InnerList.Count <= index)
					InnerList.Add(null);
				InnerList[index] = value;
			}
		}

		public int length
		{
			get { return InnerList.Count; }
		}

		public int Push(object value)
		{
			InnerList.Add(value);
			return InnerList.Count;
		}

		public int push(object value)
		{
			return Push(value);
		}

		public void Add(object value)
		{
			InnerList.Add(value);
		}

		/// <summary>Removes howmany items at index (clamped to the list), then inserts the new items there.</summary>
		public void Splice(int index, int howmany, params object[] newItems)
		{
			if (index < 0)
				index = System.Math.Max(0, InnerList.Count + index);
			if (index > InnerList.Count)
				index = InnerList.Count;
			if (howmany < 0)
				howmany = 0;
			if (howmany > InnerList.Count - index)
				howmany = InnerList.Count - index;
			InnerList.RemoveRange(index, howmany);
			if (newItems != null)
				InnerList.InsertRange(index, newItems);
		}

		/// <summary>Removes and returns the first item; null when empty.</summary>
		public object Shift()
		{
			if (InnerList.Count == 0)
				return null;
			object first = InnerList[0];
			InnerList.RemoveAt(0);
			return first;
		}

		/// <summary>Removes and returns the last item; null when empty.</summary>
		public object pop()
		{
			if (InnerList.Count == 0)
				return null;
			object last = InnerList[InnerList.Count - 1];
			InnerList.RemoveAt(InnerList.Count - 1);
			return last;
		}

		/// <summary>Inserts the items at the front, in order; returns the new length.</summary>
		public int Unshift(params object[] newItems)
		{
			if (newItems != null)
				InnerList.InsertRange(0, newItems);
			return InnerList.Count;
		}

		public string Join(string separator)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < InnerList.Count; i++)
			{
				if (i > 0)
					sb.Append(separator);
				if (InnerList[i] != null)
					sb.Append(InnerList[i].ToString());
			}
			return sb.ToString();
		}

		public override string ToString()
		{
			return Join(",");
		}
	}
}
