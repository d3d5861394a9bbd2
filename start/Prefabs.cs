using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The prefabs that the game's scenes hold, built from what each class reads: a fighter gets a
/// body, a box collider, sound, an animator, its ground probe and sight line, plain inspector
/// values, blank placeholders for its effect objects, and a hit box per attack that its animator
/// shows while the attack runs. A panel gets its pad Chan with the buttons and the skill buttons.
/// </summary>
public static class Prefabs
{
	public const int Ground = 8, PlayerSide = 9, PlayerHits = 10, EnemySide = 11, EnemyHits = 12;

	/// <summary>The animator parameter of each attack and the tag of the hit box it shows.</summary>
	static readonly string[,] hits = { { "att", "danh" }, { "skil1", "da" }, { "skil2", "cau" }, { "skil3", "bay" } };

	/// <summary>Inspector values that the classes read and never set themselves.</summary>
	static readonly Dictionary<string, float> values = new Dictionary<string, float> {
		{ "speed", 10 }, { "jumpHigh", 12 }, { "MaxAttTimer", 0.5f }, { "hu1", 2 }, { "hu2", 2 }, { "hu", 1.5f },
		{ "max1", 6 }, { "max2", 9 }, { "max3", 15 }, { "MauMax", 100 }, { "maumax", 20 },
		{ "ScaleX", 4.4f }, { "ScaleY", 4.4f }, { "diee", 30 },
	};

	/// <summary>Object fields that the classes fill in themselves.</summary>
	static readonly HashSet<string> found = new HashSet<string> { "plaa", "MMa" };

	/// <summary>Object fields that hold an effect to copy, not a part of the fighter.</summary>
	static readonly HashSet<string> effects = new HashSet<string> { "Datt", "vong" };

	/// <summary>The size that each fighter gives itself when it turns, by its number (4.4 where not
	/// listed); its computer and online classes share it.</summary>
	static readonly Dictionary<int, float> scales = new Dictionary<int, float> {
		{ 6, 4 }, { 28, 4.2f }, { 40, 4.2f }, { 10, 3.5f }, { 15, 3.5f }, { 18, 3.5f }, { 25, 3.5f },
		{ 26, 3.5f }, { 30, 3.5f }, { 9, 3 }, { 13, 3 }, { 22, 3 }, { 24, 3 },
	};

	/// <summary>Keeps each side's hit boxes off its own side, as the game's collision matrix does.</summary>
	public static void Layers ()
	{
		foreach (int layer in new[] { PlayerHits, EnemyHits }) {
			Physics2D.IgnoreLayerCollision (layer, PlayerHits);
			Physics2D.IgnoreLayerCollision (layer, EnemyHits);
			Physics2D.IgnoreLayerCollision (layer, Ground);
			Physics2D.IgnoreLayerCollision (layer, 0);
		}
		Physics2D.IgnoreLayerCollision (PlayerHits, PlayerSide);
		Physics2D.IgnoreLayerCollision (EnemyHits, EnemySide);
	}

	/// <summary>A fighter of the given class, on the player's side (tag "pla") or the other; number
	/// is its number in start/Fighters.cs, 0 for a mob.</summary>
	public static GameObject Fighter (Type type, bool playerSide, int number)
	{
		GameObject root = Host.Prefab (new GameObject (type.Name));
		root.tag = playerSide ? "pla" : "ene";
		root.layer = playerSide ? PlayerSide : EnemySide;
		float scale;
		if (!scales.TryGetValue (number, out scale)) {
			scale = 4.4f;
		}
		root.transform.localScale = new Vector3 (scale, scale, 1);
		root.AddComponent<Rigidbody2D> ().gravityScale = 3;
		root.AddComponent<BoxCollider2D> ().size = new Vector2 (0.25f, 0.35f);
		root.AddComponent<SpriteRenderer> ();
		root.AddComponent<AudioSource> ();
		root.AddComponent<Animator> ();
		Component script = root.AddComponent (type);
		for (int i = 0; i < hits.GetLength (0); i++) {
			HitBox (root, hits [i, 0], hits [i, 1]);
		}
		Fill (script, root, playerSide);
		return root;
	}

	/// <summary>A hit box with that tag, which the animator shows while the parameter is true.</summary>
	public static void HitBox (GameObject fighter, string parameter, string tag)
	{
		GameObject hit = Child (fighter, "hit " + parameter + " " + tag, 0.2f, 0);
		hit.tag = tag;
		hit.layer = fighter.layer == PlayerSide ? PlayerHits : EnemyHits;
		BoxCollider2D box = hit.AddComponent<BoxCollider2D> ();
		box.isTrigger = true;
		box.size = new Vector2 (0.25f, 0.3f);
		hit.AddComponent<SpriteRenderer> ();
		fighter.GetComponent<Animator> ().Bind (parameter, hit);
	}

	/// <summary>Gives a fighter a launcher that its skill 1 shows: phongLua, which fires a shot each
	/// time it comes on. The shot (LenDan, DanRoi) flies up with a random sideways speed, turns along
	/// its path, falls and is removed after its time.</summary>
	public static void Launcher (GameObject fighter)
	{
		GameObject shot = Host.Prefab (new GameObject ("shot"));
		shot.AddComponent<Rigidbody2D> ();
		LenDan launch = shot.AddComponent<LenDan> ();
		launch.jump = 8;
		launch.de = 0.1f;
		launch.die = 2;
		launch.a = 2;
		launch.b = 3;
		shot.AddComponent<DanRoi> ();
		GameObject launcher = Child (fighter, "launcher", 0.2f, 0.1f);
		launcher.SetActive (false);
		phongLua fire = launcher.AddComponent<phongLua> ();
		fire.skil1 = shot;
		fire.ban = launcher.transform;
		fighter.GetComponent<Animator> ().Bind ("skil1", launcher);
	}

	/// <summary>Sets the inspector fields that the class reads: values, masks, probes and placeholders.</summary>
	public static void Fill (Component script, GameObject root, bool playerSide)
	{
		foreach (FieldInfo f in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			object value = f.GetValue (script);
			float v;
			if (f.FieldType == typeof(float) && (float)value == 0 && values.TryGetValue (f.Name, out v)) {
				f.SetValue (script, v);
			} else if (f.FieldType == typeof(LayerMask)) {
				f.SetValue (script, (LayerMask)(1 << (f.Name == "las" ? Ground : playerSide ? EnemySide : PlayerSide)));
			} else if (f.FieldType == typeof(Transform) && value == null) {
				GameObject probe = f.Name == "ce" ? Child (root, "ce", 0, -0.18f) : Child (root, f.Name, f.Name == "stat" || f.Name == "sta" ? 0 : 0.3f, 0);
				if (f.Name == "ce") {
					probe.AddComponent<AudioSource> ();
				}
				f.SetValue (script, probe.transform);
			} else if (f.FieldType == typeof(GameObject) && effects.Contains (f.Name)) {
				f.SetValue (script, Host.Prefab (new GameObject (f.Name)));
			} else if (f.FieldType == typeof(GameObject) && value == null && !found.Contains (f.Name)) {
				GameObject placeholder = Child (root, f.Name, 0.2f, 0);
				placeholder.SetActive (false);
				f.SetValue (script, placeholder);
			}
		}
	}

	/// <summary>The panel of the given class: the pad Chan with its buttons, and the skill buttons.</summary>
	public static GameObject Panel (Type type)
	{
		GameObject root = Host.Prefab (new GameObject (type.Name));
		Component panel = root.AddComponent (type);
		GameObject pad = Child (root, "Chan", 0, 0);
		foreach (string name in new[] { "left", "right", "stop", "jump", "attack", "charge" }) {
			Child (pad, name, 0, 0);
		}
		foreach (string name in new[] { "b1", "b2", "b3" }) {
			Child (root, name, 0, 0);
		}
		foreach (FieldInfo f in type.GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			if (f.FieldType == typeof(GameObject)) {
				Transform t = Find (root.transform, f.Name);
				if (t != null) {
					f.SetValue (panel, t.gameObject);
				}
			}
		}
		return root;
	}

	/// <summary>The panels' buttons: the command that presses it, its object, and the panel's method.</summary>
	public static readonly Dictionary<string, string[]> Buttons = new Dictionary<string, string[]> {
		{ "left", new[] { "left", "cLeft" } },
		{ "right", new[] { "right", "cRight" } },
		{ "stop", new[] { "stop", "cThoi" } },
		{ "jump", new[] { "jump", "dJumpp" } },
		{ "attack", new[] { "attack", "eAttackkkk" } },
		{ "charge", new[] { "charge", "fHoi" } },
		{ "release", new[] { "charge", "gThoiHoi" } },
		{ "skill1", new[] { "b1", "hSkill1" } },
		{ "skill2", new[] { "b2", "iSkill2" } },
		{ "skill3", new[] { "b3", "kSkill3" } },
	};

	public static GameObject Child (GameObject parent, string name, float x, float y)
	{
		GameObject go = new GameObject (name);
		go.layer = parent.layer;
		go.transform.SetParent (parent.transform);
		go.transform.localPosition = new Vector3 (x, y, 0);
		return go;
	}

	public static Transform Find (Transform root, string name)
	{
		if (root.gameObject.name == name) {
			return root;
		}
		for (int i = 0; i < root.childCount; i++) {
			Transform t = Find (root.GetChild (i), name);
			if (t != null) {
				return t;
			}
		}
		return null;
	}
}
