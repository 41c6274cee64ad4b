// Stand-in for the Unity engine's player loop: object registry, lifecycle calls, coroutines, Invoke,
// message delivery, Instantiate and scene loading. EngineHost is the host-facing part (not a Unity name).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		static readonly Dictionary<string, MethodInfo[]> s_Methods = new Dictionary<string, MethodInfo[]>();
		internal static bool s_BuildingPrefab;
		internal static int s_Suspend;
		internal static int s_Frame;

		sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
			public float repeat;
		}

		const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static Type FindType(string name)
		{
			lock (s_Types)
			{
				if (s_Types.TryGetValue(name, out Type cached))
				{
					return cached;
				}
				Type found = null;
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type t = a.GetType(name, false);
					if (t != null)
					{
						found = t;
						break;
					}
				}
				if (found == null)
				{
					foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					{
						Type[] types;
						try
						{
							types = a.GetTypes();
						}
						catch (ReflectionTypeLoadException e)
						{
							types = e.Types;
						}
						foreach (Type t in types)
						{
							if (t != null && t.Name == name && typeof(Object).IsAssignableFrom(t))
							{
								found = t;
								break;
							}
						}
						if (found != null)
						{
							break;
						}
					}
				}
				if (found != null)
				{
					s_Types[name] = found;
				}
				return found;
			}
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			if (!s_Methods.TryGetValue(key, out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(Instance | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
						{
							list.Add(m);
						}
					}
				}
				found = list.ToArray();
				s_Methods[key] = found;
			}
			return found;
		}

		// The method a message reaches: one taking the value, else one taking nothing.
		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			MethodInfo none = null;
			MethodInfo one = null;
			foreach (MethodInfo m in Methods(type, name))
			{
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 0)
				{
					none = none ?? m;
				}
				else if (value == null ? !p[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(p[0].ParameterType) != null : p[0].ParameterType.IsInstanceOfType(value))
				{
					one = one ?? m;
				}
			}
			return value != null ? one ?? none : none ?? one;
		}

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
			{
				e = e.InnerException;
			}
			EngineHost.Errors.Add(e.ToString());
			Console.WriteLine("Exception: " + e);
		}

		static object Call(MonoBehaviour mb, MethodInfo m, object value)
		{
			try
			{
				object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
				object result = m.Invoke(mb, args);
				if (result is IEnumerator routine && mb)
				{
					StartCoroutine(mb, routine, m.Name);
				}
				return result;
			}
			catch (Exception e)
			{
				Report(e);
				return null;
			}
		}

		internal static void Message(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, null);
			if (m != null && m.GetParameters().Length == 0)
			{
				Call(mb, m, null);
			}
		}

		internal static bool Deliver(GameObject go, string method, object value)
		{
			if (!go || !go.activeInHierarchy)
			{
				return false;
			}
			bool taken = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.m_Destroyed)
				{
					MethodInfo m = FindMethod(mb.GetType(), method, value);
					if (m != null)
					{
						taken = true;
						Call(mb, m, value);
					}
				}
			}
			return taken;
		}

		// Lifecycle

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				s_Behaviours.Add(mb);
				if (s_Suspend == 0 && c.gameObject.activeInHierarchy)
				{
					Awaken(mb);
				}
			}
		}

		static void Awaken(MonoBehaviour mb)
		{
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Message(mb, "Awake");
			}
			if (mb && mb.m_Enabled && !mb.m_OnEnabled && mb.gameObject.activeInHierarchy)
			{
				mb.m_OnEnabled = true;
				Message(mb, "OnEnable");
			}
		}

		static void Disable(MonoBehaviour mb)
		{
			if (mb.m_OnEnabled)
			{
				mb.m_OnEnabled = false;
				Message(mb, "OnDisable");
			}
		}

		internal static void ActivationChanged(GameObject go)
		{
			if (s_Suspend > 0 || go.m_IsPrefab)
			{
				return;
			}
			bool active = go.activeInHierarchy;
			foreach (MonoBehaviour mb in go.Collect<MonoBehaviour>(true, true))
			{
				if (mb.m_Destroyed)
				{
					continue;
				}
				if (active && mb.gameObject.activeInHierarchy)
				{
					Awaken(mb);
				}
				else if (!active)
				{
					Disable(mb);
					StopCoroutines(mb, c => true);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b is MonoBehaviour mb && mb.m_Awoken && mb.gameObject.activeInHierarchy)
			{
				if (mb.m_Enabled)
				{
					Awaken(mb);
				}
				else
				{
					Disable(mb);
				}
			}
		}

		// Wakes every object made while the engine was suspended (a scene being built, a clone being made).
		internal static void AwakenAll(List<GameObject> made)
		{
			foreach (GameObject go in made)
			{
				if (!go || !go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.m_Components.ToArray())
				{
					if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy)
					{
						Awaken(mb);
					}
				}
			}
		}

		// Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = methodName };
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Owner == (object)owner && match(c))
				{
					c.m_Done = true;
					s_Coroutines.Remove(c);
				}
			}
		}

		static bool Ready(Coroutine c)
		{
			switch (c.m_Wait)
			{
				case null:
					return s_Frame >= c.m_ResumeFrame;
				case WaitForSeconds _:
					return Time.time >= c.m_WaitUntil;
				case Coroutine other:
					return other.m_Done;
				case WWW www:
					return www.isDone;
				case AsyncOperation op:
					return op.isDone;
				default:
					return s_Frame >= c.m_ResumeFrame;
			}
		}

		static void Step(Coroutine c)
		{
			while (!c.m_Done)
			{
				if (c.m_Owner.m_Destroyed)
				{
					c.m_Done = true;
					break;
				}
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					more = false;
					c.m_Stack.Clear();
					c.m_Stack.Push(top);
				}
				if (!more)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0)
					{
						c.m_Done = true;
					}
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					c.m_Stack.Push(nested);
					continue;
				}
				c.m_Wait = current;
				c.m_ResumeFrame = s_Frame + 1;
				if (current is WaitForSeconds w)
				{
					c.m_WaitUntil = Time.time + w.m_Seconds;
				}
				return;
			}
			s_Coroutines.Remove(c);
		}

		static void StepCoroutines()
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (!c.m_Done && Ready(c))
				{
					Step(c);
				}
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		// Invoke

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			s_Invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_Invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return s_Invokes.Exists(i => i.owner == (object)owner && i.method == method);
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry i in s_Invokes.ToArray())
			{
				if (i.owner.m_Destroyed)
				{
					s_Invokes.Remove(i);
					continue;
				}
				if (Time.time < i.time || !s_Invokes.Contains(i))
				{
					continue;
				}
				if (i.repeat > 0f)
				{
					i.time += i.repeat;
				}
				else
				{
					s_Invokes.Remove(i);
				}
				// Unity's Invoke only calls parameterless methods, but here FindMethod with a null
				// value falls back to a method whose single parameter is a reference or nullable
				// type, and Call then passes it null.
				MethodInfo m = FindMethod(i.owner.GetType(), i.method, null);
				if (m != null)
				{
					Call(i.owner, m, null);
				}
				else
				{
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				}
			}
		}

		// Destruction

		internal static void QueueDestroy(Object obj, float delay)
		{
			s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed)
			{
				return;
			}
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.m_Children.ToArray())
				{
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go.m_Components.ToArray())
				{
					if (!(c is Transform))
					{
						DestroyComponent(c);
					}
				}
				go.transform.m_Destroyed = true;
				go.transform.parent?.m_Children.Remove(go.transform);
				go.m_Destroyed = true;
				s_GameObjects.Remove(go);
			}
			else if (obj is Component comp)
			{
				if (comp is Transform t)
				{
					DestroyNow(t.gameObject);
					return;
				}
				DestroyComponent(comp);
			}
			else
			{
				obj.m_Destroyed = true;
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				Disable(mb);
				if (mb.m_Awoken)
				{
					Message(mb, "OnDestroy");
				}
				StopCoroutines(mb, x => true);
				CancelInvoke(mb, null);
				s_Behaviours.Remove(mb);
			}
			c.m_Destroyed = true;
			c.gameObject?.m_Components.Remove(c);
		}

		static void RunDestroyQueue()
		{
			foreach (KeyValuePair<Object, float> e in s_DestroyQueue.ToArray())
			{
				if (e.Value <= Time.time)
				{
					s_DestroyQueue.Remove(e);
					if (e.Key)
					{
						DestroyNow(e.Key);
					}
				}
			}
		}

		internal static List<Object> FindObjects(Type type, bool activeOnly)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (go.m_Destroyed || (activeOnly && !go.activeInHierarchy))
				{
					continue;
				}
				if (type == typeof(GameObject) || type == typeof(Object))
				{
					list.Add(go);
					continue;
				}
				foreach (Component c in go.m_Components)
				{
					if (!c.m_Destroyed && type.IsInstanceOfType(c))
					{
						list.Add(c);
					}
				}
			}
			return list;
		}

		// Instantiate

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", Instance).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<GameObject> made = new List<GameObject>();
			s_Suspend++;
			GameObject root;
			try
			{
				root = CloneTree(source, null, map, made);
				root.name = source.name + "(Clone)";
				foreach (KeyValuePair<object, object> pair in map)
				{
					if (pair.Key is Component from && !(from is Transform))
					{
						Serialization.Copy(from, (Component)pair.Value, map);
					}
				}
				if (position.HasValue)
				{
					root.transform.position = position.Value;
				}
				if (rotation.HasValue)
				{
					root.transform.rotation = rotation.Value;
				}
			}
			finally
			{
				s_Suspend--;
			}
			if (s_Suspend == 0)
			{
				AwakenAll(made);
			}
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(source.name, false);
			made.Add(go);
			go.m_ActiveSelf = source.m_ActiveSelf;
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetParent(parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.m_Components)
			{
				if (!(c is Transform) && !c.m_Destroyed)
				{
					Component copy = go.AddComponent(c.GetType());
					if (c is Behaviour b)
					{
						((Behaviour)copy).m_Enabled = b.m_Enabled;
					}
					map[c] = copy;
				}
			}
			foreach (Transform child in source.transform.m_Children)
			{
				CloneTree(child.gameObject, go.transform, map, made);
			}
			return go;
		}

		// Scenes

		internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static string s_PendingLevel;
		internal static AsyncOperation s_PendingOperation;
		internal static string s_LoadedLevel = string.Empty;

		internal static void LoadLevelNow(string name)
		{
			if (!s_Scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (go && go.transform.parent == null && !go.m_KeepOnLoad)
				{
					DestroyNow(go);
				}
			}
			s_LoadedLevel = name;
			int before = s_GameObjects.Count;
			s_Suspend++;
			try
			{
				build();
			}
			catch (Exception e)
			{
				Report(e);
			}
			finally
			{
				s_Suspend--;
			}
			AwakenAll(s_GameObjects.GetRange(before, s_GameObjects.Count - before));
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb && mb.gameObject.activeInHierarchy)
				{
					// Message only calls a parameterless method, so in this stub an
					// OnLevelWasLoaded(int level) handler is never reached, while Unity calls it
					// with the index of the loaded level.
					Message(mb, "OnLevelWasLoaded");
				}
			}
		}

		// One frame of the player loop.
		internal static void Frame()
		{
			// Each frame here sends only Start, Update and LateUpdate, whereas Unity also delivers
			// FixedUpdate and OnGUI, which this loop never calls.
			Time.Advance();
			s_Frame++;
			if (s_PendingLevel != null)
			{
				string level = s_PendingLevel;
				AsyncOperation op = s_PendingOperation;
				s_PendingLevel = null;
				s_PendingOperation = null;
				LoadLevelNow(level);
				if (op != null)
				{
					op.m_IsDone = true;
				}
			}
			// Behaviours made during another's Start start in this frame too, before any Update.
			MonoBehaviour[] all;
			for (int count = -1; (all = s_Behaviours.ToArray()).Length != count; )
			{
				count = all.Length;
				foreach (MonoBehaviour mb in all)
				{
					if (!mb.m_Started && mb.m_Awoken && mb.m_Enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
					{
						mb.m_Started = true;
						Message(mb, "Start");
					}
				}
			}
			foreach (MonoBehaviour mb in all)
			{
				if (mb.m_Started && mb.m_Enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
				{
					Message(mb, "Update");
				}
			}
			RunInvokes();
			StepCoroutines();
			foreach (MonoBehaviour mb in all)
			{
				if (mb.m_Started && mb.m_Enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
				{
					Message(mb, "LateUpdate");
				}
			}
			RunDestroyQueue();
		}

		internal static void Reset()
		{
			s_Suspend = 0;
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (go && go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
			s_GameObjects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_DestroyQueue.Clear();
			s_PendingLevel = null;
			s_PendingOperation = null;
			s_LoadedLevel = string.Empty;
		}
	}

	// The host's side of the engine: what a player executable does around the game's scripts.
	public static partial class EngineHost
	{
		public static readonly List<string> Errors = new List<string>();
		public static bool QuitRequested { get; internal set; }
		public static float FramesPerSecond = 30f;

		public static void RegisterScene(string name, Action build) => Engine.s_Scenes[name] = build;

		public static void LoadScene(string name) => Engine.LoadLevelNow(name);

		public static string LoadedScene => Engine.s_LoadedLevel;

		public static void Frame() => Engine.Frame();

		// Runs frames at about FramesPerSecond for the given real time.
		public static void Run(float seconds) => RunUntil(() => false, seconds);

		// Runs frames until the condition holds or the real time runs out; tells whether it held.
		public static bool RunUntil(Func<bool> condition, float timeoutSeconds)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(timeoutSeconds);
			int step = (int)(1000f / FramesPerSecond);
			while (DateTime.UtcNow < end && !QuitRequested)
			{
				DateTime start = DateTime.UtcNow;
				Engine.Frame();
				if (condition())
				{
					return true;
				}
				int left = step - (int)(DateTime.UtcNow - start).TotalMilliseconds;
				if (left > 0)
				{
					Thread.Sleep(left);
				}
			}
			return condition();
		}

		// Builds a scene object from its root components; links the file leaves unset get blank children.
		public static GameObject Spawn(string name, params Type[] components)
		{
			int before = Engine.s_GameObjects.Count;
			GameObject go = new GameObject(name);
			Engine.s_Suspend++;
			try
			{
				foreach (Type t in components)
				{
					go.AddComponent(t);
				}
				foreach (Component c in go.m_Components.ToArray())
				{
					Serialization.FillLinks(c, new List<Type>(), 0);
				}
			}
			finally
			{
				Engine.s_Suspend--;
			}
			if (Engine.s_Suspend == 0)
			{
				Engine.AwakenAll(Engine.s_GameObjects.GetRange(before, Engine.s_GameObjects.Count - before));
			}
			return go;
		}

		// An asset a scene links to, as the editor would have made it: outside the scene, never woken;
		// Instantiate makes its copies. Links it leaves unset get blank children, as in Spawn.
		public static GameObject Prefab(string name, params Type[] components)
		{
			GameObject go = new GameObject(name, true);
			foreach (Type t in components)
			{
				go.AddComponent(t);
			}
			foreach (Component c in go.m_Components.ToArray())
			{
				Serialization.FillLinks(c, new List<Type>(), 0);
			}
			return go;
		}

		// Every object in the scene, for the host's inspection.
		public static GameObject[] Objects => Engine.s_GameObjects.ToArray();

		// Destroys everything, as a fresh start of the player would.
		public static void Reset()
		{
			Engine.Reset();
			Errors.Clear();
			QuitRequested = false;
			Time.timeScale = 1f;
		}
	}
}
