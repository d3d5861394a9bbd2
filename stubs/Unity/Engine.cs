// A plain stand-in for the Unity engine: time, logging, animation parameters, sound, saved
// settings, scenes, the immediate-mode GUI, the old networking view and the sign-in service.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;

		/// <summary>The frame's time in seconds, scaled by timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static float time { get { return (float)now; } }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void DrawLine (Vector3 start, Vector3 end, Color color)
		{
		}
	}

	/// <summary>Keeps the animation parameters that the scripts set. In place of clips, the host may
	/// bind a parameter to an object that is active while the parameter is true, as an attack clip
	/// shows its hit box. A trigger stays set through the next frame's physics, then is used up.</summary>
	public class Animator : Behaviour
	{
		static readonly List<Animator> triggered = new List<Animator> ();
		Dictionary<string, float> values = new Dictionary<string, float> ();
		Dictionary<string, int> triggers = new Dictionary<string, int> ();
		Dictionary<string, List<GameObject>> bound = new Dictionary<string, List<GameObject>> ();

		public void SetBool (string name, bool value)
		{
			values [name] = value ? 1 : 0;
			Show (name);
		}

		public bool GetBool (string name)
		{
			float v;
			return values.TryGetValue (name, out v) && v != 0;
		}

		public void SetFloat (string name, float value)
		{
			values [name] = value;
		}

		public float GetFloat (string name)
		{
			float v;
			return values.TryGetValue (name, out v) ? v : 0;
		}

		public void SetTrigger (string name)
		{
			triggers [name] = Host.FrameCount;
			if (!triggered.Contains (this)) {
				triggered.Add (this);
			}
			SetBool (name, true);
		}

		/// <summary>Host: the object is active exactly while the parameter is true.</summary>
		public void Bind (string name, GameObject shown)
		{
			List<GameObject> list;
			if (!bound.TryGetValue (name, out list)) {
				bound [name] = list = new List<GameObject> ();
			}
			list.Add (shown);
			Show (name);
		}

		void Show (string name)
		{
			List<GameObject> list;
			if (bound.TryGetValue (name, out list)) {
				foreach (GameObject go in list) {
					if (go) {
						go.SetActive (GetBool (name));
					}
				}
			}
		}

		internal static void ConsumeTriggers ()
		{
			foreach (Animator a in triggered.ToArray ()) {
				foreach (KeyValuePair<string, int> t in new List<KeyValuePair<string, int>> (a.triggers)) {
					if (t.Value < Host.FrameCount) {
						a.triggers.Remove (t.Key);
						if (a) {
							a.SetBool (t.Key, false);
						}
					}
				}
				if (a.triggers.Count == 0) {
					triggered.Remove (a);
				}
			}
		}

		internal override void CopyTo (Component copy, Func<object, object> remap)
		{
			Animator a = (Animator)copy;
			a.values = new Dictionary<string, float> (values);
			foreach (KeyValuePair<string, List<GameObject>> b in bound) {
				a.bound [b.Key] = b.Value.ConvertAll (go => (GameObject)remap (go));
			}
		}
	}

	public class AudioSource : Behaviour
	{
		/// <summary>Playing draws no sound; the source only notes that it was started.</summary>
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class SpriteRenderer : Component
	{
		public string sortingLayerName = "Default";

		internal override void CopyTo (Component copy, Func<object, object> remap)
		{
			((SpriteRenderer)copy).sortingLayerName = sortingLayerName;
		}
	}

	/// <summary>Saved settings, kept in a file that the host names (in memory only until it does).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		static string file;

		/// <summary>Host: the file that keeps the settings; what it holds is read at once.</summary>
		public static string FilePath {
			get { return file; }
			set {
				file = value;
				ints = new Dictionary<string, int> ();
				if (file != null && File.Exists (file)) {
					foreach (string line in File.ReadAllLines (file)) {
						int tab = line.LastIndexOf ('\t');
						if (tab > 0) {
							ints [line.Substring (0, tab)] = int.Parse (line.Substring (tab + 1));
						}
					}
				}
			}
		}

		public static bool HasKey (string key)
		{
			return ints.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			int v;
			return ints.TryGetValue (key, out v) ? v : 0;
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
			if (file != null) {
				List<string> lines = new List<string> ();
				foreach (KeyValuePair<string, int> kv in ints) {
					lines.Add (kv.Key + "\t" + kv.Value);
				}
				File.WriteAllLines (file, lines);
			}
		}
	}

	/// <summary>The assets that the game loads by name, as the engine's Resources folder holds them;
	/// the host puts them in.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		/// <summary>Host: keeps the asset under this name.</summary>
		public static void Add (string path, Object asset)
		{
			assets [path] = asset;
		}

		internal static void Clear ()
		{
			assets.Clear ();
		}

		public static Object Load (string path)
		{
			Object asset;
			return assets.TryGetValue (path, out asset) ? asset : null;
		}
	}

	public static class Application
	{
		/// <summary>The addresses asked for; nothing is opened.</summary>
		public static readonly List<string> OpenedURLs = new List<string> ();

		public static void OpenURL (string url)
		{
			OpenedURLs.Add (url);
			Console.WriteLine ("open URL: " + url);
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum RPCMode
	{
		Server,
		Others,
		OthersBuffered,
		All,
		AllBuffered
	}

	/// <summary>The mark on the methods that the old networking view's remote calls may reach.</summary>
	[AttributeUsage (AttributeTargets.Method)]
	public class RPC : Attribute
	{
	}

	/// <summary>The old networking view. With no network, this player owns it and an RPC runs at once
	/// on this object's [RPC] methods of that name.</summary>
	public class NetworkView : Behaviour
	{
		public bool isMine = true;

		public void RPC (string name, RPCMode mode, params object[] args)
		{
			Host.SendMarked (gameObject, typeof(UnityEngine.RPC), name, args);
		}
	}

	public static class Social
	{
		public static SocialPlatforms.ILocalUser localUser { get; } = new SocialPlatforms.LocalUser ();
	}

	public class GUIStyle
	{
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle ();
		public GUIStyle[] customStyles = { new GUIStyle () };
	}

	public sealed class GUILayoutOption
	{
	}

	/// <summary>Drawing draws nothing: labels are kept in Host.Labels and buttons in Host.Buttons, and
	/// a button answers true once for a label that the host clicked.</summary>
	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin ();

		public static bool Button (Rect position, string text)
		{
			return Host.Button (text);
		}

		public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			return scrollPosition;
		}

		public static void EndScrollView ()
		{
		}
	}

	public static class GUILayout
	{
		public static void BeginArea (Rect screenRect, GUIStyle style)
		{
		}

		public static void EndArea ()
		{
		}

		public static void Label (string text, params GUILayoutOption[] options)
		{
			Host.Labels.Add (text);
		}

		public static void Label (string text, GUIStyle style, params GUILayoutOption[] options)
		{
			Host.Labels.Add (text);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate (Action<bool> callback);
	}

	/// <summary>A sign-in stand-in: there is no platform to sign in to, so it answers that nobody
	/// signed in.</summary>
	class LocalUser : ILocalUser
	{
		public void Authenticate (Action<bool> callback)
		{
			callback (false);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";

		internal override void CopyTo (Component copy, Func<object, object> remap)
		{
			((Text)copy).text = text;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Host: loads the named scene.</summary>
		public static Action<string> Loader;

		public static void LoadScene (string sceneName)
		{
			if (Loader != null) {
				Loader (sceneName);
			}
		}
	}
}

// Namespaces that the scripts only name in a using.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
	}
}

namespace UnityEngine.Networking
{
	public class UnityWebRequest
	{
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent
	{
	}
}
