// Stand-in for Google Mobile Ads' BannerView: a load succeeds a second later on the engine clock, Show logs the banner; nothing reaches the network.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		bool destroyed;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			TaskManager.DoSecondsAfter(() =>
			{
				if (!destroyed && OnAdLoaded != null)
					OnAdLoaded(this, EventArgs.Empty);
			}, 1);
		}

		public void Show()
		{
			if (!destroyed)
				Debug.Log("Ad shown: AdMob banner");
		}

		public void Hide()
		{
		}

		public void Destroy()
		{
			destroyed = true;
		}

		public string getMediationAdapterClassName()
		{
			return "com.google.ads.mediation.admob.AdMobAdapter";
		}
	}
}
