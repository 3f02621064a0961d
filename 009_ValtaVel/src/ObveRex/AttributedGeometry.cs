/*
 * Wraps a geometry object of the type parameter together with a named attribute store, forwarding
 * geometric queries, builds and serialization calls to the wrapped geometry. The attribute
 * handling comes from the base provider. Constructors that take attributes hand the base an empty
 * AttributeDictionary as the store, and the others start with an empty store of their own. Most
 * build methods return the inner geometry's results without attributes; Break passes its pieces
 * through the ApplyAttributes hook, and Clone copies the attributes onto a cloned geometry.
 * Equality compares both the geometry and the attributes, while the hash uses only the geometry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using GarviZo;
using PririRen;
using ValtaVel;
using PelleVio;
using TParameter = GarviZo.Unit.TParameter;

namespace ObveRex
{
	/// <summary>
	/// Concrete Implementation of an Attributed Geometry
	/// </summary>
	[Serializable()]
	public class AttributedGeometry<GeometryType> : AbstractGeometryAttributeProvider, IBasicGeometry, ITestCaptureSupport
		where GeometryType : ITestCaptureSupport, IBasicGeometry
	{
		public TParameter oldMarker { get; set; }

		[System.Xml.Serialization.XmlIgnore]
		public FenreLor.Contour ParentContour { get; set; }

		[System.Xml.Serialization.XmlIgnore]
		public int ContourIndex { get; set; }

		protected readonly GeometryType geometry;
		/// <summary>
		/// Leaves geometry null, so Valid is false, ToString returns empty text and the hash is 0.
		/// </summary>
		public AttributedGeometry() { }
		public AttributedGeometry(GeometryType g) { this.geometry = g; }
		public AttributedGeometry(GeometryType g, Dictionary<string, object> attributes) :
            base(new AttributeDictionary())
		{
            // The Attributes setter copies the entries into the new store, so later changes to the
            // caller's dictionary are not seen; null gives an empty store.
            this.Attributes = attributes;
            this.geometry = g;
		}
		public AttributedGeometry(GeometryType g, Tuple<string, Object> attribute) :
            base(new AttributeDictionary())
		{
            this.geometry = g;
            this.Attributes.Add(attribute.Item1, attribute.Item2);
		}
		public AttributedGeometry(GeometryType g, string attributeName, Object attributeValue) :
            base(new AttributeDictionary())
		{
            this.geometry = g;
            this.Attributes.Add(attributeName, attributeValue);
		}
		public AttributedGeometry(GeometryType g, Object[] attributes) :
            base(new AttributeDictionary())
		{
            this.geometry = g;
            // The whole array is one value under the key "attribute"; AttributeDictionary.WriteXml
            // writes no element for it.
            this.Attributes.Add("attribute", attributes);
		}
		public virtual IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange, TParameter growFrom)
		{
			return geometry.BuildWithLength(finalLength, ptToChange, growFrom);
		}
		public virtual IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange)
		{
			return geometry.BuildWithLength(finalLength, ptToChange);
		}
		public virtual IBasicGeometry BuildWithLength(double length)
		{
            return geometry.BuildWithLength(length);
		}
		public GeometryType Geometry
		{
            get { 
                return this.geometry; 
            }
		}
		/// <summary>
		/// Lets the wrapper be passed where the bare geometry type is expected; the attributes are
		/// left behind.
		/// </summary>
		public static implicit operator GeometryType(AttributedGeometry<GeometryType> ag)
		{
			return ag.Geometry;
		}
		#region debug Mode
		public bool Valid { get { return geometry != null && geometry.Valid; } }
		#endregion

		#region IBasicGeometry

		#region Drawing Methods (not implemented all methods...)
		public void Tessellate(BasicTesselation target)
		{
			geometry.Tessellate(target);
		}
		#endregion
		#region Misc. methods
		public virtual IBasicGeometry GetOffset(double dist, BasicVector zView)
		{
			// The by-value argument is passed on by ref, so the caller's variable is never
			// reassigned.
			return GetOffset(dist, ref zView);
		}
		public virtual IBasicGeometry GetOffset(double dist, ref BasicVector zView)
		{
            return geometry.GetOffset(dist, ref zView);
		}
		[DebuggerStepThrough()]
		public void AddToBounds(BoundingBox b) { 
			geometry.AddToBounds(b);
        }
		[DebuggerStepThrough()]
        public virtual IBasicGeometry BuildTransformed(BasicMatrix m) { return geometry.BuildTransformed(m); }
		[DebuggerStepThrough()]
        public virtual IBasicGeometry BuildReversed() { return geometry.BuildReversed(); }
		[DebuggerStepThrough()]
		public BasicPoint ParametricPoint(TParameter t) {
            return geometry.ParametricPoint(t);
		}
		[DebuggerStepThrough()]
		public BasicVector ParametricVector(TParameter t) {
            return geometry.ParametricVector(t);
		}
		public BasicPoint StartPoint { get { return geometry.StartPoint; } }
		public BasicPoint EndPoint { get { return geometry.EndPoint; } }
		public BasicVector StartVector { get { return geometry.StartVector; } }
		public BasicVector EndVector { get { return geometry.EndVector; } }

		#region Attributes
		/// <summary>
		/// Attributes that are set again on every geometry built from this one (transformed,
		/// reversed), after the copied attributes.
		/// </summary>
		protected Dictionary<object, object> attributesPermanence = new Dictionary<object, object>();

		/// <summary>
		/// Sets the attribute under the key's text.
		/// </summary>
		public void SetAttribute(object key, object value)
		{
			// Keys are stored under their ToString text, so two keys with the same text share one
			// attribute; the indexer raises PropertyChanged with that text.
			this[key.ToString()] = value;
		}

		/// <summary>
		/// The attribute under the key.
		/// </summary>
		public object GetAttributWithKey(string key)
		{
			// Returns null for a missing key.
			return this[key];
		}

		protected virtual List<IBasicGeometry> ApplyAttributes(List<IBasicGeometry> pureGeometry)
		{
            // Hook for subclasses; here the pieces from Break are returned unchanged and without
            // attributes.
            return pureGeometry;
		}
		#endregion
		#region Create new Objects
		public virtual IBasicGeometry BuildCombined(IBasicGeometry extendWith)
		{
			// Unwraps an attributed geometry of the same type so the inner geometry combines with
			// bare geometry; the result carries no attributes.
			return geometry.BuildCombined(extendWith is AttributedGeometry<GeometryType> attributed ? attributed.Geometry : extendWith);
		}
		public virtual List<IBasicGeometry> Break(List<TParameter> t)
		{
			return ApplyAttributes(geometry.Break(t));
		}
		public virtual List<IBasicGeometry> Break(List<BasicPoint> p)
		{
			return ApplyAttributes(geometry.Break(p));
		}
		#endregion
		#region Properties
		[XmlIgnore]
		public double Length {
            get { return geometry.Length; }
		}
		#endregion
		#region Data Access
		public void GetInfo(ref Dictionary<string, Object> info)
		{
			// The geometry fills info first, and then attributes overwrite entries with the same
			// key: if both supply "Length", the attribute value is kept.
			geometry.GetInfo(ref info);
			foreach (KeyValuePair<string, object> attribute in Attributes)
				info[attribute.Key] = attribute.Value;
		}
		#endregion
		#endregion

		#region Commands
		public virtual IBasicGeometry Clone()
		{
			return CloneAttributed();
		}
		public bool Render(IGeometryRenderer renderer)
		{
			renderer.Render(geometry);
			return true;
		}
		#endregion

		#region Fundamental return values of implementation
		protected virtual AttributedGeometry<GeometryType> CloneAttributed()
		{
			// Only the geometry and the attributes are carried over; the attribute values are
			// shared, not cloned, and ParentContour, ContourIndex and oldMarker start at their
			// defaults.
			return new AttributedGeometry<GeometryType>((GeometryType)geometry.Clone(), GetClonedAttributes());
		}
		protected Dictionary<string, Object> GetClonedAttributes()
		{
			return new Dictionary<string, object>(Attributes);
		}
		#endregion
		#endregion

		#region IBasicGeometry
		public bool isEqual(AttributedGeometry<GeometryType> g)
		{
			// Attributes match when the counts are equal and every pair in this store is in the
			// other; since keys are unique, this means the same keys with values equal by Equals,
			// so two array values match only when they are the same array.
			return g != null && Equals(geometry, g.geometry) && Attributes.Count == g.Attributes.Count && !Attributes.Except(g.Attributes).Any();
		}
		public TParameter GetParameter(BasicPoint p, bool clamped)
		{
			return geometry.GetParameter(p, clamped);
		}
		public TParameter GetParameter(ref BasicPoint p, bool clamped)
		{
			return geometry.GetParameter(ref p, clamped);
		}
		public BasicPoint GetExtentPoint(BasicVector direction)
		{
			return geometry.GetExtentPoint(direction);
		}
		#endregion

		#region Object overload
		public override int GetHashCode()
		{
			// Hashes only the geometry; attributes are left out.
			return geometry == null ? 0 : geometry.GetHashCode();
		}
		public override bool Equals(Object obj) { return isEqual(obj as AttributedGeometry<GeometryType>); }
		public override string ToString() { return geometry == null ? "" : geometry.ToString(); }
		#endregion
        
        #region ITestCaptureSupport
        public ITestCaptureSupport CreateFrom(BinaryReader reader) {
            // Reads through the current geometry's CreateFrom and wraps the result with an empty
            // attribute store.
            return new AttributedGeometry<GeometryType>((GeometryType)geometry.CreateFrom(reader));
        }
        public void BinarySerializeOut(BinaryWriter writer)
        {
            // Only the geometry is written; attributes are not part of the binary form.
            geometry.BinarySerializeOut(writer);
        }
		public string BinarySerializeOut() {
			return geometry.BinarySerializeOut();
		}
		public string AsTestConstructor()
		{
			return geometry.AsTestConstructor();
		}
        #endregion
	}
}
