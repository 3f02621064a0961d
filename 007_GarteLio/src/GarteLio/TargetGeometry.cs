/*
 * TargetGeometry is a Contour that passes hit testing, drag interaction, transforms and geometric
 * queries to its Elements, and builds RenderedGeometry for normal, hover and selected display. The
 * three builders share one recipe: turn Elements into a polyline, add it as a closed GraphicsPath,
 * map it through the renderer's TargetTransform, fill and stroke it, then draw a circle at each
 * polyline vertex. The hover and selected builders pick a color swatch from the current slab's or
 * its product's color schemes, based on the license state. The builders share privateFillColor,
 * privateLineColor and privateLineWeight; privateIsValid decides whether the normal builder draws
 * hatched.
 */
namespace GarteLio
{
    using GarviZo;
    using GarviZo.Unit;
    using PririRen;
    using FenreLor;
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using ValtaVel;
    using System.Drawing.Drawing2D;
    using Newtonsoft.Json;
    using System.Drawing.Imaging;
    using System.Xml.Serialization;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public partial class TargetGeometry : Contour, IInteractiveGeometry, IRenderableBasicGeometry
    {
        /// <summary>
        /// The DebuggerDisplay attribute on the class shows privateZString in the debugger.
        /// </summary>
        private string DebuggerDisplay
        => privateZString;
    public TargetGeometry() { }
        /// <summary>
        /// The validation argument is ignored, so this behaves like the parameterless constructor.
        /// </summary>
        public TargetGeometry(bool validation) { }

        /// <summary>
        /// The skipCCWCheck argument is stored in validate after the base Contour is built from the
        /// element list.
        /// </summary>
        public TargetGeometry(List<IBasicGeometry> contourElements, bool skipCCWCheck = false)
            : base(contourElements) { validate = skipCCWCheck; }
        public TargetGeometry(Contour contour)
            : base(contour) { }

        public virtual BasicPoint Location => default;

        public virtual string GetHelp(BasicPickVector pickVector, InteractionFlags flags) { return Elements.GetHelp(true, pickVector, flags); }

        /// <summary>
        /// On a hit, the pick's OurGeometry is set to this contour, so callers get the
        /// TargetGeometry as the picked object; a miss is returned unchanged.
        /// </summary>
        public Pick HitTest(BasicPickVector pickVector)
        {
            Pick retVal = Elements.HitTest(pickVector);
            if (retVal.Hit) { retVal.OurGeometry = this; }
            return retVal;
        }

        public void Begin(BasicPickVector pickVector, InteractionFlags flags) { Elements.Begin(pickVector, flags); }
        public virtual bool Interact(BasicPickVector pickVectorFrom, BasicPickVector pickVectorTo, InteractionFlags flags, double interactionScale = 1)
        =>  Elements.Interact(pickVectorFrom, pickVectorTo, flags, interactionScale);

        public void End(BasicPickVector pickVector, InteractionFlags flags) { Elements.End(pickVector, flags); }

        public void SetCollisionTest(HasCollision tester) { Elements.SetCollisionTest(tester); }
        /// <summary>
        /// Only the fill color changes; the line color and line weight keep their values.
        /// </summary>
        public void SetColor(Color fillColor) => privateFillColor = fillColor;

        public override void Render(IGeometryRenderer renderer)
        {
            renderer.DrawValidContour(this);
        }
        public void DestroyRenderedGeometry()
        { }

        private RenderedGeometry BuildHatchedGeometry(IGeometryRenderer renderer)
        {
            // The true argument lets Activator use a non-public parameterless constructor of
            // RenderedGeometry.
            RenderedGeometry hatchedGeometry = (RenderedGeometry)Activator.CreateInstance(typeof(RenderedGeometry), true);
            GraphicsPath p = new();

            BasicPointList bpl = Elements.ConvertToPolyLine();
            p.AddPolygon(bpl.Select(bp => bp.ToPointF()).ToArray());
            p.CloseAllFigures();
            // The polygon is built from the untransformed vertices and then mapped into renderer
            // space as a whole.
            p.Transform(renderer.TargetTransform.ToMatrix());

            // With a line weight of zero or less, no brushes are set before the fill, and the
            // outline stroke below is skipped.
            if (privateLineWeight > 0)
            {
                if (privateFillColor.HasColor())
                {
                    hatchedGeometry.SetOpaqueFillBrush(privateFillColor);
                }
                else
                {
                    // Magenta is the fallback fill when privateFillColor holds no color.
                    hatchedGeometry.SetOpaqueFillBrush(Color.Magenta);
                }
                hatchedGeometry.SetStrokeBrush(HatchStyle.DarkUpwardDiagonal, privateLineColor, Color.Transparent);
                hatchedGeometry.SetStrokePen(privateLineColor, privateLineWeight);
            }
            hatchedGeometry.FillGraphicsPath(p);
            if (privateLineWeight > 0)
            {
                hatchedGeometry.StrokeGraphicsPath(p);
            }

            // These brush settings are set without any condition, so the control-point circles
            // below are always drawn with the magenta fill and the line color.
            hatchedGeometry.SetOpaqueFillBrush(Color.Magenta);
            hatchedGeometry.SetStrokeBrush(HatchStyle.DarkUpwardDiagonal, privateLineColor, Color.Transparent);
            hatchedGeometry.SetStrokePen(privateLineColor, privateLineWeight);

            // ConvertToPolyLine is called again here, and each vertex gets a circle of size
            // zCTRLPTSIZE.
            foreach (BasicPoint pt in Elements.ConvertToPolyLine())
            {
                hatchedGeometry.FillCircle(pt, zCTRLPTSIZE);
            }
            return hatchedGeometry;
        }

        #region IRenderableBasicGeometry Members

        /// <summary>
        /// A valid contour is drawn hatched; otherwise the brushes come from the private colors,
        /// and Elements.Preview draws the elements against the pick vector.
        /// </summary>
        public RenderedGeometry BuildNormalGeometry(BasicPickVector pickVector, IGeometryRenderer renderer)
        {
            // Only a true value takes the hatched path.
            if (privateIsValid == true)
            {
                return BuildHatchedGeometry(renderer);
            }
            RenderedGeometry NormalGeometry = (RenderedGeometry)Activator.CreateInstance(typeof(RenderedGeometry), true);
            NormalGeometry.SetOpaqueFillBrush(privateFillColor);
            NormalGeometry.SetStrokeBrush(HatchStyle.DarkUpwardDiagonal, privateLineColor, Color.Transparent);
            NormalGeometry.SetStrokePen(privateLineColor, privateLineWeight);

            Elements.Preview(NormalGeometry, pickVector);

            return NormalGeometry;
        }

        public RenderedGeometry BuildHoverGeometry(BasicPickVector pickVector, IGeometryRenderer renderer)
        {
            // IsValid is captured here and written back before returning, so the property ends the
            // call with the value it had at the start.
            bool updateIsValid = IsValid;
            RenderedGeometry hoverGeometry = (RenderedGeometry)Activator.CreateInstance(typeof(RenderedGeometry), true);
            // Two schemes come from the current slab and two from the class found for the slab's
            // ProductID.
            INWDColorScheme
                cs = SlabAuthenticateManager.Current.ThisSlab.ProductionColorScheme,
                ms = SlabAuthenticateManager.Current.ThisSlab.MillingColorScheme,
                deicidCS = ProductIDClass.GetIDClass(SlabAuthenticateManager.Current.ThisSlab.ProductID).Slab3dxColorScheme,
                deicidms = ProductIDClass.GetIDClass(SlabAuthenticateManager.Current.ThisSlab.ProductID).MillingColorScheme;
            ColorSwatch hoverColorScheme = ColorSwatch.Empty;
            // Licenses uses the product milling hover swatch, Production the product 3dx swatch,
            // and Interface the slab production swatch. FullMode, EditMode and VisionMode use the
            // slab milling swatch, and any other state keeps ColorSwatch.Empty.
            switch (licenseHandler.GetSlab3DXLicenseState())
            {
                case Slab3DXLicenseStates.Licenses:
                    hoverColorScheme = deicidms.HoverSwatch;
                    break;
                case Slab3DXLicenseStates.Production:
                    hoverColorScheme = deicidCS.HoverSwatch;
                    break;
                case Slab3DXLicenseStates.Interface:
                    hoverColorScheme = cs.HoverSwatch;
                    break;
                case Slab3DXLicenseStates.FullMode:
                    hoverColorScheme = ms.HoverSwatch;
                    break;
                case Slab3DXLicenseStates.EditMode:
                    hoverColorScheme = ms.HoverSwatch;
                    break;
                case Slab3DXLicenseStates.VisionMode:
                    hoverColorScheme = ms.HoverSwatch;
                    break;
            }
            GraphicsPath p = new();
            BasicPointList bpl = Elements.ConvertToPolyLine();
            p.AddPolygon(bpl.Select(bp => bp.ToPointF()).ToArray());
            p.CloseAllFigures();

            p.Transform(renderer.TargetTransform.ToMatrix());
            IValidation v = Elements.Validate();
            // The result counts as acceptable when there is no result or no message, or when it is
            // flagged Optional or Silent; only then are the normal hover colors used.
            if (v == null || v.Message == null || v.Optional == true || v.Silent == true)
            {
                if (privateLineColor.HasColor())
                {
                    hoverGeometry.SetOpaqueStrokeBrush(HatchStyle.DarkUpwardDiagonal, hoverColorScheme.FillColor, hoverColorScheme.LineColor);
                }
                else
                {
                    // With no line color set, magenta replaces the swatch line color in the hatch
                    // brush.
                    hoverGeometry.SetOpaqueStrokeBrush(HatchStyle.DarkUpwardDiagonal, hoverColorScheme.FillColor, Color.Magenta);
                }
                hoverGeometry.SetStrokePen(Color.Magenta, privateLineWeight);
            }
            else
            {
                // A failing validation draws with the swatch's invalid fill and line colors, and
                // the pen also uses the invalid line color.
                hoverGeometry.SetOpaqueStrokeBrush(HatchStyle.DarkUpwardDiagonal, hoverColorScheme.InvalidFillColor, hoverColorScheme.InvalidLineColor);
                hoverGeometry.SetStrokePen(hoverColorScheme.InvalidLineColor, privateLineWeight);
            }
            // The fill depends on a positive line weight, but the outline is always stroked.
            if (privateLineWeight > 0)
            {
                hoverGeometry.FillGraphicsPath(p);
            }
            hoverGeometry.StrokeGraphicsPath(p);


            //Reset the brush to the standard and draw the control points in "normal mode"
            //We only want to draw magenta for hover mode if we are actually hovering.
            hoverGeometry.SetOpaqueStrokeBrush(HatchStyle.DarkUpwardDiagonal, privateFillColor, privateLineColor);
            hoverGeometry.SetStrokePen(privateLineColor, privateLineWeight);
            // The control points are drawn with the contour's own colors after the brush reset, so
            // only the outline shows hover colors.
            foreach (BasicPoint pt in Elements.ConvertToPolyLine())
            {
                hoverGeometry.FillCircle(pt, zCTRLPTSIZE);
            }
            // puts it back the way we found it
            IsValid = updateIsValid;
            return hoverGeometry;
        }

        public RenderedGeometry BuildSelectedGeometry(BasicPickVector pickVector, IGeometryRenderer renderer)
        {
            RenderedGeometry
                selectedGeometry = (RenderedGeometry)Activator.CreateInstance(typeof(RenderedGeometry), true);
            INWDColorScheme
                cs = SlabAuthenticateManager.Current.ThisSlab.ProductionColorScheme,
                ms = SlabAuthenticateManager.Current.ThisSlab.MillingColorScheme,
                deicidCS = ProductIDClass.GetIDClass(SlabAuthenticateManager.Current.ThisSlab.ProductID).Slab3dxColorScheme,
                deicidms = ProductIDClass.GetIDClass(SlabAuthenticateManager.Current.ThisSlab.ProductID).MillingColorScheme;
            ColorSwatch selectedColorScheme = ColorSwatch.Empty;
            // This follows the same license-to-scheme mapping as the hover builder, but it reads
            // SelectSwatch.
            switch (licenseHandler.GetSlab3DXLicenseState())
            {
                case Slab3DXLicenseStates.Licenses:
                    selectedColorScheme = deicidms.SelectSwatch;
                    break;
                case Slab3DXLicenseStates.Production:
                    selectedColorScheme = deicidCS.SelectSwatch;
                    break;
                case Slab3DXLicenseStates.Interface:
                    selectedColorScheme = cs.SelectSwatch;
                    break;
                case Slab3DXLicenseStates.FullMode:
                    selectedColorScheme = ms.SelectSwatch;
                    break;
                case Slab3DXLicenseStates.EditMode:
                    selectedColorScheme = ms.SelectSwatch;
                    break;
                case Slab3DXLicenseStates.VisionMode:
                    selectedColorScheme = ms.SelectSwatch;
                    break;
            }

            // The tessellation is made for the view's facing direction, and Tessellate fills it
            // before its polygons are drawn.
            BasicTesselation t = new(pickVector.VectorsToView.FacingDir);

            Tessellate(t);

            // LINQ Union yields the border polygons first, then the cells, and drops any cell
            // equal to one already yielded.
            IEnumerator<BasicPointList> points = t.Border.Union(t.Cells).GetEnumerator();
            // The transform matrix is computed once and reused for every polygon path.
            Matrix m = renderer.TargetTransform.ToMatrix();

            while (points.MoveNext())
            {
                // Each polygon is filled with its own FillColor, so the tessellation carries the
                // coloring, not the swatch.
                Color tempCol = points.Current.FillColor;
                GraphicsPath p = new();
                BasicPointList bpl = points.Current;
                p.AddPolygon(bpl.Select(bp => bp.ToPointF()).ToArray());
                p.CloseAllFigures();
                p.Transform(m);

                selectedGeometry.SetOpaqueFillBrush(tempCol);
                selectedGeometry.FillGraphicsPath(p);
            }
            HatchStyle hStyle = HatchStyle.DarkUpwardDiagonal;
            // For Licenses and Production the hatch style comes from the product class, cast from
            // its stored value; other states keep DarkUpwardDiagonal.
            if (licenseHandler.GetSlab3DXLicenseState() == Slab3DXLicenseStates.Licenses ||
                licenseHandler.GetSlab3DXLicenseState() == Slab3DXLicenseStates.Production)
            {
                hStyle = (HatchStyle)ProductIDClass.GetIDClass(SlabAuthenticateManager.Current.ThisSlab.ProductID).HatchStyle;
            }
            

            // Now draw the control points
            selectedGeometry.SetOpaqueStrokeBrush(hStyle, selectedColorScheme.FillColor, selectedColorScheme.LineColor);
            selectedGeometry.SetStrokePen(Color.Magenta, privateLineWeight);
            foreach (BasicPoint pt in Elements.ConvertToPolyLine())
            {
                // A vertex that hit-tests within twice zCTRLPTSIZE is drawn enlarged by 10. For
                // example, a zCTRLPTSIZE of 4 gives a tolerance of 8 and an enlarged circle size
                // of 14.
                if (Elements.SafeHitTestPoint(Elements.TransformPointToCS(pt), pt, true, null, zCTRLPTSIZE * 2))
                {
                    selectedGeometry.FillCircle(pt, zCTRLPTSIZE + 10);
                }
                else
                {
                    selectedGeometry.FillCircle(pt, zCTRLPTSIZE);
                }
            }
            return selectedGeometry;
        }

        // Tessellation

        public void Tessellate(BasicTesselation target)
        { }

        #endregion

        #region IBasicGeometry Members

        /// <summary>
        /// This and the members below forward to Elements and add no logic of their own.
        /// </summary>
        public IBasicGeometry GetOffset(double dist, ref BasicVector zView)
        => Elements.GetOffset(dist, ref zView);

        public void AddToBounds(BoundingBox b) { Elements.AddToBounds(b); }

        public void Transform(ref BasicMatrix m) { Elements.Transform(ref m); }
        public TargetGeometry Clone()
        {
            BasicMatrix m = BasicUtilities.IdentityMatrix;
            // A copy is made by transforming with the identity matrix; the cast throws
            // InvalidCastException if BuildTransformed returns anything other than a
            // TargetGeometry.
            return (TargetGeometry)Elements.BuildTransformed(m);
        }

        #endregion

        #region IBasicStructuredGeometry Members

        public BasicPoint ParametricPoint(TParameter t) => Elements.ParametricPoint(t);
        public BasicVector ParametricVector(TParameter t) => Elements.ParametricVector(t);

        public TParameter GetParameter(ref BasicPoint p, bool clamped) => Elements.GetParameter(ref p, clamped);
        public TParameter GetParameter(BasicPoint p, bool clamped) => Elements.GetParameter(p, clamped);

        #endregion

        /// <summary>
        /// Length is left out of XML serialization; both get and set go straight to Elements.
        /// </summary>
        [XmlIgnore]
        public double Length { get => Elements.Length; set => Elements.Length = value; }

        /// <summary>
        /// This always reports true, whatever IsValid or privateIsValid hold.
        /// </summary>
        public bool Valid => true;

        /// <summary>
        /// The split pieces come from Elements as plain IBasicGeometry, not as TargetGeometry.
        /// </summary>
        public List<IBasicGeometry> Break(List<TParameter> t)
        => Elements.Break(t);

        public List<IBasicGeometry> Break(List<BasicPoint> p)
        => Elements.Break(p);

        public bool Combine(IBasicGeometry extendWith)
        => Elements.Combine(extendWith);

        public IBasicGeometry BuildTransformed(BasicMatrix m)
        => Elements.BuildTransformed(m);

        public IBasicGeometry BuildReversed()
        => Elements.BuildReversed();

        /// <summary>
        /// Unlike Combine, which returns a bool, this returns the combined result as a new
        /// geometry.
        /// </summary>
        public IBasicGeometry BuildCombined(IBasicGeometry extendWith)
        => Elements.BuildCombined(extendWith);

        public IBasicGeometry BuildWithLength(double length)
        => Elements.BuildWithLength(length);

        /// <summary>
        /// The overloads differ only in which end moves and, in the last one, the parameter that
        /// growth starts from.
        /// </summary>
        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange)
        => Elements.BuildWithLength(finalLength, ptToChange);

        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange, TParameter growFrom)
        => Elements.BuildWithLength(finalLength, ptToChange, growFrom);

        /// <summary>
        /// The extent point in the given direction is the one Elements reports.
        /// </summary>
        public BasicPoint GetExtentPoint(BasicVector direction)
        => Elements.GetExtentPoint(direction);
    }
}
