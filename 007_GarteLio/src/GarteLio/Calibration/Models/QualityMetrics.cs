/*
 * Declares an empty class with no fields, properties or methods.
 */
namespace GarteLio.Calibration.Models
{
    public class QualityMetrics
    {
    }
}
