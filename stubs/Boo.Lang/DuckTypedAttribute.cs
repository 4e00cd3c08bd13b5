// Stand-in for the Boo runtime's DuckTypedAttribute (Boo.Lang), written from the game's calls.
using System;

namespace Boo.Lang
{
	/// <summary>Marks a member whose result Boo/UnityScript callers treat as duck-typed. No effect here.</summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class DuckTypedAttribute : Attribute
	{
	}
}
