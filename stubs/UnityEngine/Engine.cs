// Stand-in for the game engine's player loop: the object registry, script messages by name,
// Awake/Start/Update order, coroutines, Invoke, deferred destroys and scene loading. Frames are
// fixed 1/60 s steps run by the start, so a run repeats exactly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal const float FrameTime = 1f / 60f;

		internal static TextWriter Out = Console.Out;
		internal static bool quitRequested;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<GameObject> built = new List<GameObject>();
		static readonly List<Component> awaitingStart = new List<Component>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static int building;

		// time
		internal static int frameCount;
		internal static float timeScale = 1f;
		internal static float frameDelta;
		internal static bool inFixedStep;
		static double scaledFrames;
		static int fixedSteps;

		internal static double time
		{
			get { return inFixedStep ? fixedSteps * 0.02 : scaledFrames / 60.0; }
		}

		// scenes and prefabs
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		internal static string loadedLevelName = string.Empty;
		static string pendingLevel;

		internal static void Print(string line)
		{
			Out.WriteLine(line);
		}

		#region objects and messages
		internal static void Register(GameObject go)
		{
			go.registered = true;
			objects.Add(go);
			if (building > 0)
			{
				built.Add(go);
			}
		}

		internal static IEnumerable<GameObject> ActiveObjects()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.activeInHierarchy)
				{
					yield return go;
				}
			}
		}

		internal static void ComponentAdded(Component component)
		{
			GameObject go = component.gameObject;
			if (building == 0 && go.registered && go.activeInHierarchy)
			{
				Awaken(component);
			}
		}

		static void Awaken(Component component)
		{
			if (component.awoken || component.isDestroyed)
			{
				return;
			}
			component.awoken = true;
			awaitingStart.Add(component);
			Send(component, "Awake", new object[0]);
		}

		/// <summary>
		/// Builds a scene or prefab whole, then awakens what it made.
		/// </summary>
		internal static GameObject Build(Func<GameObject> builder)
		{
			GameObject root;
			building++;
			try
			{
				root = builder();
			}
			finally
			{
				building--;
			}
			if (building == 0)
			{
				GameObject[] made = built.ToArray();
				built.Clear();
				foreach (GameObject go in made)
				{
					AwakenObject(go);
				}
			}
			return root;
		}

		static void AwakenObject(GameObject go)
		{
			if (go.activeInHierarchy)
			{
				foreach (Component c in go.components.ToArray())
				{
					Awaken(c);
				}
			}
		}

		/// <summary>
		/// Deactivating only stops coroutines, and activating only awakens: no OnEnable or
		/// OnDisable message is sent here, unlike Unity, which sends both when an object's active
		/// state changes.
		/// </summary>
		internal static void ActivationChanged(GameObject go)
		{
			foreach (Transform t in go.transform.Subtree())
			{
				if (!t.gameObject.activeInHierarchy)
				{
					foreach (Component c in t.gameObject.components)
					{
						StopCoroutines(c);
					}
				}
				else if (building == 0 && t.gameObject.registered)
				{
					AwakenObject(t.gameObject);
				}
			}
		}

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + ":" + name + ":" + argCount;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int count = m.GetParameters().Length;
					if (m.Name == name && (count == argCount || count == 0))
					{
						if (found == null || count == argCount)
						{
							found = m;
						}
					}
				}
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>
		/// Calls a script method by name, private ones included. An exception in the script is
		/// printed and the run goes on, as in the engine. False when there is no such method.
		/// </summary>
		internal static bool Send(Component component, string name, object[] args)
		{
			MethodInfo method = FindMethod(component.GetType(), name, args.Length);
			if (method == null)
			{
				return false;
			}
			try
			{
				method.Invoke(component, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException, component.GetType().Name + "." + name);
			}
			return true;
		}

		internal static void LogException(Exception e, string where)
		{
			string at = string.Empty;
			if (e.StackTrace != null)
			{
				at = " " + e.StackTrace.Split('\n')[0].Trim();
			}
			Print("exception " + e.GetType().Name + ": " + e.Message + " in " + where + at);
		}

		/// <summary>
		/// Sends a message to every awoken script of every active object.
		/// </summary>
		internal static void Broadcast(string name, params object[] args)
		{
			foreach (GameObject go in ActiveObjects())
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c.awoken && !c.isDestroyed)
					{
						Send(c, name, args);
					}
				}
			}
		}

		static void CallAll(string name)
		{
			foreach (GameObject go in ActiveObjects())
			{
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (c.started && !c.isDestroyed && go.activeInHierarchy && (b == null || b.enabled))
					{
						Send(c, name, new object[0]);
					}
				}
			}
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (Component c in awaitingStart.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (c.isDestroyed)
					{
						awaitingStart.Remove(c);
					}
					else if (c.gameObject.activeInHierarchy && (b == null || b.enabled))
					{
						awaitingStart.Remove(c);
						c.started = true;
						Send(c, "Start", new object[0]);
						any = true;
					}
				}
			}
		}
		#endregion

		#region destroy
		internal static void DestroyLater(Object obj)
		{
			if (!destroyQueue.Contains(obj))
			{
				destroyQueue.Add(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<Transform> tree = new List<Transform>(go.transform.Subtree());
				foreach (Transform t in tree)
				{
					foreach (Component c in t.gameObject.components.ToArray())
					{
						EndComponent(c);
					}
				}
				foreach (Transform t in tree)
				{
					t.gameObject.isDestroyed = true;
					objects.Remove(t.gameObject);
				}
				if (go.transform.parent != null)
				{
					go.transform.parent.children.Remove(go.transform);
				}
				return;
			}
			Component component = obj as Component;
			if (component != null && !(component is Transform))
			{
				EndComponent(component);
				component.gameObject.components.Remove(component);
			}
		}

		static void EndComponent(Component c)
		{
			if (c.isDestroyed)
			{
				return;
			}
			StopCoroutines(c);
			if (c.awoken)
			{
				Send(c, "OnDestroy", new object[0]);
			}
			c.isDestroyed = true;
		}
		#endregion

		#region coroutines and Invoke
		class Routine
		{
			public Component owner;
			public IEnumerator body;
			public object wait;
			public int frame;
			public double time;
			public long order;
			public Coroutine handle = new Coroutine();
		}

		class PendingInvoke
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
		}

		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static long yieldOrder;

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine();
			r.owner = owner;
			r.body = body;
			if (owner.gameObject.activeInHierarchy)
			{
				routines.Add(r);
				Step(r);
			}
			else
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				r.handle.finished = true;
			}
			return r.handle;
		}

		static void Step(Routine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e, r.owner.GetType().Name + " coroutine");
				more = false;
			}
			if (!more || !routines.Contains(r))
			{
				routines.Remove(r);
				r.handle.finished = true;
				return;
			}
			r.wait = r.body.Current;
			r.frame = frameCount;
			r.time = time;
			r.order = ++yieldOrder;
		}

		internal static void StopCoroutines(Component owner)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner == (object)owner)
				{
					routines.Remove(r);
					r.handle.finished = true;
				}
			}
		}

		static void RunRoutines(bool endOfFrame)
		{
			long phaseStart = yieldOrder;
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r))
				{
					continue;
				}
				bool ready;
				WaitForSeconds seconds = r.wait as WaitForSeconds;
				WWW www = r.wait as WWW;
				Coroutine inner = r.wait as Coroutine;
				if (r.wait is WaitForEndOfFrame)
				{
					ready = endOfFrame && r.order <= phaseStart;
				}
				else if (endOfFrame)
				{
					ready = false;
				}
				else if (seconds != null)
				{
					ready = frameCount > r.frame && time >= r.time + seconds.seconds - 1e-6;
				}
				else if (www != null)
				{
					// The frame loop waits for the request, so it ends in no game time.
					www.WaitUntilDone();
					ready = frameCount > r.frame;
				}
				else if (inner != null)
				{
					ready = inner.finished;
				}
				else
				{
					// Any other yielded value, null included, resumes one frame later;
					// WaitForFixedUpdate is not told apart, unlike Unity, which resumes such a
					// coroutine after the next physics step.
					ready = frameCount > r.frame;
				}
				if (ready)
				{
					Step(r);
				}
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			PendingInvoke p = new PendingInvoke();
			p.owner = owner;
			p.method = method;
			p.due = time + delay;
			invokes.Add(p);
		}

		static void RunInvokes()
		{
			foreach (PendingInvoke p in invokes.ToArray())
			{
				if (p.owner.isDestroyed)
				{
					invokes.Remove(p);
				}
				else if (time >= p.due - 1e-6)
				{
					invokes.Remove(p);
					if (!Send(p.owner, p.method, new object[0]))
					{
						Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
					}
				}
			}
		}
		#endregion

		#region scenes and frames
		/// <summary>
		/// Scenes take build indices in the order they are registered.
		/// </summary>
		internal static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
			sceneOrder.Add(name);
		}

		internal static void RegisterPrefab(string path, Func<GameObject> build)
		{
			prefabs[path] = build;
		}

		internal static Func<GameObject> FindPrefab(string path)
		{
			Func<GameObject> build;
			prefabs.TryGetValue(path, out build);
			return build;
		}

		internal static int loadedLevel
		{
			get { return sceneOrder.IndexOf(loadedLevelName); }
		}

		internal static bool HasScene(string name)
		{
			return scenes.ContainsKey(name);
		}

		internal static void LoadLevel(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = name;
		}

		internal static void OpenFirstScene(string name)
		{
			loadedLevelName = name;
			BuildScene(name);
		}

		static void BuildScene(string name)
		{
			Action build = scenes[name];
			Build(() => { build(); return null; });
		}

		static void LoadPendingLevel()
		{
			if (pendingLevel == null)
			{
				return;
			}
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.isDestroyed && go.transform.parent == null && !go.keptOnLoad)
				{
					DestroyNow(go);
				}
			}
			destroyQueue.Clear();
			loadedLevelName = name;
			Print("scene " + name);
			BuildScene(name);
			Broadcast("OnLevelWasLoaded", loadedLevel);
		}

		/// <summary>
		/// One frame of 1/60 s: starts, physics steps of 0.02 s of scaled time, Update, Invoke,
		/// coroutines, LateUpdate, OnGUI, end-of-frame coroutines, destroys, then a scene load.
		/// </summary>
		internal static void Frame()
		{
			frameCount++;
			frameDelta = FrameTime * timeScale;
			scaledFrames += timeScale;
			Input.BeginFrame();
			RunStarts();
			while ((fixedSteps + 1) * 0.02 <= scaledFrames / 60.0 + 1e-9)
			{
				fixedSteps++;
				inFixedStep = true;
				CallAll("FixedUpdate");
				Physics.Step(0.02f);
				inFixedStep = false;
				RunStarts();
			}
			CallAll("Update");
			RunInvokes();
			RunRoutines(false);
			CallAll("LateUpdate");
			GUILayout.BeginPass();
			CallAll("OnGUI");
			GUILayout.EndPass();
			RunRoutines(true);
			foreach (Object obj in destroyQueue.ToArray())
			{
				destroyQueue.Remove(obj);
				DestroyNow(obj);
			}
			LoadPendingLevel();
			Input.EndFrame();
		}

		internal static void Quit()
		{
			Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
		}
		#endregion
	}
}
