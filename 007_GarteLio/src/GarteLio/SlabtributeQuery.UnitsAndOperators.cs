using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace GarteLio {
    [XmlInclude(typeof(SlabtributeQuery.NumericRange))]
    [XmlInclude(typeof(SlabtributeQuery.DateRange))]
    public partial class SlabtributeQuery {
        public sealed class Utf8StreamWriter : StreamWriter {
            public Utf8StreamWriter(Stream stream) : base(stream) { }

            /// <summary>
            /// XmlWriter reads this property to write the declaration, so output declares UTF-8;
            /// the base writer's own encoding still governs actual bytes.
            /// </summary>
            public override System.Text.Encoding Encoding => new System.Text.UTF8Encoding(false);
        }

        /// <summary>
        /// The number typed for a numeric query and the unit it was typed in.
        /// </summary>
        public class UnitSelection {
            public string Number { get; set; } = "";
            public GarviZo.UnitSelection Unit { get; set; }

            public UnitSelection(UnitSelection source) { Number = source?.Number ?? ""; Unit = source?.Unit ?? GarviZo.UnitSelection.System; }

            public (double Amount, GarviZo.UnitSelection Unit) SelectedAmount => (double.TryParse(Number, out var d) ? d : 0, Unit);

            /// <summary>
            /// True while no number is typed, so there is no amount to measure.
            /// </summary>
            public bool Conform() { return !double.TryParse(Number, out _); }

            public void SelectAmountAccordingOn(GarviZo.Measurement m) { Number = m.Data.ToString(); Unit = m.UnitsType; }
        }

        /// <summary>
        /// The query by SlabtributeName, Value and Op: the slabtribute it reads, the value it compares and how.
        /// </summary>
        public enum Operator { Equal, NotEqual, Less, LessOrEqual, Greater, GreaterOrEqual, Contains, EndsWith, StartsWith }

        [XmlIgnore] public string SlabtributeName { get => Name; set => Name = value; }

        [XmlIgnore] public string Value => Type == QueryType.Numeric ? Number : Texts?.FirstOrDefault();

        /// <summary>
        /// Text queries match by containing; Not, GreaterThan and LessThan keep their meaning.
        /// </summary>
        [XmlIgnore] public Operator Op => FilterMethod == FilterType.Not ? Operator.NotEqual : FilterMethod == FilterType.GreaterThan ? Operator.Greater :
            FilterMethod == FilterType.LessThan ? Operator.Less : Type == QueryType.Text ? Operator.Contains : Operator.Equal;
    }
}
