using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.ExceptionServices;
using System.Dynamic;
using GarviZo;
using GarviZo.Unit;
using System.IO;
using System.Linq;
using PelleVio;

namespace ValtaVel
{
	#region MillimetersPerPixel

	// Converting between "on-disk" units and display units, e.g. inches per pixel
	[Serializable]
	public class MillimetersPerPixel : Ratio, IXmlSerializable
	{
		/// <summary>
		/// Height of one pixel in millimetres; value is its width. The two differ only when the
		/// pixel size was given per axis.
		/// </summary>
		private double yValue;

		public MillimetersPerPixel() : base()
		{
		}

		public MillimetersPerPixel(Millimeter mm, double pixels)
			: base(mm.value, pixels)
		{
			yValue = value;
		}

		public MillimetersPerPixel(Millimeter mm, Pixel pixels)
			: base(mm.value, pixels.value)
		{
			yValue = value;
		}

		public MillimetersPerPixel(double millimetersPerPixel)
			: this(millimetersPerPixel, millimetersPerPixel)
		{
		}

		/// <summary>
		/// A pixel x millimetres wide and y millimetres high.
		/// </summary>
		public MillimetersPerPixel(double x, double y)
			: base(x, 1.0)
		{
			yValue = y;
		}

		public MillimetersPerPixel(Millimeter x, Millimeter y)
			: this(x.value, y.value)
		{
		}

		/// <summary>
		/// The pixel size of an image of the given pixel and inch size; 1000 pixels over 10 inches
		/// gives 0.254 mm.
		/// </summary>
		public MillimetersPerPixel(int widthPixels, int heightPixels, double widthInch, double heightInch)
			: this(widthInch * GarviZo.Unit.Units.inchtomm / widthPixels, heightInch * GarviZo.Unit.Units.inchtomm / heightPixels)
		{
		}

		public double MillimetersPerPixelX => (double)value;

		public double MillimetersPerPixelY => yValue;

		public double WidthMillimeters => MillimetersPerPixelX;

		public double HeightMillimeters => MillimetersPerPixelY;

		/// <summary>
		/// One size for both axes: the mean of the pixel's width and height.
		/// </summary>
		public double MillimetersPerPixelScalar => (MillimetersPerPixelX + MillimetersPerPixelY) / 2.0;

		public bool IsZero => MillimetersPerPixelX == 0.0 || MillimetersPerPixelY == 0.0;

		public Millimeter OnePixel => new Millimeter(MillimetersPerPixelScalar);

		/// <summary>
		/// value is millimetres per pixel, so 0.5 mm/px with 10 pixels gives 5 mm.
		/// </summary>
		public Millimeter GetMM(double pixels)
		{
			return new Millimeter((double)value * pixels);
		}

		public Millimeter GetMM(Pixel pixels)
		{
			return GetMM(pixels.value);
		}

		/// <summary>
		/// Divides by the ratio; a zero ratio gives infinity or NaN.
		/// </summary>
		public double GetPixels(Millimeter mm)
		{
			return mm.value / (double)value;
		}

		/// <summary>
		/// Convert.ToInt32 rounds halves to even, so 2.5 pixels gives 2 and 3.5 gives 4.
		/// </summary>
		public int GetClosestPixel(Millimeter mm)
		{
			return Convert.ToInt32(GetPixels(mm));
		}

		/// <summary>
		/// The pixels an area covers: 1 m² is a million mm², over the area of one pixel.
		/// </summary>
		public double GetPixels(UnitArea<Meter> m)
		{
			return m.value * 1e6 / (MillimetersPerPixelX * MillimetersPerPixelY);
		}

		/// <summary>
		/// Flips y so world y grows upward while screen y grows downward, e.g. a y of 10 px with
		/// ySize 100 gives row 90.
		/// </summary>
		public System.Drawing.Point GetPixels(BasicPoint worldInMM, int ySize)
		{
			int x = GetClosestPixel(new Millimeter(worldInMM.x));
			int y = GetClosestPixel(new Millimeter(worldInMM.y));
			return new System.Drawing.Point(x, ySize - y);
		}

		/// <summary>
		/// The result is always stored per 1 pixel, so the denominator is never zero.
		/// </summary>
		public static MillimetersPerPixel operator *(MillimetersPerPixel l, double r)
		{
			return new MillimetersPerPixel(l.MillimetersPerPixelX * r, l.MillimetersPerPixelY * r);
		}

		public static MillimetersPerPixel operator *(MillimetersPerPixel l, Ratio r)
		{
			// Canonicalize on 1 pixel X side of equations (or avoid 0 denominators)
			return new MillimetersPerPixel(l.MillimetersPerPixelX * (double)r.value, l.MillimetersPerPixelY * (double)r.value);
		}

		public override string ToString()
		{
			return value + " mm/" + Pixel.UnitsTags[0];
		}

		/// <summary>
		/// A length in millimetres over the pixel size gives pixels.
		/// </summary>
		public static double operator /(double millimeters, MillimetersPerPixel mpp)
		{
			return millimeters / mpp.MillimetersPerPixelScalar;
		}

		/// <summary>
		/// A number of pixels times the pixel size gives millimetres.
		/// </summary>
		public static double operator *(double pixels, MillimetersPerPixel mpp)
		{
			return pixels * mpp.MillimetersPerPixelScalar;
		}

		public static explicit operator double(MillimetersPerPixel mpp)
		{
			return mpp.MillimetersPerPixelScalar;
		}

		public static bool operator ==(MillimetersPerPixel mpp, double d)
		{
			return !(mpp is null) && mpp.MillimetersPerPixelScalar == d;
		}

		public static bool operator !=(MillimetersPerPixel mpp, double d)
		{
			return !(mpp == d);
		}

		/// <summary>
		/// A larger pixel size is a coarser resolution.
		/// </summary>
		public static bool operator >(MillimetersPerPixel l, MillimetersPerPixel r)
		{
			return l.MillimetersPerPixelScalar > r.MillimetersPerPixelScalar;
		}

		public static bool operator <(MillimetersPerPixel l, MillimetersPerPixel r)
		{
			return l.MillimetersPerPixelScalar < r.MillimetersPerPixelScalar;
		}

		/// <summary>
		/// The coarser of two pixel sizes.
		/// </summary>
		public static MillimetersPerPixel Max(MillimetersPerPixel l, MillimetersPerPixel r)
		{
			return l > r ? l : r;
		}

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		/// <summary>
		/// The pixel's width and height in millimetres, as the X and Y attributes WriteXml writes
		/// (a missing Y is the width); Skip then moves the reader past this element.
		/// </summary>
		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			string x = reader.GetAttribute("X"), y = reader.GetAttribute("Y");
			if (x != null)
				datum = double.Parse(x, System.Globalization.CultureInfo.InvariantCulture);
			yValue = y != null ? double.Parse(y, System.Globalization.CultureInfo.InvariantCulture) : datum;
			reader.Skip();
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{ 
			writer.WriteAttributeString("X", MillimetersPerPixelX.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString("Y", MillimetersPerPixelY.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
		}
		#endregion
	}

	#region PixelsPerMillimeter

	// Converting between "on-disk" units and display units, e.g. inches per pixel
	[Serializable]
	public class PixelsPerMillimeter : Ratio, IXmlSerializable
	{
		public PixelsPerMillimeter() : base()
		{
		}

		public PixelsPerMillimeter(double pixels, Millimeter mm)
			: base(pixels, mm.value)
		{
		}

		/// <summary>
		/// value is pixels per millimetre, so 4 px/mm with 8 pixels gives 2 mm.
		/// </summary>
		public Millimeter GetMM(double pixels)
		{
			return new Millimeter(pixels / (double)value);
		}

		public double GetPixels(Millimeter mm)
		{
			return (double)value * mm.value;
		}

		/// <summary>
		/// The result is kept per 1 mm, in the same way as MillimetersPerPixel.
		/// </summary>
		public static PixelsPerMillimeter operator *(PixelsPerMillimeter l, double r)
		{
			return new PixelsPerMillimeter((double)l.value * r, new Millimeter(1.0));
		}

		public override string ToString()
		{
			return value + " " + Pixel.UnitsTags[0] + "/mm";
		}

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		/// <summary>
		/// The pixels per millimetre, as the Value attribute WriteXml writes.
		/// </summary>
		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			string v = reader.GetAttribute("Value");
			if (v != null)
				datum = double.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
			reader.Skip();
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString("Value", ((double)value).ToString("R", System.Globalization.CultureInfo.InvariantCulture));
		}
		#endregion
	}

	#region Pixel

	// http://mathworld.wolfram.com/Screen.html
	// When combined (multiplied) with a MillimetersPerPixel, converts world to Screen coordinates
	public class Pixel : UnitOfMeasurement
	{
		public static readonly List<string> UnitsTags = new List<string>() { "px", "pixel", "pixels" };

		// world in world->screen coordinates
		public Pixel(Millimeter world, MillimetersPerPixel mpp, int ySize = -1)
			: base(mpp.GetPixels(world))
		{
		}

		// This enables direct operations on double values, e.g. adding pixels
		public Pixel(double d)
			: base(d)
		{
		}

		public Pixel()
			: base()
		{
		}

        // For NWDtesting
        public override GarviZo.UnitOfMeasurement Clone()
        {
            return new Pixel(value);
        }

        public Millimeter GetWorld(MillimetersPerPixel mpp, int ySize = -1)
        {
            return GetWorld(value, mpp, ySize);
        }

        // Refers to the bottom left of the screen
        public static Millimeter GetWorld(double pixels, MillimetersPerPixel mpp, int ySize = -1)
        {
            return new Millimeter((double)mpp.value * pixels);
        }

        // Round the value to the nearest integer, where #.5 rounds UP
        public int ToScreen()
		{
			return Convert.ToInt32(Math.Floor(value + 0.5));
		}

        public override string UnitsText
        {
            get { return UnitsTags[0]; }
        }

        public static bool operator >(Pixel l, Pixel r)
        {
            return (l.value > r.value);
        }

        public static bool operator <(Pixel l, Pixel r)
        {
            return (l.value < r.value);
        }

        public static bool operator >=(Pixel l, Pixel r)
        {
            return (l.value >= r.value);
        }

        public static bool operator <=(Pixel l, Pixel r)
        {
            return (l.value <= r.value);
        }

        /// <summary>
        /// Compares value directly, so a null operand throws instead of comparing as null.
        /// </summary>
        public static bool operator ==(Pixel l, Pixel r)
        {
            return (l.value == r.value);
        }

        public static bool operator !=(Pixel l, Pixel r)
        {
            return (l.value != r.value);
        }

        /// <summary>
        /// Equality and the hash both use value, so equal pixels hash the same.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Pixel)
                return (value == ((Pixel)obj).value);
            else
                return false;
        }

        // for generating a hash function for this point
        public override int GetHashCode()
        {
            return this.value.GetHashCode();
        }

        // These return new pixel objects, barring zero operations

        public static Pixel operator -(Pixel d)
        {
            return new Pixel(-d.value);
        }

        public static Pixel operator +(Pixel d)
        {
            return new Pixel(d.value);	// NOT VALUE; basically a NOP op
        }

        public static Pixel operator +(Pixel l, Pixel r)
        {
            return new Pixel(l.value + r.value);
        }

        public static Pixel operator -(Pixel l, Pixel r)
        {
            return new Pixel(l.value + -r.value);
        }
        // Dimension recongnized operators

        public static UnitArea<Pixel> operator *(Pixel l, Pixel r)
        {
            return new UnitArea<Pixel>(l.value * r.value);
        }

        /// <summary>
        /// A zero divisor gives infinity or NaN rather than an exception.
        /// </summary>
        public static Unitless operator /(Pixel l, Pixel r)
        {
            return new Unitless(l.value / r.value);
        }

        // Dimension unrecongnized operators, e.g. as a Unit Type
        public static Pixel operator *(Pixel l, TParameter t)
        {
            return new Pixel(l.value * t);
        }

        public static Pixel operator *(double d, Pixel t)
        {
            return new Pixel(d * t.value);
		}

		public static Pixel operator /( double d, Pixel t )
		{
			return new Pixel( d / t.value );
		}


		public static Pixel Abs(Pixel d)
        {
            return new Pixel(Math.Abs(d.value));
        }

        public static Pixel Ceiling(Pixel d)
        {
            return new Pixel(Math.Ceiling(d.value));
        }

        public static Pixel Floor(Pixel d)
        {
            return new Pixel(Math.Floor(d.value));
        }

        #region For NWDtestable in PelleVio

        /// <summary>
        /// Reads exactly the one double that BinarySerializeOut(BinaryWriter) writes.
        /// </summary>
        override public ITestCaptureSupport CreateFrom(BinaryReader reader)
        {
            Pixel pval = new Pixel();
            double value = reader.ReadDouble();
            pval.value = value;
            return pval;
        }

        override public void BinarySerializeOut(BinaryWriter writer)
        {
            writer.Write(value);
        }

        override public string BinarySerializeOut()
        {
            return "\"" + value.ToString() + "\"";
        }

        /// <summary>
        /// Gives a C# expression that builds this value, with the value passed as a double literal.
        /// </summary>
        override public string AsTestConstructor()
        {
            return "new ValtaVel.Pixel(" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture) + ")";
        }

        #endregion

        #endregion
    }

	public static class PixelExtensions
	{
        public static Pixel pixel(this double value)
        {
            return new Pixel(value);
        }

        public static Pixel pixel(this float value)
        {
            return new Pixel(value);
        }

        public static Pixel pixel(this int value)
        {
            return new Pixel(value);
        }

        /// <summary>
        /// On equal values Min returns l and Max returns l, never a new object.
        /// </summary>
        public static Pixel Min(Pixel l, Pixel r)
        {
            return (l.value > r.value) ? r : l;
        }

        public static Pixel Max(Pixel l, Pixel r)
        {
            return (l.value < r.value) ? r : l;
        }

        /// <summary>
        /// Math.Round rounds halves to even, unlike ToScreen, e.g. 2.5 gives 2.
        /// </summary>
        public static Pixel Round(Pixel t)
        {
            return new Pixel(Math.Round(t.value));
        }
    }
}
