/*
 * Image helpers. One builds ImageAttributes that draw bitmaps in grayscale. The other scales a
 * size to fit inside bounds while keeping its aspect ratio.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

internal static class ImageUtilities
{
	/// <summary>
	/// Each output color channel gets 0.299 R + 0.587 G + 0.114 B, the standard luma weights. Alpha
	/// passes through unchanged.
	/// </summary>
	private static float[][] grayscaleValues = new float[5][]
	{
		new float[5] { 0.299f, 0.299f, 0.299f, 0f, 0f },
		new float[5] { 0.587f, 0.587f, 0.587f, 0f, 0f },
		new float[5] { 0.114f, 0.114f, 0.114f, 0f, 0f },
		new float[5] { 0f, 0f, 0f, 1f, 0f },
		new float[5] { 0f, 0f, 0f, 0f, 1f }
	};

	private static ColorMatrix grayscaleMatrix = new ColorMatrix(grayscaleValues);

	public static ImageAttributes CreateGrayscaleAttributes()
	{
		ImageAttributes imageAttributes = new ImageAttributes();
		imageAttributes.SetColorMatrix(grayscaleMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
		return imageAttributes;
	}

	public static System.Drawing.Size ComputeFitSize(System.Drawing.Size source, System.Drawing.Size bounds)
	{
		double num = (double)bounds.Width / (double)source.Width;
		double num2 = (double)bounds.Height / (double)source.Height;
		// The smaller ratio decides the scale. For example, a 200x100 source in 100x100 bounds
		// gives ratios 0.5 and 1.0, so the result is 100x50.
		double num3 = Math.Min(num, num2);
		int num4 = Convert.ToInt32((double)source.Height * num3);
		int num5 = Convert.ToInt32((double)source.Width * num3);
		System.Drawing.Size size = new System.Drawing.Size(num5, num4);
		// Convert.ToInt32 rounds to the nearest value, so this rejects any result that ends up
		// larger than the bounds.
		if (size.Width > bounds.Width || size.Height > bounds.Height)
		{
			throw new Exception(ResourceStrings.GetString(23526834));
		}
		return size;
	}
}
