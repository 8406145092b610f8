// Stand-in for UnityEngine.Object, Component, Behaviour and MonoBehaviour (with Coroutine, WaitForSeconds, WaitForEndOfFrame): plain engine stand-ins so that the scripts run; nothing is drawn.
using System.Collections;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool destroyed;

		// A component's name is its GameObject's.
		internal virtual GameObject owner { get { return null; } }

		public string name
		{
			get { GameObject g = owner; return (object)g != null ? ((Object)g).m_Name : m_Name; }
			set { GameObject g = owner; if ((object)g != null) ((Object)g).m_Name = value; else m_Name = value; }
		}

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }

		// As Unity: a destroyed object equals null; two live references are equal only when they are the same object.
		public static bool operator ==(Object x, Object y)
		{
			if ((object)x == null || (object)y == null) return Dead(x) && Dead(y);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !Dead(exists); }
		public override bool Equals(object other) { return (other == null || other is Object) && this == (other as Object); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Serialization.Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Serialization.Clone(original); }

		// Deferred to the end of the frame; the object stays usable (and non-null) until then.
		public static void Destroy(Object obj) { EngineHost.DestroyLater(obj); }
		public static void DestroyObject(Object obj) { EngineHost.DestroyLater(obj); }
		public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }

		internal Object ShallowCopy()
		{
			Object o = (Object)MemberwiseClone();
			o.destroyed = false;
			return o;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		internal override GameObject owner { get { return m_GameObject; } }
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour b = this as MonoBehaviour;
				if ((object)b != null) EngineHost.Refresh(b);
			}
		}

		internal bool isActiveAndEnabled
		{
			get { return m_Enabled && !destroyed && (object)m_GameObject != null && m_GameObject.activeInHierarchy; }
		}
	}

	// Event methods (Awake, Start, Update, ...) are found on subclasses by name; see EngineHost.
	public class MonoBehaviour : Behaviour
	{
		internal bool mbAwake, mbStarted, mbEnabled;

		// Runs the routine up to its first yield at once. As in Unity, nothing starts on an inactive object.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineHost.Run(this, routine, null);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal Coroutine parent;	// the coroutine waiting for this one
		internal object wait;		// what it last yielded
		internal float resumeAt;	// for WaitForSeconds
		internal int frame;			// the frame it last ran in
		internal bool done;

		internal Coroutine() {}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame
	{
	}
}
