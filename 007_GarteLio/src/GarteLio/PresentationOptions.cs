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
    /// <summary>
    /// Settings for how a slab image is presented. BindableBase lets WPF bindings watch these
    /// properties; the class is also persisted with XmlSerializer, so the XmlIgnore and XmlElement
    /// attributes decide what is saved.
    /// </summary>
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

        #region [public interface]

        /// <summary>
        /// Starts as a plain colour background until something else is chosen.
        /// </summary>
        private BackgroundStyles backgroundStyle = BackgroundStyles.Color;

        /// <summary>
        /// Saved by name through XmlSerializer. Renaming a BackgroundStyles member stops older
        /// saved files from loading that value.
        /// </summary>
        public BackgroundStyles BackgroundStyle
        {
            get => default(BackgroundStyles);
            set
            {
            }
        }

        /// <summary>
        /// Not saved. Of the background-kind properties, only BackgroundStyle goes into the XML.
        /// </summary>
        [XmlIgnore]
        public bool BackgroundIsColor
        {
            get => true;
            set
            {
            }
        }

        /// <summary>
        /// Not saved, for the same reason as BackgroundIsColor.
        /// </summary>
        [XmlIgnore]
        public bool BackgroundIsTransparent
        {
            get => true;
            set
            {
            }
        }

        /// <summary>
        /// Not saved, for the same reason as BackgroundIsColor.
        /// </summary>
        [XmlIgnore]
        public bool BackgroundIsImage
        {
            get => true;
            set
            {
            }
        }

        public string Name
        {
            get => default(string);
            set
            {
            }
        }

        public int Width
        {
            get => default(int);
            set
            {
            }
        }

        public int Height
        {
            get => default(int);
            set
            {
            }
        }

        public int MarginLeft
        {
            get => default(int);
            set
            {
            }
        }

        public int MarginRight
        {
            get => default(int);
            set
            {
            }
        }

        public int MarginTop
        {
            get => default(int);
            set
            {
            }
        }

        public int MarginBottom
        {
            get => default(int);
            set
            {
            }
        }

        public Measurement BackgroundImageLength
        {
            get => default(Measurement);
            set
            {
            }
        }

        public Measurement ImageOffsetPercentX
        {
            get => default(Measurement);
            set
            {
            }
        }

        public Measurement ImageOffsetPercentY
        {
            get => default(Measurement);
            set
            {
            }
        }

        /// <summary>
        /// XmlSerializer does not write System.Drawing.Color usefully, so this property is
        /// excluded. XMLColor carries it in the file instead.
        /// </summary>
        [XmlIgnore]
        public Color BackgroundColor
        {
            get => default(Color);
            set
            {
            }
        }

        public string BackgroundImage
        {
            get => default(string);
            set
            {
            }
        }

        public string Overlay
        {
            get => default(string);
            set
            {
            }
        }

        public bool OverlayEnabled
        {
            get => true;
            set
            {
            }
        }

        public string Tag
        {
            get => default(string);
            set
            {
            }
        }

        public bool DropShadow
        {
            get => true;
            set
            {
            }
        }

        /// <summary>
        /// Read-only, so XmlSerializer skips it and it is never written to the XML.
        /// </summary>
        public int ImageWidth
        {
            get => default(int);
        }

        /// <summary>
        /// Read-only, so it is never written to the XML.
        /// </summary>
        public int ImageHeight
        {
            get => default(int);
        }


        public Measurement Margin
        {
            get => default(Measurement);
            set
            {
            }
        }

        public bool OutputSlabtributes
        {
            get => true;
            set
            {
            }
        }

        public bool CropRectangular
        {
            get => true;
            set
            {
            }
        }

        public int Offset
        {
            get => default(int);
            set
            {
            }
        }

        public int Blur
        {
            get => default(int);
            set
            {
            }
        }

        public int Opacity
        {
            get => default(int);
            set
            {
            }
        }

        // Enhancement Parameters
        public bool EnhanceEnabled
        {
            get => true;
            set
            {
            }
        }

        public int Contrast
        {
            get => default(int);
            set
            {
            }
        }

        public int Sharpness
        {
            get => default(int);
            set
            {
            }
        }

        public int Brightness
        {
            get => default(int);
            set
            {
            }
        }

        public int Presence
        {
            get => default(int);
            set
            {
            }
        }


        /// <summary>
        /// Read-only, so it is never saved.
        /// </summary>
        public Color CurrentColor
        {
            get => default(Color);
        }

        /// <summary>
        /// Text form of BackgroundColor, written under the element name "BackgroundColor". Renaming
        /// the element would break existing files; changing the text format would do the same.
        /// </summary>
        [XmlElement("BackgroundColor")]
        public string XMLColor
        {
            get => default(string);
            set
            {
            }
        }

        /// <summary>
        /// A loaded bitmap, not saved. Only the Overlay string goes into the XML.
        /// </summary>
        [XmlIgnore]
        public EditableBitmap OverlayImage
        {
            get => default(EditableBitmap);
            set
            {
            }
        }
        #endregion [public interface]
        #region [Overrides]
        /// <summary>
        /// Equals and GetHashCode are overridden as a pair. Any change to one must keep equal
        /// objects giving equal hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        public override bool Equals(object obj)
        {
            return true;
        }

        public override string ToString()
        {
            return null;
        }
        #endregion [Overrides]

        /// <summary>
        /// The member names are what appear in saved XML. Adding members is fine; renaming or
        /// removing them affects stored settings.
        /// </summary>
        public enum BackgroundStyles
        {
            Color,
            Transparent,
            Image
        };
    }
}
