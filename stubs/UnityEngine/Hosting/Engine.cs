// Stands in for the Unity player loop: the host-facing side of the engine stand-in (scene table,
// frame loop, settings, input feeding) and the lifecycle machinery behind GameObject/MonoBehaviour.
//
// ================================ Host API (UnityEngine.Hosting.Engine) ================================
// Settings (set before the first scene):
//   Dictionary<string, Action> Scenes      scene name -> builder that creates the scene's objects
//   List<string> SceneOrder                build order; Application.LoadLevel(int) indexes it
//   float FrameStep = 1/30                 unscaled seconds per Frame(); Time.deltaTime = step * timeScale
//   string PrefsPath                       PlayerPrefs file (JSON); null = kept in memory only.
//                                          Setting it drops the loaded values (reloaded on next use).
//                                          Changes are written at the end of each Frame(), on
//                                          PlayerPrefs.Save(), Application.Quit() and process exit.
//   string ResourcesPath                   folder Resources.Load reads (default: <program dir>/Resources)
//   Dictionary<string,string> HostMap      "host[:port]" -> "host:port" rewrite for WWW; an unmapped
//                                          203.0.113.x address fails at once with an error
//   Action<string, object[]> Android       receives AndroidJavaObject.Call(method, args); null = dropped
//   int? RandomSeed                        setting it reseeds UnityEngine.Random (null = time-based)
//   Action<string> LogHandler              Debug.Log* output, one line each (default: standard error).
//                                          Warnings start "WARNING: ", errors "ERROR: ", exceptions
//                                          thrown by game code (logged, not rethrown) "EXCEPTION: ".
// Running:
//   void LoadScene(string name)            loads a scene now (first scene): destroys every root not
//                                          marked DontDestroyOnLoad, runs Scenes[name] with Loading =
//                                          true (AddComponent/Instantiate/SetActive run no Awake/OnEnable
//                                          meanwhile), then Awake for every component on active objects
//                                          in creation order, then OnEnable. Start comes in Frame().
//                                          Application.LoadLevel*/LoadLevelAsync do the same at frame end.
//                                          Outside a builder, AddComponent on an active object runs
//                                          Awake and OnEnable at once (as Unity does).
//   bool Loading                           true while a scene builder runs
//   string LoadedScene                     name of the scene loaded last
//   void Frame()                           one frame: time advances (frameCount++, time += deltaTime),
//                                          input edges for this frame, pending Starts, FixedUpdate
//                                          (fixed-step loop on game time), Update, coroutines, Invokes,
//                                          LateUpdate, end of frame (due Destroys, async scene loads and
//                                          LoadLevel, PlayerPrefs written if changed), input edges cleared
//   bool QuitRequested                     set by Application.Quit()
//   void WaitForRequests(float seconds)    blocks (at most that long) until every WWW sent has its
//                                          answer, so a reply is read on the next frame
//   void SendApplicationPause(bool) / SendApplicationFocus(bool)   OnApplicationPause/Focus to all
//                                          components on active objects
//   IEnumerable<GameObject> Roots          live root objects in creation order (DontDestroyOnLoad ones
//                                          too); walk children with Transform.childCount/GetChild/foreach
//   void Reset()                           drops every object (no messages), schedule, time/input state
//                                          and the PlayerPrefs/Resources caches; keeps the settings above
// Input (read by UnityEngine.Input during the next Frame()):
//   void PressKey(KeyCode)                 GetKeyDown/GetKey/GetKeyUp true during the next frame only
//   void SetMouseButton(int button, bool down)   held state; GetMouseButtonDown on the frame it goes down
//   Vector3 MousePosition; int TouchCount; DeviceOrientation DeviceOrientation
//   List<GameObject> UnderPointer          objects under the finger, front to back, while the host taps;
//                                          Physics.Raycast hits the first whose collider is on
// Scene data:
//   void SetClipActive(AnimationClip clip, GameObject target, bool active)   the clip switches target
//                                          on or off when it starts playing
// NGUI clicks are sent by the host with UICamera.Click/Press (Plugins, NGUI.cs).
// =======================================================================================================
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine.Hosting
{
	public static class Engine
	{
		// ---------------------------------------------------------------- settings
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static List<string> SceneOrder = new List<string>();
		public static float FrameStep = 1f / 30f;
		public static bool QuitRequested;
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Dictionary<string, string> HostMap = new Dictionary<string, string>();
		public static Action<string, object[]> Android;
		public static Action<string> LogHandler = DefaultLog;

		static string s_PrefsPath;
		public static string PrefsPath
		{
			get { return s_PrefsPath; }
			set { s_PrefsPath = value; PlayerPrefs.Unload(); }
		}

		static int? s_RandomSeed;
		public static int? RandomSeed
		{
			get { return s_RandomSeed; }
			set { s_RandomSeed = value; Random.Reseed(value); }
		}

		public static bool Loading { get; private set; }
		public static string LoadedScene { get; private set; }

		// ---------------------------------------------------------------- input feeding
		internal static readonly HashSet<KeyCode> s_QueuedKeys = new HashSet<KeyCode>();
		internal static readonly bool[] s_MouseHeld = new bool[3];
		public static Vector3 MousePosition;
		public static int TouchCount;
		public static readonly List<GameObject> UnderPointer = new List<GameObject>();
		public static DeviceOrientation DeviceOrientation = DeviceOrientation.LandscapeLeft;

		public static void PressKey(KeyCode key) { s_QueuedKeys.Add(key); }
		public static void SetMouseButton(int button, bool down) { s_MouseHeld[button] = down; }

		public static void SetClipActive(AnimationClip clip, GameObject target, bool active)
		{
			clip.m_Actives.Add(new KeyValuePair<GameObject, bool>(target, active));
		}

		// ---------------------------------------------------------------- live state
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, double>> s_PendingDestroy = new List<KeyValuePair<Object, double>>();
		static readonly List<AsyncOperation> s_AsyncLoads = new List<AsyncOperation>();
		static string s_PendingScene;

		sealed class InvokeEntry
		{
			public MonoBehaviour target;
			public string method;
			public double time;
			public float repeat;
			public bool done;
		}

		public static IEnumerable<GameObject> Roots
		{
			get
			{
				List<GameObject> roots = new List<GameObject>();
				foreach (GameObject go in s_Objects)
					if (!go.m_Destroyed && go.transform.m_Parent == null) roots.Add(go);
				return roots;
			}
		}

		internal static List<GameObject> AllObjects()
		{
			return s_Objects.FindAll(go => !go.m_Destroyed);
		}

		internal static void Register(GameObject go) { s_Objects.Add(go); }
		internal static void Register(MonoBehaviour b) { s_Behaviours.Add(b); }

		static void DefaultLog(string line) { Console.Error.WriteLine(line); }

		// ---------------------------------------------------------------- scenes
		public static void LoadScene(string name)
		{
			Action build;
			if (name == null || !Scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject root in Roots)
				if (!root.m_DontDestroy) DestroyNow(root);
			LoadedScene = name;
			Loading = true;
			try { build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { Loading = false; }

			MonoBehaviour[] all = s_Behaviours.ToArray();
			foreach (MonoBehaviour b in all)
				if (!b.m_Destroyed && !b.m_Awoken && b.m_GameObject.activeInHierarchy)
				{
					b.m_Awoken = true;
					Call(b, Messages.Of(b).Awake);
				}
			foreach (MonoBehaviour b in all)
				if (!b.m_Destroyed && b.m_Enabled && !b.m_OnEnableCalled && b.m_GameObject.activeInHierarchy)
				{
					b.m_OnEnableCalled = true;
					Call(b, Messages.Of(b).OnEnable);
				}
			Compact();
		}

		internal static void RequestScene(string name) { s_PendingScene = name; }

		public static void WaitForRequests(float seconds)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(seconds);
			while (System.Threading.Volatile.Read(ref WWW.s_InFlight) > 0 && DateTime.UtcNow < end)
				System.Threading.Thread.Sleep(1);
		}

		internal static void RequestSceneAsync(AsyncOperation op) { s_AsyncLoads.Add(op); }

		// ---------------------------------------------------------------- the frame
		public static void Frame()
		{
			Time.s_FrameCount++;
			Time.s_Realtime += FrameStep;
			Time.s_DeltaTime = FrameStep * Time.timeScale;
			Time.s_Time += Time.s_DeltaTime;
			Input.BeginFrame();

			RunStarts();

			Time.s_InFixedUpdate = true;
			for (int steps = 0; steps < 20 && Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-9 && Time.fixedDeltaTime > 0f; steps++)
			{
				Time.s_FixedTime += Time.fixedDeltaTime;
				Each(m => m.FixedUpdate);
			}
			Time.s_InFixedUpdate = false;

			Each(m => m.Update);
			StepCoroutines();
			RunInvokes();
			Each(m => m.LateUpdate);
			EndOfFrame();
			Input.EndFrame();
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour b in s_Behaviours.ToArray())
				{
					if (b.m_Destroyed || b.m_Started || !b.m_Awoken || !b.m_Enabled || !b.m_GameObject.activeInHierarchy) continue;
					b.m_Started = true;
					any = true;
					IEnumerator routine = Call(b, Messages.Of(b).Start) as IEnumerator;
					if (routine != null) StartCoroutine(b, routine, null);
				}
				if (!any) break;
			}
		}

		static void Each(Func<Messages, MethodInfo> pick)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
			{
				MethodInfo m = pick(Messages.Of(b));
				if (m == null || b.m_Destroyed || !b.m_Started || !b.m_Enabled || !b.m_GameObject.activeInHierarchy) continue;
				Call(b, m);
			}
		}

		static void EndOfFrame()
		{
			if (s_PendingDestroy.Count > 0)
			{
				List<KeyValuePair<Object, double>> due = s_PendingDestroy.FindAll(p => p.Value <= Time.s_Time + 1e-9);
				s_PendingDestroy.RemoveAll(p => p.Value <= Time.s_Time + 1e-9);
				foreach (KeyValuePair<Object, double> p in due) DestroyNow(p.Key);
			}

			List<AsyncOperation> finished = new List<AsyncOperation>();
			foreach (AsyncOperation op in s_AsyncLoads.ToArray())
			{
				op.m_Frames++;
				if (op.m_Frames < 3)
					op.m_Progress = 0.3f * op.m_Frames;
				else
				{
					s_AsyncLoads.Remove(op);
					finished.Add(op);
					s_PendingScene = op.m_Scene;
				}
			}
			if (s_PendingScene != null)
			{
				string name = s_PendingScene;
				s_PendingScene = null;
				LoadScene(name);
			}
			foreach (AsyncOperation op in finished)
			{
				op.m_Progress = 1f;
				op.m_IsDone = true;
			}
			Compact();
			PlayerPrefs.Flush();
		}

		static void Compact()
		{
			s_Objects.RemoveAll(go => go.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			s_Invokes.RemoveAll(e => e.done || e.target.m_Destroyed);
			s_Coroutines.RemoveAll(c => c.m_Done || c.m_Owner.m_Destroyed);
		}

		public static void SendApplicationPause(bool paused) { SendToAll("OnApplicationPause", paused); }
		public static void SendApplicationFocus(bool focus) { SendToAll("OnApplicationFocus", focus); }

		static void SendToAll(string method, object value)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (!b.m_Destroyed && b.m_GameObject.activeInHierarchy) CallMessage(b, method, value);
		}

		public static void Reset()
		{
			foreach (GameObject go in s_Objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_PendingDestroy.Clear();
			s_AsyncLoads.Clear();
			s_PendingScene = null;
			s_QueuedKeys.Clear();
			Array.Clear(s_MouseHeld, 0, s_MouseHeld.Length);
			MousePosition = Vector3.zero;
			TouchCount = 0;
			UnderPointer.Clear();
			QuitRequested = false;
			Loading = false;
			LoadedScene = null;
			Time.Reset();
			Input.BeginFrame();
			Input.EndFrame();
			PlayerPrefs.Unload();
			Resources.Unload();
		}

		// ---------------------------------------------------------------- lifecycle
		// Brings every component under go in line with its object's active state: Awake the first time
		// the object is active in the hierarchy, OnEnable/OnDisable on changes (and on enabled changes),
		// coroutines stopped when the object is inactive. Idempotent.
		internal static void Sync(GameObject go)
		{
			if (go == null || go.m_Asset) return;
			List<GameObject> nodes = new List<GameObject>();
			Gather(go.transform, nodes);
			foreach (GameObject n in nodes)
			{
				if (n.m_Destroyed) continue;
				foreach (Component c in n.m_Components.ToArray())
				{
					Animation a = c as Animation;
					if ((object)a != null && !Loading) a.Activate(n.activeInHierarchy);
					MonoBehaviour b = c as MonoBehaviour;
					if ((object)b == null || b.m_Destroyed) continue;
					if (n.activeInHierarchy)
					{
						if (Loading) continue;
						if (!b.m_Awoken)
						{
							b.m_Awoken = true;
							Call(b, Messages.Of(b).Awake);
						}
						if (b.m_Destroyed || !n.activeInHierarchy) continue;
						if (b.m_Enabled && !b.m_OnEnableCalled)
						{
							b.m_OnEnableCalled = true;
							Call(b, Messages.Of(b).OnEnable);
						}
						else if (!b.m_Enabled && b.m_OnEnableCalled)
						{
							b.m_OnEnableCalled = false;
							Call(b, Messages.Of(b).OnDisable);
						}
					}
					else
					{
						if (b.m_OnEnableCalled)
						{
							b.m_OnEnableCalled = false;
							Call(b, Messages.Of(b).OnDisable);
						}
						StopCoroutines(b, null);
					}
				}
			}
		}

		static void Gather(Transform t, List<GameObject> nodes)
		{
			nodes.Add(t.m_GameObject);
			foreach (Transform c in t.m_Children) Gather(c, nodes);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if ((object)obj == null || obj.m_Destroyed) return;
			s_PendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if ((object)go != null)
			{
				List<GameObject> nodes = new List<GameObject>();
				Gather(go.transform, nodes);
				foreach (GameObject n in nodes)
					foreach (Component c in n.m_Components.ToArray())
						Disable(c as MonoBehaviour);
				foreach (GameObject n in nodes)
					foreach (Component c in n.m_Components.ToArray())
						Dispose(c as MonoBehaviour);
				foreach (GameObject n in nodes)
				{
					n.m_Destroyed = true;
					foreach (Component c in n.m_Components) c.m_Destroyed = true;
				}
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
			}
			else if ((object)comp != null)
			{
				if (comp is Transform)
				{
					Debug.LogError("Destroying the transform component is not permitted.");
					return;
				}
				Disable(comp as MonoBehaviour);
				Dispose(comp as MonoBehaviour);
				comp.m_Destroyed = true;
				comp.m_GameObject.m_Components.Remove(comp);
			}
			else
				obj.m_Destroyed = true;
		}

		static void Disable(MonoBehaviour b)
		{
			if ((object)b == null || b.m_Destroyed || !b.m_OnEnableCalled) return;
			b.m_OnEnableCalled = false;
			Call(b, Messages.Of(b).OnDisable);
		}

		static void Dispose(MonoBehaviour b)
		{
			if ((object)b == null || b.m_Destroyed) return;
			StopCoroutines(b, null);
			CancelInvoke(b, null);
			if (b.m_Awoken) Call(b, Messages.Of(b).OnDestroy);
		}

		// ---------------------------------------------------------------- invokes
		internal static void AddInvoke(MonoBehaviour b, string method, float time, float repeat)
		{
			s_Invokes.Add(new InvokeEntry { target = b, method = method, time = Time.s_Time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour b, string method)
		{
			foreach (InvokeEntry e in s_Invokes)
				if (e.target == (object)b && (method == null || e.method == method)) e.done = true;
		}

		internal static bool IsInvoking(MonoBehaviour b, string method)
		{
			foreach (InvokeEntry e in s_Invokes)
				if (!e.done && e.target == (object)b && (method == null || e.method == method)) return true;
			return false;
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.done) continue;
				if (e.target.m_Destroyed) { e.done = true; continue; }
				if (e.time > Time.s_Time + 1e-9) continue;
				if (e.repeat > 0f) e.time += e.repeat;
				else e.done = true;
				MethodInfo m = FindMethod(e.target.GetType(), e.method, 0);
				if (m == null)
				{
					Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
					e.done = true;
					continue;
				}
				Call(e.target, m);
			}
			s_Invokes.RemoveAll(e => e.done);
		}

		// ---------------------------------------------------------------- coroutines
		internal static Coroutine FinishedCoroutine()
		{
			Coroutine co = new Coroutine();
			co.m_Done = true;
			return co;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string methodName)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (b.m_Destroyed || !b.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return FinishedCoroutine();
			}
			Coroutine co = new Coroutine();
			co.m_Owner = b;
			co.m_MethodName = methodName;
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour b, string methodName)
		{
			foreach (Coroutine co in s_Coroutines)
				if (co.m_Owner == (object)b && (methodName == null || co.m_MethodName == methodName)) co.m_Done = true;
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy) { co.m_Done = true; continue; }
				if (co.m_LastFrame == Time.s_FrameCount || !Ready(co)) continue;
				Step(co);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		// A coroutine waiting on one that has just finished goes on at once, as in Unity.
		static void ResumeWaiters(Coroutine finished)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
				if (co.m_Wait == (object)finished && !co.m_Done && !co.m_Owner.m_Destroyed && co.m_Owner.m_GameObject.activeInHierarchy)
					Step(co);
		}

		static bool Ready(Coroutine co)
		{
			object w = co.m_Wait;
			if (w is WaitForSeconds) return Time.s_Time + 1e-9 >= co.m_WaitUntil;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			return true;
		}

		// Runs the coroutine to its next yield; a yielded IEnumerator runs nested at once.
		static void Step(Coroutine co)
		{
			co.m_LastFrame = Time.s_FrameCount;
			co.m_Wait = null;
			while (!co.m_Done)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					co.m_Done = true;
					return;
				}
				if (co.m_Done) return;
				if (!more)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0)
					{
						co.m_Done = true;
						ResumeWaiters(co);
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					co.m_Stack.Push((IEnumerator)y);
					continue;
				}
				co.m_Wait = y;
				if (y is WaitForSeconds) co.m_WaitUntil = (float)(Time.s_Time + ((WaitForSeconds)y).m_Seconds);
				return;
			}
		}

		// ---------------------------------------------------------------- messages by name
		sealed class Messages
		{
			public MethodInfo Awake, Start, Update, FixedUpdate, LateUpdate, OnEnable, OnDisable, OnDestroy;
			static readonly Dictionary<Type, Messages> s_Cache = new Dictionary<Type, Messages>();

			public static Messages Of(MonoBehaviour b)
			{
				Type t = b.GetType();
				Messages m;
				if (!s_Cache.TryGetValue(t, out m))
				{
					m = new Messages();
					m.Awake = FindMethod(t, "Awake", 0);
					m.Start = FindMethod(t, "Start", 0);
					m.Update = FindMethod(t, "Update", 0);
					m.FixedUpdate = FindMethod(t, "FixedUpdate", 0);
					m.LateUpdate = FindMethod(t, "LateUpdate", 0);
					m.OnEnable = FindMethod(t, "OnEnable", 0);
					m.OnDisable = FindMethod(t, "OnDisable", 0);
					m.OnDestroy = FindMethod(t, "OnDestroy", 0);
					s_Cache[t] = m;
				}
				return m;
			}
		}

		static readonly Dictionary<string, MethodInfo> s_MethodCache = new Dictionary<string, MethodInfo>();

		// The most derived instance method of that name (any access) taking argc parameters.
		static MethodInfo FindMethod(Type type, string name, int argc)
		{
			string key = type.AssemblyQualifiedName + "|" + name + "|" + argc;
			MethodInfo found;
			if (s_MethodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition)
					{
						found = m;
						break;
					}
			s_MethodCache[key] = found;
			return found;
		}

		static object Call(MonoBehaviour b, MethodInfo m) { return Call(b, m, null); }

		static object Call(MonoBehaviour b, MethodInfo m, object[] args)
		{
			if (m == null) return null;
			try { return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		// SendMessage: a one-parameter method gets the value, a parameterless one is called without it.
		internal static bool CallMessage(MonoBehaviour b, string name, object value)
		{
			Type t = b.GetType();
			MethodInfo m = value != null ? (FindMethod(t, name, 1) ?? FindMethod(t, name, 0)) : (FindMethod(t, name, 0) ?? FindMethod(t, name, 1));
			if (m == null) return false;
			Call(b, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
			return true;
		}

		internal static IEnumerator CallForEnumerator(MonoBehaviour b, string name, object value)
		{
			Type t = b.GetType();
			MethodInfo m = FindMethod(t, name, value != null ? 1 : 0) ?? FindMethod(t, name, value != null ? 0 : 1);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) return null;
			return Call(b, m, m.GetParameters().Length == 1 ? new object[] { value } : null) as IEnumerator;
		}
	}
}
