// Stand-in for the maker's tool belt: screen values, colour from a uint, a dummy texture, pixels to world units
using UnityEngine;

namespace PriveLio
{
	public static class BMTool
	{
		public static float GetScreenDPI()
		{
			return 320f;
		}

		public static bool IsTablet()
		{
			return false;
		}

		// 0xRRGGBBAA
		public static Color UIntToColor(uint c)
		{
			return new Color(((c >> 24) & 0xff) / 255f, ((c >> 16) & 0xff) / 255f, ((c >> 8) & 0xff) / 255f, (c & 0xff) / 255f);
		}

		public static Texture2D CreateDummyTexture(int width, int height, Color color)
		{
			return new Texture2D(width, height);
		}

		public static float ConvertPixelToWorldLength(Camera cam, float pixels)
		{
			if (cam == null || Screen.height <= 0) return pixels / 100f;
			return pixels * cam.orthographicSize * 2f / Screen.height;
		}
	}
}
