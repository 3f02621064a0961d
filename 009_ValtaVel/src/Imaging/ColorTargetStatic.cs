using System;

namespace Imaging
{
	/// <summary>
	/// Which grey Histogram.GetAverageColor picks: 0 average, 1 perceived darkest, 2 the 10
	/// percent black level, 3 perceived mid, 4 perceived lightest, 5 median.
	/// </summary>
	public static class ColorTargetStatic
	{
		public static int ColorTarget { get; set; }
	}

	/// <summary>
	/// Perceived grey levels of a histogram: the mean grey of the darker half, of the middle 80
	/// percent and of the lighter half of the pixels.
	/// </summary>
	public static class BrightnessAJHolder
	{
		public static int PerceivedDarkest(Histogram histogram) => histogram.GetAverageGray(0, Math.Min(histogram.MedianGray, 255));

		public static int PerceivedMid(Histogram histogram) => histogram.GetAverageGray(Math.Min(histogram.MinGray90Percent, 255), Math.Min(histogram.MaxGrayExcludingTopPercent(0.1), 255));

		public static int PerceivedLighest(Histogram histogram) => histogram.GetAverageGray(Math.Min(histogram.MedianGray, 255), 255);
	}
}
