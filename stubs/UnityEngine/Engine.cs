// Stand-in for the Unity player loop: scenes, the frame loop, messages, coroutines, invokes and
// destroys. It is not part of Unity's API; the example and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float next, rate;
		}

		struct PendingDestroy
		{
			public Object target;
			public float time;
		}

		// Where what a player would see and hear is written.
		public static TextWriter output = Console.Out;
		// Exceptions thrown by scripts; like Unity, the loop logs them and goes on.
		public static readonly List<Exception> errors = new List<Exception>();
		public static bool quit;
		public static int frameCount;

		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<PendingDestroy> destroys = new List<PendingDestroy>();
		static bool loading;
		static int pendingLevel = -1;
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }

		// Empties the scene and sets time, input and saved preferences back to a fresh start.
		public static void Reset()
		{
			Clear();
			Input.Clear();
			PlayerPrefs.DeleteAll();
			Time.time = Time.timeSinceLevelLoad = 0;
			pendingLevel = -1;
			quit = false;
			frameCount = 0;
			errors.Clear();
			Application.loadedLevel = 0;
			Application.targetFrameRate = -1;
			Screen.SetResolution(1024, 768, false, 60);
		}

		internal static void Log(string line) { output.WriteLine(line); }

		// Builds a prefab: it sits outside the scene, gets no messages and is not found by Find.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isPrefab = true;
			return go;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> SceneObjects()
		{
			for (int i = 0; i < objects.Count; i++)
				if (objects[i].inScene)
					yield return objects[i];
		}

		internal static IEnumerable<GameObject> Tagged(string tag)
		{
			for (int i = 0; i < objects.Count; i++)
				if (objects[i].tag == tag && objects[i].inScene)
					yield return objects[i];
		}

		internal static Type FindType(string name)
		{
			Type found;
			if (typeCache.TryGetValue(name, out found))
				return found;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type type in assembly.GetTypes())
					if (type.Name == name && typeof(Component).IsAssignableFrom(type))
						found = type;
			typeCache[name] = found;
			return found;
		}

		// --- Messages ---

		static MethodInfo FindMessage(Type type, string name)
		{
			Dictionary<string, MethodInfo> methods;
			if (!messageCache.TryGetValue(type, out methods))
				messageCache[type] = methods = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (methods.TryGetValue(name, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length > 0))
						found = m;
			methods[name] = found;
			return found;
		}

		internal static object Call(MonoBehaviour target, string name, object argument, bool rethrow = false)
		{
			MethodInfo method = FindMessage(target.GetType(), name);
			if (method == null)
				return null;
			try
			{
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { argument });
			}
			catch (TargetInvocationException e)
			{
				errors.Add(e.InnerException);
				Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
				if (rethrow)
					throw e.InnerException;
				return null;
			}
		}

		internal static bool Has(MonoBehaviour target, string name) { return FindMessage(target.GetType(), name) != null; }

		// Sends a message to every script on the object, as Unity's physics and level loading do.
		internal static void Send(GameObject go, string name, object argument)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && c.awake && !c.destroyed)
					Call((MonoBehaviour)c, name, argument);
		}

		// --- Entering the scene ---

		internal static void Added(GameObject go, Component c)
		{
			if (go.awoken)
				WakeComponent(c);
		}

		// Awake for an active scene object and its children that have not woken yet.
		internal static void Wake(GameObject go)
		{
			if (loading || !go.inScene || !go.activeInHierarchy)
				return;
			go.awoken = true;
			foreach (Component c in go.components.ToArray())
				if (!c.awake)
					WakeComponent(c);
			foreach (Transform child in go.transform.children.ToArray())
				Wake(child.gameObject);
		}

		static void WakeComponent(Component c)
		{
			c.awake = true;
			Physics.Track(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				behaviours.Add(b);
				// Only Awake is sent here. Unlike Unity, which calls OnEnable right after Awake on
				// an enabled script, this stub never sends OnEnable.
				Call(b, "Awake", null);
			}
		}

		// --- Cloning ---

		internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneHierarchy(source, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component)
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Wake(clone);
			return clone;
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.active = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneHierarchy(child.gameObject, map);
				childCopy.transform.parent = copy.transform;
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localRotation = child.localRotation;
			}
			return copy;
		}

		// Copies what Unity serializes: the engine's own fields, and a script's public or
		// [SerializeField] fields. References into the cloned hierarchy point at the clones.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Transform)
				return;
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly)
						continue;
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
						continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
			Serialize(to);
		}

		// Like Unity's serializer, a script's serialized strings and arrays are never null.
		internal static void Serialize(Component c)
		{
			if (c.GetType().Assembly == typeof(Engine).Assembly)
				return;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
						continue;
					object value = f.GetValue(c);
					if (value == null && f.FieldType == typeof(string))
						f.SetValue(c, "");
					else if (value == null && f.FieldType.IsArray)
						f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (value is string[])
					{
						string[] strings = (string[])value;
						for (int i = 0; i < strings.Length; i++)
							strings[i] = strings[i] ?? "";
					}
				}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (!ReferenceEquals(o, null) && map.TryGetValue(o, out mapped))
				return mapped;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(CopyValue(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		// --- Coroutines and invokes ---

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			Step(c);
			if (!c.done)
				coroutines.Add(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.lastFrame = frameCount;
			c.atEndOfFrame = false;
			c.waitingFor = null;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				errors.Add(e);
				Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				return;
			}
			object current = c.routine.Current;
			c.resumeTime = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).seconds : 0;
			c.atEndOfFrame = current is WaitForEndOfFrame;
			c.waitingFor = current as Coroutine;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done)
					continue;
				if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					continue;
				}
				if (c.atEndOfFrame != endOfFrame || c.lastFrame == frameCount && !endOfFrame)
					continue;
				if (c.waitingFor != null && !c.waitingFor.done || Time.time < c.resumeTime)
					continue;
				Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			if (endOfFrame)
				return;
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner == null)
					continue;
				while (Time.time >= i.next && i.owner != null)
				{
					i.next += i.rate > 0 ? i.rate : float.PositiveInfinity;
					Call(i.owner, i.method, null);
				}
			}
			invokes.RemoveAll(i => i.owner == null || float.IsPositiveInfinity(i.next));
		}

		// --- Destroying ---

		internal static void ScheduleDestroy(Object target, float time)
		{
			destroys.Add(new PendingDestroy { target = target, time = time });
		}

		static void ProcessDestroys()
		{
			while (true)
			{
				List<PendingDestroy> due = destroys.FindAll(d => d.time <= Time.time);
				if (due.Count == 0)
					return;
				destroys.RemoveAll(d => d.time <= Time.time);
				foreach (PendingDestroy d in due)
					DestroyNow(d.target);
			}
		}

		static void DestroyNow(Object target)
		{
			if (target == null)
				return;
			GameObject go = target as GameObject;
			if (go == null)
			{
				Component c = (Component)target;
				if (c is MonoBehaviour && c.awake)
					Call((MonoBehaviour)c, "OnDestroy", null);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
			// No OnDisable is sent before OnDestroy here, unlike Unity, which first disables an
			// active, enabled script that is being destroyed.
			Send(go, "OnDestroy", null);
			foreach (Component c in go.components)
				c.destroyed = true;
			go.destroyed = true;
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		// --- Levels ---

		internal static void RequestLevel(int index) { pendingLevel = index; }

		// Replaces the scene with the one registered for index, then sends OnLevelWasLoaded.
		public static void LoadLevelNow(int index)
		{
			pendingLevel = -1;
			Log("Loading level " + index);
			loading = true;
			foreach (GameObject go in objects.ToArray())
				if (go.inScene && go.awoken)
					Send(go, "OnDestroy", null);
			// Every object is dropped, unlike Unity, where objects passed to DontDestroyOnLoad
			// survive a level load.
			Clear();
			Time.timeSinceLevelLoad = 0;
			Application.loadedLevel = index;
			try
			{
				scenes[index]();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					Wake(go);
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed)
					Call(b, "OnLevelWasLoaded", index);
			ProcessDestroys();
		}

		// Every object is gone, and equals null from now on.
		static void Clear()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects = new List<GameObject>();
			behaviours = new List<MonoBehaviour>();
			coroutines = new List<Coroutine>();
			invokes = new List<Invocation>();
			destroys = new List<PendingDestroy>();
			Physics.Clear();
		}

		// --- The frame loop ---

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Broadcast(MonoBehaviour[] list, string message)
		{
			foreach (MonoBehaviour b in list)
				if (Runs(b) && b.started && Has(b, message))
					Call(b, message, null);
		}

		// One frame of Time.deltaTime: Start, FixedUpdate and physics once per fixed step, Update,
		// coroutines and invokes, OnGUI, end-of-frame coroutines, destroys and a pending level
		// load. A frame drawn between two physics steps has none, a late one two or more.
		public static void Frame(int fixedSteps = 1)
		{
			frameCount++;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			behaviours.RemoveAll(b => b.destroyed);
			MonoBehaviour[] list = behaviours.ToArray();
			foreach (MonoBehaviour b in list)
			{
				if (b.started || !Runs(b))
					continue;
				b.started = true;
				IEnumerator routine = Call(b, "Start", null) as IEnumerator;
				if (routine != null)
					b.StartCoroutine(routine);
			}
			// The number of physics steps is the argument, 1 by default. Unity instead derives it
			// from the elapsed time and the fixed timestep.
			for (int i = 0; i < fixedSteps; i++)
			{
				Broadcast(list, "FixedUpdate");
				Physics.Step();
			}
			// This stub sends no LateUpdate, unlike Unity, which calls LateUpdate on running
			// scripts after Update and coroutines.
			Broadcast(list, "Update");
			RunCoroutines(false);
			Broadcast(list, "OnGUI");
			RunCoroutines(true);
			ProcessDestroys();
			if (pendingLevel >= 0)
				LoadLevelNow(pendingLevel);
			Input.EndFrame();
		}

		// Runs frames for the given number of seconds, or until Application.Quit.
		public static void Run(float seconds)
		{
			int frames = Mathf.RoundToInt(seconds / Time.deltaTime);
			for (int i = 0; i < frames && !quit; i++)
				Frame();
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed)
					Call(b, "OnApplicationQuit", null);
			quit = true;
		}
	}
}
