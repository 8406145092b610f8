// Stand-in for Unity's serialization as Instantiate and AddComponent apply it: which fields are serialized,
// the deep copy with references into the copied hierarchy remapped, and the inspector's null-to-empty defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serialization
	{
		const int MaxDepth = 7;	// nesting of [Serializable] classes, as Unity limits it
		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

		// A GameObject (or a component's GameObject) is deep-copied to the scene root with the original's world pose;
		// Awake runs on the clone once it is complete. Other objects are copied field by field.
		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject src = (object)comp != null ? comp.gameObject : original as GameObject;
			if ((object)src == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> pairs = new List<Component>();	// original, clone, original, clone, ...
			GameObject root = Build(src, null, map, pairs);
			for (int i = 0; i < pairs.Count; i += 2)
				foreach (FieldInfo f in Fields(pairs[i].GetType()))
					f.SetValue(pairs[i + 1], Copy(f.GetValue(pairs[i]), f.FieldType, map, 0));
			root.name = src.name + "(Clone)";
			root.transform.localPosition = src.transform.position;
			root.transform.localRotation = src.transform.rotation;
			EngineHost.Refresh(root);
			return map[original];
		}

		static GameObject Build(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
		{
			GameObject g = new GameObject(src.name, parent);
			g.m_Active = src.m_Active;
			g.layer = src.layer;
			g.tag = src.tag;
			map[src] = g;
			foreach (Component c in src.components.ToArray())
			{
				Component n = c is Transform ? g.transform : (Component)Activator.CreateInstance(c.GetType(), true);
				if (!(c is Transform)) g.Attach(n);
				map[c] = n;
				pairs.Add(c);
				pairs.Add(n);
			}
			foreach (Transform child in src.transform.children.ToArray())
				Build(child.gameObject, g.transform, map, pairs);
			return g;
		}

		// AddComponent: null strings become "", null arrays and lists empty, null [Serializable] classes new instances.
		internal static void Fill(object target, int depth)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(target);
				if (v == null)
				{
					if (t == typeof(string)) v = "";
					else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
					else if (IsList(t)) v = Activator.CreateInstance(t);
					else if (Custom(t) && depth < MaxDepth) v = Create(t);
					else continue;
					f.SetValue(target, v);
				}
				if (!t.IsValueType && Custom(t) && depth < MaxDepth) Fill(v, depth + 1);
			}
		}

		static object Copy(object v, Type t, Dictionary<Object, Object> map, int depth)
		{
			if (t == typeof(string)) return v ?? "";
			if (typeof(Object).IsAssignableFrom(t))
			{
				Object o = v as Object, n;
				return (object)o != null && map.TryGetValue(o, out n) ? n : v;
			}
			if (t.IsArray)
			{
				Type e = t.GetElementType();
				Array a = v as Array;
				Array r = Array.CreateInstance(e, a == null ? 0 : a.Length);
				for (int i = 0; i < r.Length; i++) r.SetValue(Copy(a.GetValue(i), e, map, depth), i);
				return r;
			}
			if (IsList(t))
			{
				Type e = t.GetGenericArguments()[0];
				IList r = (IList)Activator.CreateInstance(t);
				if (v != null)
					foreach (object x in (IList)v) r.Add(Copy(x, e, map, depth));
				return r;
			}
			if (Plain(t) || t.IsValueType && depth >= MaxDepth) return v;
			if (depth >= MaxDepth) return null;
			object c = t.IsValueType ? v : Create(t);	// a boxed struct is already a copy
			if (v != null)
				foreach (FieldInfo f in Fields(t))
					f.SetValue(c, Copy(f.GetValue(v), f.FieldType, map, depth + 1));
			return c;
		}

		// Public or [SerializeField] instance fields, not readonly, not [NonSerialized], of a serializable type.
		static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] r;
			if (fields.TryGetValue(type, out r)) return r;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType))
						list.Add(f);
			return fields[type] = list.ToArray();
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Element(t.GetElementType());
			if (IsList(t)) return Element(t.GetGenericArguments()[0]);
			return Plain(t) || typeof(Object).IsAssignableFrom(t) || Custom(t);
		}

		static bool Element(Type t) { return !t.IsArray && !IsList(t) && Serializable(t); }
		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		// Primitives, enums, strings and the engine's own structs (Vector3, Color, ...), copied by value.
		static bool Plain(Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType && t.Namespace == "UnityEngine"; }

		// The project's [Serializable] classes and structs.
		static bool Custom(Type t)
		{
			return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !t.IsAbstract
				&& !t.IsGenericType && !t.IsPrimitive && !t.IsEnum && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t);
		}

		static object Create(Type t)
		{
			if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return RuntimeHelpers.GetUninitializedObject(t);
		}
	}
}
