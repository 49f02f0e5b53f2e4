using UnityEngine;
using UnityEngine.UI;
public static class Extensions{
	public static void SetTransparency(this Image p_image, float p_transparency)
	{
		if (p_image != null)
		{
			Color __alpha = p_image.color;
			__alpha.a = p_transparency;
			p_image.color = __alpha;
		}
	}
	/// <summary>
	/// Darkens by 0.6 per channel and marks the image with alpha 0.9. Only full-alpha images
	/// change, so repeated calls do not stack.
	/// </summary>
	public static void SetBlack(this Image p_image)
	{
		if (p_image != null)
		{
			Color __alpha = p_image.color;
			if (__alpha.a == 1f)
			{
				__alpha.r -= 0.6f;
				__alpha.b -= 0.6f;
				__alpha.g -= 0.6f;
				__alpha.a = 0.9f;
				p_image.color = __alpha;
			}
		}
	}
	/// <summary>
	/// Reverses SetBlack only for images carrying the 0.9 marker. Channels that were clamped at 0
	/// come back brighter than they were.
	/// </summary>
	public static void SetNormal(this Image p_image)
	{
		if (p_image != null)
		{
			Color __alpha = p_image.color;
			if (__alpha.a == 0.9f)
			{
				__alpha.r += 0.6f;
				__alpha.b += 0.6f;
				__alpha.g += 0.6f;
				__alpha.a = 1f;
				p_image.color = __alpha;
			}
		}
	}
}
