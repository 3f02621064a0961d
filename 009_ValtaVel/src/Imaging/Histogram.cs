#pragma warning disable 108

using System;
using System.Drawing;
using System.Threading;

namespace Imaging
{
    /// <summary>
    /// Image histogram.
    /// </summary>
    public class Histogram
    {
        /// <summary>
        /// Each array has one bin per 8-bit level, 0 to 255, so every index below must stay in that
        /// range or it throws.
        /// </summary>
        private int[] _greyHistrogram = new int[256];
        private int[] _redHistrogram = new int[256];
        private int[] _greenHistrogram = new int[256];
        private int[] _blueHistrogram = new int[256];

        /// <summary>
        /// Red channel. 
        /// </summary>
        public int[] Red
        {
            get
            {
                return this._redHistrogram;
            }
        }

        /// <summary>
        /// Green channel. 
        /// </summary>
        public int[] Green
        {
            get
            {
                return this._greenHistrogram;
            }
        }

        /// <summary>
        /// Blue channel. 
        /// </summary>
        public int[] Blue
        {
            get
            {
                return this._blueHistrogram;
            }
        }

        /// <summary>
        /// Greyscale value.
        /// </summary>
        public int[] Gray
        {
            get
            {
                return this._greyHistrogram;
            }
        }

        /// <summary>
        /// Set bin index by value
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public void SetBin(int index, int value = 0)
        {
            // Sets the same bin in all four channels; an index outside 0 to 255 throws.
            this._redHistrogram[index] = value;
            this._greenHistrogram[index] = value;
            this._blueHistrogram[index] = value;
            this._greyHistrogram[index] = value;
        }


        /// <summary>
        /// Add another histogram to this one.
        /// </summary>
        /// <param name="h"></param>
        public void Add(Histogram h)
        {
            // Sums bin by bin into this instance; the other histogram is only read, and a null one
            // throws.
            for (int i = 0; i < 256; i++)
            {
                this._redHistrogram[i] += h.Red[i];
                this._greenHistrogram[i] += h.Green[i];
                this._blueHistrogram[i] += h.Blue[i];
                this._greyHistrogram[i] += h.Gray[i];
            }
        }

        /// <summary>
        /// Add color.
        /// </summary>
        /// <param name="c"></param>
        public void Add(Color c)
        {
            this._redHistrogram[c.R] += 1;
            this._greenHistrogram[c.G] += 1;
            this._blueHistrogram[c.B] += 1;
            // The grey weights sum to 1.0, so white gives about 255 and the index stays inside the
            // array. For example R=200, G=100, B=50 gives 60 + 59 + 5.5 = 124.5, which truncates
            // to bin 124.
            this._greyHistrogram[(int)(c.B * 0.11f + c.G * 0.59f + c.R * 0.3f)] += 1;
        }

        /// <summary>
        /// Add color by ints
        /// </summary>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        public void Add(byte r, byte g, byte b)
        {
            this._redHistrogram[r] += 1;
            this._greenHistrogram[g] += 1;
            this._blueHistrogram[b] += 1;
            this._greyHistrogram[(int)(b * 0.11f + g * 0.59f + r * 0.3f)] += 1;
        }

        /// <summary>
        /// Remove color due to color shifting optimization.
        /// </summary>
        /// <param name="c"></param>
        public void Remove(Color c)
        {
            // Mirrors Add(Color) exactly, so a colour that was never added drives its bins
            // negative.
            this._redHistrogram[c.R] -= 1;
            this._greenHistrogram[c.G] -= 1;
            this._blueHistrogram[c.B] -= 1;
            this._greyHistrogram[(int)(c.B * 0.11f + c.G * 0.59f + c.R * 0.3f)] -= 1;
        }

        /// <summary>
        /// Clear the histogram color
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public void Clear(int start, int end)
        {
            for (int i = start; i <= end; i++)
            {
                // Subtracting a value from itself sets the bin to zero. Both ends of the range are
                // cleared, and each must lie in 0 to 255.
                this._redHistrogram[i] -= this._redHistrogram[i];
                this._blueHistrogram[i] -= this._blueHistrogram[i];
                this._greenHistrogram[i] -= this._greenHistrogram[i];
                this._greyHistrogram[i] -= this._greyHistrogram[i];
            }
        }

        /// <summary>
        ///  add help for slope
        /// </summary>
        /// <param name="argb"></param>
        public void Add(int argb)
        {
            // Only the low 24 bits are read: blue is bits 0 to 7, green 8 to 15 and red 16 to 23.
            // Alpha is ignored.
            byte blue = (byte)(argb);
            byte green = (byte)(argb >> 8);
            byte red = (byte)(argb >> 16);
            this._redHistrogram[red] += 1;
            this._greenHistrogram[green] += 1;
            this._blueHistrogram[blue] += 1;
            this._greyHistrogram[(int)((float)blue * 0.11f + (float)green * 0.59f + (float)red * 0.3f)] += 1;
        }

        /// <summary>
        ///  Add thread.
        /// </summary>
        /// <param name="argb"></param>
        public void ThreadedAdd(int argb)
        {
            byte blue = (byte)(argb);
            byte green = (byte)(argb >> 8);
            byte red = (byte)(argb >> 16);
            // The interlocked increments let several threads fill one histogram without losing
            // counts. Mixing this with the plain Add calls at the same time would still lose
            // updates.
            Interlocked.Add(ref this._redHistrogram[red], 1);
            Interlocked.Add(ref this._greenHistrogram[green], 1);
            Interlocked.Add(ref this._blueHistrogram[blue], 1);
            Interlocked.Add(ref this._greyHistrogram[(int)((float)blue * 0.11f + (float)green * 0.59f + (float)red * 0.3f)], 1);
        }

        /// <summary>
        /// Remove argb.
        /// </summary>
        /// <param name="argb"></param>
        public void Remove(int argb)
        {
            byte blue = (byte)(argb);
            byte green = (byte)(argb >> 8);
            byte red = (byte)(argb >> 16);
            this._redHistrogram[red] -= 1;
            this._greenHistrogram[green] -= 1;
            this._blueHistrogram[blue] -= 1;
            this._greyHistrogram[(int)((float)blue * 0.11f + (float)green * 0.59f + (float)red * 0.3f)] -= 1;
        }

        /// <summary>
        /// Convert RGB to standard gray as an integer
        /// </summary>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static int GetStandardGray(int r, int g, int b)
        {
            // These weights differ slightly from the 0.3/0.59/0.11 used for the grey bins, so this
            // result can differ by one level from the bin a colour is counted in.
            return (int)(r * 0.299f + g * 0.587f + b * 0.114f);
        }

        /// <summary>
        /// Convert a color to standard gray as a float value
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static float GetStandardGray(Color c)
        {
            return c.R * 0.299f + c.G * 0.587f + c.B * 0.114f;
        }

        /// <summary>
        /// Get the min grayscale value in the histogram.
        /// </summary>
        public int MinGray
        {
            get
            {
                int i;
                // An empty histogram runs off the end and returns 256, which is not a valid level.
                for (i = 0; i < 256 && this._greyHistrogram[i] == 0; i++) ;
                return i;
            }
        }

        /// <summary>
        /// Get the max grayscale value in the histogram.
        /// </summary>
        public int MaxGray
        {
            get
            {
                int i;
                // An empty histogram returns -1.
                for (i = 255; i >= 0 && this._greyHistrogram[i] == 0; i--) ;
                return i;
            }
        }

        /// <summary>
        /// Return grayscale value where percentage equals val 
        /// </summary>
        /// <param name="fraction"></param>
        /// <returns></returns>
        private int GetGraySplit(double fraction)
        {
            // Walks the cumulative grey counts to the first bin whose running total passes
            // fraction * total. It then adds (split - prev) divided by that bin's count as a
            // fractional step within the bin. For example, with
            // total 1000 and fraction 0.5, split is 500. If bins 0 to 99 hold 490 and bin 100
            // holds 20, the result is 100 + 10/20, which truncates to 100.
            int total = 0;
            foreach (int i in this._greyHistrogram)
            {
                total += i;
            }

            float ratio;
            float split = (float)total * (float)fraction;

            int prev = 0;

            for (int i = 0; i < 256; i++)
            {
                int sum = prev + this._greyHistrogram[i];

                if (sum > split)
                {
                    ratio = (split - prev) / this._greyHistrogram[i];
                    return (int)(i + ratio);
                }

                prev = sum;
            }

            // Reached only when no running total exceeds split, for example when the histogram is
            // empty.
            return 255;
        }

        /// <summary>
        /// Median gray value.
        /// </summary>
        public int MedianGray
        {
            get
            {
                return this.GetGraySplit(0.5);
            }
        }

        /// <summary>
        /// Min grayscale value of the image where 90% of the pixles are higher than this value
        /// This can be used to get a black value.
        /// </summary>
        public int MinGray90Percent
        {
            get
            {
                return this.GetGraySplit(0.1);
            }
        }

        /// <summary>
        /// Max gray at a certain exclusion percentage
        /// </summary>
        /// <param name="excludePercent"></param>
        /// <returns></returns>
        public int MaxGrayExcludingTopPercent(double excludePercent)
        {
            // excludePercent is a fraction, not a percent: 0.05 asks for the level with 95 percent
            // of pixels below it.
            return this.GetGraySplit(1d - (excludePercent));
        }


        /// <summary>
        /// Min green value where 90% of the image piels are higher than this value.  
        /// </summary>
        public int MinGreen90Percent
        {
            get
            {
                // This is the same split method as GetGraySplit, fixed at 10 percent and applied
                // to the green channel. An empty histogram returns 0 here, not 255.
                int total = 0;
                for (int i = 0; i < 256; i++)
                {
                    total += this._greenHistrogram[i];
                }
                int last = 0;
                int g = 0;
                for (int i = 0; i < 256; i++)
                {
                    int count = last + this._greenHistrogram[i];
                    if (count > total * 0.1)
                    {
                        float tv = this._greenHistrogram[i];
                        float ratio = (((float)total * 0.1f) - last) / tv;
                        g = (int)(i + ratio);
                        break;
                    }
                    last = count;
                }
                return g;
            }
        }

        /// <summary>
        /// Return the average color of the image. This is not the perceptual average.
        /// </summary>
        /// <returns></returns>
        public Color GetAverageColor(bool useStandardDeviation = false)
        {
            // When the flag is true the per-channel means are returned. Otherwise a grey is chosen
            // by the global ColorTarget setting, so the result depends on shared state outside
            // this object.
            if (useStandardDeviation)
            {
                // Color.FromArgb throws on values outside 0 to 255. An empty histogram gives NaN,
                // which casts to an undefined int.
                return Color.FromArgb(this.GetAverageRed(), this.GetAverageGreen(), this.GetAverageBlue());
            }
            else
            {
                int gray = this.GetTargetGray();
                return Color.FromArgb(gray, gray, gray);
            }
        }

        /// <summary>
        /// To be deprecated.
        /// </summary>
        /// <returns></returns>
        private int GetTargetGray()
        {
            // Target codes are 0 for average, 1, 3 and 4 for the perceived darkest, mid and
            // lightest, 2 for the 10 percent black level and 5 for the median. Any other value
            // gives 0.
            switch (ColorTargetStatic.ColorTarget)
            {
                case 0: //average color
                    return this.GetAverageGray();
                case 1: //perceived
                    return BrightnessAJHolder.PerceivedDarkest(this);
                case 2: //black
                    return this.MinGray90Percent;
                case 3:
                    return BrightnessAJHolder.PerceivedMid(this);
                case 4:
                    return BrightnessAJHolder.PerceivedLighest(this);
                case 5: //mid color
                    return this.MedianGray;
                default:
                    return 0;

            }
        }

        /// <summary>
        /// Get the standard deviation of the chosen channel in the image.
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        public float GetStandardDeviation(int channel)
        {
            float mean = this.GetAverage(channel);
            // Channel 1 is red, 2 green and 3 blue; any other value, not just 0, falls back to
            // grey.
            int[] bins = channel == 1 ? this._redHistrogram : channel == 2 ? this._greenHistrogram : channel == 3 ? this._blueHistrogram : this._greyHistrogram;
            float count = 0;
            float sum = 0; //Sum of the squared deviations from the mean.

            for (int i = 0; i < 256; i++)
            {
                sum += ((float)i - mean) * ((float)i - mean) * bins[i];
                count += bins[i];
            }

            // This is the sample standard deviation with n - 1. A single pixel gives 0/0, which is
            // NaN.
            return (float)Math.Sqrt(sum / (count - 1));  //Use one less than the number of data values.
        }

        /// <summary>
        /// Get the average of the channel of the histrogram.
        /// </summary>
        /// <param name="channel">0=greyscale 1=red 2= green 3 = blue</param>
        /// <returns></returns>
        public float GetAverage(int channel, int start = 0, int end = 255)
        {
            // Only bins from start to end inclusive count, and out-of-range channels add nothing.
            // An empty range or unknown channel divides 0 by 0 and returns NaN.
            float average = 0;
            float total = 0;
            for (int i = start; i <= end; i++)
            {
                switch (channel)
                {
                    case 0:
                        total += this._greyHistrogram[i];
                        average += (float)i * (float)this._greyHistrogram[i];
                        break;

                    case 1:
                        total += this._redHistrogram[i];
                        average += (float)i * (float)this._redHistrogram[i];
                        break;

                    case 2:
                        total += this._greenHistrogram[i];
                        average += (float)i * (float)this._greenHistrogram[i];
                        break;

                    case 3:
                        total += this._blueHistrogram[i];
                        average += (float)i * (float)this._blueHistrogram[i];
                        break;
                }
            }

            return average / total;
        }

        /// <summary>
        /// Get average of the grey channel.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public int GetAverageGray(int start = 0, int end = 255)
        {
            return (int)this.GetAverage(0, start, end);
        }

        /// <summary>
        /// Get average of the red channel.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public int GetAverageRed(int start = 0, int end = 255)
        {
            return (int)this.GetAverage(1, start, end);
        }

        /// <summary>
        /// Get average of the green channel.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public int GetAverageGreen(int start = 0, int end = 255)
        {
            return (int)this.GetAverage(2, start, end);
        }

        /// <summary>
        /// Get average of the blue channel.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public int GetAverageBlue(int start = 0, int end = 255)
        {
            return (int)this.GetAverage(3, start, end);
        }
    }
}
