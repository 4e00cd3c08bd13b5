// Helpers that build the host's scene and prefab objects: named objects, GUI elements with their own
// small screen rectangles, and blank placeholders for inspector fields that nothing sets.
using System;
using System.Reflection;
using UnityEngine;

public static class Build
{
	// Each GUI element gets its own small rectangle in the lower left of the screen, relative to its
	// position, so that it can be tapped alone; an element moved off screen takes its rectangle along.
	// Rectangles fill columns first, so elements made one after another stand one above the other.
	const int SlotWidth = 22, SlotHeight = 10, Columns = 13, Rows = 45;
	static int slot;

	public static void NewScene() { slot = 0; }

	public static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		return go;
	}

	// Places an object at a position relative to its parent (viewport units for GUI elements).
	public static GameObject At(GameObject go, float x, float y = 0)
	{
		go.transform.localPosition = new Vector3(x, y, go.transform.localPosition.z);
		return go;
	}

	public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		if (c is GUIElement gui)
			Place(gui);
		set?.Invoke(c);
		return c;
	}

	static void Place(GUIElement gui)
	{
		GUIElement other = gui.gameObject.GetComponent<GUIElement>();
		if (other != gui)
		{
			gui.pixelInset = other.pixelInset;
			return;
		}
		int n = slot++ % (Columns * Rows);
		gui.pixelInset = new Rect(n / Rows * SlotWidth, n % Rows * SlotHeight, SlotWidth - 2, SlotHeight - 2);
		gui.transform.localScale = new Vector3(0, 0, 1);
	}

	public static GameObject Gui(string name, GameObject parent = null)
	{
		GameObject go = Obj(name, parent);
		Add<GUITexture>(go);
		return go;
	}

	public static GameObject Label(string name, GameObject parent = null, string text = "")
	{
		GameObject go = Obj(name, parent);
		Add<GUIText>(go, t => t.text = text);
		return go;
	}

	public static GameObject Camera(string name = "Main Camera", float size = 5)
	{
		GameObject go = Obj(name);
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0, 0, -10);
		Add<Camera>(go, c => c.orthographicSize = size);
		Add<AudioSource>(go);
		return go;
	}

	// A sound-effect source, at the volume the sfx setting gives (sfxVolume).
	public static AudioSource SfxSource(GameObject go)
	{
		AudioSource audio = Add<AudioSource>(go);
		Add<sfxVolume>(go);
		return audio;
	}

	// The fade overlay every scene has.
	public static GameObject Fondu(Type script = null)
	{
		GameObject go = Gui("fondu");
		go.AddComponent(script ?? typeof(fade));
		return go;
	}

	// Blank art for an inspector array whose length the code relies on (Script fills single fields).
	public static T[] Blank<T>(string name, int count) where T : UnityEngine.Object, new()
	{
		T[] art = new T[count];
		for (int i = 0; i < count; i++)
			art[i] = new T { name = name + i };
		return art;
	}

	// A sprite animator's eight frame lists (chainImage, chainBoatAnimation), one blank frame each,
	// named after its list or, given a frame name, all alike (a monkey shows as "monkey").
	public static void SpriteLists(MonoBehaviour animator) { SpriteLists(animator, null); }

	public static void SpriteLists(MonoBehaviour animator, string frame)
	{
		dynamic a = animator;
		Texture[] F(int n) { return new Texture[] { new Texture2D { name = frame ?? "animation" + n + "0" } }; }
		a.animation1 = F(1);
		a.animation2 = F(2);
		a.animation3 = F(3);
		a.animation4 = F(4);
		a.animation5 = F(5);
		a.animation6 = F(6);
		a.animation7 = F(7);
		a.animation8 = F(8);
	}

	// Blank placeholders for the script's public inspector fields that are still empty: art gets a
	// blank asset named after the field, objects a blank GUI object (a child of the script's object,
	// or a root object for a camera's script).
	public static T Script<T>(GameObject go, Action<T> set = null) where T : MonoBehaviour
	{
		T script = go.AddComponent<T>();
		set?.Invoke(script);
		Fill(script);
		return script;
	}

	public static void Fill(MonoBehaviour script)
	{
		GameObject parent = script.GetComponent<Camera>() != null ? null : script.gameObject;
		for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				if (!ReferenceEquals(f.GetValue(script), null))
					continue;
				Type ft = f.FieldType;
				object value = null;
				if (typeof(Texture).IsAssignableFrom(ft))
					value = new Texture2D { name = f.Name };
				else if (ft == typeof(AudioClip))
					value = new AudioClip { name = f.Name };
				else if (ft == typeof(Material))
					value = new Material { name = f.Name };
				else if (ft == typeof(GameObject) || ft == typeof(Transform))
				{
					GameObject blank = Gui(f.Name, parent);
					Add<GUIText>(blank);
					value = ft == typeof(Transform) ? blank.transform : blank;
				}
				else if (ft == typeof(GUITexture))
					value = Gui(f.Name, parent).GetComponent<GUITexture>();
				else if (ft == typeof(GUIText))
					value = Label(f.Name, parent).GetComponent<GUIText>();
				else if (ft == typeof(AudioSource) || ft == typeof(Renderer) || ft == typeof(TextMesh) || ft == typeof(ParticleEmitter) || ft == typeof(Camera))
					value = Obj(f.Name, parent).AddComponent(ft);
				if (value != null)
					f.SetValue(script, value);
			}
	}
}
