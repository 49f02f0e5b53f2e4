/*
 * Tint helpers for UI images. SetTransparency overwrites the alpha. SetBlack darkens an opaque
 * image and marks it with alpha 0.9, and SetNormal undoes that only on that exact alpha, so
 * repeated calls never stack.
 */
using UnityEngine;
using UnityEngine.UI;
public static class Extensions{
	public static void SetTransparency(this Image image, float transparency)
	{
		if (image != null)
		{
			Color color = image.color;
			color.a = transparency;
			image.color = color;
		}
	}
	public static void SetBlack(this Image image)
	{
		if (image != null)
		{
			Color color = image.color;
			// Only a fully opaque image is dimmed, so a second call sees alpha 0.9 and changes
			// nothing.
			if (color.a == 1f)
			{
				color.r -= 0.6f;
				color.b -= 0.6f;
				color.g -= 0.6f;
				color.a = 0.9f;
				image.color = color;
			}
		}
	}
	public static void SetNormal(this Image image)
	{
		if (image != null)
		{
			Color color = image.color;
			if (color.a == 0.9f)
			{
				color.r += 0.6f;
				color.b += 0.6f;
				color.g += 0.6f;
				color.a = 1f;
				image.color = color;
			}
		}
	}
}
