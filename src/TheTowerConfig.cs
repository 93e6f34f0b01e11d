/*
 * Singleton that survives scene loads and holds tower definitions set in the inspector: name,
 * health, type, level, prefab, unlock flag, prices, shot delay and damage arrays, and text. Awake
 * sets Instance on each copy, so the last copy to wake overwrites it.
 */
using UnityEngine;
using System.Collections.Generic;

// TOWER CONFIG FOR ALL STUFF //
public class TheTowerConfig : MonoBehaviour 
{
	[System.Serializable]
	public struct TOWER_CONFIG
	{
		public string 		TowerName;
		public int 			TowerBlood;
		public TOWER_TYPE 	TowerType;
		public TOWER_LEVEL 	TowerLevel;
		public GameObject 	TowerPrefab;

		public bool 		bUnlocked;

		public int 			iPriceCoin;
		public int 			iPriceUpgrade;
		public int 			iPriceSell;

		public float[] 		List_TimeDelayShot;
		public int[]		List_Dame;
		public string 		stContent;
	}

	public List<TOWER_CONFIG> LIST_TOWER_IN_GAME = new List <TOWER_CONFIG>();

	public enum TOWER_LEVEL
	{
		Level_1,
		Level_2,
		Level_3,
		Level_4,
		Level_5,
		Level_6,
		Level_7
	}

	public enum TOWER_TYPE
	{
		Magic,
		Bow,
		Coin,
		/// <summary>
		/// Unity stores serialized enum fields as integers, so inserting or reordering members
		/// shifts saved values.
		/// </summary>
		Store,// = 3
		Fire,
		Soldier
	}

	public Sprite[] m_arrSpriteLevelTower;

	public static TheTowerConfig Instance;
	private void Awake ()
	{
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}
}
