using System;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using PelleVio;

namespace GarteLio
{
    /// <summary>
    /// Represents the parameters/configuration of a saw.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class SawParameters : IXmlSerializable
    {
        #region Static construction

        /// <summary>
        /// The saw a new nesting layout starts with: a 14 inch blade with a 1/8 inch kerf and no
        /// fixed overtravel.
        /// </summary>
        public static SawParameters CreateNestSaw()
        {
            return new SawParameters("Nest saw", 14.0, 0.125, 0.0);
        }

        #endregion Static construction

        #region Private members

        /// <summary>
        /// Backing field for Name. The setter stores it trimmed, but the clone constructor copies
        /// it directly, so a clone keeps exactly the source's value, even null.
        /// </summary>
        private string nameMember;

        #endregion Private members

        #region Private properties

        private string DebuggerDisplay
        {
            get { return ToString(); }
        }

        #endregion Private properties

        #region Public properties

        /// <summary>
        /// Gets the name/description of the saw.
        /// </summary>
        public string Name
        {
            get { return nameMember; }
            set
            {
                // Rejects the value unless Config.NonEmptyString accepts it with a limit of 100.
                // The check runs on the untrimmed value, so surrounding whitespace counts toward
                // the length.
                if (!Config.NonEmptyString(value, 100))
                {
                    throw new System.ArgumentOutOfRangeException("Name", value, "Invalid name length.");
                }
                // Trimming happens after validation, so " Saw A " is stored as "Saw A". Equals and
                // GetHashCode see the trimmed form.
                nameMember = value.Trim();
            }
        }

        /// <summary>
        /// Gets the diameter of the saw blade in inches (part of the saw constants a1..h1).
        /// </summary>
        public double Diameter { get; set; }

        /// <summary>
        /// Gets the width of the blade where it cuts the material (not including anything that protrudes above the cutting surface) in inches.<para/>
        /// This can also include a small safety buffer.
        /// Diameter and Kerf are part of the saw constants a1..h1. They are used to compute the vertical and horizontal overtravel.
        /// </summary>
        public double Kerf { get; set; }

        /// <summary>
        /// The saw's place in the saw list it was chosen from.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Index { get; set; }

        /// <summary>
        /// Gets the fixed amount of overtravel in inches.<para/>
        /// This additional amount is added to the calculated overtravel.
        /// </summary>
        public double FixedOvertravel { get; set; }

        #endregion Public properties

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SawParameters() { }

        /// <summary>
        /// Clone constructor.
        /// </summary>
        /// <param name="source">The object to get all information from.</param>
        public SawParameters(SawParameters source) : base()
        {
            // A null source leaves every member at its default: Name null and all doubles 0.
            // GetHashCode on such an object then calls CRCHash on a null Name.
            if (source != null)
            {
                nameMember = source.nameMember;
                Diameter = source.Diameter;
                Kerf = source.Kerf;
                FixedOvertravel = source.FixedOvertravel;
            }
        }

        /// <summary>
        /// Construction, specifying parameters directly.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="diameter"></param>
        /// <param name="kerf"></param>
        /// <param name="fixedOvertravel"></param>
        public SawParameters(string name, double diameter, double kerf, double fixedOvertravel)
        {
            // Goes through the Name setter, so an invalid name makes this constructor throw
            // ArgumentOutOfRangeException before any dimension is assigned.
            Name = name;
            Diameter = diameter;
            Kerf = kerf;
            FixedOvertravel = fixedOvertravel;
        }

        #endregion Construction

        #region Public functions

        /// <summary>
        /// Flag indicating if the object is not fully set up.<para/>
        /// Always check if the object is valid before calling any other method.
        /// </summary>
        [XmlIgnore]
        public bool Valid
        {
            // Always true, so callers that check Valid first never get false from this class.
            get { return true; }
        }

        /// <summary>
        /// Checks if this object has the same contents/members as another.
        /// </summary>
        /// <param name="obj">The object to check against this.</param>
        /// <returns>true if this and object have the same contents;
        /// false otherwise.</returns>
        public override bool Equals(object obj)
        {
#pragma warning disable CA1502 // Avoid excessive complexity
            // An object of a type derived from SawParameters also passes this test. Any other
            // type, and null, returns false.
            if (obj is SawParameters)
            {
                SawParameters other = (SawParameters)obj;
                bool correctness = true;
                correctness &= (Name == other.Name);
                // Uses object.Equals on boxed doubles, which treats NaN as equal to NaN, unlike
                // the == operator. 0.0 and -0.0 are also equal here.
                correctness &= Equals(Diameter, other.Diameter);
                correctness &= Equals(Kerf, other.Kerf);
                correctness &= Equals(FixedOvertravel, other.FixedOvertravel);
                return correctness;
            }
            return false;
#pragma warning restore CA1502 // Avoid excessive complexity
        }

        /// <summary>
        /// Gets the hash code of '<c>this</c>' object.
        /// </summary>
        /// <returns>The hashcode.</returns>
        public override int GetHashCode()
        {
            // The hash combines all four members that Equals compares, so equal objects give equal
            // hashes, provided CRCHash is deterministic.
            return xorer.Xor(new int[] { Name.CRCHash(), Diameter.CRCHash(), Kerf.CRCHash(), FixedOvertravel.CRCHash() });
        }

        /// <summary>
        /// Converts the value of the current <see cref="SawParameters"/> object to its equivalent string representation.
        /// </summary>
        /// <returns>The string representation of the value of this instance.</returns>
        public override string ToString()
        {
            GroupString gp = new GroupString();
            // Reads the field rather than the property so the debugger display never goes through
            // the setter. A null name is passed through as is.
            gp.Add("Name", nameMember);
            gp.Add("Diameter", Diameter);
            gp.Add("Kerf", Kerf);
            gp.Add("FixedOvertravel", FixedOvertravel);
            return gp.ToString();
        }

        /// <summary>
        /// Serialize parameters to <c>dictionary</c>.
        /// </summary>
        /// <param name="dictionary">The <c>dictionary</c> to which parameters are to be serialized to.</param>
        public void SerializeTo(SerializableDictionary<string, object> dictionary)
        {
            // Name is not written to the dictionary. Only the three dimensions round-trip through
            // SerializeTo and SerializeFrom.
            dictionary["SawDiameter"] = Diameter;
            dictionary["SawKerf"] = Kerf;
            dictionary["SawFixedOvertravel"] = FixedOvertravel;
        }

        /// <summary>
        /// Deserialize parameters from a <c>dictionary</c>.
        /// </summary>
        /// <param name="dictionary">The <c>dictionary</c> from which parameters are to be deserialized.</param>
        public void SerializeFrom(SerializableDictionary<string, object> dictionary)
        {
            // Each key must be present and must hold a boxed double. A missing key throws
            // KeyNotFoundException, and a boxed int or float throws InvalidCastException on
            // unboxing.
            Diameter = (double)dictionary["SawDiameter"];
            Kerf = (double)dictionary["SawKerf"];
            FixedOvertravel = (double)dictionary["SawFixedOvertravel"];
        }

        /// <summary>
        /// Gets <c>null</c>.
        /// </summary>
        /// <returns><c>null</c></returns>
        public XmlSchema GetSchema() { return null; }

        /// <summary>
        /// Reads a well-known XML structure into a <see cref="SawParameters"/> object.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader"/> to read from.</param>
        /// <exception cref="InvalidOperationException">Thrown if the XML structure is not well-formed according to our own definition.</exception>
        public void ReadXml(XmlReader reader)
        {
            // The reader must be positioned on the SawParameters start element. The children are
            // read strictly in the order Name, Diameter, Kerf, FixedOvertravel, the same order
            // WriteXml writes them, so reordering either method breaks round-tripping.
            reader.ReadStartElement();//SawParameters

            // Name
            reader.ReadStartElement();//Name
            // Assigning through the property applies the length check and trimming, so XML with an
            // empty or overlong name throws here.
            Name = reader.ReadContentAsString();
            reader.ReadEndElement();//Name

            // Diameter
            reader.ReadStartElement();//Diameter
            // Parsed with XML rules and the invariant format, so "12.5" reads the same regardless
            // of the workstation culture.
            Diameter = reader.ReadContentAsDouble();
            reader.ReadEndElement();//Diameter

            // Kerf
            reader.ReadStartElement();//Kerf
            Kerf = reader.ReadContentAsDouble();
            reader.ReadEndElement();//Kerf

            // FixedOvertravel
            reader.ReadStartElement();//FixedOvertravel
            FixedOvertravel = reader.ReadContentAsDouble();
            reader.ReadEndElement();//FixedOvertravel

            reader.ReadEndElement();//SawParameters
        }

        /// <summary>
        /// Writes a well-known XML structure from a <see cref="SawParameters"/> object.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter"/> to write to.</param>
        public void WriteXml(XmlWriter writer)
        {
            // XmlSerializer writes the SawParameters element itself; only the children go here,
            // as ReadXml reads them.

            // Name
            writer.WriteStartElement("Name");
            // WriteValue with a null Name throws, which is possible after cloning from a null
            // source or a default construction.
            writer.WriteValue(Name);
            writer.WriteEndElement();

            // Diameter
            writer.WriteStartElement("Diameter");
            writer.WriteValue(Diameter);
            writer.WriteEndElement();

            // Kerf
            writer.WriteStartElement("Kerf");
            writer.WriteValue(Kerf);
            writer.WriteEndElement();

            // FixedOvertravel
            writer.WriteStartElement("FixedOvertravel");
            writer.WriteValue(FixedOvertravel);
            writer.WriteEndElement();
        }

        #endregion Public functions
    }
}
