using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using GarviZo;
using GarviZo.Unit;
using Xunit;

namespace Desktop.Tests
{
    public class MeasurementTests
    {
        private static Measurement Parse(string s, out Measurement.ParseResult result)
        {
            result = Measurement.Parse(s, ParseStyle.Standard, out UnitOfMeasurement value, out Measurement.MeasurementType type,
                out string[] units, out UnitSelection preferred);
            return result == Measurement.ParseResult.Success ? new Measurement(value, type) : null;
        }

        [Fact]
        public void ConvertsBetweenUnitsOfTheSameKind()
        {
            Assert.Equal(25.4, Length.inch(1).ConvertTo(typeof(Millimeter)).Datum, 9);
            Assert.Equal(12, Length.foot(1).ToUnits(UnitSelection.Inch).Datum, 9);
            Assert.Equal(120, Length.meter(1.2).ToUnits(UnitSelection.Centimeter).Datum, 9);
            Assert.Equal(144, Area.sqft(1).ToUnits(UnitSelection.Inch).Datum, 9);
            Assert.Equal(1e6, Volume.cum(1).ToUnits(UnitSelection.Centimeter).Datum, 6);
            Assert.Equal(50.8, ((Millimeter)new Measurement(2, UnitSelection.Inch)).Datum, 9);
            Assert.Equal(7, new Currency(7.0).ToUnits(UnitSelection.Millimeter).Datum);
            Assert.Throws<InvalidCastException>(() => Length.mm(1).ConvertTo(typeof(UnitArea<Millimeter>)));
        }

        [Fact]
        public void ACurrencyPrintsWithAFormatOfFewerThanSixCharacters()
        {
            Assert.Contains("12", new Currency(12.5).ToString());
            Assert.Contains("12", new Currency(12.5).ToString("C"));
        }

        [Fact]
        public void ParsesImperialText()
        {
            Measurement.ParseResult result;
            Measurement m = Parse("12 3/8 in", out result);
            Assert.IsType<Inch>(m.Value);
            Assert.Equal(12.375, m.Data);
            Assert.Equal(63.5, Parse("5' 3 1/2\"", out result).Data, 9);
            Assert.Equal(-1.5, Parse("-1-1/2 inches", out result).Data);
            m = Parse("3 sq ft", out result);
            Assert.Equal(Measurement.MeasurementType.Area, m.Type);
            Assert.IsType<UnitArea<Foot>>(m.Value);
            Assert.Equal(3, m.Value.Datum);
        }

        [Fact]
        public void ParsesMetricTextAndRejectsBadText()
        {
            Measurement.ParseResult result;
            Assert.Equal(12.5, Parse("12.5 mm", out result).Data);
            Measurement m = Parse("1 m 20 cm", out result);
            Assert.IsType<Centimeter>(m.Value);
            Assert.Equal(120, m.Data, 9);
            Assert.Equal(Measurement.MeasurementType.Volume, Parse("2 m³", out result).Type);
            Parse("12 parsecs", out result);
            Assert.Equal(Measurement.ParseResult.UnknownUnits, result);
            Parse("twelve mm", out result);
            Assert.Equal(Measurement.ParseResult.BadNumber, result);
            Parse("1 m 2 sq m", out result);
            Assert.Equal(Measurement.ParseResult.MixedUnits, result);
            Assert.Equal(12.5, new Measurement("$12.50", ParseStyle.Standard).Data);

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal(1234.5, new Measurement("1.234,5 mm").Data);
                Assert.Equal("12,5 mm", new Measurement(12.5, UnitSelection.Millimeter).ToString());
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void PrintsInchFractionsAndConvertedUnits()
        {
            Measurement m = new Measurement(12.375, UnitSelection.Inch);
            Assert.Equal("12 3/8 in", m.ToString(null, ParseStyle.Standard));
            Assert.Equal("12.38 in", m.ToString("F2", ParseStyle.Standard));
            Assert.Equal("-3/4 in", new Measurement(-0.75, UnitSelection.Inch).ToString(null, ParseStyle.Standard));
            m.DisplayUnits = UnitSelection.Millimeter;
            Assert.Equal("314.325 mm", m.ToString(null, ParseStyle.Standard));
            Assert.Equal("3 ft²", new Measurement(3, UnitSelection.Foot, Measurement.MeasurementType.Area).ToString(null, ParseStyle.Standard));
            Measurement side = new Measurement(2, UnitSelection.Meter);
            Assert.Equal("4 m²", (side * side).ToString(null, ParseStyle.Standard));
            Assert.Equal("2 m", (side * side / side).ToString(null, ParseStyle.Standard));
            Assert.Equal("8 m³", (side * side * side).ToString(null, ParseStyle.Standard));
        }

        [Fact]
        public void RoundTripsThroughXml()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Measurement));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, new Measurement(12.3456, UnitSelection.Foot));
            Measurement back = (Measurement)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.IsType<Foot>(back.Value);
            Assert.Equal(12.3456, back.Data);
            writer = new StringWriter();
            serializer.Serialize(writer, new Measurement(2.5, UnitSelection.Meter));
            Assert.Equal("2.5 m", ((Measurement)serializer.Deserialize(new StringReader(writer.ToString()))).ToString(null, ParseStyle.Standard));
        }

        [Fact]
        public void ReadsTypedTextAndAveragesReadings()
        {
            Assert.Equal(12, new Measurement("12", new SizedUnit(UnitSelection.Millimeter)).Data);
            Assert.Throws<BadUnitsException>(() => new Measurement("12 parsecs", new SizedUnit(UnitSelection.Millimeter)));
            Assert.Throws<ArgumentNullException>(() => new Measurement("", new SizedUnit(UnitSelection.Millimeter)));

            Measurement m = new Measurement(0, UnitSelection.Millimeter);
            m.SetValue(Length.cm(1));
            m.SetValue(Length.mm(30));
            m.SetValue(Length.mm(50));
            Assert.IsType<Millimeter>(m.Value);
            m.InsertAverageIntoSample();
            Assert.Equal(30, m.Data, 9);
            m.SetValue(Length.mm(100));
            m.InsertMedianIntoSample();
            Assert.Equal(40, m.Data, 9);
            Assert.Equal("40 mm", new Measurement(m.AsMeasuredString()).ToString(null, ParseStyle.Standard));
        }
    }
}
