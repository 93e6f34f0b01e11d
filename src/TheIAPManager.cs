using UnityEngine;

/// <summary>
/// Persistent purchases through the app store: the five gem packs and the four heroes. Nothing is
/// given unless the store answers that it was paid.
/// </summary>
public class TheIAPManager : MonoBehaviour 
{
	public static TheIAPManager Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Buy_Coin_1() { BuyGemPack(TheStringDefine.ID_IAP_GEM_PACK_1, 0); }
	public void Buy_Coin_2() { BuyGemPack(TheStringDefine.ID_IAP_GEM_PACK_2, 1); }
	public void Buy_Coin_3() { BuyGemPack(TheStringDefine.ID_IAP_GEM_PACK_3, 2); }
	public void Buy_Coin_4() { BuyGemPack(TheStringDefine.ID_IAP_GEM_PACK_4, 3); }
	public void Buy_Coin_5() { BuyGemPack(TheStringDefine.ID_IAP_GEM_PACK_5, 4); }

	public void Buy_Hero_Magic()	{ BuyHero(TheStringDefine.ID_IAP_GEM_HERO_MAGIC, TheHeroManager.HERO.Hero_Magic); }
	public void Buy_Hero_Viking()	{ BuyHero(TheStringDefine.ID_IAP_GEM_HERO_VIKING, TheHeroManager.HERO.Hero_StoneMan); }
	public void Buy_Hero_Fighter()	{ BuyHero(TheStringDefine.ID_IAP_GEM_HERO_FIGHTER, TheHeroManager.HERO.Hero_GunMan); }
	public void Buy_Hero_Arrow()	{ BuyHero(TheStringDefine.ID_IAP_GEM_HERO_ARROW, TheHeroManager.HERO.Hero_Arrow); }

	/// <summary>
	/// A paid pack adds its gems from LIST_IAP_GEM_CONFIG, saves and refreshes the gem labels.
	/// </summary>
	private void BuyGemPack(string pProductId, int pIndexPack)
	{
		if (!AppStore.Purchase(pProductId))
		{
			Debug.Log("IAP: " + pProductId + " was not paid");
			return;
		}
		ThePlayerManager.Instance.iMyGem += TheGameDataManager.Instance.LIST_IAP_GEM_CONFIG[pIndexPack].iGem;
		ThePlayerSavingData.Instance.SAVE_DATA();
		TheAudioManager.So_Instance.Sound_AddCoinTower();
		ThePopUpManager.Instance.POPUP_IAP_GEM.GetComponent<Screen_BuyCoin>().ShowGem();
		if (Main_LevelSelection.Instance)
		{
			Main_LevelSelection.Instance.ShowTextPlayerGem();
		}
	}

	private void BuyHero(string pProductId, TheHeroManager.HERO eHero)
	{
		if (!AppStore.Purchase(pProductId))
		{
			Debug.Log("IAP: " + pProductId + " was not paid");
			return;
		}
		Main_HeroesRoom.Instance.UnlockHero(eHero);
	}
}
