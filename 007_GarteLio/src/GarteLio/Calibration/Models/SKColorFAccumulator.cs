/*
 * Keeps running sums of shadow and highlight RGB channels and averages each set by one shared
 * sample count. Add with an array feeds both sets and raises Count. AddMin and AddMax feed only
 * one set and leave Count alone, so their samples are still divided by the number of Add calls.
 * Merging another accumulator adds its sums and its Count.
 */
using SkiaSharp;


namespace GarteLio.Calibration.Models
{
    public partial class SKColorFAccumulator
    {
        float RShadow, GShadow, BShadow;
        float RHighlight, GHighlight, BHighlight;

        /// <summary>
        /// The number of samples counted by Add.
        /// </summary>
        public int Count { get; private set; }

        public void AddMin(SKColorF c)
        {
            RShadow += c.Red;
            GShadow += c.Green;
            BShadow += c.Blue;
        }
        public void AddMax(SKColorF c)
        {
            RHighlight += c.Red;
            GHighlight += c.Green;
            BHighlight += c.Blue;
        }

        /// <summary>
        /// c needs at least six entries: 0–2 are shadow RGB and 3–5 highlight RGB, e.g.
        /// {0.1,0.1,0.1,0.9,0.9,0.9}.
        /// </summary>
        public void Add(float[] c)
        {
            RShadow += c[0];
            GShadow += c[1];
            BShadow += c[2];
            RHighlight += c[3];
            GHighlight += c[4];
            BHighlight += c[5];
            Count++;
        }

        internal void Add(SKColorFAccumulator sKColorFAccumulator)
        {
            RShadow += sKColorFAccumulator.RShadow;
            GShadow += sKColorFAccumulator.GShadow;
            BShadow += sKColorFAccumulator.BShadow;
            RHighlight += sKColorFAccumulator.RHighlight;
            GHighlight += sKColorFAccumulator.GHighlight;
            BHighlight += sKColorFAccumulator.BHighlight;
            Count += sKColorFAccumulator.Count;
        }

        public SKColorF MinColor
        {
            get
            {
                // With Count zero, float division yields infinity for positive sums or NaN for
                // zero sums rather than throwing.
                return new SKColorF(RShadow / Count, GShadow / Count, BShadow / Count);
            }
        }

        public SKColorF MaxColor
        {
            get
            {
                return new SKColorF(RHighlight / Count, GHighlight / Count, BHighlight / Count);
            }
        }
    }
}
