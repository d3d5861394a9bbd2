// A plain stand-in for the Unity engine: objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull (Object o)
		{
			return ReferenceEquals (o, null) || o.destroyed;
		}

		/// <summary>A destroyed object compares equal to null, as in the engine.</summary>
		public static bool operator == (Object a, Object b)
		{
			bool an = IsNull (a), bn = IsNull (b);
			if (an || bn) {
				return an && bn;
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return !IsNull (o);
		}

		public override bool Equals (object other)
		{
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode ()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this);
		}

		public override string ToString ()
		{
			// Gives the bare name, unlike Unity, whose ToString adds the type in brackets after
			// the name.
			return name;
		}

		public static void Destroy (Object obj)
		{
			Host.DestroyNow (obj);
		}

		/// <summary>Destroys the object t seconds of game time from now.</summary>
		public static void Destroy (Object obj, float t)
		{
			Host.DestroyLater (obj, t);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Host.Clone (original, position, rotation);
		}

		/// <summary>The first component of type T on an active object of the scene.</summary>
		public static T FindObjectOfType<T> () where T : Object
		{
			return (T)FindObjectOfType (typeof(T));
		}

		/// <summary>Every component of type T on the active objects of the scene, or on all of them.</summary>
		public static T[] FindObjectsOfType<T> (bool includeInactive = false) where T : Component
		{
			List<T> found = new List<T> ();
			foreach (GameObject go in Host.SceneObjects ()) {
				// Takes only the first T on each object, unlike Unity, which returns every
				// matching component, including several on one object.
				T c = includeInactive || go.activeInHierarchy ? go.GetComponent<T> () : null;
				if (c != null) {
					found.Add (c);
				}
			}
			return found.ToArray ();
		}

		public static Object FindObjectOfType (Type type)
		{
			foreach (GameObject go in Host.SceneObjects ()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				if (type.IsInstanceOfType (go)) {
					return go;
				}
				Component c = go.GetComponent (type);
				if (c != null) {
					return c;
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool asset;
		bool active = true;
		Transform own;

		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object")
		{
		}

		public GameObject (string name)
		{
			this.name = name;
			Host.Register (this);
			own = new Transform ();
			Attach (own);
		}

		public Transform transform { get { return own; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get {
				return active && !destroyed && (own.parent == null || own.parent.gameObject.activeInHierarchy);
			}
		}

		/// <summary>Turns the object on or off; behaviours that come on get OnEnable, those that go off
		/// get OnDisable and lose their coroutines.</summary>
		public void SetActive (bool value)
		{
			if (active == value) {
				return;
			}
			List<GameObject> tree = new List<GameObject> ();
			own.Collect (tree);
			List<bool> before = tree.ConvertAll (g => g.activeInHierarchy);
			active = value;
			for (int i = 0; i < tree.Count; i++) {
				if (tree [i].activeInHierarchy != before [i]) {
					Host.ActiveChanged (tree [i], !before [i]);
				}
			}
		}

		public T GetComponent<T> ()
		{
			return (T)(object)GetComponent (typeof(T));
		}

		public Component GetComponent (Type type)
		{
			foreach (Component c in components) {
				if (!c.destroyed && type.IsInstanceOfType (c)) {
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T> ()
		{
			List<T> found = new List<T> ();
			foreach (Component c in components) {
				if (!c.destroyed && c is T) {
					found.Add ((T)(object)c);
				}
			}
			return found.ToArray ();
		}

		/// <summary>The components of type T on this object and all below it.</summary>
		public T[] GetComponentsInChildren<T> ()
		{
			List<GameObject> tree = new List<GameObject> ();
			own.Collect (tree);
			List<T> found = new List<T> ();
			foreach (GameObject go in tree) {
				found.AddRange (go.GetComponents<T> ());
			}
			return found.ToArray ();
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			Attach (c);
			Host.Added (c);
			return c;
		}

		internal void Attach (Component c)
		{
			c.owner = this;
			components.Add (c);
		}

		/// <summary>The first active object of the scene with this tag, or null.</summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			// A tag that is not defined just finds nothing and gives null in this stub, unlike
			// Unity, which throws.
			foreach (GameObject go in Host.SceneObjects ()) {
				if (go.tag == tag && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> found = new List<GameObject> ();
			// A tag that is not defined gives an empty array in this stub, while Unity throws.
			foreach (GameObject go in Host.SceneObjects ()) {
				if (go.tag == tag && go.activeInHierarchy) {
					found.Add (go);
				}
			}
			return found.ToArray ();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public string tag {
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T> ()
		{
			return owner.GetComponent<T> ();
		}

		public Component GetComponent (Type type)
		{
			return owner.GetComponent (type);
		}

		/// <summary>Copies the engine's own state of a component into its copy; remap turns references
		/// into the original's objects into references into the copy.</summary>
		internal virtual void CopyTo (Component copy, Func<object, object> remap)
		{
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled {
			get { return on; }
			set {
				if (on == value) {
					return;
				}
				on = value;
				if (gameObject.activeInHierarchy) {
					Host.EnabledChanged (this, value);
				}
			}
		}

		internal bool isActiveAndEnabled { get { return on && !destroyed && gameObject.activeInHierarchy; } }

		internal void SetEnabledQuietly (bool value)
		{
			on = value;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Host.StartCoroutine (this, routine);
		}

		/// <summary>Calls the named method of this behaviour after time seconds of game time.</summary>
		public void Invoke (string methodName, float time)
		{
			Host.AddInvoke (this, methodName, time, -1);
		}

		/// <summary>Calls the named method after time seconds, then every repeatRate seconds.</summary>
		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Host.AddInvoke (this, methodName, time, repeatRate);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component
	{
		Transform up;
		internal readonly List<Transform> children = new List<Transform> ();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localSc = Vector3.one;

		public Vector3 localPosition {
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation {
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 localScale {
			get { return localSc; }
			set { localSc = value; }
		}

		public Vector3 lossyScale {
			get { return up == null ? localSc : Scale (up.lossyScale, localSc); }
		}

		public Vector3 position {
			get { return up == null ? localPos : up.TransformPoint (localPos); }
			set { localPos = up == null ? value : up.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return up == null ? localRot : up.rotation * localRot; }
			set { localRot = up == null ? value : Quaternion.Inverse (up.rotation) * value; }
		}

		public Transform parent {
			get { return up; }
			set { SetParent (value); }
		}

		public Transform root { get { return up == null ? this : up.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		/// <summary>Moves this transform under p, keeping its place in the world.</summary>
		public void SetParent (Transform p)
		{
			// Keeps only world position and rotation, and localScale stays as it was, so the world
			// scale changes under a scaled parent. Unity instead adjusts the local scale to keep
			// the world scale.
			Vector3 world = position;
			Quaternion worldRotation = rotation;
			if (up != null) {
				up.children.Remove (this);
			}
			up = p;
			if (p != null) {
				p.children.Add (this);
			}
			Host.changed = true;
			position = world;
			rotation = worldRotation;
		}

		public Vector3 TransformPoint (Vector3 local)
		{
			return position + rotation * Scale (lossyScale, local);
		}

		public Vector3 InverseTransformPoint (Vector3 world)
		{
			Vector3 s = lossyScale;
			Vector3 v = Quaternion.Inverse (rotation) * (world - position);
			return new Vector3 (Div (v.x, s.x), Div (v.y, s.y), Div (v.z, s.z));
		}

		internal void Collect (List<GameObject> tree)
		{
			tree.Add (gameObject);
			foreach (Transform child in children) {
				child.Collect (tree);
			}
		}

		internal void Detach ()
		{
			if (up != null) {
				up.children.Remove (this);
				up = null;
				Host.changed = true;
			}
		}

		static Vector3 Scale (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		static float Div (float a, float b)
		{
			return b == 0 ? 0 : a / b;
		}

		internal override void CopyTo (Component copy, Func<object, object> remap)
		{
			Transform t = (Transform)copy;
			t.localPos = localPos;
			t.localRot = localRot;
			t.localSc = localSc;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
