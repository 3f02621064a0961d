// Stands in for ElrodorLibrary.WinForms.Painter.PaintingProperties, not served here: the painting settings the render
// target holds (only its type is used).
namespace ElrodorLibrary.WinForms.Painter
{
    public class PaintingProperties { }
}
