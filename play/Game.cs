// The level scene (game) and its prefabs.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Scenes
{
	static void Game()
	{
	}
}

public static partial class Prefabs
{
	static Dictionary<string, Func<GameObject>> GamePrefabs()
	{
		return new Dictionary<string, Func<GameObject>>
		{
		};
	}
}
