// Stand-in for the mobile ads SDK (not its code): ads load at once, Show prints a line naming the ad
// and its id, a destroyed ad no longer shows, and a shown rewarded video pays its reward (the viewer
// watched it to the end).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        private readonly string m_strId;
        private bool m_bLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { m_strId = adUnitId; }

        public void LoadAd(AdRequest request) { m_bLoaded = true; }
        public void Show() { if (m_bLoaded) Debug.Log("ADS: banner " + m_strId + " shown"); }
        public void Hide() { Debug.Log("ADS: banner " + m_strId + " hidden"); }
        public void Destroy() { m_bLoaded = false; }
    }

    public class InterstitialAd
    {
        private readonly string m_strId;
        private bool m_bLoaded;

        public InterstitialAd(string adUnitId) { m_strId = adUnitId; }

        /// <summary>
        /// Loaded at once, whereas the real SDK loads asynchronously and IsLoaded stays false until
        /// it finishes.
        /// </summary>
        public void LoadAd(AdRequest request) { m_bLoaded = true; }
        public bool IsLoaded() { return m_bLoaded; }
        public void Destroy() { m_bLoaded = false; }

        public void Show()
        {
            if (!m_bLoaded) return;
            m_bLoaded = false;
            Debug.Log("ADS: interstitial " + m_strId + " shown");
        }
    }

    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd s_Instance;
        private string m_strId;
        private bool m_bLoaded;

        public static RewardBasedVideoAd Instance { get { return s_Instance ?? (s_Instance = new RewardBasedVideoAd()); } }

        public event EventHandler<EventArgs> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { m_strId = adUnitId; m_bLoaded = true; }
        public bool IsLoaded() { return m_bLoaded; }

        public void Show()
        {
            if (!m_bLoaded) return;
            m_bLoaded = false;
            Debug.Log("ADS: rewarded video " + m_strId + " shown");
            // Pays inside Show; the real SDK raises OnAdRewarded later, once the viewer has earned
            // the reward.
            if (OnAdRewarded != null) OnAdRewarded(this, EventArgs.Empty);
        }
    }
}
