using System;
using System.Collections.Generic;
using System.Linq;

using FenreLor;
using GarviZo;
using PririRen;

namespace GarteLio
{
    /// <summary>
    /// Places the labels of the contours that share a chunk against the edge of their parent's
    /// outline.
    /// </summary>
    public static class NoteAnchorCalculator
    {
        public class Anchored
        {
            public NestContour Contour { get; set; }
        }

        /// <summary>
        /// For each contour: its anchor (the point of the path edge edgeIndex nearest to the
        /// contour's centre) and its label offset (half the contour's size, from its corner to
        /// its centre).
        /// </summary>
        public static IEnumerable<Tuple<Anchored, ContourPoint, ContourPoint>> CalculateAllPoints(List<ContourPoint> path, int edgeIndex, IEnumerable<NestContour> contours)
        {
            foreach (NestContour contour in contours)
            {
                BoundingBox box = contour.GetBoundingBox();
                BasicVector centre = new BasicVector(box.Centroid.x, box.Centroid.y, 0);
                BasicVector a = path[edgeIndex].ToVector2D(), edge = path[Math.Min(edgeIndex + 1, path.Count - 1)].ToVector2D() - a;
                double t = edge.LengthSquared == 0 ? 0 : Math.Max(0, Math.Min(1, (centre - a).Dot(edge) / edge.LengthSquared));
                BasicVector anchor = a + edge * t;
                yield return Tuple.Create(new Anchored { Contour = contour }, new ContourPoint(anchor.x, anchor.y), new ContourPoint(box.Width / 2, box.Height / 2));
            }
        }
    }

    /// <summary>
    /// The label that names a stored contour on a printed or cut layout.
    /// </summary>
    public static class LabelNote
    {
        /// <summary>
        /// A note showing the first eight digits of the contour's ID at the centre of its outline,
        /// turned along the path edge edgeIndex and moved margin away from it; with the outline of
        /// its text. Null without an ID or an outline.
        /// </summary>
        public static GartelioNote CreateNoteFromUuid(Guid? uid, List<ContourPoint> outline, List<ContourPoint> path, int edgeIndex, NestContour slab, double margin)
        {
            if (!uid.HasValue || outline == null || outline.Count == 0)
                return null;

            BoundingBox box = new BoundingBox(outline);
            BasicVector edge = path.Count > 1 ? path[Math.Min(edgeIndex + 1, path.Count - 1)].ToVector2D() - path[edgeIndex].ToVector2D() : new BasicVector(1, 0, 0);
            double angle = edge.Length == 0 ? 0 : Math.Atan2(edge.y, edge.x);
            BasicPoint anchor = new BasicPoint(box.Centroid.x - Math.Sin(angle) * margin, box.Centroid.y + Math.Cos(angle) * margin);

            GartelioNote note = new GartelioNote();
            note.Text = uid.Value.ToString("N").Substring(0, 8);
            note.TextAnchor = anchor;
            note.Rotation = new GarviZo.Unit.Degree(angle * 180 / Math.PI);

            Slab3D.Note text = new Slab3D.Note { Text = note.Text, FontFamilyName = "Arial", FontSize = Math.Max(1, box.Height / 4) };
            text.Outline.Points.Add(new ContourPoint(anchor.x, anchor.y));
            note.textContour = new Contour { points = text.GetFlattenedTextPath().ToList() };
            return note;
        }
    }
}
