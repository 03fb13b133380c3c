// Stand-in for the reward video adapters of AdMob, AdColony, AppLovin and Audience Network (PriveLioAdSDK), over AdNetworkStandIn.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

namespace PriveLio.Promotion
{
	public class StandInVideo : Video
	{
		readonly string network;

		static StandInVideo()
		{
			// a player restart forgets the videos made, as a new process would
			Player.OnReset += () => ((IDictionary)typeof(Video).GetField("videoInstance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		}

		protected StandInVideo(string network)
		{
			this.network = network;
		}

		protected override void OnInit()
		{
		}

		protected override void OnLoad(Action<string> onLoaded = null)
		{
			AdNetworkStandIn.Load(onLoaded);
		}

		protected override void OnShow(Action<bool> onClosed)
		{
			AdNetworkStandIn.Show(network, "video", null, () => onClosed(true));
		}
	}

	public class AdMobVideoImpl : StandInVideo
	{
		public AdMobVideoImpl(string adUnitId) : base("AdMob")
		{
		}
	}

	public class AdColonyVideoImpl : StandInVideo
	{
		public AdColonyVideoImpl(string appId, string zoneId) : base("AdColony")
		{
		}
	}

	public class AppLovinVideoImpl : StandInVideo
	{
		public AppLovinVideoImpl(string sdkKey) : base("AppLovin")
		{
		}
	}

	public class AudienceNetworkVideoImpl : StandInVideo
	{
		public AudienceNetworkVideoImpl(string placementId) : base("AudienceNetwork")
		{
		}
	}
}
