/*
 * Holds the game's hero roster and shared stat limits as a scene singleton that persists across
 * scene loads. Awake publishes the instance through Instance, and Start keeps its GameObject alive
 * when a new scene loads.
 */
using UnityEngine;

public class TheHeroManager : MonoBehaviour 
{
    public static TheHeroManager Instance;
    public int[] arrPriveUpgrade;
	public int m_iNumOfHeroToChoosed;
    public System.Collections.Generic.List<TheHeroManager.INFOR_HERO> LIST_HERO_IN_GAME;
	public int m_iMaxLevel = 20;
	public float m_iMaxDistance = 2F;
	public float m_fMinTimeReload = 0.2F;
	public int m_iMaxDamageBow = 50;
	public float m_iMaxTimelife = 60.0F;
	public enum HERO
	{
		Hero_GunMan = 0,
		Hero_Magic= 1,
		Hero_StoneMan = 2,
		Hero_Arrow = 3
		
	}
	/// <summary>
	/// Serializable so LIST_HERO_IN_GAME entries can be edited in the Inspector. Each entry pairs a
	/// current-value field (eHero_*) with an m_iUnitUpgrate_* field for the same four stats.
	/// Reading an entry from the list yields a copy of the struct.
	/// </summary>
	[System.Serializable]
	public struct INFOR_HERO
	{
		public string Hero_Name;
		public string Hero_Content;
		public TheHeroManager.HERO eHero;
		public AudioClip auHeroInit;
		public AudioClip auHeroDie;
		public AudioClip auHeroAttack;
		public float m_iUnitUpgrate_Distance;
		public float m_iUnitUpgrate_TimeReload;
		public int m_iUnitUpgrate_DamageBow;
		public float m_iUnitUpgrate_Timelife;
		public float eHero_Distance;
		public float eHero_TimeReload;
		public int eHero_Damege_Bow;
		public float eHero_TimeLife;
		public int eLevel;
		public GameObject HeroPrefab;
		public bool bUnlocked;
		public Sprite SpriIcon;
		public Sprite SpriBody;
		public float fDollarPriceUnlock;
		public int iPriceUpgrade;
	}
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // If a later scene contains another TheHeroManager, its Awake overwrites Instance, and
        // both objects then exist together.
        DontDestroyOnLoad(gameObject);
    }
	
	
}
