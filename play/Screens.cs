// The shop, spin, piratepedia, achievement and stats scenes and their prefabs.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Scenes
{
	static void Shop()
	{
	}

	static void Spin()
	{
	}

	static void Pedia()
	{
	}

	static void Achievement()
	{
	}

	static void Stats()
	{
	}
}

public static partial class Prefabs
{
	static Dictionary<string, Func<GameObject>> ScreensPrefabs()
	{
		return new Dictionary<string, Func<GameObject>>
		{
		};
	}
}
