/*
 * A straight line segment that carries a dictionary of attributes, built on AttributedGeometry
 * around a BasicLine. Most build methods ask the wrapped BasicLine for the new shape and wrap the
 * result again. WithAttributes copies this line's attributes onto the result, then sets the
 * entries of attributesPermanence over them. WriteDXF turns the line into text holding a colour
 * and its two end points. LineSerialized is the XML form, which an implicit operator turns back
 * into a Line.
 */
using FENDETOAppServices;
using PririRen;
using GarviZo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Diagnostics;
using MathNet.Numerics.LinearAlgebra.Double;
using MathNet.Numerics.Providers.LinearAlgebra;

namespace ObveRex
{
    [Serializable]
    public class Line : AttributedGeometry<BasicLine>, IBasicLine, IBasicGeometry
    {
        public Line() : base()
        {
        }

        public Line(BasicLine l) : base(l, new Dictionary<string, object>())
        {
        }

        public Line(BasicLine l, Dictionary<string, object> attributes) : base(l, attributes)
        {
            
        }

        public Line(BasicLine l, object[] attributes) : base(l, attributes)
        {
            
        }

        public Line(BasicLine l, string attributeName, object attributeValue) : base(l, attributeName, attributeValue)
        {
            
        }

        /// <summary>
        /// The new Line is built from a clone of g rather than from g itself.
        /// </summary>
        public Line(AttributedGeometry<BasicLine> g) : base( (AttributedGeometry<BasicLine>)g.Clone() )
        {
        }

        public override IBasicGeometry Clone()
        {
            BasicLine l = (BasicLine)this.geometry.Clone();
            // A new dictionary, so adding or removing attributes on the copy leaves this line's
            // set alone; the values themselves are shared.
            Dictionary<String, Object> a = new Dictionary<string, object>(this.Attributes);
            

            return new Line( l, a);
        }

        protected override AttributedGeometry<BasicLine> CloneAttributed()
        {
            // This goes through the copying constructor above, so it clones this line.
            return new Line(this);
        }

        public override IBasicGeometry BuildTransformed(BasicMatrix m)
        {
            BasicLine newBase = (BasicLine)this.geometry.BuildTransformed(m);
            Line ret = new Line(newBase, Attributes);
            // The permanent attributes are set over the ones passed in, in the order
            // attributesPermanence yields them.
            KeyValuePair<object, object>[] perm = attributesPermanence.ToArray<KeyValuePair<object, object>>();
            foreach (KeyValuePair<object, object> v in perm)
            {
                ret.SetAttribute(v.Key, v.Value);
            }
            return ret;
        }

        public override IBasicGeometry BuildReversed()
        {
            BasicLine newBase = (BasicLine)this.geometry.BuildReversed();
            Line ret = new Line(newBase, Attributes);
            KeyValuePair < object, object>[] perm = attributesPermanence.ToArray<KeyValuePair<object, object>>();
            foreach (KeyValuePair<object, object> v in perm)
            {
                ret.SetAttribute(v.Key, v.Value);
            }
            return ret;
        }

        public override IBasicGeometry BuildCombined(IBasicGeometry extendWith)
        {
            // Two Lines that share an end within 1e-6 become one line, running from the far end of
            // one to the far end of the other and keeping this line's attributes. Only the ends
            // are compared. The checks run in the order below, and the first match wins. Anything
            // else gives null.
            if (extendWith is Line)
            {
                BasicPoint l1, l2, l3, l4, l5, l6;
                l1 = geometry.StartPoint;
                l2 = geometry.EndPoint;
                l3 = ((Line)extendWith).geometry.StartPoint;
                l4 = ((Line)extendWith).geometry.EndPoint;

                // geometry.StartPoint == ((Line)extendWith).geometry.StartPoint
                if (l1.SameAs(l3,1e-6))
                {
                    l5 = l2.Clone();
                    l6 = l4.Clone();
                    return new Line(new BasicLine(l6, l5), Attributes);
                }

                // geometry.EndPoint == ((Line)extendWith).geometry.EndPoint
                if (l2.SameAs(l4, 1e-6))
                {
                    l5 = l1.Clone();
                    l6 = l3.Clone();
                    return new Line(new BasicLine(l5, l6), Attributes);
                }

                // geometry.EndPoint == ((Line)extendWith).geometry.StartPoint
                if (l2.SameAs(l3, 1e-6))
                {
                    // For example, this line (0,0)-(1,0) with extendWith (1,0)-(3,0) gives
                    // (0,0)-(3,0).
                    l5 = l1.Clone();
                    l6 = l4.Clone();
                    return new Line(new BasicLine(l5, l6), Attributes);
                }

                // geometry.StartPoint == ((Line)extendWith).geometry.EndPoint
                if (l1.SameAs(l4, 1e-6))
                {
                    l5 = l2.Clone();
                    l6 = l3.Clone();
                    return new Line(new BasicLine(l6, l5), Attributes);
                }

            }
            return null;
        }

        /// <summary>
        /// The built line keeps this line's attributes, with the permanent ones set over them.
        /// </summary>
        private Line WithAttributes(IBasicGeometry built)
        {
            // A failed build passes null through.
            if (built == null)
                return null;
            // built must be a BasicLine for this cast.
            Line ret = new Line((BasicLine)built, new Dictionary<string, object>(Attributes));
            foreach (KeyValuePair<object, object> v in attributesPermanence)
                ret.SetAttribute(v.Key, v.Value);
            return ret;
        }

        public override IBasicGeometry GetOffset(Double dist, ref BasicVector zView)
        {
            return WithAttributes(geometry.GetOffset(dist, ref zView));
        }

        protected override List<IBasicGeometry> ApplyAttributes(List<IBasicGeometry> pureGeometry)
        {
            // Each plain piece is wrapped as a Line that carries this line's attributes.
            return pureGeometry.ConvertAll(g => (IBasicGeometry)WithAttributes(g));
        }

        public string WriteDXF()
        {
            String retVal = "";
            RetInt2 pColor = (RetInt2)GetAttributWithKey("Color");
            RetInt2 pColorType = (RetInt2)GetAttributWithKey("ColorType");
            Int32 cx = (Int32)pColor;
            // The low 24 bits of Color pick a palette entry. When ColorType names a colour-table
            // entity, that entity's definition replaces the palette colour.
            String sColor = StaticColorList.LookupPaletteColor(cx & 0xffffff).SkiaColorTinyHex;
            FENDETOColorTableEntity ct = (FENDETOColorTableEntity)(GraphicalEntity0.GetEntityFromString((String)pColorType));
            if ( ct != null )
            {
                sColor = FENDETOAppServices.Colors.GetColorDefinition(ct.CstringValue).SkiaColorTinyHex;
            }
            retVal += sColor;
            // After the colour text, DXF group codes 10/20/30 hold the start X/Y/Z and 11/21/31
            // the end X/Y/Z, each with six decimals.
            retVal += "\n10\n" + StartPoint.X.ToString("F6") + "\n20\n" + StartPoint.Y.ToString("F6") + "\n30\n" + StartPoint.Z.ToString("F6");
            retVal += "\n11\n" + EndPoint.X.ToString("F6") + "\n21\n" + EndPoint.Y.ToString("F6") + "\n31\n" + EndPoint.Z.ToString("F6");
            return retVal;
        }

        [XmlElement("start")]
        public BasicPoint StartPoint
        {
            get { return geometry.StartPoint; }
        }

        [XmlElement("end")]
        public BasicPoint EndPoint
        {
            get { return geometry.EndPoint; }
        }

        public override IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange)
        {
            // The new line carries no attributes from this one, unlike the build methods that go
            // through WithAttributes.
            BasicLine slen = (BasicLine)geometry.BuildWithLength(finalLength, ptToChange);
            Line l = new Line(slen);

            return l;

        }

        public override IBasicGeometry BuildWithLength(double length)
        {
            BasicLine blen = (BasicLine)geometry.BuildWithLength(length);
            Line l = new Line(blen);
            return l;
        }

        public IBasicLine BuildWithStart(BasicPoint newStart)
        {
            return WithAttributes(geometry.BuildWithStart(newStart));
        }

        public IBasicLine BuildWithEnd(BasicPoint newEnd)
        {
            return WithAttributes(geometry.BuildWithEnd(newEnd));
        }

        /// <summary>
        /// The ends of l dropped onto this line; restrictToSegment keeps them between its ends.
        /// </summary>
        public IBasicLine Project(IBasicLine l, Boolean restrictToSegment)
        {
            BasicPoint start = l.StartPoint;
            BasicPoint end = l.EndPoint;
            // Both ends are projected separately, so the result can be shorter than l or even
            // reversed, but it lies on this line.
            return WithAttributes(new BasicLine(Project(ref start, restrictToSegment), Project(ref end, restrictToSegment)));
        }
        [DebuggerStepThrough]
            public BasicPoint Project(ref BasicPoint p, Boolean restrictToSegment)
        {
            // Like GetParameter, p itself is moved onto the line.
            geometry.GetParameter(ref p, restrictToSegment);
            // The parameter GetParameter returns is not needed; the moved p is the answer, and the
            // caller's variable holds it too.
            return p;
        }
    }

    /// <summary>
    /// The XML form of a Line: its two end points and its serialised attributes.
    /// </summary>
    [XmlType("Line")]
    public struct LineSerialized
    {
        public BasicPointSerialized start;
        public BasicPointSerialized end;
        public AttributeDictionary Attributes;
        public LineSerialized(Line ba) : this()
        {
            start = new BasicPointSerialized(ba.StartPoint);
            end = new BasicPointSerialized(ba.EndPoint);
            Attributes = ba.SerializedAttributes;
        }
        public static implicit operator Line(LineSerialized bas)
        {
            // Missing attributes become an empty dictionary.
            return new Line(new BasicLine(bas.start, bas.end), (Dictionary<string, object>)bas.Attributes ?? new Dictionary<string, object>());
        }
    }
}
