namespace GarteLio
{
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// The colours a shape is drawn in, for a valid and for an invalid shape.
    /// </summary>
    public struct ColorSwatch
    {
        public static readonly ColorSwatch Empty = new ColorSwatch();

        public Color FillColor { get; set; }
        public Color LineColor { get; set; }
        public Color InvalidFillColor { get; set; }
        public Color InvalidLineColor { get; set; }
    }

    /// <summary>
    /// The swatches for a shape under the mouse and for a selected shape.
    /// </summary>
    public interface INWDColorScheme
    {
        ColorSwatch HoverSwatch { get; }
        ColorSwatch SelectSwatch { get; }
    }

    public class NWDColorScheme : INWDColorScheme
    {
        public ColorSwatch HoverSwatch { get; set; }
        public ColorSwatch SelectSwatch { get; set; }
    }

    /// <summary>
    /// The slab being worked on, with the colour schemes of its production and milling views.
    /// </summary>
    public class SlabAuthenticateManager
    {
        public static SlabAuthenticateManager Current { get; set; } = new SlabAuthenticateManager();

        public AuthenticatedSlab ThisSlab { get; set; } = new AuthenticatedSlab();

        public class AuthenticatedSlab
        {
            public int ProductID { get; set; }
            public INWDColorScheme ProductionColorScheme { get; set; } = new NWDColorScheme();
            public INWDColorScheme MillingColorScheme { get; set; } = new NWDColorScheme();
        }
    }

    /// <summary>
    /// The drawing settings of a product: its colour schemes and the hatch style (a HatchStyle value).
    /// </summary>
    public class ProductIDClass
    {
        private static readonly Dictionary<int, ProductIDClass> classes = new Dictionary<int, ProductIDClass>();

        public INWDColorScheme Slab3dxColorScheme { get; set; } = new NWDColorScheme();
        public INWDColorScheme MillingColorScheme { get; set; } = new NWDColorScheme();
        public int HatchStyle { get; set; } = (int)System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal;

        /// <summary>
        /// The settings of a product; a product met for the first time gets the default settings.
        /// </summary>
        public static ProductIDClass GetIDClass(int productID)
        {
            if (!classes.TryGetValue(productID, out ProductIDClass c))
                classes[productID] = c = new ProductIDClass();
            return c;
        }
    }
}
