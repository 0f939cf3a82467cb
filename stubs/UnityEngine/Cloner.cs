// Stand-in for the Unity engine's Instantiate (not the real engine): copies a whole hierarchy as the engine does —
// new component instances (initialisers and constructors run), serialized fields (public or [SerializeField]) copied,
// references into the copied hierarchy pointed at the copies, other objects shared.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // the serialization flags tell which fields the engine stores

namespace UnityEngine
{
	static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return CopyAsset(original);

			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(source, null, map);
			root.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map, 0);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (Component c in map.Values.OfType<Component>().OrderBy(c => c.hostOrder).ToList())
				if (!c.hostDestroyed && !c.hostAwoken) Host.Awaken(c);
			return map[original];
		}

		static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
		{
			var to = new GameObject(from.name);
			map[from] = to;
			map[from.transform] = to.transform;
			to.activeSelfValue = from.activeSelfValue;
			to.tag = from.tag;
			to.layer = from.layer;
			to.transform.SetParentRaw(parent);
			to.transform.localPosition = from.transform.localPosition;
			to.transform.localRotation = from.transform.localRotation;
			to.transform.localScale = from.transform.localScale;
			foreach (Component c in from.components)
			{
				if (c is Transform || c.hostDestroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				to.Attach(copy);
				map[c] = copy;
				if (c is Behaviour b) ((Behaviour)copy).SetEnabledQuiet(b.enabled);
			}
			foreach (Transform child in from.transform.children.ToList())
				CopyTree(child.gameObject, to.transform, map);
			return to;
		}

		static Object CopyAsset(Object original)
		{
			// Every instance field is copied here, private and unserialized ones included, by
			// reference and with no constructor run, while Unity copies only serialized data into
			// the new object.
			var copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
			foreach (FieldInfo f in AllFields(original.GetType())) f.SetValue(copy, f.GetValue(original));
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			switch (value)
			{
				// A null list, array or [Serializable] class field stays null in the copy, whereas
				// Unity's serializer gives the clone an empty collection or a new instance.
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object copy) ? copy : o;
				case string _: return value;
			}
			Type type = value.GetType();
			if (type.IsValueType) return value;
			if (depth > 10) return null;
			if (value is Array array)
			{
				Array result = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) result.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				return result;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var result = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) result.Add(CopyValue(item, map, depth + 1));
				return result;
			}
			if (IsSerializableClass(type) && !typeof(Delegate).IsAssignableFrom(type))
			{
				object result = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
				CopyFields(value, result, map, depth + 1);
				return result;
			}
			return null;
		}

		static IEnumerable<FieldInfo> AllFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		// Fields the engine would serialize: public or [SerializeField], not static/readonly/[NonSerialized],
		// of a kind it stores (values, strings, engine objects, arrays/lists, [Serializable] classes).
		static FieldInfo[] SerializedFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] fields)) return fields;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (Storable(f.FieldType)) list.Add(f);
				}
			fields = list.ToArray();
			fieldCache[type] = fields;
			return fields;
		}

		// the game's own [Serializable] classes; the engine stores no framework classes but List<T>
		static bool IsSerializableClass(Type t) { return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.FullName.StartsWith("System."); }

		static bool Storable(Type t)
		{
			// Nested collections such as int[][] or List<int[]> count as storable here, while
			// Unity does not serialize them.
			if (t.IsArray) return t.GetArrayRank() == 1 && Storable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Storable(t.GetGenericArguments()[0]);
			// Every struct is storable here, even one without [Serializable], which Unity would
			// leave at its default value in the clone.
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			return t.IsClass && IsSerializableClass(t) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsAbstract;
		}
	}
}
