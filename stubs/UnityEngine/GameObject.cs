// Stand-in for UnityEngine.GameObject: components, activation, component lookup and SendMessage; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();	// the Transform first
		readonly Transform m_Transform;
		internal bool m_Active = true;

		public GameObject() : this("New Game Object") {}
		public GameObject(string name) : this(name, null) {}

		internal GameObject(string name, Transform parent)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Transform.m_Parent = parent;
			components.Add(m_Transform);
			if ((object)parent == null) EngineHost.roots.Add(this);
			else parent.children.Add(m_Transform);
			tag = "Untagged";
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; }
		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform p = m_Transform.m_Parent;
				return m_Active && ((object)p == null || p.m_GameObject.activeInHierarchy);
			}
		}

		// Awake/OnEnable or OnDisable follow for the components whose activeInHierarchy changes; deactivation stops their coroutines.
		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			bool was = activeInHierarchy;
			m_Active = value;
			if (was != activeInHierarchy) EngineHost.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// Components named by [RequireComponent] come first; null serialized strings, arrays, lists and
		// [Serializable] class fields are filled as Unity's inspector does; Awake runs at once on an active object.
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Serialization.Fill(c, 0);
			MonoBehaviour b = c as MonoBehaviour;
			if ((object)b != null) EngineHost.Refresh(b);
			return c;
		}

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			components.Add(c);
			EngineHost.components.Add(c);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		// Depth-first; this object is always searched, and without includeInactive descendants whose activeSelf is false
		// are skipped with their subtrees, as Unity does. Disabled components are included.
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
		{
			foreach (Component c in g.components)
				if (c is T t) list.Add(t);
			foreach (Transform child in g.m_Transform.children)
				if (includeInactive || child.m_GameObject.m_Active) Collect(child.m_GameObject, includeInactive, list);
		}

		// Calls the method of that name (one parameter taking value, else none; any access) on every MonoBehaviour,
		// enabled or not, of an active object. Without a receiver it logs an error, as Unity does.
		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.destroyed) continue;
					MethodInfo m = MessageMethod(c.GetType(), methodName, value);
					if (m == null) continue;
					found = true;
					EngineHost.Invoke(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
				}
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		static MethodInfo MessageMethod(Type type, string name, object value)
		{
			MethodInfo none = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 1 && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value))) return m;
					if (p.Length == 0 && none == null) none = m;
				}
			return none;
		}
	}
}
