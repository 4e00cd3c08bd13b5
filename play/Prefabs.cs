// The prefab table: for each Resources prefab path whose instance must carry a script or named parts,
// the objects to build (each area's entries are in its own file). Paths not in the table load as a blank
// object when their placeholder exists.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Prefabs
{
	static Dictionary<string, Func<GameObject>> table;

	public static GameObject Build(string path)
	{
		if (table == null)
		{
			table = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
			foreach (Dictionary<string, Func<GameObject>> area in new[] { TitlePrefabs(), MapPrefabs(), GamePrefabs(), ScreensPrefabs() })
				foreach (KeyValuePair<string, Func<GameObject>> entry in area)
					table.Add(entry.Key, entry.Value);
		}
		return table.TryGetValue(path, out Func<GameObject> build) ? build() : null;
	}
}
