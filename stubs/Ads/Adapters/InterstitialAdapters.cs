// Stand-in for the interstitial adapters of AdMob, Chartboost, Audience Network and Vungle (PriveLioAdSDK), over AdNetworkStandIn.
using System;

namespace PriveLio.Promotion
{
	public class StandInInterstitial : Interstitial
	{
		readonly string network;

		protected StandInInterstitial(string network)
		{
			this.network = network;
		}

		protected override void _Init()
		{
		}

		protected override void _Load(Action<string> onLoaded)
		{
			AdNetworkStandIn.Load(onLoaded);
		}

		protected override void _Show(Action onShown, Action<bool, string> onClosed)
		{
			AdNetworkStandIn.Show(network, "interstitial", onShown, () => onClosed(true, network));
		}
	}

	public class AdMobInterstitialImpl : StandInInterstitial
	{
		public AdMobInterstitialImpl(string adUnitId) : base("AdMob")
		{
		}
	}

	public class ChartboostInterstitialImpl : StandInInterstitial
	{
		public ChartboostInterstitialImpl(string appId, string appSignature) : base("Chartboost")
		{
		}
	}

	public class AudienceNetworkInterstitialImpl : StandInInterstitial
	{
		public AudienceNetworkInterstitialImpl(string placementId) : base("AudienceNetwork")
		{
		}
	}

	public class VungleInterstitialImpl : StandInInterstitial
	{
		public VungleInterstitialImpl(string appId) : base("Vungle")
		{
		}
	}
}
