/*
 * Keeps the player's progress in one XML file. SAVE_DATA gathers gems, skill counts, audio
 * switches, name, difficulty, the four heroes' stats and the star lists into a TheStogeData record
 * and serializes it; LOAD_DATA does the reverse once at Start. CopyHero serves both directions, so
 * saving and loading share one field mapping for heroes. AddStar records a won battle in the list
 * ListOfStar picks from the player's current world and mini-level, then saves at once. ResetGame
 * deletes the file and preferences and reloads from the loading screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Persistent saving: loads the TheStogeData record at TheStringDefine.LINK_STOGE_DATA into the
/// managers at start and writes it back on SAVE_DATA. With no saved data the managers keep their
/// own values.
/// </summary>
public class ThePlayerSavingData : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake; other managers, such as the gem shop, reach SAVE_DATA through it.
	/// </summary>
	public static ThePlayerSavingData Instance;

	// PlayerPrefs key set to "yes" when the player asked never to see the rating prompt again.
	public const string LOCK_TICK = "LOCK_TICK";

	// Stars of mini-level 1, 2 and 3 of each world, indexed by level; an absent entry means never
	// won.
	public List<int> LIST_STAR_WORLD_GRASS_1 = new List<int>();
	public List<int> LIST_STAR_WORLD_GRASS_2 = new List<int>();
	public List<int> LIST_STAR_WORLD_GRASS_3 = new List<int>();

	public List<int> LIST_STAR_WORLD_SNOW_1 = new List<int>();
	public List<int> LIST_STAR_WORLD_SNOW_2 = new List<int>();
	public List<int> LIST_STAR_WORLD_SNOW_3 = new List<int>();

	public List<int> LIST_STAR_WORLD_RIVER_1 = new List<int>();
	public List<int> LIST_STAR_WORLD_RIVER_2 = new List<int>();
	public List<int> LIST_STAR_WORLD_RIVER_3 = new List<int>();

	void Awake()
	{
		Instance = this;
		// The object survives scene loads, so the star lists held here stay in memory from one
		// scene to the next.
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// Loads in Start, once every manager made with it has run its Awake.
	/// </summary>
	void Start()
	{
		LOAD_DATA();
	}

	/// <summary>
	/// Every call rebuilds the whole record from the managers and this component, so a change that
	/// should last must already be in them when this runs.
	/// </summary>
	public void SAVE_DATA()
	{
		TheStogeData pData = new TheStogeData();
		ThePlayerManager pPlayer = ThePlayerManager.Instance;

		pData.USER_GEM = pPlayer.iMyGem;
		// The record keeps an on flag while the audio managers report mute, hence the negation;
		// LOAD_DATA turns it back through TurnOn or TurnOff.
		pData.MUSIC_ON = !TheAudioManager.Mu_Instance.isMute();
		pData.SOUND_ON = !TheAudioManager.So_Instance.isMute();
		pData.NUM_FREEZE = pPlayer.iNumSkillFreeze;
		pData.NUM_BOOM = pPlayer.iNumSkillBoom;
		pData.NUM_UPGRADE = pPlayer.iNumSkillUpgrade;
		pData.NUM_THUNDER = pPlayer.iNumSkillThunder;
		pData.NAME = pPlayer.strNamePlayer;
		pData.HESO_BALACING = pPlayer.iPercentDifficut;

		// True makes CopyHero copy from the hero list into the record; LOAD_DATA makes the same
		// four calls with false, so a new hero field needs both sets of calls.
		CopyHero(TheHeroManager.HERO.Hero_Magic, true, ref pData.HERO_MAGIC_DISTANCE_LEVEL, ref pData.HERO_MAGIC_TIME_RELOAD_LEVEL,
		         ref pData.HERO_MAGIC_BOW_LEVEL, ref pData.HERO_MAGIC_TIMELIFE_LEVEL, ref pData.HERO_MAGIC_WAS_UNLOCKED, ref pData.HERO_MAGIC_LEVEL);
		CopyHero(TheHeroManager.HERO.Hero_GunMan, true, ref pData.HERO_GUNMAN_DISTANCE_LEVEL, ref pData.HERO_GUNMAN_TIME_RELOAD_LEVEL,
		         ref pData.HERO_GUNMAN_BOW_LEVEL, ref pData.HERO_GUNMAN_TIMELIFE_LEVEL, ref pData.HERO_GUNMAN_WAS_UNLOCKED, ref pData.HERO_GUNMAN_LEVEL);
		CopyHero(TheHeroManager.HERO.Hero_StoneMan, true, ref pData.HERO_VIKING_DISTANCE_LEVEL, ref pData.HERO_VIKING_TIME_RELOAD_LEVEL,
		         ref pData.HERO_VIKING_BOW_LEVEL, ref pData.HERO_VIKING_TIMELIFE_LEVEL, ref pData.HERO_VIKING_WAS_UNLOCKED, ref pData.HERO_VIKING_LEVEL);
		CopyHero(TheHeroManager.HERO.Hero_Arrow, true, ref pData.HERO_BOW_DISTANCE_LEVEL, ref pData.HERO_BOW_TIME_RELOAD_LEVEL,
		         ref pData.HERO_BOW_BOW_LEVEL, ref pData.HERO_BOW_TIMELIFE_LEVEL, ref pData.HERO_BOW_WAS_UNLOCKED, ref pData.HERO_BOW_LEVEL);

		// The record takes these same list objects, not copies, so the file holds exactly what
		// this component holds at this moment.
		pData.LIST_WOLRD_GRASS_1 = LIST_STAR_WORLD_GRASS_1;
		pData.LIST_WOLRD_GRASS_2 = LIST_STAR_WORLD_GRASS_2;
		pData.LIST_WOLRD_GRASS_3 = LIST_STAR_WORLD_GRASS_3;
		pData.LIST_WOLRD_SNOW_1 = LIST_STAR_WORLD_SNOW_1;
		pData.LIST_WOLRD_SNOW_2 = LIST_STAR_WORLD_SNOW_2;
		pData.LIST_WOLRD_SNOW_3 = LIST_STAR_WORLD_SNOW_3;
		pData.LIST_WOLRD_RIVER_1 = LIST_STAR_WORLD_RIVER_1;
		pData.LIST_WOLRD_RIVER_2 = LIST_STAR_WORLD_RIVER_2;
		pData.LIST_WOLRD_RIVER_3 = LIST_STAR_WORLD_RIVER_3;

		// File.Create empties an existing file first, so the previous save is replaced, not
		// merged.
		using (FileStream pFile = File.Create(TheStringDefine.LINK_STOGE_DATA))
		{
			new XmlSerializer(typeof(TheStogeData)).Serialize(pFile, pData);
		}
	}

	private void LOAD_DATA()
	{
		if (!File.Exists(TheStringDefine.LINK_STOGE_DATA))
		{
			return;
		}
		TheStogeData pData;
		using (FileStream pFile = File.OpenRead(TheStringDefine.LINK_STOGE_DATA))
		{
			// A file that is not a valid TheStogeData document makes Deserialize throw, and none
			// of the values below are applied.
			pData = (TheStogeData)new XmlSerializer(typeof(TheStogeData)).Deserialize(pFile);
		}
		ThePlayerManager pPlayer = ThePlayerManager.Instance;

		pPlayer.iMyGem = pData.USER_GEM;
		if (pData.MUSIC_ON) TheAudioManager.Mu_Instance.TurnOn(); else TheAudioManager.Mu_Instance.TurnOff();
		if (pData.SOUND_ON) TheAudioManager.So_Instance.TurnOn(); else TheAudioManager.So_Instance.TurnOff();
		pPlayer.iNumSkillFreeze = pData.NUM_FREEZE;
		pPlayer.iNumSkillBoom = pData.NUM_BOOM;
		pPlayer.iNumSkillUpgrade = pData.NUM_UPGRADE;
		pPlayer.iNumSkillThunder = pData.NUM_THUNDER;
		pPlayer.strNamePlayer = pData.NAME;
		pPlayer.iPercentDifficut = pData.HESO_BALACING;

		CopyHero(TheHeroManager.HERO.Hero_Magic, false, ref pData.HERO_MAGIC_DISTANCE_LEVEL, ref pData.HERO_MAGIC_TIME_RELOAD_LEVEL,
		         ref pData.HERO_MAGIC_BOW_LEVEL, ref pData.HERO_MAGIC_TIMELIFE_LEVEL, ref pData.HERO_MAGIC_WAS_UNLOCKED, ref pData.HERO_MAGIC_LEVEL);
		CopyHero(TheHeroManager.HERO.Hero_GunMan, false, ref pData.HERO_GUNMAN_DISTANCE_LEVEL, ref pData.HERO_GUNMAN_TIME_RELOAD_LEVEL,
		         ref pData.HERO_GUNMAN_BOW_LEVEL, ref pData.HERO_GUNMAN_TIMELIFE_LEVEL, ref pData.HERO_GUNMAN_WAS_UNLOCKED, ref pData.HERO_GUNMAN_LEVEL);
		CopyHero(TheHeroManager.HERO.Hero_StoneMan, false, ref pData.HERO_VIKING_DISTANCE_LEVEL, ref pData.HERO_VIKING_TIME_RELOAD_LEVEL,
		         ref pData.HERO_VIKING_BOW_LEVEL, ref pData.HERO_VIKING_TIMELIFE_LEVEL, ref pData.HERO_VIKING_WAS_UNLOCKED, ref pData.HERO_VIKING_LEVEL);
		CopyHero(TheHeroManager.HERO.Hero_Arrow, false, ref pData.HERO_BOW_DISTANCE_LEVEL, ref pData.HERO_BOW_TIME_RELOAD_LEVEL,
		         ref pData.HERO_BOW_BOW_LEVEL, ref pData.HERO_BOW_TIMELIFE_LEVEL, ref pData.HERO_BOW_WAS_UNLOCKED, ref pData.HERO_BOW_LEVEL);

		// The lists are replaced by the loaded ones, so a reference to an old list taken before
		// Start no longer sees later changes.
		LIST_STAR_WORLD_GRASS_1 = pData.LIST_WOLRD_GRASS_1;
		LIST_STAR_WORLD_GRASS_2 = pData.LIST_WOLRD_GRASS_2;
		LIST_STAR_WORLD_GRASS_3 = pData.LIST_WOLRD_GRASS_3;
		LIST_STAR_WORLD_SNOW_1 = pData.LIST_WOLRD_SNOW_1;
		LIST_STAR_WORLD_SNOW_2 = pData.LIST_WOLRD_SNOW_2;
		LIST_STAR_WORLD_SNOW_3 = pData.LIST_WOLRD_SNOW_3;
		LIST_STAR_WORLD_RIVER_1 = pData.LIST_WOLRD_RIVER_1;
		LIST_STAR_WORLD_RIVER_2 = pData.LIST_WOLRD_RIVER_2;
		LIST_STAR_WORLD_RIVER_3 = pData.LIST_WOLRD_RIVER_3;
	}

	/// <summary>
	/// Copies one hero's stats, unlock and level into the record (bSave) or out of it. The hero list
	/// holds structs, so a changed entry is written back.
	/// </summary>
	private void CopyHero(TheHeroManager.HERO eHero, bool bSave, ref float pDistance, ref float pTimeReload,
	                      ref int pDamage, ref float pTimeLife, ref bool pUnlocked, ref int pLevel)
	{
		// The list is indexed by the enum's numeric value, so its entries must stay in the order
		// of TheHeroManager.HERO.
		TheHeroManager.INFOR_HERO pHero = TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)eHero];
		if (bSave)
		{
			pDistance = pHero.eHero_Distance;
			pTimeReload = pHero.eHero_TimeReload;
			pDamage = pHero.eHero_Damege_Bow;
			pTimeLife = pHero.eHero_TimeLife;
			pUnlocked = pHero.bUnlocked;
			pLevel = pHero.eLevel;
			// Saving only reads the entry, so the list needs no write-back on this path.
			return;
		}
		pHero.eHero_Distance = pDistance;
		pHero.eHero_TimeReload = pTimeReload;
		pHero.eHero_Damege_Bow = pDamage;
		pHero.eHero_TimeLife = pTimeLife;
		pHero.bUnlocked = pUnlocked;
		pHero.eLevel = pLevel;
		TheHeroManager.Instance.LIST_HERO_IN_GAME[(int)eHero] = pHero;
	}

	/// <summary>
	/// Keeps the best stars of the current world, level and mini-level, then saves.
	/// </summary>
	public void AddStar(int pStar)
	{
		// The player's current world, mini-level and level choose the slot, so they must already
		// describe the battle just won.
		List<int> pList = ListOfStar(ThePlayerManager.Instance.eCurrentWorld, ThePlayerManager.Instance.iMiniLevel);
		int iLevel = ThePlayerManager.Instance.iLevelCurrent;
		// Gaps become 0 stars. Example: level 3 and list [2] becomes [2, 0, 0], then Count equals
		// 3 and the stars are appended as index 3; with list [2, 0, 0, 1] and 3 stars, index 3
		// becomes 3, while 1 star leaves it at 1.
		while (pList.Count < iLevel)
		{
			pList.Add(0);
		}
		if (pList.Count == iLevel)
		{
			pList.Add(pStar);
		}
		else if (pStar > pList[iLevel])
		{
			pList[iLevel] = pStar;
		}
		SAVE_DATA();
	}

	/// <summary>
	/// SNOW_LANDS maps to the snow lists and FREEZE_LANDS to the river lists; any other world uses
	/// the grass lists. Mini-level 1 and 2 pick their own list and every other value picks list 3.
	/// </summary>
	private List<int> ListOfStar(ThePlayerManager.MY_WORLD eWorld, int pMiniLevel)
	{
		switch (eWorld)
		{
		case ThePlayerManager.MY_WORLD.SNOW_LANDS:
			return pMiniLevel == 1 ? LIST_STAR_WORLD_SNOW_1 : (pMiniLevel == 2 ? LIST_STAR_WORLD_SNOW_2 : LIST_STAR_WORLD_SNOW_3);
		case ThePlayerManager.MY_WORLD.FREEZE_LANDS:
			return pMiniLevel == 1 ? LIST_STAR_WORLD_RIVER_1 : (pMiniLevel == 2 ? LIST_STAR_WORLD_RIVER_2 : LIST_STAR_WORLD_RIVER_3);
		default:
			return pMiniLevel == 1 ? LIST_STAR_WORLD_GRASS_1 : (pMiniLevel == 2 ? LIST_STAR_WORLD_GRASS_2 : LIST_STAR_WORLD_GRASS_3);
		}
	}

	/// <summary>
	/// Removes the saved data and the preferences, then starts over from the loading screen, which
	/// makes the managers anew with their own values.
	/// </summary>
	public void ResetGame()
	{
		// The open popups close, and save, before the data goes.
		ThePopUpManager.Instance.CloseAllPopUp();
		// File.Delete does nothing when no file exists, so a reset before the first save still
		// goes on.
		File.Delete(TheStringDefine.LINK_STOGE_DATA);
		// This also clears LOCK_TICK, so the rating prompt can show again.
		PlayerPrefs.DeleteAll();
		TheStringDefine.OpenScene_Loading();
	}

	public bool bNeverShowRating()
	{
		// Only the exact value "yes" locks the prompt; an absent key or any other value leaves it
		// free to show.
		return PlayerPrefs.GetString(LOCK_TICK) == "yes";
	}
}
