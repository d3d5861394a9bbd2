// A plain stand-in for the Unity engine: the scene's registry and the frame loop that a host
// program drives in place of the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// What the engine does between the scripts: it keeps the objects of the scene, calls their
	/// messages each frame, runs coroutines, invokes and physics, and copies prefabs. A host program
	/// builds the scene, then calls Frame or Run.
	/// </summary>
	public static class Host
	{
		static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<Call> invokes = new List<Call> ();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>> ();
		static readonly List<string> clicks = new List<string> ();
		static readonly List<Action> later = new List<Action> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		/// <summary>The scripts' errors in this scene, each with how often it happened.</summary>
		public static readonly Dictionary<string, int> Errors = new Dictionary<string, int> ();

		/// <summary>Seconds of real time that one frame stands for.</summary>
		public static float FrameTime = 0.02f;

		/// <summary>Frames run since the start.</summary>
		public static int FrameCount { get; private set; }

		/// <summary>The text labels and the buttons that the last OnGUI pass drew.</summary>
		public static readonly List<string> Labels = new List<string> ();
		public static readonly List<string> Buttons = new List<string> ();

		class Routine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator> ();
			public double resumeAt;
			public int resumeFrame;
			public Coroutine waitFor;
			public Coroutine handle = new Coroutine ();
		}

		class Call
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float rate;
		}

		/// <summary>The scene's objects as last listed, and whether the scene changed since.</summary>
		static List<GameObject> listed;
		internal static bool changed = true;

		internal static void Register (GameObject go)
		{
			objects.Add (go);
			changed = true;
		}

		/// <summary>Marks an object as a prefab: it and its children stay out of the scene, and only
		/// copies of it take part.</summary>
		public static GameObject Prefab (GameObject go)
		{
			go.asset = true;
			changed = true;
			return go;
		}

		internal static bool InScene (GameObject go)
		{
			return !go.destroyed && !go.transform.root.gameObject.asset;
		}

		/// <summary>The objects of the scene, prefabs left out, in the order they were made.</summary>
		internal static List<GameObject> SceneObjects ()
		{
			if (changed) {
				listed = objects.FindAll (InScene);
				changed = false;
			}
			return listed;
		}

		/// <summary>Destroys every object, prefabs too, and what runs on them, and starts the scene's
		/// clock again, as a new scene loads. Static fields of the scripts keep their values.</summary>
		public static void Clear ()
		{
			foreach (GameObject go in objects.ToArray ()) {
				if (go.transform.parent == null) {
					DestroyNow (go);
				}
			}
			routines.Clear ();
			invokes.Clear ();
			doomed.Clear ();
			later.Clear ();
			clicks.Clear ();
			Errors.Clear ();
			Labels.Clear ();
			Buttons.Clear ();
			Physics2D.Reset ();
			Resources.Clear ();
			Time.timeScale = 1;
			Time.timeSinceLevelLoad = 0;
		}

		/// <summary>Has the next OnGUI pass answer true to the button with this label.</summary>
		public static void Click (string label)
		{
			clicks.Add (label);
		}

		internal static bool Button (string label)
		{
			Buttons.Add (label);
			return clicks.Remove (label);
		}

		/// <summary>Runs frames for the given seconds of real time.</summary>
		public static void Run (float seconds)
		{
			int frames = (int)Math.Round (seconds / FrameTime);
			for (int i = 0; i < frames; i++) {
				Frame ();
			}
		}

		/// <summary>One frame: Start for new behaviours, physics, Update, invokes, coroutines, OnGUI,
		/// and the delayed destroys that fall due.</summary>
		public static void Frame ()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.now += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			double now = Time.now;

			foreach (Action a in later.ToArray ()) {
				later.Remove (a);
				a ();
			}
			foreach (MonoBehaviour b in Behaviours ()) {
				if (!b.started && b.isActiveAndEnabled) {
					b.started = true;
					Send (b, "Start");
				}
			}
			if (Time.deltaTime > 0) {
				Physics2D.Step (Time.deltaTime);
			}
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.started && b.isActiveAndEnabled) {
					Send (b, "Update");
				}
			}
			foreach (Call call in invokes.ToArray ()) {
				if (call.owner.destroyed) {
					invokes.Remove (call);
				} else if (call.due <= now + 1e-6 && call.owner.gameObject.activeInHierarchy) {
					if (call.rate < 0) {
						invokes.Remove (call);
					} else {
						call.due = Math.Max (call.due + call.rate, now + 1e-9);
					}
					Send (call.owner, call.method);
				}
			}
			foreach (Routine r in routines.ToArray ()) {
				if (routines.Contains (r) && r.resumeFrame <= FrameCount && r.resumeAt <= now + 1e-6 && (r.waitFor == null || r.waitFor.done)) {
					Step (r);
				}
			}
			Animator.ConsumeTriggers ();
			Labels.Clear ();
			Buttons.Clear ();
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.started && b.isActiveAndEnabled) {
					Send (b, "OnGUI");
				}
			}
			foreach (KeyValuePair<Object, double> d in doomed.ToArray ()) {
				if (d.Value <= now + 1e-6) {
					doomed.Remove (d);
					DestroyNow (d.Key);
				}
			}
			FrameCount++;
		}

		static List<MonoBehaviour> Behaviours ()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject go in SceneObjects ()) {
				foreach (Component c in go.components) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.destroyed) {
						list.Add (b);
					}
				}
			}
			return list;
		}

		/// <summary>Calls the named method, public or private, of one component, if it has one. An
		/// exception is written to stderr with the object's name, and the frame goes on.</summary>
		public static object Send (Component target, string method, params object[] args)
		{
			MethodInfo m = Find (target.GetType (), method, args.Length);
			if (m == null) {
				return null;
			}
			try {
				return m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Exception inner = e.InnerException ?? e;
				Error (string.Format ("{0} ({1}.{2}): {3}: {4}", target.gameObject.name, target.GetType ().Name, method, inner.GetType ().Name, inner.Message));
				return null;
			}
		}

		/// <summary>Writes a script's error to stderr. Like the engine's console with Collapse on, a
		/// message that was written before in this scene is only counted.</summary>
		static void Error (string message)
		{
			int seen;
			Errors.TryGetValue (message, out seen);
			Errors [message] = seen + 1;
			if (seen == 0) {
				Console.Error.WriteLine (message);
			}
		}

		/// <summary>Runs the action at the start of the next frame, as a service's answer arrives.</summary>
		public static void NextFrame (Action action)
		{
			later.Add (action);
		}

		/// <summary>Sends the message to every behaviour of the active objects of the scene.</summary>
		public static void Broadcast (string method, params object[] args)
		{
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.gameObject.activeInHierarchy) {
					Send (b, method, args);
				}
			}
		}

		/// <summary>Sends the message to every behaviour of the object.</summary>
		public static void SendToAll (GameObject go, string method, params object[] args)
		{
			foreach (Component c in go.components.ToArray ()) {
				if (c is MonoBehaviour && !c.destroyed) {
					Send (c, method, args);
				}
			}
		}

		/// <summary>Sends the message to every behaviour of the object whose method of that name bears
		/// the mark, as a remote call reaches only the methods marked for it.</summary>
		public static void SendMarked (GameObject go, Type mark, string method, params object[] args)
		{
			foreach (Component c in go.components.ToArray ()) {
				MethodInfo m = c is MonoBehaviour && !c.destroyed ? Find (c.GetType (), method, args.Length) : null;
				if (m != null && m.IsDefined (mark, false)) {
					Send (c, method, args);
				}
			}
		}

		static MethodInfo Find (Type type, string name, int arity)
		{
			string key = type.FullName + "." + name + "/" + arity;
			MethodInfo found;
			if (methods.TryGetValue (key, out found)) {
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters ().Length == arity) {
						found = m;
						break;
					}
				}
			}
			methods [key] = found;
			return found;
		}

		internal static void Added (Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.isActiveAndEnabled && InScene (c.gameObject)) {
				Send (b, "OnEnable");
			}
		}

		internal static void ActiveChanged (GameObject go, bool nowActive)
		{
			if (!InScene (go)) {
				return;
			}
			foreach (Component c in go.components.ToArray ()) {
				Behaviour b = c as Behaviour;
				if (b == null || !b.enabled || b.destroyed) {
					continue;
				}
				if (nowActive) {
					Send (b, "OnEnable");
				} else {
					if (b is MonoBehaviour) {
						StopCoroutines ((MonoBehaviour)b);
					}
					Send (b, "OnDisable");
				}
			}
		}

		internal static void EnabledChanged (Behaviour b, bool nowEnabled)
		{
			if (InScene (b.gameObject)) {
				Send (b, nowEnabled ? "OnEnable" : "OnDisable");
			}
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner };
			if (!owner.gameObject.activeInHierarchy) {
				Error (owner.gameObject.name + ": Coroutine couldn't be started because the game object is inactive");
				r.handle.done = true;
				return r.handle;
			}
			r.stack.Push (routine);
			routines.Add (r);
			Step (r);
			return r.handle;
		}

		internal static void StopCoroutines (MonoBehaviour owner)
		{
			foreach (Routine r in routines.FindAll (x => x.owner == (object)owner)) {
				routines.Remove (r);
				r.handle.done = true;
			}
		}

		/// <summary>Runs a coroutine to its next yield and notes what it waits for.</summary>
		static void Step (Routine r)
		{
			if (r.owner.destroyed) {
				routines.Remove (r);
				r.handle.done = true;
				return;
			}
			r.waitFor = null;
			r.resumeAt = 0;
			r.resumeFrame = FrameCount + 1;
			while (r.stack.Count > 0) {
				IEnumerator top = r.stack.Peek ();
				bool more;
				try {
					more = top.MoveNext ();
				} catch (Exception e) {
					Error (string.Format ("{0} ({1} coroutine): {2}: {3}", r.owner.gameObject.name, r.owner.GetType ().Name, e.GetType ().Name, e.Message));
					more = false;
					r.stack.Clear ();
					break;
				}
				if (!more) {
					r.stack.Pop ();
					continue;
				}
				object y = top.Current;
				if (y is WaitForSeconds) {
					r.resumeAt = Time.now + ((WaitForSeconds)y).seconds;
				} else if (y is Coroutine) {
					r.waitFor = (Coroutine)y;
				} else if (y is IEnumerator) {
					r.stack.Push ((IEnumerator)y);
					continue;
				}
				return;
			}
			routines.Remove (r);
			r.handle.done = true;
		}

		internal static void AddInvoke (MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add (new Call { owner = owner, method = method, due = Time.now + time, rate = rate });
		}

		internal static void DestroyLater (Object obj, float t)
		{
			doomed.Add (new KeyValuePair<Object, double> (obj, Time.now + t));
		}

		internal static void DestroyNow (Object obj)
		{
			if (ReferenceEquals (obj, null) || obj.destroyed) {
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove (c);
				return;
			}
			List<GameObject> tree = new List<GameObject> ();
			go.transform.Collect (tree);
			go.transform.Detach ();
			foreach (GameObject g in tree) {
				g.destroyed = true;
				foreach (Component c in g.components) {
					c.destroyed = true;
				}
				objects.Remove (g);
			}
			changed = true;
		}

		/// <summary>Copies an object with its children and components. Field values are copied as the
		/// engine copies them: public fields of the scripts and the engine's own state, with references
		/// into the original pointing at the copy.</summary>
		internal static Object Clone (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree (source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Func<object, object> remap = v => Remap (v, map);
			foreach (KeyValuePair<object, object> pair in map) {
				Component from = pair.Key as Component;
				if (from == null || from is Transform) {
					continue;
				}
				Component to = (Component)pair.Value;
				from.CopyTo (to, remap);
				if (from is Behaviour) {
					((Behaviour)to).SetEnabledQuietly (((Behaviour)from).enabled);
				}
				if (!from.GetType ().Assembly.Equals (typeof(Host).Assembly)) {
					CopyFields (from, to, remap);
				}
			}
			List<GameObject> tree = new List<GameObject> ();
			copy.transform.Collect (tree);
			foreach (GameObject g in tree) {
				foreach (Component c in g.components.ToArray ()) {
					Added (c);
				}
			}
			return (Object)map [original];
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject (source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			if (!source.activeSelf) {
				copy.SetActive (false);
			}
			map [source] = copy;
			foreach (Component c in source.components) {
				if (c is Transform) {
					map [c] = copy.transform;
				} else {
					Component made = (Component)Activator.CreateInstance (c.GetType ());
					copy.Attach (made);
					map [c] = made;
				}
			}
			if (parent != null) {
				copy.transform.SetParent (parent);
			}
			source.transform.CopyTo (copy.transform, null);
			foreach (Transform child in source.transform.children) {
				CopyTree (child.gameObject, copy.transform, map);
			}
			return copy;
		}

		/// <summary>The public fields of a script, as the engine's inspector keeps them.</summary>
		static void CopyFields (Component from, Component to, Func<object, object> remap)
		{
			foreach (FieldInfo f in from.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				if (f.DeclaringType.Assembly.Equals (typeof(Host).Assembly) || f.IsInitOnly) {
					continue;
				}
				f.SetValue (to, remap (f.GetValue (from)));
			}
		}

		static object Remap (object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value == null) {
				return null;
			}
			if (map.TryGetValue (value, out mapped)) {
				return mapped;
			}
			Array array = value as Array;
			if (array != null && typeof(Object).IsAssignableFrom (array.GetType ().GetElementType ())) {
				Array copy = (Array)array.Clone ();
				for (int i = 0; i < copy.Length; i++) {
					copy.SetValue (Remap (copy.GetValue (i), map), i);
				}
				return copy;
			}
			return value;
		}
	}
}
