/*
 * Holds one named set of presentation settings for a slab image: canvas size and margins,
 * background style and colour, overlay, shadow and enhancement values. It derives from Prism's
 * BindableBase, so each setter raises a change notification. Setters whose field feeds a computed
 * property (ImageWidth, ImageHeight, CurrentColor or the three BackgroundIs flags) raise that
 * property too. XmlSerializer writes the public read-write properties except those marked
 * XmlIgnore, and the colour travels as an HTML string through XMLColor. Equals compares every
 * serialized field, and GetHashCode mixes the name, width and height, which Equals also compares.
 */
#region [Imports]
using Imaging;
using GarviZo;
using Prism.Mvvm;
using System.Drawing;
using System.Windows;
using System.Xml.Serialization;
#endregion

namespace GarteLio
{
    public class PresentationOptions : BindableBase
    {
        private int width;
        private int height;
        private int marginLeft;
        private int marginRight;
        private int marginTop;
        private int marginBottom;
        private Color backgroundColor;
        private string name;
        private string backgroundImage;
        private string overlay;
        private string tag;
        private bool overlayEnabled;
        private bool dropShadow;
        private bool outputSlabtributes;
        private bool cropRectangular;
        private int offset;
        private int blur;
        private int opacity;
        private bool enhanceEnabled;
        private int contrast;
        private int sharpness;
        private int brightness;
        private int presence;
        private EditableBitmap overlayImage = null;
        private Measurement backgroundImageLength;
        private Measurement imageOffsetPercentX;
        private Measurement imageOffsetPercentY;
        private Measurement margin;

        #region [public interface]

        /// <summary>
        /// Defaults to a solid colour background, so a new instance, or one deserialized without a
        /// BackgroundStyle element, keeps the Color style.
        /// </summary>
        private BackgroundStyles backgroundStyle = BackgroundStyles.Color;

        public BackgroundStyles BackgroundStyle
        {
            get => backgroundStyle;
            set
            {
                // SetProperty returns true only when the value really changed, so the three flags
                // and CurrentColor are re-announced only on a real switch; each of them reads
                // backgroundStyle, and bound views would show stale values without these calls.
                if (SetProperty(ref backgroundStyle, value))
                {
                    RaisePropertyChanged(nameof(BackgroundIsColor));
                    RaisePropertyChanged(nameof(BackgroundIsTransparent));
                    RaisePropertyChanged(nameof(BackgroundIsImage));
                    RaisePropertyChanged(nameof(CurrentColor));
                }
            }
        }

        /// <summary>
        /// Derived from BackgroundStyle and not saved. Assigning false does nothing, so clearing
        /// this flag never changes the style; only setting one of the three flags to true does,
        /// e.g. BackgroundIsImage = true moves the style to Image and the other two flags then read
        /// false.
        /// </summary>
        [XmlIgnore]
        public bool BackgroundIsColor
        {
            get => backgroundStyle == BackgroundStyles.Color;
            set
            {
                if (value)
                    BackgroundStyle = BackgroundStyles.Color;
            }
        }

        [XmlIgnore]
        public bool BackgroundIsTransparent
        {
            get => backgroundStyle == BackgroundStyles.Transparent;
            set
            {
                if (value)
                    BackgroundStyle = BackgroundStyles.Transparent;
            }
        }

        [XmlIgnore]
        public bool BackgroundIsImage
        {
            get => backgroundStyle == BackgroundStyles.Image;
            set
            {
                if (value)
                    BackgroundStyle = BackgroundStyles.Image;
            }
        }

        public string Name
        {
            get => name;
            set
            {
                SetProperty(ref name, value);
            }
        }

        public int Width
        {
            get => width;
            set
            {
                // ImageWidth is raised even when SetProperty finds no change, because it is
                // computed from this field and both horizontal margins; the margin setters below
                // follow the same rule.
                SetProperty(ref width, value);
                RaisePropertyChanged(nameof(ImageWidth));
            }
        }

        public int Height
        {
            get => height;
            set
            {
                SetProperty(ref height, value);
                RaisePropertyChanged(nameof(ImageHeight));
            }
        }

        public int MarginLeft
        {
            get => marginLeft;
            set
            {
                SetProperty(ref marginLeft, value);
                RaisePropertyChanged(nameof(ImageWidth));
            }
        }

        public int MarginRight
        {
            get => marginRight;
            set
            {
                SetProperty(ref marginRight, value);
                RaisePropertyChanged(nameof(ImageWidth));
            }
        }

        public int MarginTop
        {
            get => marginTop;
            set
            {
                SetProperty(ref marginTop, value);
                RaisePropertyChanged(nameof(ImageHeight));
            }
        }

        public int MarginBottom
        {
            get => marginBottom;
            set
            {
                SetProperty(ref marginBottom, value);
                RaisePropertyChanged(nameof(ImageHeight));
            }
        }

        public Measurement BackgroundImageLength
        {
            get => backgroundImageLength;
            set
            {
                SetProperty(ref backgroundImageLength, value);
            }
        }

        public Measurement ImageOffsetPercentX
        {
            get => imageOffsetPercentX;
            set
            {
                SetProperty(ref imageOffsetPercentX, value);
            }
        }

        public Measurement ImageOffsetPercentY
        {
            get => imageOffsetPercentY;
            set
            {
                SetProperty(ref imageOffsetPercentY, value);
            }
        }

        /// <summary>
        /// Kept out of the XML because the colour is written as text through XMLColor; the setter
        /// also announces CurrentColor, which reads this field.
        /// </summary>
        [XmlIgnore]
        public Color BackgroundColor
        {
            get => backgroundColor;
            set
            {
                SetProperty(ref backgroundColor, value);
                RaisePropertyChanged(nameof(CurrentColor));
            }
        }

        public string BackgroundImage
        {
            get => backgroundImage;
            set
            {
                SetProperty(ref backgroundImage, value);
            }
        }

        public string Overlay
        {
            get => overlay;
            set
            {
                SetProperty(ref overlay, value);
            }
        }

        public bool OverlayEnabled
        {
            get => overlayEnabled;
            set
            {
                SetProperty(ref overlayEnabled, value);
            }
        }

        public string Tag
        {
            get => tag;
            set
            {
                SetProperty(ref tag, value);
            }
        }

        public bool DropShadow
        {
            get => dropShadow;
            set
            {
                SetProperty(ref dropShadow, value);
            }
        }

        /// <summary>
        /// Computed on every read and not serialized, because it has no setter. There is no
        /// clamping: Width 1000 with MarginLeft 50 and MarginRight 30 gives 920, while margins that
        /// add up to more than the width give a negative value.
        /// </summary>
        public int ImageWidth
        {
            // The width left for the slab image inside the margins.
            get => width - marginLeft - marginRight;
        }

        public int ImageHeight
        {
            // Same rule vertically, e.g. Height 800 with MarginTop 40 and MarginBottom 60 gives
            // 700.
            get => height - marginTop - marginBottom;
        }


        public Measurement Margin
        {
            get => margin;
            set
            {
                SetProperty(ref margin, value);
            }
        }

        public bool OutputSlabtributes
        {
            get => outputSlabtributes;
            set
            {
                SetProperty(ref outputSlabtributes, value);
            }
        }

        public bool CropRectangular
        {
            get => cropRectangular;
            set
            {
                SetProperty(ref cropRectangular, value);
            }
        }

        public int Offset
        {
            get => offset;
            set
            {
                SetProperty(ref offset, value);
            }
        }

        public int Blur
        {
            get => blur;
            set
            {
                SetProperty(ref blur, value);
            }
        }

        public int Opacity
        {
            get => opacity;
            set
            {
                SetProperty(ref opacity, value);
            }
        }

        // Enhancement Parameters
        public bool EnhanceEnabled
        {
            get => enhanceEnabled;
            set
            {
                SetProperty(ref enhanceEnabled, value);
            }
        }

        public int Contrast
        {
            get => contrast;
            set
            {
                SetProperty(ref contrast, value);
            }
        }

        public int Sharpness
        {
            get => sharpness;
            set
            {
                SetProperty(ref sharpness, value);
            }
        }

        public int Brightness
        {
            get => brightness;
            set
            {
                SetProperty(ref brightness, value);
            }
        }

        public int Presence
        {
            get => presence;
            set
            {
                SetProperty(ref presence, value);
            }
        }


        /// <summary>
        /// Only the Transparent style overrides the stored colour; with the Image style the stored
        /// background colour is still returned.
        /// </summary>
        public Color CurrentColor
        {
            // A transparent background shows no colour.
            get => backgroundStyle == BackgroundStyles.Transparent ? Color.Transparent : backgroundColor;
        }

        /// <summary>
        /// Serialized form of BackgroundColor, under the element name BackgroundColor.
        /// ColorTranslator.ToHtml writes a known colour by name and other colours as #RRGGBB and
        /// drops alpha, so a semi-transparent colour reloads opaque. On load, FromHtml parses the
        /// text and the value goes through the BackgroundColor setter, so CurrentColor is raised as
        /// well.
        /// </summary>
        [XmlElement("BackgroundColor")]
        public string XMLColor
        {
            get => ColorTranslator.ToHtml(BackgroundColor);
            set
            {
                BackgroundColor = ColorTranslator.FromHtml(value);
            }
        }

        /// <summary>
        /// The loaded overlay bitmap is runtime state only: it is not serialized and Equals ignores
        /// it, while the Overlay string is both saved and compared.
        /// </summary>
        [XmlIgnore]
        public EditableBitmap OverlayImage
        {
            get => overlayImage;
            set
            {
                SetProperty(ref overlayImage, value);
            }
        }
        #endregion [public interface]
        #region [Overrides]
        /// <summary>
        /// Uses only the name, width and height, all of which Equals compares, so equal objects
        /// hash alike. Example: a null name hashes as the empty string, and width 800 with height
        /// 600 adds 800 ^ (600 &lt;&lt; 16) = 800 ^ 39321600 = 39322400. Changing any of these
        /// three properties changes the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (name ?? "").GetHashCode() ^ width ^ (height << 16);
        }

        /// <summary>
        /// Two sets of options are equal when every saved setting is.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Colours are compared by ToArgb, so a named colour and a plain colour with the same
            // channels match, although Color's own equality tells them apart. Measurement fields
            // go through the static object.Equals, which treats two nulls as equal and null
            // against non-null as unequal before it calls the instance Equals.
            return obj is PresentationOptions o && o.name == name && o.width == width && o.height == height
                && o.marginLeft == marginLeft && o.marginRight == marginRight && o.marginTop == marginTop && o.marginBottom == marginBottom
                && o.backgroundStyle == backgroundStyle && o.backgroundColor.ToArgb() == backgroundColor.ToArgb() && o.backgroundImage == backgroundImage
                && Equals(o.backgroundImageLength, backgroundImageLength) && Equals(o.imageOffsetPercentX, imageOffsetPercentX) && Equals(o.imageOffsetPercentY, imageOffsetPercentY) && Equals(o.margin, margin)
                && o.overlay == overlay && o.overlayEnabled == overlayEnabled && o.tag == tag && o.dropShadow == dropShadow
                && o.outputSlabtributes == outputSlabtributes && o.cropRectangular == cropRectangular && o.offset == offset && o.blur == blur && o.opacity == opacity
                && o.enhanceEnabled == enhanceEnabled && o.contrast == contrast && o.sharpness == sharpness && o.brightness == brightness && o.presence == presence;
        }

        /// <summary>
        /// Shows the set by its name and returns null when Name was never assigned.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
        #endregion [Overrides]

        /// <summary>
        /// Values of BackgroundStyle; the three BackgroundIs flags map one to one onto these
        /// members.
        /// </summary>
        public enum BackgroundStyles
        {
            Color,
            Transparent,
            Image
        };
    }
}
