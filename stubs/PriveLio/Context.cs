// Stand-in for the maker's platform context: the services the game reaches (ad manager, platform info, billing, sign-in), dropped on Player.Reset
namespace PriveLio
{
	public static class Context
	{
		static PlatformContext bmPlatform;
		static Store.UncleBill uncleBill;
		static SocialPlatform socialPlatform;

		static Context()
		{
			UnityEngine.Player.OnReset += () =>
			{
				AdManager = null;
				bmPlatform = null;
				uncleBill = null;
				socialPlatform = null;
			};
		}

		public static AdManagerV3 AdManager { get; set; }

		public static PlatformContext BMPlatform
		{
			get { return bmPlatform ?? (bmPlatform = new PlatformContext()); }
		}

		public static Store.UncleBill UncleBill
		{
			get { return uncleBill ?? (uncleBill = new Store.UncleBill()); }
		}

		public static SocialPlatform SocialPlatformBase
		{
			get { return socialPlatform ?? (socialPlatform = new SocialPlatform()); }
		}
	}
}
