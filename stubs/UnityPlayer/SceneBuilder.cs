// Stands in for the Unity scene files: builds a scene's objects from the host's scene table
// (SceneTable.cs) and fills the inspector fields the scene would have set.
//
// Rules, applied to every serialized field (public or [SerializeField]) of the game's components
// (and of the plug-in components the table names) that is still null:
//   - a GameObject or component field takes the table object of that name (the field's alias from
//     the table first), else the scene's object of that class when the class is a table object or a
//     popup already made, else a new blank child named after the field (under the owner, or where
//     the table places it; templates the code clones go under the inactive "Prefabs" holder);
//   - a popup class (UIPopup*) is made once, as an inactive root named after the first field that
//     needs it; an owner with two fields of one popup class gets two popups;
//   - a field of one object may hold a subclass (SceneTable.Kinds), and a FieldObject gets the hit
//     boxes the table gives it (SceneTable.Boxes) as BoxCollider children;
//   - arrays and lists get the table's length (otherwise 1 for objects, 0 for values), each element
//     filled as above and named field + index; strings become "" (Unity never leaves them null).
//   - a list grid the table names in Rows gets its first row (a child "row" of the row class).
// New blank children are filled the same way, depth first.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace UnityPlayer
{
	sealed class SceneBuilder
	{
		readonly SceneTable.Scene scene;
		readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
		readonly Dictionary<Type, Component> shared = new Dictionary<Type, Component>();
		readonly List<Component> tableComponents = new List<Component>();
		GameObject prefabs;

		SceneBuilder(SceneTable.Scene scene) { this.scene = scene; }

		public static void Build(SceneTable.Scene scene)
		{
			SceneBuilder b = new SceneBuilder(scene);
			foreach (SceneTable.Obj o in scene.Objects) b.Make(o);
			foreach (Component c in b.tableComponents) b.Fill(c, new List<Component>());
			if (scene.Wire != null) scene.Wire(t => b.shared[t]);
		}

		// The object of that name the table made (or a popup or aliased object made while filling).
		GameObject Find(string name)
		{
			GameObject go;
			return named.TryGetValue(name, out go) ? go : null;
		}

		void Make(SceneTable.Obj o)
		{
			string[] parts = o.Path.Split('/');
			string name = parts[parts.Length - 1];
			GameObject go = new GameObject(name);
			if (parts.Length > 1) go.transform.parent = named[parts[parts.Length - 2]].transform;
			named[name] = go;
			foreach (Type t in o.Types)
			{
				Component c = go.AddComponent(t);
				if (!IsFilled(t)) continue;
				if (!shared.ContainsKey(t)) shared[t] = c;
				tableComponents.Add(c);
				AddExtras(t.Name, go);
			}
			if (!o.Active) go.SetActive(false);
		}

		static bool IsFilled(Type t)
		{
			return t.Assembly == typeof(SceneManager).Assembly || SceneTable.FilledPluginTypes.Contains(t);
		}

		static bool IsPopup(Type t)
		{
			return t.Name.StartsWith("UIPopup") && t.Assembly == typeof(SceneManager).Assembly;
		}

		void AddExtras(string key, GameObject go)
		{
			Type[] extra;
			if (SceneTable.Extras.TryGetValue(key, out extra))
				foreach (Type t in extra)
					if (go.GetComponent(t) == null) go.AddComponent(t);
		}

		// A list grid's first row: its child "row" with the row's class, filled, in its panels.
		void Row(listGrid grid, Type t, List<Component> chain)
		{
			GameObject go = new GameObject("row");
			go.transform.parent = grid.transform;
			grid.panels.Add(go);
			Fill(go.AddComponent(t), chain);
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
				}
		}

		static bool IsObjectType(Type t)
		{
			if (t == typeof(GameObject)) return true;
			return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
				&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
		}

		void Fill(Component owner, List<Component> chain)
		{
			if (chain.Count > 12) return;
			chain.Add(owner);
			foreach (FieldInfo f in SerializedFields(owner.GetType())) FillField(owner, f, chain);
			chain.RemoveAt(chain.Count - 1);
		}

		void FillField(Component owner, FieldInfo f, List<Component> chain)
		{
			Type ft = f.FieldType;
			string key = owner.GetType().Name + "." + f.Name;
			string name = Name(key, f.Name);
			object value = f.GetValue(owner);
			if (ft == typeof(string))
			{
				if (value == null) f.SetValue(owner, "");
			}
			else if (IsObjectType(ft))
			{
				if ((object)value == null) f.SetValue(owner, Resolve(owner, f, ft, name, chain, true));
			}
			else if (ft.IsArray && ft.GetArrayRank() == 1 && IsSerialized(ft.GetElementType()))
			{
				Type et = ft.GetElementType();
				Array a = value as Array;
				int n = Length(key, IsObjectType(et) ? 1 : 0);
				if (a == null || a.Length < n && SceneTable.Lengths.ContainsKey(key))
				{
					Array longer = Array.CreateInstance(et, Math.Max(n, a == null ? 0 : a.Length));
					if (a != null) Array.Copy(a, longer, a.Length);
					a = longer;
					f.SetValue(owner, a);
				}
				if (IsObjectType(et))
					for (int i = 0; i < a.Length; i++)
						if ((object)a.GetValue(i) == null) a.SetValue(Resolve(owner, f, et, name + i, chain, false), i);
			}
			else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsSerialized(ft.GetGenericArguments()[0]))
			{
				Type et = ft.GetGenericArguments()[0];
				IList list = value as IList;
				if (list == null)
				{
					list = (IList)Activator.CreateInstance(ft);
					f.SetValue(owner, list);
				}
				if (IsObjectType(et))
					for (int i = list.Count, n = Length(key, 1); i < n; i++)
						list.Add(Resolve(owner, f, et, name + i, chain, false));
			}
		}

		// Element types Unity keeps in a scene (so arrays of them are never null there).
		static bool IsSerialized(Type t)
		{
			return typeof(UnityEngine.Object).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType && t.Assembly == typeof(Vector3).Assembly;
		}

		static string Name(string key, string fieldName)
		{
			string alias;
			return SceneTable.Aliases.TryGetValue(key, out alias) ? alias : fieldName;
		}

		static int Length(string key, int otherwise)
		{
			int n;
			return SceneTable.Lengths.TryGetValue(key, out n) ? n : otherwise;
		}

		// The object for one field (or array element) of type t, named name.
		object Resolve(Component owner, FieldInfo f, Type t, string name, List<Component> chain, bool single)
		{
			Type ownerType = owner.GetType();
			string key = ownerType.Name + "." + f.Name;
			// This object's field: the pools share one class but hold templates of different classes.
			string at = owner.gameObject.name + "." + f.Name;
			Type kind;
			if (SceneTable.Kinds.TryGetValue(at, out kind)) t = kind;
			GameObject go = Find(name);
			// A field named like its owner's own object (a popup's inner panel) is a child of it.
			if (go != null && go != owner.gameObject)
			{
				if (t == typeof(GameObject)) return go;
				Component c = go.GetComponent(t);
				if (c != null) return c;
			}
			if (t != typeof(GameObject))
			{
				Component c;
				if (single && shared.TryGetValue(t, out c) && !(IsPopup(t) && SeveralOf(ownerType, t))) return c;
				foreach (Component a in chain)
					if (a.GetType() == t) return a;
			}

			Transform parent;
			if (IsPopup(t)) parent = null;
			else if (SceneTable.Templates.Contains(key)) parent = Prefabs().transform;
			else
			{
				string place;
				if (!SceneTable.Places.TryGetValue(key, out place)) SceneTable.Places.TryGetValue(ownerType.Name, out place);
				// A place this scene lacks (the other scene's object) leaves the child under its owner.
				if (place != null && place[0] != '.' && !named.ContainsKey(place)) place = null;
				parent = place == null ? owner.transform : place[0] == '.' ? FieldObject(owner, place.Substring(1), chain).transform : named[place].transform;
			}

			GameObject child = new GameObject(name);
			if (parent != null) child.transform.parent = parent;
			if (IsPopup(t) || SceneTable.Aliases.ContainsKey(key)) named[name] = child;
			Component made = null;
			if (t != typeof(GameObject))
			{
				made = child.AddComponent(t);
				if (IsPopup(t) && !shared.ContainsKey(t)) shared[t] = made;
				AddExtras(t.Name, child);
			}
			AddExtras(key, child);
			Bounds[] boxes;
			if (made is FieldObject && (SceneTable.Boxes.TryGetValue(at, out boxes) || SceneTable.Boxes.TryGetValue(key, out boxes)))
				AddBodies((FieldObject)made, boxes);
			if (IsPopup(t) && !SceneTable.AwakeAtLoad.Contains(t) || SceneTable.InactiveAtLoad.Contains(key)) child.SetActive(false);
			Type row;
			if (made is listGrid && SceneTable.Rows.TryGetValue(key, out row)) Row((listGrid)made, row, chain);
			if (made != null && IsFilled(t)) Fill(made, chain);
			// A game class the table adds to a field's object (a row template) is filled too.
			foreach (MonoBehaviour extra in child.GetComponents<MonoBehaviour>())
				if (extra != made && IsFilled(extra.GetType())) Fill(extra, chain);
			return t == typeof(GameObject) ? (object)child : made;
		}

		// The hit boxes of a FieldObject: one BoxCollider child each, read (and destroyed) by its Awake.
		static void AddBodies(FieldObject fo, Bounds[] boxes)
		{
			fo.bodies = new List<BoxCollider>();
			for (int i = 0; i < boxes.Length; i++)
			{
				GameObject b = new GameObject("body" + i);
				b.transform.parent = fo.transform;
				BoxCollider c = b.AddComponent<BoxCollider>();
				c.center = boxes[i].center;
				c.size = boxes[i].size;
				fo.bodies.Add(c);
			}
		}

		// The object of another field of the owner (a panel its widgets sit in), filled first if need be.
		GameObject FieldObject(Component owner, string fieldName, List<Component> chain)
		{
			FieldInfo f = owner.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if ((object)f.GetValue(owner) == null) FillField(owner, f, chain);
			object v = f.GetValue(owner);
			return v as GameObject ?? ((Component)v).gameObject;
		}

		static bool SeveralOf(Type ownerType, Type t)
		{
			int n = 0;
			foreach (FieldInfo f in SerializedFields(ownerType))
				if (f.FieldType == t) n++;
			return n > 1;
		}

		GameObject Prefabs()
		{
			if (prefabs == null)
			{
				prefabs = new GameObject("Prefabs");
				prefabs.SetActive(false);
			}
			return prefabs;
		}
	}
}
