// Stands in for UnityEngine.Object: fake null once destroyed (== null, implicit bool), name,
// Destroy/DestroyImmediate/DestroyObject, DontDestroyOnLoad, FindObjectOfType and Instantiate, which
// clones a whole GameObject tree the way Unity's serializer does (see CopySerializedFields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		int m_InstanceID = ++s_NextId;
		string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value ?? ""; }
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Unity's comparison: a destroyed object equals null; two live objects are equal when they are
		// the same object.
		static bool CompareBaseObjects(Object lhs, Object rhs)
		{
			bool lhsNull = (object)lhs == null;
			bool rhsNull = (object)rhs == null;
			if (lhsNull && rhsNull) return true;
			if (rhsNull) return lhs.m_Destroyed;
			if (lhsNull) return rhs.m_Destroyed;
			return ReferenceEquals(lhs, rhs);
		}

		public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
		public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }
		public static implicit operator bool(Object exists) { return !CompareBaseObjects(exists, null); }
		public override bool Equals(object o) { return CompareBaseObjects(this, o as Object) && (o == null || o is Object); }
		public override int GetHashCode() { return m_InstanceID; }

		// Destroy takes effect at the end of the frame (or t seconds of game time later).
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.ScheduleDestroy(obj, t); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		/// <summary>
		/// allowDestroyingAssets is ignored here, unlike Unity, which refuses to destroy an asset
		/// unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if ((object)go != null) go.transform.root.gameObject.m_DontDestroy = true;
		}

		// Live scene objects only; components and GameObjects must be active in the hierarchy.
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject;
			if ((object)srcGo == null && original is Component) srcGo = ((Component)original).gameObject;
			if ((object)srcGo == null)
			{
				// An object that is neither a GameObject nor a Component is copied with
				// MemberwiseClone. That shallow copy takes every field, private or not and
				// serialized or not, unlike Unity, which copies only serialized fields.
				Object copy = (Object)original.MemberwiseClone();
				copy.m_InstanceID = ++s_NextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneTree(srcGo, null, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs)
				CopySerializedFields(p.Key, p.Value, map);
			root.name = srcGo.name + "(Clone)";
			if (place)
			{
				root.transform.localPosition = position;
				root.transform.localRotation = rotation;
			}
			Engine.Sync(root);
			return original is GameObject ? (Object)root : map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src.name, false);
			go.m_ActiveSelf = src.m_ActiveSelf;
			Transform t = go.transform;
			t.m_LocalPosition = src.transform.m_LocalPosition;
			t.m_LocalRotation = src.transform.m_LocalRotation;
			t.m_LocalScale = src.transform.m_LocalScale;
			if (parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			map[src] = go;
			map[src.transform] = t;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = go.AttachNew(c.GetType());
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.transform.m_Children)
				if (!child.m_Destroyed) CloneTree(child.gameObject, t, map, pairs);
			return go;
		}

		// Unity copies the fields it serializes: public or [SerializeField] instance fields (not
		// readonly, not [NonSerialized]) of primitive, enum, string, engine struct or Object type, and
		// arrays/List<T> of those. Object references into the cloned tree are pointed at the copies.
		// All other fields keep what the fresh object's constructor gave them.
		static void CopySerializedFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map));
				}
			}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
			Type t = f.FieldType;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableElement(t.GetGenericArguments()[0]);
			return IsSerializableElement(t);
		}

		static bool IsSerializableElement(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			// Only value types from the same assembly as Object count. Plain classes and structs
			// from other assemblies are never copied here, unlike Unity, which also serializes
			// fields of [Serializable] classes and structs.
			return t.IsValueType && t.Assembly == typeof(Object).Assembly;
		}

		static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
		{
			if (type == typeof(string)) return value ?? "";
			if (typeof(Object).IsAssignableFrom(type))
			{
				Object o = value as Object;
				Object mapped;
				if ((object)o != null && map.TryGetValue(o, out mapped)) return mapped;
				return value;
			}
			if (type.IsArray)
			{
				Type et = type.GetElementType();
				Array src = value as Array;
				Array dst = Array.CreateInstance(et, src == null ? 0 : src.Length);
				for (int i = 0; i < dst.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), et, map), i);
				return dst;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = type.GetGenericArguments()[0];
				IList dst = (IList)Activator.CreateInstance(type);
				IList src = value as IList;
				if (src != null)
					foreach (object e in src) dst.Add(CopyValue(e, et, map));
				return dst;
			}
			return value;
		}
	}
}
