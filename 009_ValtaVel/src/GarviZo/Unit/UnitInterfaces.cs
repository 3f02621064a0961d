/*
 * Contracts for converting measurements to Inch or Millimeter and for reacting to unit changes,
 * plus the imperial or metric choice.
 */
namespace GarviZo.Unit
{
    public interface IImperialMeasurement
    {
        Inch InInches();
    }

    public interface IMetricMeasurement
    {
        Millimeter InMillimeters();
    }

    public interface IUnitsAware
    {
        void UnitsChanged();
    }

    public enum UnitsType
    {
        Imperial = 0,
        Metric = 1
    }
}
