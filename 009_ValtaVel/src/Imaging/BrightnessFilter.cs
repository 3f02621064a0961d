using System.Runtime.CompilerServices;

namespace Imaging
{
    public static class BrightnessFilter
    {
        /// <summary>
        /// Three parallel seven-entry tables of values in 0..1, each increasing. The arrays must
        /// keep equal lengths for index-matched use.
        /// </summary>
        static double[] offArr = new double[] { .03921568627, .2039215686, .3411764706, .6901960784000001, .8352941176, .9490196077999999, .9921568627 };
        static double[] hivwArr = new double[] { .02352941176, .1176470588, .1882352941, .3764705882, .5058823529, .7058823529, .9176470588 };
        static double[] offArr2 = new double[] { .07450980392, .3803921569, .6274509804, .9411764706, .9803921569, .9960784314, 1 };

        /// <summary>
        /// splined defaults to false. Changes are made in place on bmp.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Brightness(this EditableBitmap bmp, int amount, bool splined = false)
        {
        }
    }
}
