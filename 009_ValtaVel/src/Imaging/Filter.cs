/*
 * Holds four image-adjustment settings (sharpness, contrast, brightness, presence) and turns a
 * source bitmap into an enhanced copy by applying them in a fixed order. Each setting goes through
 * SetProperty, which raises PropertyChanged. The parameterised constructors subscribe
 * Filter_PropertyChanged, so any later setting change drops the cached enhanced bitmap. The static
 * BuildEnhanced copies the source pixels into a target buffer and runs contrast, brightness,
 * sharpening and midtone stages on it in place, skipping each stage whose setting is at its
 * neutral value. The settings persist either through a string-keyed dictionary
 * (SerializeTo/SerializeFrom) or as XML attributes through IXmlSerializable.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Security.Permissions;

namespace Imaging
{
    [Serializable]
    public sealed class Filter : IDisposable, IXmlSerializable, INotifyPropertyChanged
    {
        #region Fields (5)

        /// <summary>
        /// Marked NonSerialized, like the two bitmaps below, so binary serialization carries only
        /// the integer settings and the disposed flag.
        /// </summary>
        [NonSerialized] private EditableBitmap _convolved = null;
        [NonSerialized] private EditableBitmap _sourceImage = null;
        [NonSerialized] private EditableBitmap _enhancedImage = null;

        /// <summary>
        /// These initial values are what a Filter keeps when built with a null settings object or
        /// through the parameterless constructor.
        /// </summary>
        private int _sharpness = -1;
        private int _contrast = -1;
        private int _brightness = 0;
        private int _presence = 11;

        private bool _disposed = false;

        #endregion Fields

        #region Properties (8)

        [XmlIgnore]
        public EditableBitmap Convolved
        {
            get { return _convolved; }
        }

        [XmlIgnore]
        public EditableBitmap SourceImage
        {
            // Falls back to Convolved when no source has been set. A non-null fallback is stored
            // in _sourceImage, so later reads keep it; a null one is checked again on each read.
            private get {
                if (_sourceImage == null)
                {
                    _sourceImage = Convolved;
                }
                return _sourceImage;
            }
            set { _sourceImage = value; }
        }

        [XmlIgnore]
        public EditableBitmap EnhancedImage
        {
            private get { return _enhancedImage; }
            set { _enhancedImage = value; }
        }

        public int Brightness
        {
            get { return _brightness; }
            set { SetProperty(ref _brightness, value); }
        }

        public int Contrast
        {
            get { return _contrast; }
            set { SetProperty(ref _contrast, value); }
        }

        public int Sharpness
        {
            get { return _sharpness; }
            set { SetProperty(ref _sharpness, value); }
        }

        public int Presence
        {
            get { return _presence; }
            set { SetProperty(ref _presence, value); }
        }

        #endregion Properties

        #region Constructor/Destructor (3)

        public Filter(Imaging.EditableBitmap source = null, int sharpness = -1, int contrast = -1, int brightness = 0, int presence = 11, Imaging.EditableBitmap enhanced = null)
        {
            SourceImage = source;
            Sharpness = sharpness;
            Contrast = contrast;
            Brightness = brightness;
            Presence = presence;
            // The properties above are assigned while PropertyChanged still has no subscribers, so
            // construction raises nothing. A supplied enhanced image is stored after the handler
            // is attached, so it survives construction.
            PropertyChanged += Filter_PropertyChanged;
            if(enhanced != null)
            {
                _enhancedImage = enhanced;
            }
        }

        /// <summary>
        /// With a null sourceSettings the four settings keep their field initial values. Otherwise
        /// the integers are copied, so later changes to the other Filter do not reach this one.
        /// </summary>
        public Filter(Imaging.EditableBitmap source = null, Filter sourceSettings = null, Imaging.EditableBitmap enhanced = null)
        {
            SourceImage = source;
            if (sourceSettings != null)
            {
                Sharpness = sourceSettings.Sharpness;
                Contrast = sourceSettings.Contrast;
                Brightness = sourceSettings.Brightness;
                Presence = sourceSettings.Presence;
            }
            PropertyChanged += Filter_PropertyChanged;
            if (enhanced != null)
            {
                _enhancedImage = enhanced;
            }
        }

        /// <summary>
        /// Any setting change makes the cached enhanced image stale, so the reference is cleared
        /// rather than reused.
        /// </summary>
        private void Filter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _enhancedImage = null;
        }

        /// <summary>
        /// Leaves all settings at their field initial values and attaches no handler, so property
        /// changes on an instance built this way do not clear the enhanced image. XmlSerializer
        /// needs a public parameterless constructor like this one.
        /// </summary>
        public Filter()
        {
        }

        #endregion

        #region Actions

        public void Dispose()
        {
            Dispose(true);
            _disposed = true;
        }

        public bool Disposed
        {
            get { return _disposed; }
        }

        /// <summary>
        /// Disposes the enhanced and convolved bitmaps; SourceImage is not disposed here. v is true
        /// when called from Dispose, which then suppresses finalization.
        /// </summary>
        private void Dispose(bool v)
        {
            if (_enhancedImage != null)
            {
                _enhancedImage.Dispose();
            }
            if (_convolved != null)
            {
                _convolved.Dispose();
            }
            if (v)
            {
                System.GC.SuppressFinalize(this);
            }
        }

        #endregion
        #region Functions (5)

        static public EditableBitmap BuildEnhanced(EditableBitmap source, Filter sourceSettings = null, EditableBitmap enhanced = null)
        {
            // Without settings there is nothing to apply, so null is returned even when source is
            // non-null.
            if(sourceSettings == null)
            {
                return null;
            }
            return BuildEnhanced(source, sourceSettings.Sharpness, sourceSettings.Contrast, sourceSettings.Brightness, sourceSettings.Presence, enhanced);
        }

        /// <summary>
        /// Returns null for a null source. Otherwise the result is the enhanced buffer: a supplied
        /// one is overwritten in place, with its size not checked here, and a missing one is
        /// allocated at the source's pixel size.
        /// </summary>
        static public EditableBitmap BuildEnhanced(EditableBitmap source, int sharpness, int contrast, int brightness, int presence, EditableBitmap enhanced)
        {
            if (source == null)
            {
                return null;
            }
            if (enhanced == null)
            {
                enhanced = new EditableBitmap(source.PixelWidth, source.PixelHeight);
            }

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            // The stages below mutate enhanced in place, so the source pixels must be copied in
            // first. Each later stage works on the output of the one before it, so reordering them
            // changes the result.
            source.CopyPixels(enhanced);
            // Debug.WriteLine is compiled only into DEBUG builds, so these timing lines appear
            // only there.
            System.Diagnostics.Debug.WriteLine($"Copying enhanced: {stopwatch.Elapsed.ToString()}");

            stopwatch.Restart();
            // Each stage is skipped when its setting equals the neutral value:
            // ContrastEnhancement.Balanced, brightness 0, NoSharpening and MidtoneNoBias
            // respectively.
            if (contrast != ContrastEnhancement.Balanced)
            {
                enhanced.ContrastLevel(contrast);
            }
            if (brightness != 0)
            {
                enhanced.LightenDarken(brightness);
            }
            System.Diagnostics.Debug.WriteLine($"contrast & brightness: {stopwatch.Elapsed.ToString()}");

            stopwatch.Restart();
            if (sharpness != SharpenConvolutionMatrix3x3.NoSharpening)
            {
                enhanced.Sharpen(sharpness, true);
            }
            System.Diagnostics.Debug.WriteLine($"sharpening: {stopwatch.Elapsed.ToString()}");

            stopwatch.Restart();
            if (presence != MidtoneBias.MidtoneNoBias)
            {
                enhanced.BiasMidtones(presence);
            }
            System.Diagnostics.Debug.WriteLine($"midtones: {stopwatch.Elapsed.ToString()}");
            return enhanced;
        }

        private void ReEvaluateConvolution()
        {
            // Starts from a clone of Convolved, or null when there is none. BuildEnhanced then
            // copies SourceImage (itself falling back to Convolved) into that buffer, or allocates
            // one, and applies this instance's settings. When both are null, EnhancedImage ends up
            // null.
            EnhancedImage = Convolved?.Clone();
            EnhancedImage = BuildEnhanced(SourceImage, this, EnhancedImage);
        }

        /// <summary>
        /// Keys are lowercase and values are boxed ints; SerializeFrom reads the same four keys
        /// back.
        /// </summary>
        public void SerializeTo(PelleVio.SerializableDictionary<string, object> dictionary)
        {
            dictionary["brightness"] = this.Brightness;
            dictionary["contrast"] = this.Contrast;
            dictionary["presence"] = this.Presence;
            dictionary["sharpness"] = this.Sharpness;
        }

        public void SerializeFrom(PelleVio.SerializableDictionary<string, object> dictionary)
        {
            // Each assignment goes through the property setter, so a changed value raises
            // PropertyChanged and, with the handler attached, clears the enhanced image. The third
            // arguments are 0 and -1 for brightness and contrast, matching the field initial
            // values, and named constants for presence and sharpness.
            this.Brightness = HeosUtility.GetAttributeValue(dictionary, "brightness", 0);
            this.Contrast = HeosUtility.GetAttributeValue(dictionary, "contrast", -1);
            this.Presence = HeosUtility.GetAttributeValue(dictionary, "presence", MidtoneBias.MidtoneNoBias);
            this.Sharpness = HeosUtility.GetAttributeValue(dictionary, "sharpness", SharpenConvolutionMatrix3x3.NoSharpening);
        }
        #endregion Functions
        #region IXml

        #region IXmlSerializable
        /// <summary>
        /// Returning null is what IXmlSerializable expects when no schema is supplied.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return (null);
        }

        public void ReadXml(XmlReader reader)
        {
            // The element WriteXml writes holds the values as its attributes.
            if (reader.GetAttribute("brightness") != null)
            {
                // Only brightness is tested. If any of the other three attributes is absent,
                // GetAttribute returns null and int.Parse throws.
                Brightness = int.Parse(reader.GetAttribute("brightness"));
                Contrast = int.Parse(reader.GetAttribute("contrast"));
                Presence = int.Parse(reader.GetAttribute("presence"));
                Sharpness = int.Parse(reader.GetAttribute("sharpness"));
                // Skip moves the reader past this whole element, so the caller continues at the
                // next node after it.
                reader.Skip();
                return;
            }
            // Child-element form: reading stops at the first node named filter or at end of input.
            // Names other than the four settings are passed over, and a setting that never appears
            // keeps its current value.
            while(reader.Read())
            {
                if(reader.Name.Equals("filter"))
                {
                    break;
                }
                if(reader.Name.Equals("brightness"))
                {
                    // Moves onto the text node, parses it, then moves to the closing tag. For
                    // example, <brightness>5</brightness> sets Brightness to 5 and leaves the
                    // reader on </brightness>.
                    reader.Read();
                    Brightness = int.Parse(reader.Value);
                    reader.Read();
                }
                else if (reader.Name.Equals("contrast"))
                {
                    reader.Read();
                    Contrast = int.Parse(reader.Value);
                    reader.Read();
                }
                else if (reader.Name.Equals("presence"))
                {
                    reader.Read();
                    Presence = int.Parse(reader.Value);
                    reader.Read();
                }
                else if (reader.Name.Equals("sharpness"))
                {
                    reader.Read();
                    Sharpness = int.Parse(reader.Value);
                    reader.Read();
                }
            }
        }

        /// <summary>
        /// XmlSerializer writes the wrapping element itself, so only attributes are added here; the
        /// attribute branch of ReadXml reads them back.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Values are written as attributes of the element.
            writer.WriteAttributeString("brightness", Brightness.ToString());
            writer.WriteAttributeString("contrast", Contrast.ToString());
            writer.WriteAttributeString("presence", Presence.ToString());
            writer.WriteAttributeString("sharpness", Sharpness.ToString());
        }
        #endregion
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        #region SetPropertyHelpers
        /// <summary>
        /// Checks if the property already matches the desired value. Sets the property and
        /// notifies listeners only when necessary.
        /// </summary>
        /// <typeparam name="T">Type of the property.</typeparam>
        /// <param name="storage">Reference to a property with both getter and setter.</param>
        /// <param name="value">Desired value for the property.</param>
        /// <param name="propertyName">Name of the property used to notify listeners. This
        /// value is optional and can be provided automatically when invoked from compilers that
        /// support CallerMemberName.</param>
        /// <returns>True if the value was changed, false if the existing value matched the
        /// desired value.</returns>
        private bool SetProperty<T>(ref T storage, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Uses object.Equals, so two equal int values compare equal and nothing is raised:
            // setting 5 twice notifies only once.
            if (Equals(storage, value))
            {
                return false;
            }

            storage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
        #endregion
    }
}
