/*
 * Clears colour channels of the source layer wherever the matching mask pixel's channel is above
 * Threshold, and edits the source bitmap in place. Composite acts only on source-to-target passes.
 * It turns the source image and the multiplyBy mask into bitmaps and converts each mask pixel to
 * linear levels from 0 to 1 through LinearColor. It tests each channel against Threshold on its
 * own, then stores the edited bitmap back as the layer's source.
 */
using System.Linq;
using GarviZo;
using PririRen;
using ValtaVel;
using System.Drawing;
using System.Drawing.Drawing2D;
using RALVITRADoc;
using LayerCompositing;


namespace ChannelCompositing
{
    class MaskChannelRemover : LayerCompositor
    {
        // Threshold is positive, where 0 means remove (only) totaly transparent pixels, and 255 means remove (only) totally opaque pixels
        private int threshold;
        public int Threshold { get => threshold; set => threshold = value; }
        
        
        public MaskChannelRemover( int extent )
            : base( 128, PlaneTransform.Bounded, 50f, extent, 50f, extent )
        {
        }
        
        
        /// <summary>
        /// The mask is read at the source's pixel coordinates, so it must be at least as large as
        /// the source bitmap or GetPixel throws.
        /// </summary>
        public override void Composite( RenderLayerTarget cArgs, bool toTarget )
        {
            // Only want to do the removal if we are going from the source to the target layer
            if ( !toTarget )
                return;
            
            Bitmap sourceBM = cArgs.from.ToBitmap();
            
            Bitmap maskBM = cArgs.multiplyBy.ToBitmap();
            
            int height = sourceBM.Height;
            int width = sourceBM.Width;
            if ( ( height <= 0 ) || ( width <= 0 ) )
                return;
            
            System.Drawing.Point p = new System.Drawing.Point();
            for ( p.Y = 0; p.Y < height; p.Y++ )
            {
                for ( p.X = 0; p.X < width; p.X++ )
                {
                    Color originalColor = sourceBM.GetPixel( p.X, p.Y );

                    Color mskPix = maskBM.GetPixel( p.X, p.Y );
                    // The mask level is 255/255 = 1 for a mask red of 255, and decoding keeps it
                    // at 1, so with Threshold 0 red is cleared. A mask red of 0 gives level 0 and
                    // keeps red.
                    ValtaVel.LinearColor mskPixLC = mskPix;

                    float mR = mskPixLC.R;
                    float mG = mskPixLC.G;
                    float mB = mskPixLC.B;

                    if (!(float.IsNaN(mR) ||
                        float.IsNaN(mG) ||
                        float.IsNaN(mB)))
                    {
                        ValtaVel.LinearColor convColor = originalColor;
                        ValtaVel.LinearColor newPixelColor = convColor;

                        // Clear each channel whose mask level exceeds the threshold
                        if (mR > Threshold)
                            newPixelColor.R = 0;
                        if (mG > Threshold)
                            newPixelColor.G = 0;
                        if (mB > Threshold)
                            newPixelColor.B = 0;

                        // The colour is rebuilt from red, green and blue alone, so the written
                        // pixel is fully opaque, and channels cleared to 0 encode back to 0.
                        sourceBM.SetPixel(p.X, p.Y, newPixelColor);
                    }
                }
            }
            cArgs.Dispose();
            cArgs.from = sourceBM.ToCImg();
        }
    }
}
