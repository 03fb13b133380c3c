// Stand-in for the ad networks' SDKs behind the adapters: a load succeeds a second later on the engine clock, a show logs and closes a second later.
using System;
using UnityEngine;

namespace PriveLio.Promotion
{
	static class AdNetworkStandIn
	{
		public static void Load(Action<string> onLoaded)
		{
			TaskManager.DoSecondsAfter(() =>
			{
				if (onLoaded != null)
					onLoaded("success");
			}, 1);
		}

		public static void Show(string network, string type, Action onShown, Action onClosed)
		{
			Debug.Log("Ad shown: " + network + " " + type);
			if (onShown != null)
				onShown();
			TaskManager.DoSecondsAfter(onClosed, 1);
		}
	}
}
