// Stand-in for the Unity engine (not Unity's code): the object, component and transform
// classes that the game's scripts use, written from their callers. C_Engine runs the frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Base of every engine object. A destroyed object compares equal to null, as in Unity.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool m_Destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.m_Destroyed;
			bool bNull = ReferenceEquals(b, null) || b.m_Destroyed;
			if(aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Copies the whole tree into the scene, active, and wakes the copies.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			bool outer = C_Engine.BeginScene();
			// Only a GameObject original works here: a Component original fails the cast, while
			// Unity clones its GameObject and returns the copied component. The rotation argument
			// is ignored.
			GameObject copy = ((GameObject)original).CopyTree(null);
			// The copy is always made active, while Unity keeps the original's active state.
			copy.m_Active = true;
			copy.transform.localPosition = position;
			if(outer)
				C_Engine.EndScene();
			return copy;
		}

		public static void Destroy(Object obj)
		{
			C_Engine.m_ToDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			((GameObject)obj).m_Keep = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> m_Components = new List<Component>();
		internal bool m_Active = true;
		internal bool m_Keep;
		internal bool m_InScene = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			C_Engine.m_Roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public bool activeInHierarchy
		{
			get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T GetComponent<T>()
		{
			foreach(Component c in m_Components)
				if(c is T found)
					return found;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach(Component c in m_Components)
				if(type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			C_Engine.Register(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			c.transform = transform;
			m_Components.Add(c);
		}

		public void SetActiveRecursively(bool state)
		{
			m_Active = state;
			foreach(Transform child in transform.m_Children)
				child.gameObject.SetActiveRecursively(state);
		}

		/// <summary>
		/// Sees active scene objects only. "A/B/C" walks down from any A; a leading "/" starts at a root.
		/// </summary>
		public static GameObject Find(string path)
		{
			bool fromRoot = path.StartsWith("/");
			string[] names = path.TrimStart('/').Split('/');
			foreach(GameObject root in C_Engine.m_Roots.ToArray())
			{
				GameObject found = FindFrom(root, names, fromRoot);
				if(found != null)
					return found;
			}
			return null;
		}

		static GameObject FindFrom(GameObject go, string[] names, bool rootOnly)
		{
			if(go.m_Destroyed || !go.m_Active)
				return null;
			if(go.name == names[0])
			{
				GameObject current = go;
				for(int i = 1; i < names.Length && current != null; i++)
				{
					Transform child = current.transform.Find(names[i]);
					current = (child != null && child.gameObject.m_Active) ? child.gameObject : null;
				}
				if(current != null)
					return current;
			}
			if(rootOnly)
				return null;
			foreach(Transform child in go.transform.m_Children)
			{
				GameObject found = FindFrom(child.gameObject, names, false);
				if(found != null)
					return found;
			}
			return null;
		}

		internal GameObject CopyTree(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.m_Active = m_Active;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.eulerAngles = transform.eulerAngles;
			if(parent != null)
			{
				C_Engine.m_Roots.Remove(copy);
				copy.transform.m_Parent = parent;
				parent.m_Children.Add(copy.transform);
			}
			foreach(Component c in m_Components)
			{
				if(c is Transform)
					continue;
				// References that a component holds to objects inside the copied tree still point
				// at the originals after MemberwiseClone, while Unity redirects them to the
				// copies.
				Component clone = c.Clone();
				clone.m_Started = false;
				copy.Attach(clone);
				C_Engine.Register(clone);
			}
			foreach(Transform child in transform.m_Children)
				child.gameObject.CopyTree(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform;
		internal bool m_Started;

		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.camera; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Calls the named method, public or private, once the given game time has passed.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			C_Engine.m_Invokes.Add(new C_Engine.C_Invoke { m_Target = this, m_Method = methodName, m_Due = Time.time + time });
		}
	}

	/// <summary>
	/// World position is the parent's position plus localPosition; parents' rotation and scale are ignored.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 world = position;
				if(m_Parent != null)
					m_Parent.m_Children.Remove(this);
				else
					C_Engine.m_Roots.Remove(gameObject);
				m_Parent = value;
				if(m_Parent != null)
					m_Parent.m_Children.Add(this);
				else if(gameObject.m_InScene)
					C_Engine.m_Roots.Add(gameObject);
				position = world;
			}
		}

		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }

		/// <summary>
		/// A direct child by name, active or not.
		/// </summary>
		public Transform Find(string childName)
		{
			// Unlike Unity's Transform.Find, a name containing slashes is not walked as a path.
			foreach(Transform child in m_Children)
				if(child.gameObject.name == childName)
					return child;
			return null;
		}
	}
}
