using System.Collections.Generic;
using System.Windows;

namespace Gallevan.Utilities
{
    /// <summary>
    /// The file-dialog filters of the preferences: the program run after a cut and the locator's DXF export.
    /// </summary>
    public static class FilterDb
    {
        public const string ProgramFileFilter = "Programs (*.exe)|*.exe|All files (*.*)|*.*";

        /// <summary>
        /// The 1-based filter index the program dialog opens on (programs).
        /// </summary>
        public const int ProgramFileFilterDefaultSelection = 1;

        public const string DxfExtensionWithoutPeriod = "dxf";

        public const string DxfFileFilter = "DXF files (*.dxf)|*.dxf";
    }
}

namespace Gallevan.Options
{
    /// <summary>
    /// Slab export options of the preferences.
    /// </summary>
    public static class SlabL
    {
        /// <summary>
        /// The orders a slab's dimensions can be written in when slabs are exported.
        /// </summary>
        public static List<string> ExportDimensionChoices { get; } = new List<string> { "Length x Width", "Width x Length" };
    }
}

namespace Gallevan.Controls
{
    /// <summary>
    /// A slab property (name and value) a custom label can be made from.
    /// </summary>
    public class PropertyItem
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// A label of two sections printed on a slab label; its property type names the kind of label.
    /// </summary>
    public class CustomLabel
    {
        public string PropertyType { get; set; }
        public string Section1 { get; set; }
        public string Section2 { get; set; }
    }
}

namespace Gallevan.Views
{
    /// <summary>
    /// The window a custom label is edited in; its DataContext is the label. In dialog mode it is
    /// opened to pick a label for printing, otherwise to edit one.
    /// </summary>
    public class CustomLabelWindow : Window
    {
        public bool DialogMode { get; set; }
    }
}
