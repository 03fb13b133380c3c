// Stand-in for the maker's Android extension: the media volume as a kept value
using UnityEngine;

namespace PriveLio.Native
{
	public static class AndroidExt
	{
		const int DefaultVolume = 10;
		static int volume = DefaultVolume;

		static AndroidExt()
		{
			Player.OnReset += () => volume = DefaultVolume;
		}

		public static int GetMediaVolume()
		{
			return volume;
		}

		public static void SetMediaVolume(int value)
		{
			volume = value;
			Debug.Log("AndroidExt: media volume " + value);
		}
	}
}
