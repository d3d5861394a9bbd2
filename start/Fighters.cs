/*
 * Maps a fighter number from 1 to Count, plus a role, to a script class looked up by name. Single,
 * Opponent, Ally, Host and Joiner each read one column of the table through Find. The panel
 * methods build the class name from the number instead.
 */
using System;
using UnityEngine;

/// <summary>The fighters by number. The panels are named from the
/// number: ControlN for the single-player fighter, CtrN and CtrN_N for the online pair.</summary>
public static class Fighters
{
	// single-player fighter, computer opponent, computer ally, online host, online joiner
	static readonly string[,] table = {
		{ "Erenn", "ErennE", "ErennP", "ErenH", "ErenJ" }, // 1
		{ "Ichigoo", "IchigooE", "IchigooP", "IchigoH", "IchigoJ" }, // 2
		{ null, null, null, "VegetaH", "VegetaJ" }, // 3
		{ "Erzaa", "ErzaaE", "ErzaaP", "ErzaH", "ErzaJ" }, // 4
		{ "Kenshiro", "KenshiroE", "KenshiroP", "KenshiH", "KenshiJ" }, // 5
		{ "OnePunch", "OnePunchE", "OnePunchP", "SaitamaH", "SaitamaJ" }, // 6
		{ "Yusuk", "YusukeEE", "YusukePP", "YusukeH", "YusukeJ" }, // 7
		{ "Jotaro", "JotaroEE", "JotaroPP", "JojoH", "JojoJ" }, // 8
		{ "Sasukee", "SasukeeE", null, "SasukeH", "SasukeJ" }, // 9
		{ "Acee", null, null, "AceH", "AceJ" }, // 10
		{ "Gokuu", "GokuuE", "GokuuP", "GokuH", "GokuJ" }, // 11
		{ "Inuyaa", "InuyaaE", "InuyaaP", "InuyaH", "InuyaJ" }, // 12
		{ "Madaraa", "MadaraaE", "MadaraaP", "MadaraH", "MadaraJ" }, // 13
		{ "Natsuu", "NatsuuE", "NatsuuP", "NatsuH", "NatsuJ" }, // 14
		{ "Kizaruu", null, null, "KizaruOn", "KizaruOnE" }, // 15
		{ "Dioo", "DiooE", "DiooP", "DioH", "DioJ" }, // 16
		{ "Freeze", "FreezeE", null, "FriezaH", "FriezaJ" }, // 17
		{ null, null, null, "WhiteOn", "WhiteOnE" }, // 18
		{ "Ikakku", "IkakkuE", "IkakkuP", "IkakuH", "IkakuJ" }, // 19
		{ "Grayy", "GrayyE", "GrayyP", "GrayH", "GrayJ" }, // 20
		{ "Buuu", "BuuuE", "BuuuP", "BuuH", "BuuJ" }, // 21
		{ "Hashi", "HashiE", "HashiP", "HashiH", "HashiJ" }, // 22
		{ "YughiO", null, null, "YughiH", "YughiJ" }, // 23
		{ "Narutoo", "NarutooE", null, "NarutoH", "NarutoJ" }, // 24
		{ "Sakazuki", null, null, "AkainuOn", "AkainuOnE" }, // 25
		{ "Lufy", null, null, "LuffyOn", "LuffyOnE" }, // 26
		{ "Laxxus", "LaxxusE", "LaxxusP", "LaxusH", "LaxusJ" }, // 27
		{ "Renjii", null, null, "RenjiH", "RenjiJ" }, // 28
		{ "Yooh", "YoohE", null, "YohH", "YohJ" }, // 29
		{ "Aokijii", null, "AokijiiP", "AokijiH", "AokijiJ" }, // 30
		{ "Pegas", null, null, "PegaH", "PegaJ" }, // 31
		{ "Kenshins", "KenshinsE", null, "KenshinH", "KenshinJ" }, // 32
		{ null, null, null, "KiritoH", "KiritoJ" }, // 33
		{ "Izukku", "IzukkuE", "IzukkuP", "IzukuH", "IzukuJ" }, // 34
		{ "Korro", null, null, "KoroH", "KoroJ" }, // 35
		{ "Tsunaa", "TsunaaE", "TsunaaP", null, null }, // 36
		{ "Gintokii", null, null, null, null }, // 37
		{ "Gonn", "GonnE", "GonnP", null, null }, // 38
		{ "Katsukii", null, null, null, null }, // 39
		{ "Kanekii", null, null, null, null }, // 40
	};

	/// <summary>
	/// Must match the table's row count, since Find checks n against it before reading table [n -
	/// 1, column].
	/// </summary>
	public const int Count = 40;

	public static Type Single (int n) { return Find (n, 0); }
	/// <summary>
	/// For example, Opponent (10) reads the null cell in row 10 and gives null, with no lookup.
	/// </summary>
	public static Type Opponent (int n) { return Find (n, 1); }
	public static Type Ally (int n) { return Find (n, 2); }
	public static Type Host (int n) { return Find (n, 3); }
	public static Type Joiner (int n) { return Find (n, 4); }
	/// <summary>
	/// Panel (3) looks for "Control3", HostPanel (3) for "Ctr3" and JoinerPanel (3) for "Ctr3_3".
	/// They skip the range check and the table, so any number is tried and null means no class has
	/// that name.
	/// </summary>
	public static Type Panel (int n) { return Type ("Control" + n); }
	public static Type HostPanel (int n) { return Type ("Ctr" + n); }
	public static Type JoinerPanel (int n) { return Type ("Ctr" + n + "_" + n); }

	static Type Find (int n, int column)
	{
		// The range check comes first so that n - 1 stays inside the table: n = 0 or 41 gives null
		// rather than an index error. A null cell also gives null.
		return n >= 1 && n <= Count && table [n - 1, column] != null ? Type (table [n - 1, column]) : null;
	}

	/// <summary>A class of the game's scripts by its name, or null.</summary>
	public static Type Type (string name)
	{
		// Only the assembly that holds Goldd is searched, by full name, so a class outside it or
		// in a namespace is not found and the result is null.
		return typeof(Goldd).Assembly.GetType (name);
	}
}
