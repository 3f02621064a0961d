using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Imaging;

namespace GarteLio
{
    /// <summary>
    /// The slabs' presentation images on the slab data share (PrideTra's Updater refreshes them):
    /// each slab's image placed on the background the presentation options describe, saved in
    /// one folder as the slab's id.
    /// </summary>
    public class PresentationDirectory : INotifyPropertyChanged
    {
        private string path;

        public PresentationDirectory(string path)
        {
            this.path = path;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The folder of the presentation images.
        /// </summary>
        public string Path
        {
            get => path;
            set
            {
                if (path == value)
                    return;
                path = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Path)));
            }
        }

        /// <summary>
        /// The slab's presentation image file: a PNG when the background is transparent (JPEG
        /// keeps no transparency), a JPEG otherwise.
        /// </summary>
        public string GetImagePath(PresentationSlab slab, PresentationOptions options)
        {
            return System.IO.Path.Combine(path, slab.Id + (options.BackgroundIsTransparent ? ".png" : ".jpg"));
        }

        /// <summary>
        /// Writes the slab's presentation image at the options' size; false when the slab has no
        /// image to present.
        /// </summary>
        public bool Update(PresentationSlab slab, PresentationOptions options)
        {
            using (var screenshot = GetBackgroundImage(options, options.Width, options.Height, slab))
            using (var image = screenshot?.GetCurrentBitmap(true))
            {
                if (null == image || null == screenshot.Slab)
                    return false;

                Directory.CreateDirectory(path);
                image.Bitmap.Save(GetImagePath(slab, options), options.BackgroundIsTransparent ? ImageFormat.Png : ImageFormat.Jpeg);
                return true;
            }
        }

        /// <summary>
        /// The presentation at width x height: the background the options choose and the slab
        /// (when there is one and its image can be read) fitted inside the margins. The margins
        /// are scaled by the ratio of width to the options' width, so a smaller preview keeps the
        /// proportions of the saved image. Null when there is no room to draw.
        /// </summary>
        public Screenshot GetBackgroundImage(PresentationOptions options, int width, int height, PresentationSlab slab)
        {
            if (null == options || width <= 0 || height <= 0)
                return null;

            EditableBitmap background;
            if (options.BackgroundIsImage && File.Exists(options.BackgroundImage ?? string.Empty))
                using (var source = new EditableBitmap(options.BackgroundImage))
                using (var scaled = source.ToBitmap(width, height))
                    background = new EditableBitmap(scaled);
            else
            {
                background = new EditableBitmap(width, height);
                background.Fill(options.CurrentColor);
            }

            EditableBitmap slabImage = null;
            if (null != slab && File.Exists(slab.ImageFile ?? string.Empty))
            {
                slabImage = new EditableBitmap(slab.ImageFile);
                if (options.EnhanceEnabled)
                    using (var plain = slabImage)
                        slabImage = Filter.BuildEnhanced(plain, options.Sharpness, options.Contrast, options.Brightness, options.Presence, null);
            }

            // The overlay file is read once and kept on the options.
            if (options.OverlayEnabled && null == options.OverlayImage && File.Exists(options.Overlay ?? string.Empty))
                options.OverlayImage = new EditableBitmap(options.Overlay);

            double scale = options.Width > 0 ? (double)width / options.Width : 1.0;
            var area = Rectangle.FromLTRB((int)(options.MarginLeft * scale), (int)(options.MarginTop * scale), width - (int)(options.MarginRight * scale), height - (int)(options.MarginBottom * scale));
            return new Screenshot(background, slabImage, area, options);
        }

        /// <summary>
        /// One slab's presentation image: the slab and the image file it is drawn from.
        /// </summary>
        public class PresentationSlab
        {
            public PresentationSlab(Guid id, string imageFile)
            {
                Id = id;
                ImageFile = imageFile;
            }

            public Guid Id { get; }

            public string ImageFile { get; }
        }

        /// <summary>
        /// A presentation drawn from its background and slab image, which it owns.
        /// </summary>
        public class Screenshot : IDisposable
        {
            private readonly EditableBitmap background;
            private readonly Rectangle area;
            private readonly PresentationOptions options;

            internal Screenshot(EditableBitmap background, EditableBitmap slab, Rectangle area, PresentationOptions options)
            {
                this.background = background;
                this.Slab = slab;
                this.area = area;
                this.options = options;
            }

            /// <summary>
            /// The slab's image, null when there is none.
            /// </summary>
            public EditableBitmap Slab { get; }

            /// <summary>
            /// A new bitmap (the caller disposes it) of the background, with the slab on it when
            /// withSlab is set: scaled to fit the area inside the margins and centred there, moved
            /// by the offset percentages of that area, with its drop shadow (moved by Offset, as
            /// dark as Opacity; Blur is not drawn) under it and the overlay over everything.
            /// </summary>
            public EditableBitmap GetCurrentBitmap(bool withSlab)
            {
                var result = background.Clone();
                if (!withSlab || null == Slab || area.Width <= 0 || area.Height <= 0)
                    return result;

                double fit = Math.Min((double)area.Width / Slab.Width, (double)area.Height / Slab.Height);
                int w = Math.Max(1, (int)(Slab.Width * fit));
                int h = Math.Max(1, (int)(Slab.Height * fit));
                int x = area.X + (area.Width - w) / 2 + (int)(area.Width * (options.ImageOffsetPercentX?.Data ?? 0) / 100);
                int y = area.Y + (area.Height - h) / 2 + (int)(area.Height * (options.ImageOffsetPercentY?.Data ?? 0) / 100);

                using (var graphics = Graphics.FromImage(result))
                {
                    if (options.DropShadow)
                        using (var shadow = new SolidBrush(Color.FromArgb(Math.Max(0, Math.Min(255, options.Opacity * 255 / 100)), Color.Black)))
                            graphics.FillRectangle(shadow, x + options.Offset, y + options.Offset, w, h);

                    using (var slab = Slab.ToBitmap())
                        graphics.DrawImage(slab, x, y, w, h);

                    if (options.OverlayEnabled && null != options.OverlayImage)
                        graphics.DrawImage(options.OverlayImage, 0, 0, result.Width, result.Height);
                }
                return result;
            }

            public void Dispose()
            {
                background.Dispose();
                Slab?.Dispose();
            }
        }
    }
}
