// Stand-in for the Boo runtime's GenericGeneratorEnumerator<T> (Boo.Lang), written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	/// <summary>
	/// Base of a compiled generator's state machine. MoveNext switches on _state; Yield and
	/// YieldDefault store the state to resume in and the current value, and return true.
	/// </summary>
	public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
	{
		public int _state;
		protected T _current;

		public abstract bool MoveNext();

		public T Current
		{
			get { return _current; }
		}

		object IEnumerator.Current
		{
			get { return _current; }
		}

		public virtual void Dispose()
		{
		}

		public void Reset()
		{
			throw new NotSupportedException();
		}

		protected bool Yield(int state, T value)
		{
			_state = state;
			_current = value;
			return true;
		}

		/// <summary>Sets the state and a default current value, and returns true (the caller yields null).</summary>
		protected bool YieldDefault(int state)
		{
			_state = state;
			_current = default(T);
			return true;
		}
	}
}
