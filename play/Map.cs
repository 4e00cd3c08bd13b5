// The world map scene (map) and its prefabs.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Scenes
{
	static void Map()
	{
	}
}

public static partial class Prefabs
{
	static Dictionary<string, Func<GameObject>> MapPrefabs()
	{
		return new Dictionary<string, Func<GameObject>>
		{
		};
	}
}
