// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		// As in Unity, a destroyed object counts as null.
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = Clone(original is Component c ? c.gameObject : (GameObject)original, null);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			if (original is GameObject) return clone;
			return clone.components.Find(k => k.GetType() == original.GetType());
		}

		static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject go = new GameObject(original.name + (parent ? "" : "(Clone)"), false);
			go.tag = original.tag;
			go.SetActive(original.activeSelf);
			foreach (Component c in original.components)
			{
				Component k = c.CloneTo(go);
				go.components.Add(k);
				if (k is Transform t) go.transform = t;
			}
			go.transform.SetParent(parent);
			foreach (Transform child in original.transform.children) Clone(child.gameObject, go.transform);
			Player.scene.Add(go);
			return go;
		}

		/// <summary>
		/// Takes effect at once here: the object counts as null and leaves the scene straight away,
		/// whereas Unity delays destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!o) return;
			o.destroyed = true;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToArray()) Destroy(child.gameObject);
				foreach (Component c in g.components) c.destroyed = true;
				g.transform.SetParent(null);
				Player.scene.Remove(g);
			}
			else if (o is Component c) c.gameObject.components.Remove(c);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o is Component c ? c.gameObject : (GameObject)o;
			g.persistent = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool persistent;
		bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; internal set; }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			if (inScene) Player.scene.Add(this);
		}

		// A RectTransform among the components takes the Transform's place.
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			Type t = Array.Find(components, c => typeof(Transform).IsAssignableFrom(c)) ?? typeof(Transform);
			transform = (Transform)AddComponent(t);
			foreach (Type c in components)
				if (c != t) AddComponent(c);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { active = value; }

		/// <summary>
		/// Matches the exact name only, whereas Unity also accepts a path such as "Parent/Child".
		/// </summary>
		public static GameObject Find(string name)
		{
			return Player.scene.Find(g => g.name == name && g.activeInHierarchy);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		internal T GetComponentInChildren<T>()
		{
			T t = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (t == null && child.gameObject.activeInHierarchy) t = child.gameObject.GetComponentInChildren<T>();
			return t;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// A message no script takes is dropped silently here, whereas Unity by default logs an
		/// error when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b) Player.Call(b, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		internal virtual Component CloneTo(GameObject go)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = go;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { Player.Invoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { Player.CancelInvoke(this, methodName); }

		internal override Component CloneTo(GameObject go)
		{
			MonoBehaviour b = (MonoBehaviour)base.CloneTo(go);
			b.awoken = b.started = false;
			return b;
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get; private set; }

		// Keeps the local position, rotation and scale under the new parent.
		public void SetParent(Transform p)
		{
			if (parent) parent.children.Remove(this);
			parent = p;
			if (p) p.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		Vector3 ToParent(Vector3 p) { return localPosition + localRotation * Vector3.Scale(localScale, p); }

		Vector3 FromParent(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public Vector3 position
		{
			get { return parent ? parent.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parent ? parent.InverseTransformPoint(value) : value; }
		}

		Vector3 TransformPoint(Vector3 p)
		{
			p = ToParent(p);
			return parent ? parent.TransformPoint(p) : p;
		}

		Vector3 InverseTransformPoint(Vector3 p) { return FromParent(parent ? parent.InverseTransformPoint(p) : p); }

		public Quaternion rotation
		{
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
		}

		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		internal override Component CloneTo(GameObject go)
		{
			Transform t = (Transform)base.CloneTo(go);
			t.children = new List<Transform>();
			t.parent = null;
			return t;
		}
	}

	public class RectTransform : Transform
	{
		public enum Axis { Horizontal, Vertical }

		Vector2 size = new Vector2(100, 100);

		public void SetSizeWithCurrentAnchors(Axis axis, float value)
		{
			if (axis == Axis.Horizontal) size.x = value; else size.y = value;
		}

		public Rect rect { get { return new Rect(-size.x / 2, -size.y / 2, size.x, size.y); } }

		// The anchors sit at the parent's pivot, so the anchored position is the local one.
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
