// Stand-in for the Unity engine's player loop: the scene registry, lifecycle messages (Awake,
// OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) found by name via reflection, the
// frame order and deferred destruction. Script exceptions are caught, logged and recorded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class EngineCore
	{
		internal static bool s_CreatingAsset;
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> s_Colliders = new List<Collider>();
		internal static readonly List<Camera> s_Cameras = new List<Camera>();
		internal static readonly List<Exception> s_Exceptions = new List<Exception>();

		static readonly List<Object> s_PendingDestroy = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> s_DelayedDestroy = new List<KeyValuePair<Object, float>>();

		internal static void RegisterObject(GameObject go)
		{
			if (!go.m_IsAsset) s_Objects.Add(go);
		}

		internal static void RegisterComponent(Component c)
		{
			if (c is MonoBehaviour) s_Behaviours.Add((MonoBehaviour)c);
			else if (c is Collider) s_Colliders.Add((Collider)c);
			else if (c is Camera) s_Cameras.Add((Camera)c);
		}

		internal static void Report(Exception e)
		{
			s_Exceptions.Add(e);
			Debug.LogException(e);
		}

		// ---- messages ----

		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!s_Methods.TryGetValue(type, out byName)) s_Methods[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (byName.TryGetValue(name, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					{
						found = m;
						break;
					}
				}
			}
			byName[name] = found;
			return found;
		}

		// Calls a message method if the behaviour has one; returns whether it had one. Exceptions
		// are reported, not thrown; an IEnumerator result is started as a coroutine.
		internal static bool Send(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new object[] { arg != null || !pt.IsValueType ? arg : Activator.CreateInstance(pt) };
			}
			try
			{
				object r = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
				IEnumerator e = r as IEnumerator;
				if (e != null && b.m_GameObject.activeInHierarchy) b.StartCoroutine(e);
			}
			catch (Exception e)
			{
				Report(e);
			}
			return true;
		}

		// ---- lifecycle ----

		// Brings a behaviour's Awake/OnEnable/OnDisable state in line with its enabled flag and
		// its GameObject's active state.
		internal static void Refresh(MonoBehaviour b)
		{
			if (b.m_Destroyed || b.m_GameObject == null || b.m_GameObject.m_IsAsset) return;
			bool active = b.m_GameObject.activeInHierarchy;
			if (active && !b.m_Awoken)
			{
				b.m_Awoken = true;
				Send(b, "Awake", null);
				if (b.m_Destroyed) return;
				active = b.m_GameObject.activeInHierarchy;
			}
			bool want = active && b.enabled && b.m_Awoken;
			if (want && !b.m_OnEnabled)
			{
				b.m_OnEnabled = true;
				Send(b, "OnEnable", null);
			}
			else if (!want && b.m_OnEnabled)
			{
				b.m_OnEnabled = false;
				Send(b, "OnDisable", null);
			}
			if (!active) Coroutines.StopAll(b);
		}

		static void CollectTree(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.m_Transform.m_Children.ToArray()) CollectTree(child.m_GameObject, into);
		}

		internal static void RefreshTree(GameObject root)
		{
			if (root.m_IsAsset) return;
			List<GameObject> gos = new List<GameObject>();
			CollectTree(root, gos);
			foreach (GameObject go in gos)
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (t > 0f) s_DelayedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else if (!s_PendingDestroy.Contains(obj)) s_PendingDestroy.Add(obj);
		}

		internal static void ProcessDestroys()
		{
			for (int i = s_DelayedDestroy.Count - 1; i >= 0; i--)
			{
				if (Time.time >= s_DelayedDestroy[i].Value)
				{
					s_PendingDestroy.Add(s_DelayedDestroy[i].Key);
					s_DelayedDestroy.RemoveAt(i);
				}
			}
			while (s_PendingDestroy.Count > 0)
			{
				Object[] batch = s_PendingDestroy.ToArray();
				s_PendingDestroy.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj)) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				List<GameObject> gos = new List<GameObject>();
				CollectTree(go, gos);
				foreach (GameObject g in gos)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && b.m_OnEnabled) { b.m_OnEnabled = false; Send(b, "OnDisable", null); }
					}
				}
				foreach (GameObject g in gos)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						MonoBehaviour b = c as MonoBehaviour;
						if (b != null && b.m_Awoken && !b.m_Destroyed) Send(b, "OnDestroy", null);
					}
				}
				foreach (GameObject g in gos)
				{
					foreach (Component c in g.m_Components)
					{
						c.m_Destroyed = true;
						if (c is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)c);
					}
					g.m_Destroyed = true;
				}
				Transform t = go.m_Transform;
				if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
				t.m_Parent = null;
			}
			else if (comp != null)
			{
				// Destroying a Transform does nothing here and logs nothing, while Unity refuses
				// it with a logged error saying to destroy the GameObject instead.
				if (comp is Transform) return;
				MonoBehaviour b = comp as MonoBehaviour;
				if (b != null)
				{
					if (b.m_OnEnabled) { b.m_OnEnabled = false; Send(b, "OnDisable", null); }
					if (b.m_Awoken) Send(b, "OnDestroy", null);
					Coroutines.StopAll(b);
				}
				if (comp.m_GameObject != null) comp.m_GameObject.m_Components.Remove(comp);
				comp.m_Destroyed = true;
			}
			else obj.m_Destroyed = true;
		}

		static void Compact()
		{
			s_Objects.RemoveAll(o => o.m_Destroyed);
			s_Behaviours.RemoveAll(o => o.m_Destroyed);
			s_Colliders.RemoveAll(o => o.m_Destroyed);
			s_Cameras.RemoveAll(o => o.m_Destroyed);
		}

		// ---- one frame ----

		internal static void Frame(float dt)
		{
			Time.Advance(dt);
			Input.NewFrame();

			MonoBehaviour[] list = s_Behaviours.ToArray();
			foreach (MonoBehaviour b in list)
			{
				if (!b.m_Destroyed && !b.m_Started && b.m_OnEnabled)
				{
					b.m_Started = true;
					Send(b, "Start", null);
				}
			}
			// As in the engine, the physics step (with its trigger and collision messages) comes
			// after Start and before Update.
			Physics.Step();
			foreach (MonoBehaviour b in list)
				if (!b.m_Destroyed && b.m_Started && b.m_OnEnabled) Send(b, "Update", null);

			Coroutines.Run(false);
			Coroutines.RunInvokes();

			foreach (MonoBehaviour b in list)
				if (!b.m_Destroyed && b.m_Started && b.m_OnEnabled) Send(b, "LateUpdate", null);

			ProcessDestroys();
			Render();
			Coroutines.Run(true);
			ProcessDestroys();
			PlayerPrefs.FlushIfChanged();
			Compact();
		}

		// The renderer's callbacks: OnPreRender/OnPostRender on the scripts of each enabled camera.
		static void Render()
		{
			// No image is drawn. Only OnPreRender and OnPostRender are sent, whereas Unity's
			// renderer also sends other callbacks, such as OnWillRenderObject and OnRenderImage.
			List<Camera> cams = new List<Camera>(s_Cameras);
			cams.Sort((a, b) => a.depth.CompareTo(b.depth));
			foreach (Camera cam in cams)
			{
				if (cam.m_Destroyed || !cam.enabled || !cam.m_GameObject.activeInHierarchy) continue;
				foreach (Component c in cam.m_GameObject.m_Components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.m_OnEnabled) { Send(b, "OnPreRender", null); Send(b, "OnPostRender", null); }
				}
			}
		}

		internal static void Broadcast(string message, object arg)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (!b.m_Destroyed && b.m_GameObject.activeInHierarchy) Send(b, message, arg);
		}

		internal static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Colliders.Clear();
			s_Cameras.Clear();
			s_PendingDestroy.Clear();
			s_DelayedDestroy.Clear();
			Coroutines.Clear();
			s_Exceptions.Clear();
		}
	}
}
