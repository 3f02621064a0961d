/*
 * Maps a job item row for both Entity Framework and LINQ to SQL, and turns its stored contours
 * into images and cut geometry for a slab. GetSlabAndCounterImage draws the contours, and the note
 * texts that match them, over the first page of the item's first PDF attachment.
 * GetJobItemBitmapSource renders that page alone. GetSlabAndCounterGeometry loads the stored
 * contours through JobItemContour.GetNestableContours, places them with JobItemTransform and puts
 * a slab rectangle in front. It then collects label notes with the recursive CollectNotes and
 * returns outline and hole-set pairs after mirroring and offsetting every point. Along the way it
 * can move text holes next to an indicator bar through FitIndicatorBar, steered by two static
 * settings shared by every instance, and it can remove off-slab contour rows from the data
 * context.
 */
using LabelsUtility.Ghostscript;
using Microsoft.SqlServer.Server;
using FenreLor;
using Imaging;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using System.Xml.Serialization;
using Point = FenreLor.ContourPoint;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    [Table("JobItems")]
    [Linq.Table(Name = "dbo.JobItems")]
    public partial class JobItem
    {


        /// <summary>
        /// Primary key in both mappings; GetNestableContours finds a job item's contour rows by
        /// matching their JobItemUID to this value.
        /// </summary>
        [Key]
        [Linq.Column(IsPrimaryKey = true)]
        public Guid JobItemID { get; set; }
        [Linq.Column]
        public Guid JobUID { get; set; }
        [StringLength(64)]
        [Linq.Column]
        public string Description { get; set; }
        [StringLength(32)]
        [Linq.Column]
        public string State { get; set; }

        [Linq.Column]
        public int? Ordinal { get; set; }
        /// <summary>
        /// Mapped to a SQL date column, so only the day is stored and any time of day set here is
        /// lost on save.
        /// </summary>
        [Column(TypeName = "date")]
        [Linq.Column]
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// The database fills this on insert in both mappings, so a value set in code is not what
        /// gets stored.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Linq.Column(IsDbGenerated = true)]
        public int BarcodeID { get; set; }



        /// <summary>
        /// Only the first attachment is used: its ID names the PDF file in GetSlabAndCounterImage
        /// and picks the page in GetJobItemBitmapSource.
        /// </summary>
        public virtual ICollection<AttachmentJobItem> Attachments { get; set; }
        /// <summary>
        /// GetSlabAndCounterGeometry may remove entries from this collection when their geometry
        /// falls off the slab, and in ForScreen mode it may rewrite their stored contour.
        /// </summary>
        public virtual ICollection<JobItemContour> Contours { get; set; }
        public virtual Job Job { get; set; }
        public virtual ICollection<JobSlab> Slabs { get; set; }

        /// <summary>
        /// Works on jobSlab.JobItem, not on this instance. It renders page 0 of the first
        /// attachment's PDF from jobDirectory, outlines each nestable contour after the first in
        /// red, and writes note texts at contours that match a note by first point. Returns null
        /// when the slab has no job item or that item has no stored contours.
        /// </summary>
        public Imaging.EditableBitmap GetSlabAndCounterImage(GallevanDBDataContext database, string jobDirectory, JobSlab jobSlab)
        {
            Imaging.EditableBitmap result = null;

            // With includeSlab set, slab outlines come first in this list, so index 0 is a slab
            // whenever one is stored.
            List<NestContour> contourList = JobItemContour.GetNestableContours(jobSlab.JobItem, database, false, true);

            if (jobSlab.JobItem != null && contourList != null)
            {
                string attachmentPath = System.IO.Path.Combine(jobDirectory, jobSlab.JobItem.Attachments.First().AttachmentID.ToString() + ".pdf");

                using (System.IO.FileStream fileStream = new System.IO.FileStream(attachmentPath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    var xImage = Data.GetPdfPage(fileStream, 0);

                    PagePreview previewControl = new PagePreview();
                    previewControl.PrepareForBitmap(xImage.Size);
                    previewControl.PaintBitmap(xImage);

                    // The result wraps the rendered page, and everything drawn later through g
                    // lands on its bitmap.
                    result = new Imaging.EditableBitmap(previewControl.BitmapElementGetXImage());
                    System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(result.Bitmap);
                    System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Red, 2.0f);

                    // The box starts at the first contour and grows to cover all others, so
                    // bbox.min is the lowest corner of the whole layout.
                    PririRen.BoundingBox bbox = new PririRen.BoundingBox(contourList.First().points);
                    contourList.ForEach(contour => bbox.ExpandToInclude(contour.GetBoundingBox()));

                    contourList.ForEach(contour => contour.points.ForEach(point =>
                    {
                        // Moves the layout so its lowest corner sits at the slab position.
                        // Example: bbox.min = (100, 50), slab at (10, 20), point (130, 80) gives X
                        // 130 - 100 + 10 = 40 and Y 80 - 50 + 20 = 50.
                        point.Y += -(bbox.min.Y) + jobSlab.Y; point.X -= bbox.min.X - jobSlab.X; ;
                        // Image rows grow downward, so Y is mirrored against the page height; with
                        // height 1000, the Y of 50 above becomes 950.
                        point.Y = xImage.Height - point.Y;
                    }));


                    // Skip(1) leaves out the first contour, which is the slab outline when one is
                    // stored.
                    contourList.Skip(1).ToList().ForEach(contour => g.DrawPolygon(p, contour.points.Select(c => new System.Drawing.PointF((float)c.X, (float)c.Y)).ToArray()));

                    foreach (JobItemContour jobItemContour in jobSlab.JobItem.Contours)
                    {
                        Slab3D.Note note = null;
                        // The archived job item is fetched and decoded again for every contour,
                        // with a token that is never cancelled.
                        using (ZippedFileStream jobItemStream = new ZippedFileStream(database.GetArchiveService().GetJobItem(new System.Threading.CancellationToken(), jobSlab.JobItem.Job.ID, jobSlab.JobItem.JobItemID)))
                        {
                            Gallevan.JobItem jobItemData = Workspace.LoadJobItem(jobItemStream, false);

                            // A note belongs to this contour when its outline starts at exactly
                            // the same X and Y as the stored contour's first point; the test uses
                            // exact double equality.
                            note = jobItemData.Notes.FirstOrDefault(note => note.Outline.Points.Count > 0 &&
                            note.Outline.Points.First().X == jobItemContour.Contour.points.First().X &&
                             note.Outline.Points.First().Y == jobItemContour.Contour.points.First().Y);
                        }

                        if (note != null)
                        {
                            // Every read of Contour deserializes Data afresh and every assignment
                            // serializes it back, so these two lines rotate and then offset the
                            // stored contour in the row itself.
                            jobItemContour.Contour *= jobSlab.Rotation();
                            jobItemContour.Contour += new Point(jobSlab.X, jobSlab.Y);
                            bbox = jobItemContour.Contour.GetBoundingBox();
                            // The text is placed at the left edge and top Y of the moved contour's
                            // box, in the note's font and size.
                            g.DrawString(note.Text, new System.Drawing.Font(note.FontFamilyName, (float)note.FontSize), System.Drawing.Brushes.Red, (float)bbox.min.X, (float)bbox.max.Y);
                        }

                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null when there is no attachment; otherwise page 0 of the first attachment comes
        /// from the attachment service and is painted at its own size.
        /// </summary>
        public BitmapSource GetJobItemBitmapSource(GallevanDBDataContext database)
        {
            if (Attachments == null || Attachments.Count <= 0)
                return null;

            var page = database.GetAttachmentService()
                                        .AttachmentJobItemGetPage(Attachments.First().AttachmentID, 0).PrepareForBitmap();

            var pagePreview = new PagePreview
            {
                Width = page.Width,
                Height = page.Height
            };

            pagePreview.PrepareForBitmap(new System.Windows.Size(page.Width, page.Height));
            pagePreview.PaintBitmap(page);

            return pagePreview.MainBitmap.ToBitmapSource();
        }

        /// <summary>
        /// Walks the contour tree below parent depth first, moving each child by topLeftScaling,
        /// and returns the notes of descendants before the note of parent itself. With a null
        /// parent, the children are the contours whose parent link is null, measured against the
        /// first contour's outline. Seam contours recurse into their seam children. Others group
        /// their children by chunkID and recurse with a matrix derived from NoteAnchorCalculator.
        /// </summary>
        private List<GartelioNote> CollectNotes(List<NestContour> contourList, NestContour parent, GarviZo.BasicMatrix topLeftScaling)
        {
            List<GartelioNote> notes = new List<GartelioNote>();

            SeamNestContour parentSeam = parent as SeamNestContour;

            int contourIndex = 0;

            // The outline that child positions are measured against: the parent's own, or the
            // first contour's at the top level.
            List<Point> contourPoints = parent != null ? parent.points : contourList.First().points;

            if (parentSeam != null)
            {
                parentSeam.SeamChildren.ForEach(child =>
                {
                    // TransformContour moves points in place, and these are the same objects the
                    // caller holds, so the caller's contours move too.
                    TransformContour(child.Contour, topLeftScaling);
                    notes.AddRange(CollectNotes(contourList, child.Contour, topLeftScaling));
                });
            }
            else
            {
                // Children are ordered by the value PointInPath gives for their first point
                // against contourPoints.
                List<NestContour> childList = contourList.Where(child => child.parent == parent)
                                                         .OrderBy(child => BasicGeometry.PointInPath(child.points.First().ToVector2D(), contourPoints))
                                                         .ToList();

                childList.ForEach(child => TransformContour(child, topLeftScaling));

                Dictionary<Guid, List<NestContour>> contours = new Dictionary<Guid, List<NestContour>>();

                foreach (NestContour child in childList)
                {
                    // Children without a chunk are still moved above, but this loop makes no notes
                    // for them.
                    if (child.chunkID == null)
                        continue;

                    if (!contours.ContainsKey(child.chunkID))
                        contours[child.chunkID] = new List<NestContour>();

                    contours[child.chunkID].Add(child);
                }

                foreach(var item in contours)
                {
                    if (item.Value.First() is SeamNestContour)
                        contourIndex = BasicGeometry.PointInPath(((SeamNestContour)item.Value.First()).firstTrueChildContour.points.First().ToVector2D(), contourPoints);
                    else
                        contourIndex = BasicGeometry.PointInPath(item.Value.First().points.First().ToVector2D(), contourPoints);

                    // Every contour in the list with this chunkID is passed, not only the children
                    // of parent.
                    var relevantContours = contourList.Where(child => child.chunkID == item.Key);
                    foreach (var childTuple in NoteAnchorCalculator.CalculateAllPoints(contourPoints, contourIndex, relevantContours))
                    {
                        // Each anchor tuple leads to a nested call on its contour, with a matrix
                        // whose last two values are that contour's box maximum minus the two
                        // returned points.
                        notes.AddRange(CollectNotes(contourList, childTuple.Item1.Contour, new GarviZo.BasicMatrix(1, 0, 1, 0,
                                            childTuple.Item1.Contour.GetBoundingBox().max.X - childTuple.Item2.X - childTuple.Item3.X,
                                            childTuple.Item1.Contour.GetBoundingBox().max.Y - childTuple.Item2.Y - childTuple.Item3.Y)));
                    }
                }
            }

            // Once the children are done, contourPoints and contourIndex are chosen again for
            // parent's own label.
            if (parent != null && parent.parent != null)
            {

                // A Slab-typed first contour supplies the outline; otherwise a nested parent keeps
                // its own points and is measured against them.
                if (contourList.First().type == "Slab")
                {
                    contourPoints = contourList.First().points;
                }

                contourIndex = BasicGeometry.PointInPath(parent.points.First().ToVector2D(), contourPoints);
            }
            else
            {
                if (contourList.First().type == "Slab")
                {
                    contourPoints = contourList.First().points;
                }
                else
                {
                    // At the top level without a Slab-typed first entry, the first contour's slab
                    // outline is used.
                    contourPoints = contourList.First().slab.points;
                }
                contourIndex = 0;
            }

            // Only a parent with an ID gets a label, and CreateNoteFromUuid may return null, which
            // adds nothing.
            if(parent != null && parent.uid is not null)
            {
                var label = LabelNote.CreateNoteFromUuid(parent.uid, parent.points, contourPoints, contourIndex, contourList.First(), 0);
                
                if (label is not null)
                    notes.Add(label);
            }

            return notes;
        }

        /// <summary>
        /// Builds the cut geometry for one slab. Result layout is slab outline first, then for each
        /// contour its outline followed by a contour holding its holes as subs. The method also
        /// draws to scratch bitmaps, may remove off-slab contours from the database set, and can
        /// move indicator-bar holes.
        /// </summary>
        public List<FenreLor.Contour> GetSlabAndCounterGeometry(GallevanDBDataContext database, JobSlab jobSlab, DecorationStyle decoration)
        {
            // Slab rows and contours whose row is typed Label are filtered out here.
            List<NestContour> contourList = JobItemContour.GetNestableContours(jobSlab.JobItem, database, false, true)
                                                          .Where(contour => contour.type != "Slab"
                                                                         && !jobSlab.JobItem.Contours.Any(itemContour => itemContour.JobItemContourID == contour.uid
                                                                                                              && itemContour.ContourType == "Label"))
                                                          .ToList();

            // Every parent link is cleared, so CollectNotes treats each listed contour as a
            // top-level child.
            contourList.ForEach(child => child.parent = null);

            List<JobItemContour> removed = new List<JobItemContour>();

            // removed gathers rows with no listed contour: slab and label rows, and rows whose
            // data decodes to nothing. Only ForScreen uses it.
            foreach (JobItemContour item in jobSlab.JobItem.Contours)
            {
                if (!contourList.Any(contour => contour.uid == item.JobItemContourID))
                    removed.Add(item);
            }

            GarviZo.BasicMatrix jobItemTransform = jobSlab.JobItem.JobItemTransform(jobSlab);
            PririRen.BoundingBox bbox = new PririRen.BoundingBox();

            // Holes move with their contour, so bbox ends up covering the placed layout, holes
            // included.
            contourList.ForEach(contour =>
            {
                TransformContour(contour, jobItemTransform);
                bbox.ExpandToInclude(contour.GetBoundingBox());

                contour.holes?.ForEach(hole => {
                    TransformContour(hole, jobItemTransform);
                    bbox.ExpandToInclude(hole.GetBoundingBox());
                }
                );
            });

            // The slab outline is rebuilt from bbox, so it is the rectangle around the placed
            // contours, not the stored slab shape. From here on, index 0 holds this outline.
            contourList.Insert(0, new SlabNestContour(Slab.PathArray(bbox)));
            // CollectNotes reads First().slab.points when the first entry's type is not Slab.
            contourList[0].slab = new FenreLor.Contour();

            // Outlines with fewer than three points are dropped; the inserted slab at index 0
            // stays.
            JobItemContour.DataToContourValidation(contourList, database);

            // As it walks them, CollectNotes moves the same contour objects a second time by
            // jobItemTransform.
            List <GartelioNote> notes = CollectNotes(contourList, null, jobItemTransform);

            // Y is negated on each note's text outline and on its holes.
            notes.ForEach(note => { note.textContour.points.ForEach(point => point.Y = -point.Y); note.holes?.ForEach(hole => hole.points.ForEach(point => point.Y = -point.Y)); });

            switch(decoration)
            {
                // None returns before kerf, materials and the hole entries are set, and it leaves
                // out every text.
                case DecorationStyle.None:
                    return contourList.Where(contour => contour.type != "text" && contour.type != "imported_text")
                                      .Select(contour => contour.ToContour()).ToList();
                // A text stays for print only when its row is typed Logo; imported texts never
                // stay.
                case DecorationStyle.ForPrint:
                    contourList = contourList.Where(contour => contour.type != "imported_text" && 
                                                              (jobSlab.JobItem.Contours.Any(item => item.JobItemContourID == contour.uid && item.ContourType == "Logo") || 
                                                              contour.type != "text")
                                                              )
                                             .ToList();
               break;

                case DecorationStyle.ForScreen:

                    contourList = contourList.Where(contour => contour.type != "imported_text")
                                             .Select(contour => contour)
                                             .ToList();

                    // Each removed row whose first point matches an archived note gets a
                    // TextNestContour holding the note's flattened text path. The Contour setter
                    // then serializes it according to the row's ContourType.
                    removed.ForEach(item => {
                        NestContour result = null;

                        using (ZippedFileStream jobItemStream = new ZippedFileStream(database.GetArchiveService().GetJobItem(new System.Threading.CancellationToken(), jobSlab.JobItem.Job.ID, jobSlab.JobItem.JobItemID)))
                        {
                            Gallevan.JobItem jobItemData = Workspace.LoadJobItem(jobItemStream, false);

                            Slab3D.Note note = jobItemData.Notes.FirstOrDefault(note => note.Outline.Points.Count > 0 &&
                                                                                        note.Outline.Points.First().X == item.Contour.points.First().X &&
                                                                                        note.Outline.Points.First().Y == item.Contour.points.First().Y);

                            if (note != null)
                            {
                                result = new TextNestContour();
                                ((TextNestContour)result).text = note.Text;
                                ((TextNestContour)result).fontSize = note.FontSize;
                                // With a 1:1 scaler, the flattened path comes out at the note's
                                // plain font size.
                                note.FontScaler = new System.Drawing.SizeF(1,1);

                                ((TextNestContour)result).points = new List<Point>(note.GetFlattenedTextPath());
                                ((TextNestContour)result).fontFamilyName = note.FontFamilyName;
                            }
                        }
                        if (result != null)
                            item.Contour = result;
                    });

                    break;
            }

            // Both boxes start from the slab rectangle. bboxAll grows to every entry, while
            // bboxSlab grows only to non-text ones and later serves as the on-slab test.
            PririRen.BoundingBox bboxAll = new PririRen.BoundingBox(contourList.First().points);
            PririRen.BoundingBox bboxSlab = new PririRen.BoundingBox(contourList.First().points);

            contourList.Skip(1).ToList().ForEach(contour => bboxAll.ExpandToInclude(contour.GetBoundingBox()));

            
            contourList.Skip(1).Where(contour => contour.type != "text").ToList().ForEach(contour => bboxSlab.ExpandToInclude(contour.GetBoundingBox()));
            contourList.Skip(1).Where(contour => contour.type == "text").ToList().ForEach(contour => bboxAll.ExpandToInclude(contour.GetBoundingBox()));

            List<System.Drawing.PointF> pointList = new List<System.Drawing.PointF>();

            List<FenreLor.Contour> result = new List<FenreLor.Contour>();
            DBSlab slab = null;

            // The mill slab is fetched only when the job has a facet, and Result blocks until the
            // service answers.
            if (jobSlab.JobItem.Job.GetFacet() != null)
                slab = database.GetMillService().SlabByUID(new System.Threading.CancellationToken(), jobSlab.JobItem.Job.GetFacet().MillUID, jobSlab.SlabUID).Result;

            // Because each contour adds its outline and then a holes entry, result[0] and
            // result[1] form the slab pair, which later steps pass over with Skip(2).
            contourList.ForEach(contour =>
            {
                FenreLor.Contour saveContour = contour.ToContour();

                FenreLor.Contour saveHoles = new FenreLor.Contour();

                // Contours without an ID, and those whose row is not typed Text, keep their holes
                // with DEFAULT material.
                if (!contour.uid.HasValue || jobSlab.JobItem.Contours.Any(item => item.JobItemContourID == contour.uid && item.ContourType != "Text"))
                {
                    contour.holes?.ForEach(hole =>
                    {
                        FenreLor.Contour subHole = hole.ToContour();
                        subHole.attributes.material = "DEFAULT";
                        saveHoles.subs.Add(subHole);
                    }
                    );
                    
                } else
                {
                    // For Text rows the holes are kept only when a mill slab was found, and each
                    // one may be fitted to the indicator bar.
                    if (slab != null)
                    {
                        contour.holes?.ForEach(hole =>
                        {

                            FenreLor.Contour subHole = hole.ToContour();
                            // FitIndicatorBar reads the slab outline at result[0]. A fitted hole
                            // carries the kerf value as text in its material, and later steps
                            // match on that text.
                            if (indicatorBarKerf > -1 && FitIndicatorBar(slab, result, jobItemTransform, jobItemTransform, subHole))
                            {
                                subHole.attributes.material = indicatorBarKerf.ToString();
                            }
                            else
                            {
                                subHole.attributes.material = "DEFAULT";
                            }

                            saveHoles.subs.Add(subHole);
                        }
                        );
                    }
                }
                result.Add(saveContour);
                result.Add(saveHoles);
            });

            // This colours contourList entries only; result was already built from them.
            contourList.Where(contour => contour.type == "text").ToList().ForEach(contour => contour.fillColour = System.Drawing.Color.Black);

            // Each pair holds the slab's first point and a box edge. Min and Max over a pair give
            // the size of this first scratch bitmap, plus one pixel.
            var mins = new
            {
                Y = new[] { contourList.First().points.First().Y, bboxAll.min.Y },
                X = new[] { contourList.First().points.First().X, bboxAll.min.X }
            };

            var maxes = new
            {
                Y = new[] { contourList.First().points.First().Y, bboxAll.max.Y },
                X = new[] { contourList.First().points.First().X, bboxAll.max.X }
            };

            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap((int)((maxes.X.Max() - mins.X.Min()) + 1), 
                                                                  (int)((maxes.Y.Max() - mins.Y.Min()) + 1));

            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp);

            System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Black, 1.0f);


            // Holes, and the holes an entry holds as subs, move with the outlines.
            result.ForEach(contour => contour.points.Concat((contour.holes ?? new List<FenreLor.Contour>()).Concat(contour.subs).SelectMany(item => item.points)).ToList().ForEach(point =>
            {
                // Example: bboxAll.min = (0, 0), slab at (5, 5), maxes.X.Max() = 100: X 20 becomes
                // 25 and then 75 after the mirror. maxes was taken before this shift, so the
                // mirror uses the unshifted maximum.
                point.Y += -(bboxAll.min.Y) + jobSlab.Y;
                point.X -= bboxAll.min.X - jobSlab.X;

                point.Y = maxes.Y.Max() - point.Y;
                point.X = maxes.X.Max() - point.X;
            }));

            
            if(result.Count > 0)
                g.DrawLines(p, result[0].points.Select(c => new System.Drawing.PointF((float)c.X, (float)c.Y)).ToArray());

            // Entries past the slab pair whose box does not come within 1 of bboxSlab lose their
            // row, found by attributes.uid. The row is removed from the item's collection and from
            // the data context's set.
            result.Skip(2).Where(contour => !contour.GetBoundingBox().Touches(bboxSlab, 1)).ToList().ForEach(item => {
                JobItemContour removedItem = jobSlab.JobItem.Contours.FirstOrDefault(contourItem => contourItem.JobItemContourID == item.attributes.uid);
                if (removedItem is not null)
                {
                    jobSlab.JobItem.Contours.Remove(removedItem);
                    database.JobItemContours.Remove(removedItem);
                }

            });

            // Every entry gets kerf 3, then the slab outline is set back to 0; entries off the
            // slab are then marked DEFAULT.
            result.ToList().ForEach(item => item.attributes.kerf = 3);
            result[0].attributes.kerf = 0;
            result.Where(item => !item.GetBoundingBox().Touches(bboxSlab, 1)).ToList().ForEach(item => item.attributes.material = "DEFAULT");

            // profilePen draws the slab outline a second time in translucent dark grey over the
            // black line.
            System.Drawing.Pen profilePen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(100, 16, 16, 16), 1.0f);

            result.ForEach(contour =>
            {
                // A holes entry has no outline of its own, so only its holes are drawn.
                if (contour.points.Count > 1)
                    g.DrawLines(p, contour.points.Select(c => new System.Drawing.PointF((float)c.X, (float)c.Y)).ToArray());
                if(contour == result.First())
                {
                    g.DrawLines(profilePen, contour.points.Select(c => new System.Drawing.PointF((float)c.X, (float)c.Y)).ToArray());
                }

                contour.holes?.ForEach(hole =>
                {
                    // p takes each hole's fill colour and keeps it for the outlines drawn after.
                    p.Color = hole.fillColour;
                    g.FillPolygon(new System.Drawing.SolidBrush(hole.fillColour), hole.points.Select(c => new System.Drawing.PointF((float)c.X, (float)c.Y)).ToArray());
                    g.DrawLines(p, hole.points.Select(c => new System.Drawing.PointF((float)c.X, (float)c.Y)).ToArray());
                });
                // pointList gathers outline points only, so holes do not count toward the size of
                // the second bitmap.
                pointList.AddRange(contour.points.Select(c => new System.Drawing.PointF((float)c.X, (float)c.Y)));
            });

            // Each minimum moves 10 lower when it stays above zero: a least Y of 35 gives 25,
            // while one of 4 stays 4.
            var pointMins = new
            {
                Y = pointList.Min(item => item.Y) - 10 > 0? pointList.Min(item => item.Y) - 10 : pointList.Min(item => item.Y),
                X = pointList.Min(item => item.X) - 10 > 0 ? pointList.Min(item => item.X) - 10 : pointList.Min(item => item.X)
            };


            // The second bitmap replaces the first and spans the outline points plus 10 pixels in
            // each direction.
            bmp = new System.Drawing.Bitmap((int)((pointList.Max(item => item.X) - pointList.Min(item => item.X)) + 10),
                                                                  (int)((pointList.Max(item => item.Y) - pointList.Min(item => item.Y)) + 10));

            g = System.Drawing.Graphics.FromImage(bmp);

            p = new System.Drawing.Pen(System.Drawing.Color.Black, 1.0f);

            result.ForEach(contour =>
            {
               // This loop shifts only pointList, 10 at a time, until no point is negative; the
               // contours themselves are not moved by it.
               while(pointList.Any(item => item.Y < 0) || pointList.Any(item => item.X < 0))
                {
                    for (int i = 0; i < pointList.Count; i++)
                        pointList[i] = new System.Drawing.PointF(pointList[i].X + 10, pointList[i].Y + 10);
                }

                // These shifts move the returned geometry itself: every outline, hole and sub
                // point ends up 10 higher in X and Y.
                contour.points.ForEach(item => { item.Y += 10; item.X += 10; });

                contour.holes?.ForEach(item => { item.points.ForEach(point => { point.Y += 10; point.X += 10; }); });
                contour.subs.ForEach(item => { item.points.ForEach(point => { point.Y += 10; point.X += 10; }); });

                // Both branches of each conditional subtract pointMins, so points are drawn
                // relative to pointMins.
                if (contour.points.Count > 1)
                    g.DrawLines(p, contour.points.Select(c => new System.Drawing.PointF((float)c.X, (float)c.Y)).ToArray().Select(point => { return new System.Drawing.PointF(point.X - pointMins.X < 0 ? point.X - pointMins.X : point.X - pointMins.X, point.Y - pointMins.Y < 0 ? point.Y - pointMins.Y: point.Y - pointMins.Y); }).ToArray());

                contour.holes?.ForEach(hole =>
                {
                    p.Color = hole.fillColour;
                    g.FillPolygon(new System.Drawing.SolidBrush(hole.fillColour),  hole.points.Select(c => new System.Drawing.PointF((float)c.X, (float)c.Y)).ToArray().Select(point => { return new System.Drawing.PointF(point.X - pointMins.X < 0 ? point.X - pointMins.X : point.X - pointMins.X, point.Y - pointMins.Y < 0 ? point.Y - pointMins.Y : point.Y - pointMins.Y); }).ToArray());
                    g.DrawLines(p, hole.points.Select(c => new System.Drawing.PointF((float)c.X, (float)c.Y)).ToArray().Select(point => { return new System.Drawing.PointF(point.X - pointMins.X < 0 ? point.X - pointMins.X : point.X - pointMins.X, point.Y - pointMins.Y < 0 ? point.Y - pointMins.Y : point.Y - pointMins.Y); }).ToArray());
                });
                // pointList keeps growing with the shifted points on every iteration.
                pointList.AddRange(contour.points.Select(c => new System.Drawing.PointF((float)c.X, (float)c.Y)));
            });

            // Blue marks a job item turned 90 degrees, red any other angle.
            p = new System.Drawing.Pen(jobItemTransform.angle == 90 ? System.Drawing.Color.Blue : System.Drawing.Color.Red, 2.0f);

            // Outlines of entries whose material equals the kerf text are drawn, and a coordinate
            // that would go below zero after subtracting pointMins gets 10 added.
            result.Where(item => item.attributes.material == indicatorBarKerf.ToString()).ToList().ForEach(item => g.DrawPolygon(p, item.points.Select(c => new System.Drawing.PointF((float)c.X - pointMins.X < 0 ? (float)c.X - pointMins.X + 10 : (float)c.X - pointMins.X, (float)c.Y - pointMins.Y < 0 ? (float)c.Y - pointMins.Y + 10 : (float)c.Y - pointMins.Y)).ToArray()));
            // Each such entry past the slab pair is filled as a red quadrilateral from its first
            // four points, clipped to leave 10 pixels free on the left and right. An X of 0
            // becomes 5, and other first and fourth X values move 1 left. The fill repeats once
            // per point of the entry.
            result.Skip(2).Where(item => item.attributes.material == indicatorBarKerf.ToString()).ToList().ForEach(item => item.points.ForEach(point => { g.Clip = new System.Drawing.Region(new System.Drawing.RectangleF(10, 0, bmp.Width-20, bmp.Height)); g.FillPolygon(System.Drawing.Brushes.Red, new System.Drawing.PointF[] { new System.Drawing.PointF((float)item.points[0].X == 0 ? 5: (float)item.points[0].X-1, (float)item.points[0].Y), new System.Drawing.PointF((float)item.points[1].X, (float)item.points[1].Y), new System.Drawing.PointF((float)item.points[2].X, (float)item.points[2].Y), new System.Drawing.PointF((float)item.points[3].X == 0 ? 5 : (float)item.points[3].X - 1, (float)item.points[3].Y)  }); }));

            // The returned contours keep the mirror and the 10-unit shift applied above.
            return result;
        }

        /// <summary>
        /// Decides whether a text hole belongs at the indicator bar and, for some locations, moves
        /// it there in place. Returns false without a slab or when indicatorBarLocation is -1. The
        /// bar extent is the box of the first four points of result[0], so that outline needs at
        /// least four points. Locations 0 to 3 apply when UsableRotation is below 90 or exactly
        /// 360, and 4 to 6 otherwise; any other value gives false.
        /// </summary>
        private static bool FitIndicatorBar(DBSlab dBSlab, List<FenreLor.Contour> result, GarviZo.BasicMatrix jobItemTransform, GarviZo.BasicMatrix scaling, FenreLor.Contour contour)
        {
            if (dBSlab is null || indicatorBarLocation == -1)
                return false;


            var spacerBarMaxX = new[] { result[0].points[0].X, result[0].points[1].X, result[0].points[2].X, result[0].points[3].X }.Max();
            var spacerBarMinX = new[] { result[0].points[0].X, result[0].points[1].X, result[0].points[2].X, result[0].points[3].X }.Min();
            var spacerBarMaxY = new[] { result[0].points[0].Y, result[0].points[1].Y, result[0].points[2].Y, result[0].points[3].Y }.Max();
            var spacerBarMinY = new[] { result[0].points[0].Y, result[0].points[1].Y, result[0].points[2].Y, result[0].points[3].Y }.Min();

            var bbox = contour.GetBoundingBox();


            if (dBSlab.UsableRotation < 90 || dBSlab.UsableRotation == 360)
            {
                // Only the Y range is offset, by the Y position of scaling; the caller passes
                // jobItemTransform for it.
                spacerBarMinY += scaling.position.Y;
                spacerBarMaxY += scaling.position.Y;


                // Example: a bar max Y of 20 and a hole 2 tall give 22.25, a quarter unit clear of
                // the bar.
                double newTopY = spacerBarMaxY + (bbox.Height) + 0.25;

                switch (indicatorBarLocation)
                {
                    case 0:
                        // Location 0: a hole level with the bar's bottom within 0.5, or reaching
                        // below bar min + 0.25, counts as fitted without moving. One more than
                        // 1.125 above it is refused. In between, the hole moves so its bottom sits
                        // at newTopY; with bar min 10, a hole min of 10.8 moves by newTopY - 10.8.
                        if (Math.Abs(bbox.min.Y - spacerBarMinY) < 0.5 || bbox.min.Y - 0.25 < spacerBarMinY)
                        {
                            return true;
                        } else if (bbox.min.Y - 1.125 > spacerBarMinY)
                        {
                            return false;
                        }

                        contour.points.ForEach(point => point.Y += newTopY - bbox.min.Y);
                        
                        return true;
                    case 1:
                        // A hole lying within the bar's X range, with 1.125 of slack on the left
                        // and 0.25 on the right, is turned a quarter turn. Its X becomes Y above
                        // newTopY, and its old Y becomes X measured back from the bar's right edge
                        // plus its height.
                        if (!(bbox.min.X + 1.125 < spacerBarMinX || bbox.max.X - 0.25 > spacerBarMaxX))
                        {
                            contour.points.ForEach(point => { double y = point.Y; point.Y = newTopY + point.X; point.X = spacerBarMaxX + (bbox.Height) + 0.25 - y; });
                            
                            return true;
                        }
                        break;
                    case 2:
                        // Location 2 mirrors location 0 against the bar's top edge and moves the
                        // hole's top to newTopY.
                        if (Math.Abs(bbox.max.Y - spacerBarMaxY) < 0.5 || bbox.max.Y + 0.25 > spacerBarMaxY)
                        {
                            return true;
                        }
                        else if (bbox.max.Y + 1.125 < spacerBarMaxY)
                        {
                            return false;
                        }

                        contour.points.ForEach(point => point.Y += newTopY - bbox.max.Y);
                        
                        return true;
               
                    case 3:
                        // Location 3 uses the same X test as location 1, but places the turned
                        // hole from the bar's max X less its height.
                        if (!(bbox.min.X + 1.125 < spacerBarMinX || bbox.max.X - 0.25 > spacerBarMaxX))
                        {
                            contour.points.ForEach(point => { double y = point.Y; point.Y = spacerBarMaxX - (bbox.Height) + 0.25 + point.X; point.X = spacerBarMaxX + (bbox.Height) + 0.25 - y; });
                         
                            return true;
                        }
                        break;
                }
            }
            else
            {
               
                // In this branch holes may be moved, but the method still returns false, so the
                // caller marks them DEFAULT.
                double newTopY = spacerBarMaxY + (bbox.Height)+0.25;
                double newTopX = spacerBarMaxX + (bbox.Height)+0.25;
                double newMinY = spacerBarMinY - (bbox.Height)-0.25;
                double newMinX = spacerBarMinX - (bbox.Height)-0.25;

                switch(indicatorBarLocation)
                {
                    case 4:
                        // Location 4 puts the hole's right edge at newMinX, to the left of the
                        // bar.
                        contour.points.ForEach(point => point.X += newMinX - bbox.max.X);
                        break;
                    case 5:
                        contour.points.ForEach(point => { double y = point.Y; point.Y = newMinY + (newTopX - point.X); point.X = spacerBarMaxX + (bbox.Height) - y; });
                        break;
    
                    case 6:
                        contour.points.ForEach(point => point.Y += newTopY - bbox.min.Y);
                        break;
                }
                    
            }

            return false;
        }

        /// <summary>
        /// Shared by every JobItem. -1 turns the indicator-bar path off, and a null kerf also fails
        /// the &gt; -1 test. The kerf's text form is stored as the material of fitted holes.
        /// </summary>
        public static int? indicatorBarKerf = -1;
        /// <summary>
        /// Chooses the bar side in FitIndicatorBar: 0 to 3 for slabs with UsableRotation below 90
        /// or equal to 360, and 4 to 6 otherwise. -1 turns fitting off; null passes that check but
        /// matches no case.
        /// </summary>
        public static int? indicatorBarLocation = -1;

        /// <summary>
        /// Places the job item's layout on the slab: its rotation there, then its offset.
        /// </summary>
        public GarviZo.BasicMatrix JobItemTransform(JobSlab jobSlab)
        {
            return GarviZo.BasicMatrix.MakeTranslation(jobSlab.X, jobSlab.Y, 0) * jobSlab.Rotation();
        }

        /// <summary>
        /// Moves the contour's outline points by the transform, in place.
        /// </summary>
        private static void TransformContour(FenreLor.Contour contour, GarviZo.BasicMatrix xform)
        {
            contour.points.ForEach(point =>
            {
                GarviZo.BasicPoint moved = xform.Transform(point);
                point.X = moved.X;
                point.Y = moved.Y;
            });
        }

        /// <summary>
        /// The job item's reference GUID, the ID that is typed or passed to open it.
        /// </summary>
        [Linq.Column]
        public Guid WWRef { get; set; }
        [Linq.Column]
        public byte[] Thumbnail1 { get; set; }
        /// <summary>
        /// Set when the item belongs to a quote or is a child of another item; such items are not
        /// offered as jobs.
        /// </summary>
        [Linq.Column]
        public string Quote { get; set; }
        [Linq.Column]
        public string ParentID { get; set; }
        [Linq.Column]
        public bool Complete { get; set; }

        /// <summary>
        /// None gives outlines only, with every text left out. ForPrint keeps texts only for Logo
        /// rows. ForScreen keeps all but imported texts and rebuilds note text from the archive for
        /// rows that have no listed contour.
        /// </summary>
        public enum DecorationStyle
        {
            None,
            ForPrint,
            ForScreen
        }
    }
}
