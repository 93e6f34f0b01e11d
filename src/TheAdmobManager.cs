/*
 * Keeps one persistent ad manager for banner, interstitial and rewarded-video ads. Start preloads
 * an interstitial and a rewarded video and subscribes to the reward event; the banner is built
 * only when ShowBanner is called. Every show call loads the next ad afterward. A reward adds free
 * gems, saves, refreshes any gem display present and sends an analytics event.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class TheAdmobManager : MonoBehaviour {
	public static TheAdmobManager Instance;

	private BannerView m_BannerView;
	private InterstitialAd m_Interstitial;
	private RewardBasedVideoAd m_rewardVideo;


	void Awake()
	{

	}
	void Start()
	{
		Instance = this;
		// The object survives scene loads, so the ads and the reward handler stay live.
		DontDestroyOnLoad (gameObject);

		InterstitialRequest ();
		RewardedVideoRequest ();
		
		// RewardBasedVideoAd.Instance is a shared singleton, so loading again keeps this handler;
		// a manager made anew (after a reset) subscribes once more and OnDestroy drops the old one.
		m_rewardVideo.OnAdRewarded += HandledOnAdRewarded;
	}

	void OnDestroy()
	{
		m_rewardVideo.OnAdRewarded -= HandledOnAdRewarded;
	}

	private void BannerRequets()
	{
		if (m_BannerView != null)
			m_BannerView.Destroy ();
		m_BannerView = new BannerView (GameConfig.ID_ADMOB_BANNER, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build ();
		m_BannerView.LoadAd (request);
	}

	public void ShowBanner()
	{
		// Each call builds and loads a new BannerView in place of the last one.
		BannerRequets ();
		m_BannerView.Show ();
		Debug.Log ("AD: SHOW BANNER");
	}
	public void HideBanner()
	{
		m_BannerView.Hide ();
		Debug.Log ("AD: HIDE BANNER");
	}

	private void InterstitialRequest()
	{
		if (m_Interstitial != null)
			m_Interstitial.Destroy ();
		m_Interstitial = new InterstitialAd (GameConfig.ID_ADMOB_INTERSTITIAL);
		AdRequest request = new AdRequest.Builder().Build ();
		m_Interstitial.LoadAd (request);
	}

	public void ShowInterstitial()
	{
		// A request is made whether or not an ad was shown, so one is ready for the next call.
		if (m_Interstitial.IsLoaded()) {
			m_Interstitial.Show();
		} 
		InterstitialRequest ();
	}

	private void RewardedVideoRequest()
	{
		// This takes the shared RewardBasedVideoAd instance each time rather than building a new
		// object.
		m_rewardVideo = RewardBasedVideoAd.Instance;
		AdRequest request = new AdRequest.Builder().Build ();
		m_rewardVideo.LoadAd (request, GameConfig.ID_ADMOB_REWARDED_VIDEO);
	}

	public void ShowRewarVideo()
	{
		if (m_rewardVideo.IsLoaded()) {
			m_rewardVideo.Show();
		} 
		RewardedVideoRequest ();

	}

	public void HandledOnAdRewarded(object sender, System.EventArgs args)
	{
		Debug.Log ("ADD COIN NOW");
		// The amount comes from TheGameDataManager.GEM_FREE_REWARDED_VIDEO; saving follows at once
		// so the gems persist.
		ThePlayerManager.Instance.iMyGem += TheGameDataManager.Instance.GEM_FREE_REWARDED_VIDEO;
		if(ThePlayerSavingData.Instance)
		{
			ThePlayerSavingData.Instance.SAVE_DATA();
		}
		// Each refresh is wrapped in its own try/catch, so a screen that is not loaded does not
		// stop the sound and analytics below.
		try{
			Main_LevelSelection.Instance.ShowTextPlayerGem();
		}catch
		{
			
		}

		try {
			ThePopUpManager.Instance.POPUP_IAP_GEM.GetComponent<Screen_BuyCoin>().ShowGem();
		} catch {
		}
		TheAudioManager.So_Instance.Sound_AddCoinTower();
		
		// ga
		GoogleAnalyticsV4.instance._SentEvent (GoogleAnalyticsV4.EVENT.UI_action, "WARTCHED VIDEO ADS", string.Empty, 0);
	}
}
