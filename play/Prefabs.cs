// The prefab table: for each Resources prefab path whose instance must carry a script or named parts,
// the objects to build. Paths not in the table load as a blank object when their placeholder exists.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static class Prefabs
{
	static readonly Dictionary<string, Func<GameObject>> table = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase)
	{
		{ "prefabs/intro1", () => IntroTitle("intro1") },
		{ "prefabs/intro2", () => IntroTitle("intro2") },
		{ "prefabs/music", Music },
	};

	public static GameObject Build(string path)
	{
		return table.TryGetValue(path, out Func<GameObject> build) ? build() : null;
	}

	// The title screen's decor: the 3D title (tapped through its collider) and the backdrop.
	static GameObject IntroTitle(string name)
	{
		GameObject root = Obj(name);
		GameObject title = Obj("TITLE3D", root);
		Add<BoxCollider>(title, c => c.size = new Vector3(30, 15, 1));
		Add<TextMesh>(title);
		Obj("background", root);
		return root;
	}

	// The title music: kept across scenes, muted by the music setting.
	static GameObject Music()
	{
		GameObject music = Obj("music");
		Add<AudioSource>(music);
		Add<dontDestroy>(music);
		Add<checkMusic>(music);
		return music;
	}
}
