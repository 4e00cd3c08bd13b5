// Stand-in for the iTween animation script: each tween moves, scales, rotates, fades, colours, shakes,
// counts or changes volume over the engine's virtual time with its ease type, and calls its onupdate /
// oncomplete methods by name on the tweened object. Written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs every tween from one static list that the engine's frame hook advances and its reset hook
/// clears, unlike iTween, which adds a component to the tweened object; each tween reads its start
/// values once when added and applies the eased fraction each frame.
/// </summary>
public class iTween
{
	public enum EaseType { easeInSine, easeOutSine, easeInOutSine, easeOutExpo, easeInBack, easeOutElastic, easeOutBounce, spring, linear }

	static readonly List<iTween> tweens = new List<iTween>();

	readonly GameObject target;
	readonly string kind;
	readonly Hashtable args;
	readonly float duration;
	readonly Func<float, float> ease;
	readonly string loop;
	Action<float> apply;
	float elapsed;
	bool backwards;

	static iTween()
	{
		Engine.frameUpdate += UpdateAll;
		Engine.resetHooks += tweens.Clear;
	}

	iTween(GameObject target, string kind, Hashtable args)
	{
		this.target = target;
		this.kind = kind;
		this.args = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args)
			this.args[e.Key] = e.Value;
		duration = Has("time") ? Number("time") : 1;
		ease = Ease(this.args["easetype"]);
		loop = this.args["looptype"] == null ? "none" : this.args["looptype"].ToString().ToLowerInvariant();
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	bool Has(string key) { return args.ContainsKey(key); }
	float Number(string key) { return Convert.ToSingle(args[key], System.Globalization.CultureInfo.InvariantCulture); }
	float Pick(string key, float current) { return Has(key) ? Number(key) : current; }
	bool Local() { return Has("islocal") && Convert.ToBoolean(args["islocal"]); }

	static void Add(GameObject target, string kind, Hashtable args, Func<iTween, Action<float>> setUp)
	{
		tweens.RemoveAll(t => ReferenceEquals(t.target, target) && t.kind == kind);
		iTween tween = new iTween(target, kind, args);
		tween.apply = setUp(tween);
		tweens.Add(tween);
		if (tween.duration <= 0)
			tween.Tick(0);
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Add(target, "move", args, t =>
		{
			bool local = t.Local();
			Vector3 from = local ? target.transform.localPosition : target.transform.position;
			Vector3 to = from;
			if (t.Has("position"))
				to = t.args["position"] is Transform tr ? tr.position : (Vector3)t.args["position"];
			to = new Vector3(t.Pick("x", to.x), t.Pick("y", to.y), t.Pick("z", to.z));
			return v =>
			{
				if (local)
					target.transform.localPosition = Lerp(from, to, v);
				else
					target.transform.position = Lerp(from, to, v);
			};
		});
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Add(target, "scale", args, t =>
		{
			Vector3 from = target.transform.localScale;
			Vector3 to = new Vector3(t.Pick("x", from.x), t.Pick("y", from.y), t.Pick("z", from.z));
			return v => target.transform.localScale = Lerp(from, to, v);
		});
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Add(target, "rotate", args, t =>
		{
			// Always tweens localEulerAngles and lerps each angle straight, ignoring islocal;
			// iTween rotates in world space by default and takes the shorter way round each axis
			// (350 to 10 goes through 0 there, through 180 here).
			Vector3 from = target.transform.localEulerAngles;
			Vector3 to = new Vector3(t.Pick("x", from.x), t.Pick("y", from.y), t.Pick("z", from.z));
			return v => target.transform.localEulerAngles = Lerp(from, to, v);
		});
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Add(target, "shake", args, t =>
		{
			bool local = t.Local();
			Vector3 start = local ? target.transform.localPosition : target.transform.position;
			Vector3 amount = new Vector3(t.Pick("x", 0), t.Pick("y", 0), t.Pick("z", 0));
			return v =>
			{
				float left = 1 - v;
				Vector3 offset = v >= 1 ? Vector3.zero : new Vector3(UnityEngine.Random.Range(-amount.x, amount.x) * left, UnityEngine.Random.Range(-amount.y, amount.y) * left, UnityEngine.Random.Range(-amount.z, amount.z) * left);
				if (local)
					target.transform.localPosition = start + offset;
				else
					target.transform.position = start + offset;
			};
		});
	}

	// The colour of every GUI element and renderer of the object (and its children unless told not to).
	static List<Func<Color>> ColorGetters(GameObject target, bool children, List<Action<Color>> setters)
	{
		List<Func<Color>> getters = new List<Func<Color>>();
		List<GameObject> objects = new List<GameObject> { target };
		for (int i = 0; children && i < objects.Count; i++)
			foreach (Transform child in objects[i].transform)
				objects.Add(child.gameObject);
		foreach (GameObject go in objects)
		{
			GUITexture tex = go.GetComponent<GUITexture>();
			GUIText text = go.GetComponent<GUIText>();
			Renderer renderer = go.GetComponent<Renderer>();
			if (tex != null)
			{
				getters.Add(() => tex.color);
				setters.Add(c => tex.color = c);
			}
			else if (text != null)
			{
				getters.Add(() => text.material.color);
				setters.Add(c => text.material.color = c);
			}
			else if (renderer != null)
			{
				getters.Add(() => renderer.material.color);
				setters.Add(c => renderer.material.color = c);
			}
		}
		return getters;
	}

	static void ColorTween(GameObject target, Hashtable args, string kind)
	{
		Add(target, kind, args, t =>
		{
			List<Action<Color>> setters = new List<Action<Color>>();
			bool children = !t.Has("includechildren") || Convert.ToBoolean(t.args["includechildren"]);
			List<Func<Color>> getters = ColorGetters(target, children, setters);
			Color[] from = new Color[getters.Count];
			Color[] to = new Color[getters.Count];
			for (int i = 0; i < from.Length; i++)
			{
				from[i] = getters[i]();
				to[i] = new Color(t.Pick("r", from[i].r), t.Pick("g", from[i].g), t.Pick("b", from[i].b), t.Pick(kind == "fade" ? "alpha" : "a", from[i].a));
			}
			return v =>
			{
				for (int i = 0; i < from.Length; i++)
					setters[i](new Color(from[i].r + (to[i].r - from[i].r) * v, from[i].g + (to[i].g - from[i].g) * v, from[i].b + (to[i].b - from[i].b) * v, from[i].a + (to[i].a - from[i].a) * v));
			};
		});
	}

	public static void FadeTo(GameObject target, Hashtable args) { ColorTween(target, args, "fade"); }
	public static void ColorTo(GameObject target, Hashtable args) { ColorTween(target, args, "color"); }

	public static void AudioTo(GameObject target, Hashtable args)
	{
		Add(target, "audio", args, t =>
		{
			AudioSource source = target.GetComponent<AudioSource>();
			float from = source == null ? 0 : source.volume;
			float to = t.Pick("volume", from);
			return v =>
			{
				if (source != null)
					source.volume = from + (to - from) * v;
			};
		});
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Add(target, "value", args, t =>
		{
			float from = t.Pick("from", 0);
			float to = t.Pick("to", 0);
			return v =>
			{
				if (t.Has("onupdate"))
					target.SendMessage(t.args["onupdate"].ToString(), from + (to - from) * v, SendMessageOptions.DontRequireReceiver);
			};
		});
	}

	public static void Stop(GameObject target) { tweens.RemoveAll(t => ReferenceEquals(t.target, target)); }

	static void UpdateAll()
	{
		foreach (iTween t in tweens.ToArray())
			if (tweens.Contains(t))
				t.Tick(Time.deltaTime);
	}

	void Tick(float dt)
	{
		if (!target || !target.activeInHierarchy)
		{
			if (!target)
				tweens.Remove(this);
			return;
		}
		elapsed += dt;
		float p = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
		apply(ease(backwards ? 1 - p : p));
		if (p < 1)
			return;
		// A looping tween here never sends oncomplete; iTween sends it at the end of every pass,
		// looping or not.
		if (loop == "pingpong" || loop == "loop")
		{
			elapsed = 0;
			if (loop == "pingpong")
				backwards = !backwards;
			return;
		}
		tweens.Remove(this);
		if (Has("oncomplete"))
			target.SendMessage(args["oncomplete"].ToString(), SendMessageOptions.DontRequireReceiver);
	}

	static Func<float, float> Ease(object type)
	{
		string name = type == null ? "easeoutexpo" : type.ToString().ToLowerInvariant();
		switch (name)
		{
			case "linear": return v => v;
			case "easeinsine": return v => 1 - (float)Math.Cos(v * Math.PI / 2);
			case "easeoutsine": return v => (float)Math.Sin(v * Math.PI / 2);
			case "easeinoutsine": return v => (float)(1 - Math.Cos(v * Math.PI)) / 2;
			case "easeinback": return v => v * v * (2.70158f * v - 1.70158f);
			case "easeoutelastic": return v => v <= 0 || v >= 1 ? v : (float)(Math.Pow(2, -10 * v) * Math.Sin((v - 0.075) * 2 * Math.PI / 0.3) + 1);
			case "easeoutbounce": return Bounce;
			case "spring": return v => (float)((Math.Sin(v * Math.PI * (0.2 + 2.5 * v * v * v)) * Math.Pow(1 - v, 2.2) + v) * (1 + 1.2 * (1 - v)));
			default: return v => v >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * v);
		}
	}

	static float Bounce(float v)
	{
		if (v < 1 / 2.75f)
			return 7.5625f * v * v;
		if (v < 2 / 2.75f)
			return 7.5625f * (v -= 1.5f / 2.75f) * v + 0.75f;
		if (v < 2.5f / 2.75f)
			return 7.5625f * (v -= 2.25f / 2.75f) * v + 0.9375f;
		return 7.5625f * (v -= 2.625f / 2.75f) * v + 0.984375f;
	}
}
