// The colour palette, the colour table entities and the integer attribute value that ObveRex.Line.WriteDXF
// reads: a palette colour is its own RGB value; no colour table entity is known, so no name resolves to one.
using System;

namespace FENDETOAppServices
{
    public class ColorDefinition
    {
        public ColorDefinition(int rgb) { Rgb = rgb & 0xffffff; }

        public int Rgb { get; }

        public string SkiaColorTinyHex { get { return "#" + Rgb.ToString("x6"); } }
    }

    public static class StaticColorList
    {
        public static ColorDefinition LookupPaletteColor(int rgb) { return new ColorDefinition(rgb); }
    }

    public static class Colors
    {
        public static ColorDefinition GetColorDefinition(string name) { return new ColorDefinition(0); }
    }

    public class FENDETOColorTableEntity
    {
        public string CstringValue { get; set; }
    }

    public static class GraphicalEntity0
    {
        public static object GetEntityFromString(string name) { return null; }
    }

    public class RetInt2
    {
        public int Value { get; set; }

        public string Text { get; set; }

        public static explicit operator int(RetInt2 r) { return r.Value; }

        public static explicit operator string(RetInt2 r) { return r.Text; }
    }
}
