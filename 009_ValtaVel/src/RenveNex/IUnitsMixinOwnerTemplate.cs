/*
 * Contract for controls that hold a value in engineering units. The internal units store the
 * value, the display units format it and interpret unitless input, and a separate denominator set
 * covers ratio values. Category and Description attributes carry designer grouping and help text.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.ComponentModel;
using GarviZo.Unit;
using GarviZo;
using RenveNex;
using RenveNex.Properties;
using System.Drawing;

namespace RenveNex
{
  /// <summary>
  /// Interface which must be implemented by classes handling engineering units
  /// </summary>
  public interface IUnitsMixinOwnerTemplate
  {        
        [Category("Units definition"), Description("Normal control name, also used to define storage location for forced units")]
        string Name { get; set; }

        Color BackColor { get; set; }

        [Category("Units definition"), Description("Units used for the internal value")]
        UnitSelection InternalUnits { get; set; }
        [Category("Units definition"), Description("Units used for the displayed value and for interpreting input values that don't specify units")]
        UnitSelection DisplayUnits { get; set; }
        [Category("Units definition"), Description("Units used for the displayed denominator value and for interpreting input values that don't specify units")]
        UnitSelection DenominatorDisplayUnits { get; set; }
        [Category("Units definition"), Description("Dimension/Area/Volume specification. not usually changed at runtime")]
        Measurement.MeasurementType MeasurementType { get; set; }
        /// <summary>
        /// This property and DenominatorUnits describe the denominator side of a ratio value,
        /// pairing with DenominatorDisplayUnits.
        /// </summary>
        Measurement.MeasurementType DenominatorMeasurementType { get; set; }
        UnitSelection DenominatorUnits { get; set; }
        /// <summary>
        /// Read-only here, so each implementer decides when forced units are set.
        /// </summary>
        bool UserForcedUnits { get; }
        /// <summary>
        /// Localizable(true) lets the designer keep a separate format string for each culture.
        /// </summary>
        [Category("Units definition"), Description("Format string for the numeric portion of the displayed value"), Localizable(true)]
        string Format { get; set; }
        List<Measurement> ListItems { get; set; }


    }
}
