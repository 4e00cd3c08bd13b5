// Stand-in for the Unity engine (UnityEngine): the scene, the frame loop, coroutines, messages by name,
// deferred destruction, Instantiate and level loading. The host program (play/) builds the scenes and
// drives the frames; nothing here draws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<float, Object>> timedDestroy = new List<KeyValuePair<float, Object>>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static bool buildingAssets;
		static int loading;
		static string pendingLevel;
		static AsyncOperation pendingOperation;

		// The host's part: builds a scene's objects by name, and is told of each scene loaded.
		public static Action<string> sceneBuilder;
		public static Action<string> sceneLoaded;
		// Outside scripts that run every frame after the Updates (iTween), and forget their state on Reset.
		public static event Action frameUpdate;
		public static event Action resetHooks;

		public static void Reset()
		{
			objects.Clear();
			destroyQueue.Clear();
			timedDestroy.Clear();
			pendingLevel = null;
			pendingOperation = null;
			loading = 0;
			buildingAssets = false;
			Time.Reset();
			Input.Reset();
			Application.Reset();
			Resources.Reset();
			resetHooks?.Invoke();
		}

		// Objects made inside BuildAssets are prefab assets: outside the scene, never awoken.
		public static T BuildAssets<T>(Func<T> build)
		{
			bool was = buildingAssets;
			buildingAssets = true;
			loading++;
			try { return build(); }
			finally { loading--; buildingAssets = was; }
		}

		// Components added inside BuildScene are awoken once the whole scene exists, after the host has
		// set their fields, as Unity does for scene objects.
		public static void BuildScene(Action build)
		{
			loading++;
			try { build(); }
			finally { loading--; }
			if (loading == 0)
				AwakePending();
		}

		internal static void Register(GameObject go)
		{
			if (!go.isAsset)
				objects.Add(go);
		}

		public static IEnumerable<GameObject> AllObjects() { return objects.ToArray(); }

		internal static void ComponentAdded(Component c)
		{
			if (loading == 0 && !c.gameObject.isAsset)
				AwakePending();
		}

		internal static void ActiveChanged(GameObject go)
		{
			if (!go.activeInHierarchy)
				StopCoroutinesUnder(go);
			else if (loading == 0 && !go.isAsset)
				AwakePending();
		}

		static void StopCoroutinesUnder(GameObject go)
		{
			foreach (Component c in go.components)
				if (c is MonoBehaviour mb)
					mb.coroutines.Clear();
			foreach (Transform child in go.transform.children)
				StopCoroutinesUnder(child.gameObject);
		}

		/// <summary>
		/// Only Awake is called here. Unity also calls OnEnable right after Awake on an enabled
		/// behaviour.
		/// </summary>
		static void AwakePending()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (GameObject go in objects.ToArray())
				{
					if (go.destroyed || !go.activeInHierarchy)
						continue;
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb && !mb.awoken)
						{
							mb.awoken = true;
							again = true;
							Call(mb, "Awake");
						}
				}
			}
		}

		// One frame: time moves on, Start then Update on every live behaviour, coroutines resume,
		// destroyed objects go away and a requested level is loaded.
		public static void Step()
		{
			Time.Advance();
			AwakePending();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && !mb.started && Live(mb))
					{
						mb.started = true;
						object r = Call(mb, "Start");
						if (r is IEnumerator e)
							StartCoroutine(mb, e);
					}
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.started && Live(mb))
					{
						// Each behaviour's FixedUpdate runs once a frame, right after its own
						// Update, and no LateUpdate is called. Unity runs FixedUpdate on a
						// separate fixed timestep, zero or more times a frame and before Update,
						// and calls LateUpdate after all Updates.
						Call(mb, "Update");
						if (Live(mb))
							Call(mb, "FixedUpdate");
					}
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy && go.GetComponent<Rigidbody>() is Rigidbody body)
					body.Simulate();
			frameUpdate?.Invoke();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && !go.destroyed && mb.coroutines.Count > 0)
						foreach (Coroutine co in mb.coroutines.ToArray())
							if (co.owner.coroutines.Contains(co) && co.Ready())
								co.Resume();
			EndOfFrame();
			Input.EndFrame();
			PlayerPrefs.SaveIfDirty();
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && !mb.gameObject.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		static void EndOfFrame()
		{
			for (int i = timedDestroy.Count - 1; i >= 0; i--)
				if (timedDestroy[i].Key <= Time.time)
				{
					destroyQueue.Add(timedDestroy[i].Value);
					timedDestroy.RemoveAt(i);
				}
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				AsyncOperation op = pendingOperation;
				pendingLevel = null;
				pendingOperation = null;
				LoadNow(level);
				if (op != null)
					op.isDone = true;
			}
		}

		public static void LoadNow(string level)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad)
					DestroyNow(go);
			Application.loadedLevelName = level;
			BuildScene(() => sceneBuilder?.Invoke(level));
			sceneLoaded?.Invoke(level);
		}

		// The host may load another level in place of a requested one (starting from a later scene).
		public static Func<string, string> loadRedirect;

		internal static void RequestLoad(string level, AsyncOperation op)
		{
			pendingLevel = loadRedirect == null ? level : loadRedirect(level);
			pendingOperation = op;
		}

		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !destroyQueue.Contains(obj))
				destroyQueue.Add(obj);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null))
				timedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}

		/// <summary>
		/// No OnDisable or OnDestroy is called on the destroyed behaviours here. Unity calls them
		/// before the object goes.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				go.transform.SetParentKeepLocal(null);
				foreach (Component c in go.components)
				{
					c.destroyed = true;
					if (c is MonoBehaviour mb)
						mb.coroutines.Clear();
				}
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour mb)
					mb.coroutines.Clear();
			}
			else
				obj.destroyed = true;
		}

		internal static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			if (!ReferenceEquals(go, null))
				go.keepOnLoad = true;
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split('/');
				GameObject go = Find(parts[0]);
				for (int i = 1; i < parts.Length && go != null; i++)
				{
					GameObject next = null;
					foreach (Transform t in go.transform.children)
						if (t.name == parts[i] && t.gameObject.activeInHierarchy)
						{
							next = t.gameObject;
							break;
						}
					go = next;
				}
				return go;
			}
			foreach (GameObject go in objects)
				if (!go.destroyed && go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in objects)
				if (!go.destroyed && go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			if (methodCache.TryGetValue(key, out MethodInfo found))
				return found;
			MethodInfo m = null;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (candidate.Name == name && candidate.GetParameters().Length <= 1 && !candidate.IsGenericMethod)
					{
						m = candidate;
						break;
					}
			methodCache[key] = m;
			return m;
		}

		static object Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null || m.GetParameters().Length != 0)
				return null;
			return Invoke(mb, m, new object[0]);
		}

		static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				ReportException(e.InnerException);
				return null;
			}
		}

		// As in Unity, an exception in a script ends that call, is logged, and the game goes on.
		public static Action<Exception> exceptionHandler = e => Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		internal static void ReportException(Exception e) { exceptionHandler(e); }

		// Calls methodName on every behaviour of the object; an IEnumerator result is run as a coroutine.
		internal static bool Deliver(GameObject go, string methodName, object value, bool hasValue)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed)
					continue;
				MethodInfo m = FindMethod(mb.GetType(), methodName);
				if (m == null)
					continue;
				received = true;
				ParameterInfo[] ps = m.GetParameters();
				object[] args = new object[ps.Length];
				if (ps.Length == 1)
				{
					if (hasValue && value != null && !ps[0].ParameterType.IsInstanceOfType(value))
					{
						Debug.LogError("Failed to call function " + methodName + " of class " + mb.GetType().Name + ": the argument is a " + value.GetType().Name + ", the function takes a " + ps[0].ParameterType.Name);
						continue;
					}
					args[0] = hasValue ? value : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null);
				}
				object r = Invoke(mb, m, args);
				if (r is IEnumerator e)
					StartCoroutine(mb, e);
			}
			return received;
		}

		internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = go.activeInHierarchy && Deliver(go, methodName, value, hasValue);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + go.name + ")");
		}

		internal static void BroadcastMessage(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = BroadcastTo(go, methodName, value, hasValue);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver! (" + go.name + ")");
		}

		static bool BroadcastTo(GameObject go, string methodName, object value, bool hasValue)
		{
			if (!go.activeInHierarchy)
				return false;
			bool received = Deliver(go, methodName, value, hasValue);
			foreach (Transform child in go.transform.children.ToArray())
				received |= BroadcastTo(child.gameObject, methodName, value, hasValue);
			return received;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(owner, routine);
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.isDone = true;
				return co;
			}
			owner.coroutines.Add(co);
			co.Resume();
			return co;
		}

		// StartCoroutine("name"): an IEnumerator method runs as a coroutine; a void method is just called.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName, object value, bool hasValue)
		{
			MethodInfo m = FindMethod(owner.GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return new Coroutine(owner, null) { isDone = true };
			}
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : new object[0];
			object r = Invoke(owner, m, args);
			if (r is IEnumerator e)
				return StartCoroutine(owner, e);
			return new Coroutine(owner, null) { isDone = true };
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component comp ? comp.gameObject : original as GameObject;
			if (ReferenceEquals(source, null))
				throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool was = buildingAssets;
			buildingAssets = false;
			loading++;
			GameObject copy;
			try
			{
				copy = CloneTree(source, null, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Value is Component c)
						CopyFields((Component)pair.Key, c, map);
				if (position.HasValue)
					copy.transform.position = position.Value;
				if (rotation.HasValue)
					copy.transform.rotation = rotation.Value;
			}
			finally
			{
				loading--;
				buildingAssets = was;
			}
			if (loading == 0)
				AwakePending();
			return original is Component ? map[original] : copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParentKeepLocal(parent);
			for (int i = 1; i < source.components.Count; i++)
			{
				Component c = (Component)Activator.CreateInstance(source.components[i].GetType());
				c.gameObjectRef = copy;
				copy.components.Add(c);
				map[source.components[i]] = c;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// Engine components copy their whole state; scripts copy what Unity serializes (public fields and
		// fields marked SerializeField), the rest keeps its initial value. References into the copied tree
		// point at the copies.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engine = from.GetType().Assembly == typeof(Engine).Assembly && !(from is MonoBehaviour);
			for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.FieldType == typeof(List<Coroutine>))
						continue;
					if (!engine && t.Assembly != typeof(Engine).Assembly && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
						continue;
					if (!engine && !Serializable(f.FieldType))
						continue;
					if (t == typeof(MonoBehaviour))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			if (from is Behaviour b)
				((Behaviour)to).enabled = b.enabled;
			if (from is Transform ft)
			{
				Transform tt = (Transform)to;
				tt.localPosition = ft.localPosition;
				tt.localScale = ft.localScale;
				tt.localEulerAngles = ft.localEulerAngles;
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Serializable(t.GetGenericArguments()[0]);
			// The game's own [Serializable] classes and structs count as not serializable here, so
			// Instantiate leaves such fields at their initial values. Unity copies them.
			return t.IsValueType && t.Namespace == "UnityEngine";
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is System.Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				System.Array copy = (System.Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is System.Array plain)
				return plain.Clone();
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
		object waitingOn;
		float resumeAt;
		public bool isDone { get; internal set; }

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			if (routine != null)
				routines.Push(routine);
		}

		/// <summary>
		/// Any other yielded value, including WaitForEndOfFrame and WaitForFixedUpdate, is ready at
		/// the next resume pass, the same as a yielded null. Unity holds WaitForEndOfFrame until
		/// after rendering and WaitForFixedUpdate until after the next physics step.
		/// </summary>
		internal bool Ready()
		{
			if (waitingOn is WaitForSeconds)
				return Time.time >= resumeAt;
			if (waitingOn is Coroutine co)
				return co.isDone || !co.owner.coroutines.Contains(co);
			if (waitingOn is AsyncOperation op)
				return op.isDone;
			return true;
		}

		internal void Resume()
		{
			while (routines.Count > 0)
			{
				IEnumerator current = routines.Peek();
				bool more;
				try
				{
					more = current.MoveNext();
				}
				catch (Exception e)
				{
					Engine.ReportException(e);
					more = false;
					routines.Clear();
					break;
				}
				if (!more)
				{
					routines.Pop();
					continue;
				}
				waitingOn = current.Current;
				if (waitingOn is WaitForSeconds w)
					resumeAt = Time.time + w.seconds;
				if (waitingOn is IEnumerator nested)
				{
					routines.Push(nested);
					continue;
				}
				return;
			}
			isDone = true;
			owner.coroutines.Remove(this);
		}
	}
}
