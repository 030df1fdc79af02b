// Stand-in for the Unity engine's Instantiate: a deep copy of the object tree into the scene. Each
// component is constructed fresh (field initialisers run) and then only the fields the engine
// serialises are copied: public non-static non-readonly fields without [NonSerialized] and
// [SerializeField] ones (for the engine's own components, all but [NonSerialized]), of types
// primitive, enum, string, engine object reference, engine struct, array or List<T> of these, and
// [Serializable] classes/structs (copied by value; a null one becomes a new instance). References
// to objects inside the copied tree point at the copies. Awake/OnEnable then run on the copies
// that are active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

// The serialisation flags read here are the engine's own rules, not .NET formatter use.
#pragma warning disable SYSLIB0050

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, bool worldSpace, bool hasPose, Vector3 position, Quaternion rotation)
		{
			if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject;
			if (srcRoot == null && original is Component) srcRoot = ((Component)original).gameObject;
			if (srcRoot == null)
			{
				Object copy;
				if (original is Material) copy = new Material((Material)original);
				else if (original is Mesh) copy = ((Mesh)original).Copy();
				else copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			bool wasCreatingAsset = EngineCore.s_CreatingAsset;
			EngineCore.s_CreatingAsset = false;
			GameObject dstRoot;
			try { dstRoot = CopyTree(srcRoot, null, map, pairs); }
			finally { EngineCore.s_CreatingAsset = wasCreatingAsset; }
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, p.Key.GetType(), map, 0);

			dstRoot.name = srcRoot.name + "(Clone)";
			Transform src = srcRoot.transform, dst = dstRoot.transform;
			if (hasPose)
			{
				dst.SetParent(parent, false);
				dst.position = position;
				dst.rotation = rotation;
			}
			else if (parent != null)
			{
				if (worldSpace)
				{
					dst.position = src.position;
					dst.rotation = src.rotation;
				}
				dst.SetParent(parent, worldSpace);
			}
			else
			{
				dst.position = src.position;
				dst.rotation = src.rotation;
			}
			EngineCore.RefreshTree(dstRoot);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name);
			dst.layer = src.layer;
			dst.tag = src.tag;
			dst.hideFlags = src.hideFlags;
			if (!src.activeSelf) dst.SetActive(false);
			map[src] = dst;
			foreach (Component c in src.m_Components)
			{
				Component copy = c is Transform ? (c is RectTransform ? dst.EnsureRectTransform() : dst.transform) : dst.AttachNew(c.GetType());
				map[c] = copy;
				if (!(c is Transform)) pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			Transform st = src.transform, dt = dst.transform;
			dt.m_LocalPosition = st.m_LocalPosition;
			dt.m_LocalRotation = st.m_LocalRotation;
			dt.m_LocalScale = st.m_LocalScale;
			RectTransform srt = st as RectTransform;
			if (srt != null)
			{
				RectTransform drt = (RectTransform)dt;
				drt.m_SizeDelta = srt.m_SizeDelta;
				drt.m_Pivot = srt.m_Pivot;
				drt.m_AnchorMin = srt.m_AnchorMin;
				drt.m_AnchorMax = srt.m_AnchorMax;
			}
			if (parent != null)
			{
				dt.m_Parent = parent;
				parent.m_Children.Add(dt);
			}
			foreach (Transform child in st.m_Children) CopyTree(child.m_GameObject, dt, map, pairs);
			return dst;
		}

		// ---- serialised fields ----

		enum Kind { Skip, Plain, Struct, Reference, Array, List, Class }

		sealed class FieldPlan
		{
			public FieldInfo field;
			public Kind kind;
		}

		static readonly Dictionary<Type, List<FieldPlan>> s_Plans = new Dictionary<Type, List<FieldPlan>>();

		static bool IsBcl(Type t) { return t.Assembly == typeof(object).Assembly || (t.Namespace != null && t.Namespace.StartsWith("System")); }

		static bool IsEngine(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static Kind KindOf(Type t, bool allowCollections)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return Kind.Plain;
			if (typeof(Object).IsAssignableFrom(t)) return Kind.Reference;
			if (t.IsArray)
				return allowCollections && t.GetArrayRank() == 1 && KindOf(t.GetElementType(), false) != Kind.Skip ? Kind.Array : Kind.Skip;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return allowCollections && KindOf(t.GetGenericArguments()[0], false) != Kind.Skip ? Kind.List : Kind.Skip;
			if (t.IsValueType)
			{
				if (IsEngine(t)) return Kind.Plain;
				return (t.Attributes & TypeAttributes.Serializable) != 0 && !IsBcl(t) && !t.IsGenericType ? Kind.Struct : Kind.Skip;
			}
			if (t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !IsBcl(t) && !typeof(Delegate).IsAssignableFrom(t)) return Kind.Class;
			return Kind.Skip;
		}

		static List<FieldPlan> PlanFor(Type type)
		{
			List<FieldPlan> plan;
			if (s_Plans.TryGetValue(type, out plan)) return plan;
			plan = new List<FieldPlan>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				bool engine = IsEngine(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					Kind k = KindOf(f.FieldType, true);
					if (k == Kind.Skip) continue;
					FieldPlan p = new FieldPlan();
					p.field = f;
					p.kind = k;
					plan.Add(p);
				}
			}
			s_Plans[type] = plan;
			return plan;
		}

		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldPlan p in PlanFor(type))
				p.field.SetValue(dst, CopyValue(p.field.GetValue(src), p.field.FieldType, p.kind, map, depth));
		}

		static object CopyValue(object value, Type type, Kind kind, Dictionary<Object, Object> map, int depth)
		{
			switch (kind)
			{
				case Kind.Plain:
					return value;
				case Kind.Reference:
					{
						Object o = value as Object;
						Object mapped;
						return (object)o != null && map.TryGetValue(o, out mapped) ? mapped : value;
					}
				case Kind.Struct:
					{
						object copy = RuntimeHelpers.GetUninitializedObject(type);
						CopyFields(value, copy, type, map, depth + 1);
						return copy;
					}
				case Kind.Class:
					{
						// Unity's serialiser stops at ten levels of nesting; here a nested
						// [Serializable] class at depth seven or more is copied as null.
						if (depth >= 7) return null;
						object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
							? Activator.CreateInstance(type, true)
							: RuntimeHelpers.GetUninitializedObject(type);
						if (value != null) CopyFields(value, copy, type, map, depth + 1);
						return copy;
					}
				case Kind.Array:
					{
						Type et = type.GetElementType();
						Kind ek = KindOf(et, false);
						Array srcArray = value as Array;
						Array a = Array.CreateInstance(et, srcArray == null ? 0 : srcArray.Length);
						for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(srcArray.GetValue(i), et, ek, map, depth), i);
						return a;
					}
				case Kind.List:
					{
						Type et = type.GetGenericArguments()[0];
						Kind ek = KindOf(et, false);
						IList list = (IList)Activator.CreateInstance(type);
						IList srcList = value as IList;
						if (srcList != null)
							foreach (object x in srcList) list.Add(CopyValue(x, et, ek, map, depth));
						return list;
					}
			}
			return value;
		}
	}
}
