using UnityEngine;

namespace Tack
{
	public static class ColorUtils
	{
		/// <summary>
		/// 0xRRGGBB to an opaque Color, e.g. 0xFF8000 gives (1, 0.5, 0).
		/// </summary>
		public static Color ToRGB(int hex)
		{
			float r = ((hex >> 16) & 0xFF) / 255f;
			float g = ((hex >> 8) & 0xFF) / 255f;
			float b = (hex & 0xFF) / 255f;
			return new Color(r, g, b, 1f);
		}
	}
}
