/*
 * Plain data class with public fields and no methods, holding player progress. It stores gems,
 * music and sound toggles, six upgrade fields for each of four heroes, four consumable skill
 * counts, a name, a balancing value and nine lists of integers.
 */
using UnityEngine;
using System.Collections.Generic;

public class TheStogeData 
{
	/// <summary>
	/// Gem balance; it starts at 0 in a new instance.
	/// </summary>
	public int USER_GEM;

	public bool MUSIC_ON;
	public bool SOUND_ON;

	// MAGIC TOWER //
	public float HERO_MAGIC_DISTANCE_LEVEL;
	/// <summary>
	/// Each hero block repeats the same six fields: distance, reload time and timelife as floats, a
	/// BOW level as an int, an unlock flag and a level, all zero or false by default.
	/// </summary>
	public float HERO_MAGIC_TIME_RELOAD_LEVEL;
	public int HERO_MAGIC_BOW_LEVEL;
	public float HERO_MAGIC_TIMELIFE_LEVEL;
	public bool HERO_MAGIC_WAS_UNLOCKED;
	public int HERO_MAGIC_LEVEL;
	// ==== //

	// GUNMAN TOWER //
	public float HERO_GUNMAN_DISTANCE_LEVEL;
	public float HERO_GUNMAN_TIME_RELOAD_LEVEL;
	public int HERO_GUNMAN_BOW_LEVEL;
	public float HERO_GUNMAN_TIMELIFE_LEVEL;
	public bool HERO_GUNMAN_WAS_UNLOCKED;
	public int HERO_GUNMAN_LEVEL;
	// ==== //

	// VIKING SOLDIER // 
	public float HERO_VIKING_DISTANCE_LEVEL;
	public float HERO_VIKING_TIME_RELOAD_LEVEL;
	public int HERO_VIKING_BOW_LEVEL;
	public float HERO_VIKING_TIMELIFE_LEVEL;
	public bool HERO_VIKING_WAS_UNLOCKED;
	public int HERO_VIKING_LEVEL;
	// ==== //

	// BOW TOWER //
	public float HERO_BOW_DISTANCE_LEVEL;
	public float HERO_BOW_TIME_RELOAD_LEVEL;
	public int HERO_BOW_BOW_LEVEL;
	public float HERO_BOW_TIMELIFE_LEVEL;
	public bool HERO_BOW_WAS_UNLOCKED;

	public int HERO_BOW_LEVEL;
	// ==== //

	public int NUM_FREEZE;
	/// <summary>
	/// Consumable skill counts, starting at zero like NUM_FREEZE.
	/// </summary>
	public int NUM_BOOM;
	public int NUM_UPGRADE;
	public int NUM_THUNDER;

	/// <summary>
	/// Default name until a caller assigns another.
	/// </summary>
	public string NAME = "PLAYER";

	// LEVEL BALACING //
	public int HESO_BALACING;

	/// <summary>
	/// Three lists per region (grass, snow, river), created empty so Count and Add work without a
	/// null check.
	/// </summary>
	public List<int> LIST_WOLRD_GRASS_1 = new List<int>();
	public List<int> LIST_WOLRD_GRASS_2 = new List<int>();
	public List<int> LIST_WOLRD_GRASS_3 = new List<int>();

	public List<int> LIST_WOLRD_SNOW_1 = new List<int>();
	public List<int> LIST_WOLRD_SNOW_2 = new List<int>();
	public List<int> LIST_WOLRD_SNOW_3 = new List<int>();

	public List<int> LIST_WOLRD_RIVER_1 = new List<int>();
	public List<int> LIST_WOLRD_RIVER_2 = new List<int>();
	public List<int> LIST_WOLRD_RIVER_3 = new List<int>();
}
