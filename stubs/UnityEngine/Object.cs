// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Transform and the behaviours.
// It keeps a real scene graph (names, tags, active state, components, parents and children) that the
// frame loop in Engine.cs runs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object obj) { Engine.DontDestroyOnLoad(obj); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Instantiate(original, position, rotation); }
		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool isAsset;
		internal bool keepOnLoad;
		/// <summary>
		/// Any string is accepted and stored as the tag here, whereas Unity throws when a tag is
		/// set that the project does not define.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObjectRef = this });
			isAsset = Engine.buildingAssets;
			Engine.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.ActiveChanged(this);
		}
		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (Transform child in transform)
				child.gameObject.SetActiveRecursively(state);
			Engine.ActiveChanged(this);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type)
					return c;
			return null;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObjectRef = this;
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.SendMessage(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.SendMessage(this, methodName, value, true, options); }
		public void BroadcastMessage(string methodName) { Engine.BroadcastMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value) { Engine.BroadcastMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Engine.BroadcastMessage(this, methodName, null, false, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { Engine.BroadcastMessage(this, methodName, value, true, options); }

		public static GameObject Find(string name) { return Engine.Find(name); }
		public static GameObject FindWithTag(string tag) { return Engine.FindWithTag(tag); }
	}

	public class Component : Object
	{
		internal GameObject gameObjectRef;
		public GameObject gameObject { get { return gameObjectRef; } }
		public Transform transform { get { return gameObjectRef.transform; } }
		public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }
		public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }
		public T GetComponent<T>() where T : Component { return gameObjectRef.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObjectRef.GetComponent(type); }
		public Component GetComponent(string type) { return gameObjectRef.GetComponent(type); }
		public void SendMessage(string methodName) { gameObjectRef.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObjectRef.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObjectRef.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectRef.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { gameObjectRef.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { gameObjectRef.BroadcastMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { gameObjectRef.BroadcastMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		/// <summary>
		/// The setter only stores the flag, whereas in Unity changing it on an active behaviour
		/// also calls its OnEnable or OnDisable.
		/// </summary>
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return Engine.StartCoroutine(this, methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return Engine.StartCoroutine(this, methodName, value, true); }
		public void StopAllCoroutines() { coroutines.Clear(); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// World position and scale are carried across the reparenting, but
				// localEulerAngles is kept as is, so the world rotation becomes the new parent's
				// angles plus the old local ones; Unity keeps the world rotation as well.
				Vector3 world = position;
				Vector3 scale = lossyScale;
				SetParentKeepLocal(value);
				position = world;
				Vector3 parentScale = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
				localScale = new Vector3(Div(scale.x, parentScale.x), Div(scale.y, parentScale.y), Div(scale.z, parentScale.z));
			}
		}
		internal void SetParentKeepLocal(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Vector3 eulerAngles
		{
			get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}
		public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }
		public Quaternion localRotation { get { return Quaternion.Euler(localEulerAngles); } set { localEulerAngles = value.eulerAngles; } }
		// Rotation is kept but does not move children: nothing the scripts test depends on it.
		public Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 d = p - position;
			return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
		}
		public void SetParent(Transform value) { parent = value; }
		public void SetParent(Transform value, bool worldPositionStays)
		{
			if (worldPositionStays)
				parent = value;
			else
				SetParentKeepLocal(value);
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public static class Debug
	{
		// Script log lines (print) go to standard error only when the host asks for them.
		public static bool enabled = Environment.GetEnvironmentVariable("GAME_LOG") == "1";
		public static void Log(object message)
		{
			if (enabled)
				Console.Error.WriteLine(message);
		}
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}
}
