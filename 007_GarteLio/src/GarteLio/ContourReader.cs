/*
 * Reads a DXF file and turns its line and arc entities into ObveRex line and arc geometry, which
 * it collects in a private list. ReadDXF hands the path to DXFFileRead, which sets the metric flag
 * and then walks the entities; colors are normalized first, and ConvertAndAdd is then chosen by
 * geometry type. When the file has no metric color information, each arc is replaced by its
 * straight chord. A separate private path orders nest contours by repeatedly taking the nearest
 * one, keeps those whose centre lies in the positive sketch, and passes them to the
 * IContourTarget. A static counter hands out IDs shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarviZo;
using PririRen;
using ObveRex;
using ZENTAREN;
using System.Drawing;

namespace GarteLio
{
    /// <summary>
    /// Class to read contour geometries(lines , arcs) from text file and assign them to slab face and they will be alighned later to be ready for cut 
    /// </summary>
    public class ContourReader
    {

        #region Struct
        enum direction { Right, Left }
        #endregion

        #region Private Properties
        /// <summary>
        /// Starts true and is overwritten on each DXFFileRead; ConvertAndAdd reads it for every
        /// arc, so it must be set before the entities are converted.
        /// </summary>
        private Boolean metricDXFFound = true;
        private DXFFile myDXF;
        /// <summary>
        /// Holds the converted lines and arcs. It is private and never cleared here, so it keeps
        /// growing across ReadDXF calls on the same instance.
        /// </summary>
        private List<IBasicGeometry> nonClosedGeoms = new List<IBasicGeometry>();
        /// <summary>
        /// Together with myErrorTag, this holds only the latest error that Error recorded; each new
        /// error overwrites both fields.
        /// </summary>
        private Color myErrorColor = Color.Yellow;
        private string myErrorTag = "Error";
        /// <summary>
        /// Static, so every ContourReader instance draws IDs from this one counter.
        /// </summary>
        private static int uniqueID = 1;
        private bool fileFoundAtLeastOneOpening = false;
        private IContourTarget targetContours;
        private string errorContent;
        private List<Note> notes = new List<Note>();

        #endregion

        #region  properties
        /// <summary>
        ///get if the Metric DXF file found 
        /// </summary>
        public Boolean MetricDXFFound
        {
            get
            {
                return metricDXFFound;
            }

            private set
            {
                metricDXFFound = value;
            }
        }
        /// <summary>
        /// Clamps the start value to at least 1. For example, startAt 0 becomes 1, so the next
        /// GetUniqueID returns 1 and leaves the counter at 2.
        /// </summary>
        public static void ResetUniqueIDCounter(int startAt = 1)
        {
            //  minimal semantics: anything < 1 is illegal so force it to 1 in that case
            int newStart = Math.Max(1, startAt);

            // initialize the counter
            uniqueID = newStart;
        }

        /// <summary>
        /// Return the contours
        /// </summary>
        public IContourTarget Contours
        {
            // Returns the target passed to the constructor; contours reach it through
            // AddAllContours.
            get
            {
                return targetContours;
            }
        }
        #endregion

        #region ctors
        public ContourReader(IContourTarget manager)
        {
            this.targetContours = manager;
        }

        public ContourReader(IContourTarget manager, Func<BoundingBox, BasicVector> findEmptyGridLocationShift)
        {
            this.targetContours = manager;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Clears the target's contours, not the local nonClosedGeoms list.
        /// </summary>
        private void ClearContours()
        {
            this.targetContours.ClearContours();
        }

        /// <summary>
        /// Only records the color and tag; nothing is thrown, and reading goes on.
        /// </summary>
        private void Error(Color errorColor, string errorContent)
        {
            myErrorColor = errorColor;
            myErrorTag = errorContent;
        }
        /// <summary>
        /// Records the error with orange as its color, using the argument's ToString as the tag.
        /// </summary>
        private void Error(object errorContent)
        {
            Error(Color.Orange, errorContent.ToString());
        }

        /// <summary>
        /// Lines and arcs are converted; any other type, such as the Circle passed in from
        /// ConvertAllEntities, only records an error with the given color and tag (for example
        /// "Circle").
        /// </summary>
        void ConvertAndAdd(IBasicGeometry entity, Color color, string errorTag)
        {
            switch (entity.Type)
            {
                case BasicGeometryType.Line:
                    ConvertAndAdd((BasicLine)entity, color, errorTag);
                    break;

                case BasicGeometryType.Arc:
                    if( metricDXFFound == true )
                        ConvertAndAdd((BasicArc)entity, color, errorTag);
                    else
                    {
                        // Replace the arc with a line;
                        BasicArc a = (BasicArc)entity;

                        // The chord runs straight from the arc's start to its end, so the arc's
                        // bulge is lost.
                        BasicLine line = new BasicLine(a.Start, a.End);

                        // all of these attributes need to be carried forward so as to not break the
                        // logic flow elsewhere
                        line.Layer = a.Layer;
                        line.UniqueID = a.UniqueID;
                        line.LineType = a.LineType;

                        // Now, use this line replacement for intial reading when the "metricDXFFound" is false
                        // (likely when a different, english, system produced the input xml/dxf)
                        double precision = 0.01;
                        // Chords longer than 0.01 go through the line overload with orange and a
                        // tag. Chords of 0.01 or less, such as an arc whose start and end nearly
                        // coincide, are added directly. The final else is reached only when the
                        // length is NaN, because both comparisons are then false.
                        if( line.length() > precision )
                        { ConvertAndAdd(line, Color.Orange, "no arc support at this time"); }
                        else if( line.length() <= precision )
                        {
                            // Takes the layer color as is, with no fallback to a passed-in color.
                            ColorX lineColor = line.Layer.DrawingColor;
                            ObveRex.Line tempLine = new ObveRex.Line(line.UniqueID, line.Start, line.End, lineColor);
                            nonClosedGeoms.Add(tempLine);
                        }
                        else { Error(Color.Orange, "no arc support at this time"); }
                    }                    
                    break;

                default:
                    Error(color, errorTag);
                    break;
            }
        }

        /// <summary>
        /// convert a basic line to ObveRex Line and add it to Gartelio
        /// </summary>
        /// <param name="basicLine"></param>
        private void ConvertAndAdd(PririRen.BasicLine basicLine, Color color, string errorTag4)
        {          
            // The layer's drawing color wins; the color passed in is used only when the layer has
            // none.
            ColorX lc;
            if( basicLine.Layer.DrawingColor == null ) { lc = ColorX.FromDrawingColor(color); }
            else { lc = basicLine.Layer.DrawingColor; }
            
            ObveRex.Line geomLine = new ObveRex.Line(basicLine.UniqueID, basicLine.Start, basicLine.End, lc);
            nonClosedGeoms.Add(geomLine);
        }
        void ConvertAndAdd(BasicArc basicArc, Color color, string errorTag)
        {
            ColorX lc;
            if( basicArc.Layer.DrawingColor == null ) { lc = ColorX.FromDrawingColor(color); }
            else { lc = basicArc.Layer.DrawingColor; }
                                                        
            // The arc keeps its start, end, center and radius, plus the ID from the source entity.
            ObveRex.Arc ar = new ObveRex.Arc(basicArc.UniqueID, basicArc.Start, basicArc.End, basicArc.Center, basicArc.Radius, lc);

            nonClosedGeoms.Add(ar);
        }


        /// <summary>
        /// Post-increment: if the counter is 5, this returns 5 and leaves 6 for the next call.
        /// </summary>
        public static int GetUniqueID()
        {
            return uniqueID++;
        }

        private void DXFFileRead(string fullPath)
        {   //Open the file.

            // The metric flag must be set before ConvertAllEntries, since arc handling depends on
            // it.
            myDXF = new DXFFile(fullPath);

            if( myDXF.MetricColorFound == true )
            { metricDXFFound = true; }
            else { metricDXFFound = false; }

            ConvertAllEntries();
        }
        private void CSVFileRead()
        {
            Error("CSV is not supported file now");
        }
        private void ConvertAllEntries()
        {
            ConvertAllEntities();
            ConvertAllNotes();
        }

        private void ConvertAllEntities()
        {

            for( int i = 0; i < myDXF.Entity_Count(); i++ )
            {
                IBasicGeometry entity = (IBasicGeometry)myDXF.Entity_GetAt(i);
                // Logs every entity, including ones skipped below as not present.
                Console.WriteLine($"Entity: Id: {entity.UniqueID}\tEntity: {entity}");

                if( entity.isPresent == false )
                    continue;

                Color color;
                // The entity's own color is used only when its layer has no drawing color.
                if (entity.Layer.DrawingColor == null)
                {color = entity.Color;}
                else { color = entity.Layer.DrawingColor.Color; }

                // Masks off alpha and compares the RGB part with 0xFFFFFF, so pure white matches
                // whatever its alpha. It is replaced with opaque dark gray so it stays visible on
                // a white background.
                if( (color.ToArgb() & 0xFFFFFF) == 16777215 )
                {
                    // RGB White is a problem. maybe we need to set white to a color that a human can see. basically
                    // pure white on white = no vision of anything
                    Color t = System.Drawing.ColorTranslator.FromHtml("#262626");
                    color = Color.FromArgb(t.R, t.G, t.B);
                }

                // A fully transparent color is replaced with the current scheme's 2D background
                // color. Every result is forced to alpha 255, including the gray that replaces
                // white.
                if( color.A == 0 )
                {
                    Color c6 = MainAppFrame.Instance.MyCurrentColorScheme.Geometry2DBackgroundColor.ToWindowsColor().ToDrawingColor();
                    color = Color.FromArgb(255, c6.R, c6.G, c6.B);
                }
                else { color = Color.FromArgb(255, color.R, color.G, color.B); }
                // Only Line, Arc and Circle are forwarded; every other type is dropped without any
                // error.
                switch( entity.Type )
                {
                    case BasicGeometryType.Unknown:
                        break;
                    case BasicGeometryType.Line:
                        ConvertAndAdd(entity, color, "Line");
                        break;
                    case BasicGeometryType.Hole:
                        break;
                    case BasicGeometryType.StringLine:
                        break;
                    case BasicGeometryType.Arc:
                        ConvertAndAdd(entity, color, "Arc");
                        break;
                    case BasicGeometryType.Ellipse:
                        break;
                    case BasicGeometryType.Circle:
                        ConvertAndAdd(entity, color, "Circle");
                        break;
                    case BasicGeometryType.Dome:
                        break;
                    case BasicGeometryType.Polygon:
                        break;
                    case BasicGeometryType.Box:
                        break;
                    case BasicGeometryType.BeamEnd:
                        break;
                    case BasicGeometryType.Bounding:
                        break;
                    case BasicGeometryType.Text:
                        break;
                }

            }
        }

        /// <summary>
        /// Lifts geometry lying flat at Z = 0 to the target's ZHeight. Only items whose start and
        /// end Z are both exactly zero change; for example, a line from (1,2,0) to (3,4,0) becomes
        /// (1,2,h) to (3,4,h). Arcs also move their center, though only start and end are checked.
        /// </summary>
        public void SetInitialZHieght()
        {
            foreach( IBasicGeometry g in nonClosedGeoms )
            {
                switch( g.Type )
                {
                    case BasicGeometryType.Line:
                        BasicLine l = (BasicLine)g;
                        if( Math.Abs(l.Start.Z) == 0 && Math.Abs(l.End.Z) == 0 )
                        {
                            l.Start = new BasicPoint(l.Start.X, l.Start.Y, targetContours.ZHeight);
                            l.End = new BasicPoint(l.End.X, l.End.Y, targetContours.ZHeight);
                        }
                        break;
                    case BasicGeometryType.Arc:
                        BasicArc a = (BasicArc)g;
                        if( Math.Abs(a.Start.Z) == 0 && Math.Abs(a.End.Z) == 0 )
                        {
                            a.Start = new BasicPoint(a.Start.X, a.Start.Y, targetContours.ZHeight);
                            a.End = new BasicPoint(a.End.X, a.End.Y, targetContours.ZHeight);
                            a.Center = new BasicPoint(a.Center.X, a.Center.Y, targetContours.ZHeight);
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        private void ConvertAllNotes()
        {
        }

        private void AddingGeomertyByIncrementalTileDistribution(List<NestContour> ncs)
        {
            // Removes duplicate contours within a 0.1 tolerance, then orders them by nearest
            // neighbour. Filtering for the positive sketch comes after ordering, so the kept
            // contours stay in walk order.
            List<NestContour> finalList = NestContour.CreateListOfDistinctNestContours(ncs, 0.1);

            finalList = CreateNonOverlappingContours(finalList, new List<NestContour>());

            var cons = finalList.Where(c => MainAppFrame.OwnerSlabManager.IsPointWithinPositiveSketch(c.Center.XPosition.TilePosition, c.Center.YPosition.TilePosition) == true);
            finalList = cons.ToList();

            Console.WriteLine("FINAL: ");
            foreach( var c in finalList )
            {
                Console.WriteLine(c.ToShortString());
            }
            Console.WriteLine();

            AddAllContours(finalList);
        }



        private void AddAllContours(List<NestContour> finalList)
        {
            targetContours.AddContours(finalList);
        }
        #endregion


        #region public methods


        /// <summary>
        /// Read from CSV file contents
        /// </summary>
        /// <param name="name">file name</param>
        /// <param name="skipOrganizing">this is for allowing our app to assume the </param>
        public void ReadCSV(string name, List<string> existingNames = null, bool skipOrganizing = false)
        {
            // The suffix match is case-sensitive, so a name like "a.CSV" does nothing. A matching
            // name only records an error.
            if (name.EndsWith(".csv") == true )
            {
                CSVFileRead();
            }
        }
        /// <summary>
        /// Read from DXF file contents
        /// </summary>
        /// <param name="name">file name</param>
        /// <param name="existingNames">list of existing file names to avoid duplicates</param>
        /// <param name="skipOrganizing">Indicates whether the contours should be skipped from being organized automatically. This is used when parsing files in bulk</param>
        public void ReadDXF(string name, List<string> existingNames = null, bool skipOrganizing = false)
        {
            // The suffix match is case-sensitive; any name not ending in ".dxf" is ignored without
            // an error.
            if (name.EndsWith(".dxf") == true)
            {
                DXFFileRead(name);
            }
        }
        #endregion

        #region notes
        
        /// <summary>
        /// A single candidate is returned as is. With several candidates, the first one whose point
        /// average equals one of the current contour's points is returned; if none matches, an
        /// error is recorded and null is returned.
        /// </summary>
        private NestContour GetNestContourForTheLastPoint(NestContour currentContour, List<NestContour> nearestLocations)
        {
            if(nearestLocations.Count == 1)
            { return nearestLocations[0]; }

            foreach( NestContour item in nearestLocations )
            {
                var v = item.Points.OfType<BasicPoint>().TotalAverageOfPoints();
                if( currentContour.Points.Where(p => p.Equals(v) == true).Any() == true )
                {
                    return item;
                }
            }

            Error("weird");
            return null;
        }

        /// <summary>
        /// Works on copies, so neither input list is changed. It begins with the first contour of
        /// the original list and then keeps appending the remaining contour nearest to the previous
        /// one.
        /// </summary>
        private List<NestContour> CreateNonOverlappingContours(List<NestContour> orignalList , List<NestContour> finalList)
        {
            List<NestContour> list = orignalList.ToList();
            List<NestContour> newFinalList = finalList.ToList();

            if( list.Count == 0 )
            { return newFinalList; }

            NestContour thisContour = list[0];

            list.Remove(list[0]);

            newFinalList.Add(thisContour);
            BasicPoint lastContourMidPoint;
            // Only the first seed depends on the sort mode: Outward and Inward start from the
            // contour's first point, while None and any other mode use the average of its points.
            switch( MainAppFrame.IncrementalTilesSortMode )
            {
                case ContourSortMode.None:
                    lastContourMidPoint = thisContour.Points.OfType<BasicPoint>().TotalAverageOfPoints();
                    break;
                case ContourSortMode.Outward:
                    lastContourMidPoint = thisContour.Points.OfType<BasicPoint>().FirstOrDefault();
                    break;
                case ContourSortMode.Inward:
                    lastContourMidPoint = thisContour.Points.OfType<BasicPoint>().FirstOrDefault();
                    break;
                default:
                    lastContourMidPoint = thisContour.Points.OfType<BasicPoint>().TotalAverageOfPoints();
                    break;
            }
            
            while (list.Count > 0)
            {
                // Item1 holds the candidates found at the minimum distance, and Item2 holds that
                // distance.
                var tempThisContour = KeyValue.FindNearestLocationWithinAnyUnitTile(list, lastContourMidPoint);
                List<NestContour> nearestLocations = tempThisContour.Item1 ;
                double minDistance = tempThisContour.Item2;

                // When several contours are equally near, the one chosen is the one whose point
                // average equals a point of the contour just placed, or the first one if none
                // matches. If there is a single candidate, it is taken directly.
                thisContour = GetNestContourForTheLastPoint(newFinalList[newFinalList.Count - 1], nearestLocations) ?? nearestLocations[0];

                // Removes the chosen contour from the pool, matched by UniqueIDs, so it is not
                // picked again.
                list.Remove(list.Where(c => c.UniqueIDs == thisContour.UniqueIDs).FirstOrDefault());

                newFinalList.Add(thisContour);
                // After the first step the seed is always the points' average, whatever the sort
                // mode.
                lastContourMidPoint = thisContour.Points.OfType<BasicPoint>().TotalAverageOfPoints();
            }

            list = null;

            return newFinalList;
        }
       
        #endregion


    }
}
