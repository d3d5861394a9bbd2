using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The single-player fight: a ground and walls, the team health bar, Sum, FightWanted with every
/// fighter, computer ally and panel as prefabs, and a camera that follows the fighter. The saved
/// choice comes from the command line (--pla1=N, allies --pla11=N and --pla111=N, numbered as in
/// start/Fighters.cs), since the choosing screen is not in the source. Presses go to the panel's
/// buttons.
/// </summary>
public class FightScene : Scene
{
	public FightWanted Fight;
	public HealthPla Health;
	public GameObject Camera;

	public override void Build ()
	{
		Ground ();
		SaveChoice ("pla1", "pla11", "pla111");
		Health = Bar<HealthPla> ("HealthPla", Option ("health", 100));
		Fight = Obj ("FightWanted").AddComponent<FightWanted> ();
		Fight.Sum = Obj ("Sum").transform;
		Fight.Sum.position = new Vector3 (0, -2, 0);
		Fight.play = new GameObject[Fighters.Count];
		Fight.playy = new GameObject[Fighters.Count];
		Fight.Contr = new GameObject[Fighters.Count];
		for (int n = 1; n <= Fighters.Count; n++) {
			if (Fighters.Single (n) != null) {
				Fight.play [n - 1] = Prefabs.Fighter (Fighters.Single (n), true, n);
				Prefabs.Launcher (Fight.play [n - 1]);
				Fight.Contr [n - 1] = Prefabs.Panel (Fighters.Panel (n));
			}
			if (Fighters.Ally (n) != null) {
				Fight.playy [n - 1] = Prefabs.Fighter (Fighters.Ally (n), true, n);
			}
		}
		Camera = Obj ("Main Camera");
		Camera.transform.position = new Vector3 (0, 0, -10);
		Camera.AddComponent<CameraMove> ();
	}

	/// <summary>A ground, walls tagged "wall" at either end, and the layers kept apart.</summary>
	public static void Ground ()
	{
		Prefabs.Layers ();
		GameObject ground = Obj ("Ground");
		ground.layer = Prefabs.Ground;
		ground.transform.position = new Vector3 (0, -5.5f, 0);
		ground.AddComponent<BoxCollider2D> ().size = new Vector2 (90, 2);
		ground.AddComponent<SpriteRenderer> ();
		foreach (float x in new[] { -40f, 40f }) {
			GameObject wall = Obj ("wall");
			wall.tag = "wall";
			wall.transform.position = new Vector3 (x, 10, 0);
			wall.AddComponent<BoxCollider2D> ().size = new Vector2 (2, 40);
			wall.AddComponent<SpriteRenderer> ();
		}
	}

	/// <summary>A team health bar with its network view, full at the given health.</summary>
	protected static T Bar<T> (string name, float full) where T : MonoBehaviour
	{
		GameObject bar = Obj (name);
		bar.AddComponent<NetworkView> ();
		T health = bar.AddComponent<T> ();
		typeof(T).GetField ("mauMax").SetValue (health, full);
		return health;
	}

	/// <summary>The fighter and its panel come 0.2 s and 2.2 s after the start.</summary>
	public override void Settle ()
	{
		Host.Run (2.5f);
	}

	/// <summary>The live panel of the chosen fighter, or null before it comes.</summary>
	public MonoBehaviour Panel ()
	{
		Type type = Fighters.Panel (PlayerPrefs.GetInt ("pla1"));
		return type == null ? null : (MonoBehaviour)UnityEngine.Object.FindObjectOfType (type);
	}

	public override bool Press (string button, string value)
	{
		if (!Prefabs.Buttons.ContainsKey (button)) {
			return false;
		}
		PressPanel (Panel (), button);
		return true;
	}

	/// <summary>A press on a button of the panel runs one frame; a hidden button does nothing.</summary>
	public static void PressPanel (MonoBehaviour panel, string button)
	{
		string[] target = Prefabs.Buttons [button];
		Transform t = panel == null ? null : Prefabs.Find (panel.transform, target [0]);
		if (t == null || !t.gameObject.activeInHierarchy) {
			Console.WriteLine ("the " + target [0] + " button is not shown");
		} else {
			Host.Send (panel, target [1]);
		}
		Host.Frame ();
	}

	public override void Print ()
	{
		Console.WriteLine ("time " + Time.timeSinceLevelLoad.ToString ("F2", CultureInfo.InvariantCulture));
		PrintSide ("pla");
		Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "  health of the player's side {0:F1} (bar {1:F2})", HealthPla.Mau, Health.transform.localScale.x));
		PrintPanel (Panel ());
		foreach (LenDan shot in UnityEngine.Object.FindObjectsOfType<LenDan> ()) {
			Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "  shot at {0} moving {1} turned {2:F0} degrees", (Vector2)shot.transform.position, shot.GetComponent<Rigidbody2D> ().velocity, shot.transform.rotation.eulerAngles.z));
		}
		Console.WriteLine ("  camera at " + (Vector2)Camera.transform.position);
	}

	/// <summary>A panel, if there is one: its fighter's timers and the pad and skill buttons it shows.</summary>
	public static void PrintPanel (MonoBehaviour panel)
	{
		if (panel == null) {
			return;
		}
		object player = panel.GetType ().GetField ("player").GetValue (panel);
		List<string> shown = new List<string> ();
		foreach (string name in new[] { "Chan", "b1", "b2", "b3" }) {
			if (Prefabs.Find (panel.transform, name).gameObject.activeSelf) {
				shown.Add (name);
			}
		}
		Console.WriteLine ("  panel " + panel.name + ": " + (player == null ? "" : Timers (player) + "; ") + "shows " + string.Join (" ", shown));
	}

	/// <summary>Each fighter with that tag.</summary>
	protected static void PrintSide (string tag)
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag (tag)) {
			Console.WriteLine ("  " + Describe (go));
		}
	}

	/// <summary>A fighter's class, place, facing and the state flags that are on.</summary>
	public static string Describe (GameObject fighter)
	{
		List<string> flags = new List<string> ();
		MonoBehaviour script = FighterScript (fighter);
		foreach (FieldInfo f in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			if (f.FieldType == typeof(bool) && (bool)f.GetValue (script)) {
				flags.Add (f.Name);
			}
		}
		return fighter.name + " at " + (Vector2)fighter.transform.position + (fighter.transform.localScale.x < 0 ? " facing left" : " facing right") + ": " + string.Join (" ", flags);
	}

	/// <summary>The game's script on a fighter or panel object, the class its name names.</summary>
	public static MonoBehaviour FighterScript (GameObject fighter)
	{
		return (MonoBehaviour)fighter.GetComponent (Fighters.Type (fighter.name.Replace ("(Clone)", "")));
	}

	/// <summary>t1..t3 against max1..max3.</summary>
	static string Timers (object fighter)
	{
		List<string> parts = new List<string> ();
		for (int i = 1; i <= 3; i++) {
			float t = (float)fighter.GetType ().GetField ("t" + i).GetValue (fighter);
			float max = (float)fighter.GetType ().GetField ("max" + i).GetValue (fighter);
			parts.Add (string.Format (CultureInfo.InvariantCulture, "t{0} {1:F2}/{2:F0}", i, t, max));
		}
		return string.Join (" ", parts);
	}
}
