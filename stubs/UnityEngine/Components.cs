// Stand-in for the Unity engine (UnityEngine): the engine's components and assets. Rendering, sound,
// particles and physics forces draw or play nothing: they keep the values the scripts set and read back.
// GUI elements keep a screen rectangle for HitTest; cameras convert between screen, viewport and world.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out Vector2 v) ? v : new Vector2(0, 0); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public TextAsset(string text) { this.text = text; }
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class AssetBundle : Object { }

	public class Shader : Object
	{
		public static void WarmupAllShaders() { }
	}

	public class GUIElement : Behaviour
	{
		// The element's rectangle in pixels, relative to its viewport position (set by the host).
		public Rect pixelInset;

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			Vector3 s = transform.lossyScale;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width + s.x * Screen.width, pixelInset.height + s.y * Screen.height);
		}

		public bool HitTest(Vector3 screenPosition) { return enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition); }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Material material = new Material();
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> positions = new List<Vector3>();
		public float startWidth;
		public float endWidth;
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetVertexCount(int count)
		{
			while (positions.Count < count)
				positions.Add(Vector3.zero);
			positions.RemoveRange(count, positions.Count - count);
		}
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool freezeRotation;
		public float angularDrag = 0.05f;
		// A torque turns the body; the stand-in has no drag, so the script's own damping decides.
		public void AddTorque(Vector3 torque, ForceMode mode) { angularVelocity = angularVelocity + (mode == ForceMode.Impulse ? torque : torque * Time.deltaTime); }
		// Each frame, as Unity's physics does, the body turns by its angular velocity (radians a second;
		// angles kept in 0..360) and its angular drag slows it, unless its rotation is frozen.
		internal void Simulate()
		{
			if (freezeRotation)
				return;
			angularVelocity = angularVelocity * Math.Max(0, 1 - angularDrag * Time.deltaTime);
			Vector3 e = transform.eulerAngles + angularVelocity * (57.29578f * Time.deltaTime);
			transform.eulerAngles = new Vector3((e.x % 360 + 360) % 360, (e.y % 360 + 360) % 360, (e.z % 360 + 360) % 360);
		}
	}

	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// The world box of the collider; every collider of the game is tested as a box.
		internal bool Contains(Vector3 p)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 s = Vector3.Scale(transform.lossyScale, size);
			return Math.Abs(p.x - c.x) <= Math.Abs(s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(s.y) / 2;
		}
	}

	public class BoxCollider : Collider { }

	public static class Physics
	{
		// Rays run along the camera's z axis: the nearest collider whose box holds the ray's x, y.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Collider best = null;
			float bestZ = float.MaxValue;
			foreach (GameObject go in Engine.AllObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				Collider c = go.GetComponent<Collider>();
				if (c == null || !c.Contains(ray.origin))
					continue;
				float z = go.transform.position.z - ray.origin.z;
				if (z >= 0 && z <= distance && z < bestZ)
				{
					bestZ = z;
					best = c;
				}
			}
			if (best == null)
				return false;
			hitInfo.collider = best;
			hitInfo.distance = bestZ;
			hitInfo.point = new Vector3(ray.origin.x, ray.origin.y, ray.origin.z + bestZ);
			return true;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// The camera tagged MainCamera (the host tags it), as in Unity.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.AllObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled)
							return c;
					}
				return null;
			}
		}

		// Every camera is treated as orthographic, looking along +z.
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * Screen.width, p.y * Screen.height, p.z); }
		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(origin, Vector3.forward);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool loop;
		public float pitch = 1;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public AudioClip lastPlayed { get; private set; }
		public void Play()
		{
			isPlaying = clip != null;
			lastPlayed = clip;
		}
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { lastPlayed = oneShot; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}
}
