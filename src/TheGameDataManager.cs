using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Persistent shop and world data: the game's showing name, gem prices of the skills and the free
/// video, the gem packs, the coin packs and the state of each world.
/// </summary>
public class TheGameDataManager : MonoBehaviour 
{
	public static TheGameDataManager Instance;

	public string SHOWING_NAME;

	public int GEM_FREE_REWARDED_VIDEO;

	public int GEM_SKILL_SUPPORT_FREEZE;
	public int GEM_SKILL_SUPPORT_EXPLOSION;
	public int GEM_SKILL_SUPPORT_UPGRADE;
	public int GEM_SKILL_SUPPORT_THUNDER;

	public enum DATA_STATUS
	{
		Ready,
		CommingSoon
	}

	[System.Serializable]
	public struct IAP_GEM_CONFIG
	{
		public int iGem;
		public float fDollarPrice;
	}

	[System.Serializable]
	public struct SHOP_COIN
	{
		public int iAddCoin;
		public int iGemPrice;
	}

	[System.Serializable]
	public struct DATA_WORLD
	{
		public string NameWorld;
		public Sprite m_SpriteIconMap;
		public ThePlayerManager.MY_WORLD eWorld;
		public DATA_STATUS eDataStatus;
	}

	// Gem packs in ascending order, one for each button of the gem shop.
	public List<IAP_GEM_CONFIG> LIST_IAP_GEM_CONFIG;
	public List<SHOP_COIN> LIST_SHOP_COIN;
	public List<DATA_WORLD> LIST_DATA_STATUS;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
