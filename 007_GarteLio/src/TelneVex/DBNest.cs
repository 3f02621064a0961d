/*
 * Binds one layout record (a JobItem) and the Job that owns it to a Gallevan data context. It
 * loads slab images, contours, groups, notes and saw instructions into memory, and writes contours
 * and slabs back into the layout's child collections. One constructor builds a new layout from a
 * NestFile and creates nest parts from every part row; the other reopens an existing layout by ID
 * and can restore it. If construction throws, the instance disposes itself and rethrows. Dispose
 * releases slab and thumbnail bitmaps and unsubscribes OnStorageChanged from
 * Job.HandleStorageChanged.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Data.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using ValtaVel;
using GarteLio;
using CalvoTia;
using TelbeRo;
using ServiceContracts;


namespace TelneVex
{
    /// <summary>
    /// Reads and writes a <see cref="Job"/> object to/from the Gartelio Database.
    /// </summary>
    public sealed partial class DBNest : IDisposable
    {
        #region private/protected items

        /// <summary>
        /// Owning job; both constructors set it and Dispose(true) clears it.
        /// </summary>
        Job job;
        /// <summary>
        /// The layout row itself; Save copies contours and slabs into its child collections.
        /// </summary>
        JobItem layout;
        DBNestData data;
        /// <summary>
        /// Guards Dispose(bool) so a second call, such as Dispose after a failed constructor, does
        /// nothing.
        /// </summary>
        bool disposed;

        /// <summary>
        /// Serializers are shared by every instance and built once in the static constructor,
        /// because building an XmlSerializer is costly.
        /// </summary>
        static XmlSerializer notesSerializer;
        static XmlSerializer filterSerializer;
        static XmlSerializer sawSerializer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dispose(bool disposing)
        {
            // Dispose(bool) can run from a constructor's catch block before Slabs or Thumbnail is
            // assigned, so each of them is null-checked.
            if (!Disposed)
            {
                if (disposing)
                {
                    if (Slabs != null)
                        Slabs.ForEach(s => s.Dispose());

                    if (Thumbnail != null)
                        Thumbnail.Dispose();
                    job = null;
                    Job.HandleStorageChanged -= new HandleStorageChangedHandler(OnStorageChanged);
                    layout = null;
                }
                disposed = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStorageChanged(Guid id)
        {
            // Only a change to this layout's own ID matters. The layout is reloaded and then
            // written back so the in-memory state and the layout row agree.
            if (id == LayoutID)
            {
                Restore();
                Save();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckForFileUpdates(NestFile source)
        {
            // A fresh ID is given to the layout before any nest parts are created, because every
            // CreateNestParts call below is keyed by layout.ItemId. Callers must therefore assign
            // job and layout first.
            LayoutID = Guid.NewGuid();
            layout.ItemId = LayoutID;
            source.TTVComputedTime = DateTime.Now;

            layout.Name = source.Filename;

            foreach (Slab s in source.Slabs)
            {
                foreach (Part p in s.Parts)
                {

                    // Part number 0 and the revision block never produce nest parts.
                    if (p.Number == 0
                        || p.Number == RevisionBlockNumber)
                        continue;

                    foreach (string r in p.Rows)
                    {
                        // Each row is converted to a layout row in mils before it is stored.
                        NestLine layoutRow = NestLib.PartToLayoutRow(NestUnits.mils, p.Number, r);

                        // ToDBString is expected to give at least eight comma-separated integers.
                        // Fewer fields throw IndexOutOfRangeException, and non-numeric text throws
                        // FormatException from long.Parse. Either exception reaches the
                        // constructor's catch block.
                        string[] values = layoutRow.ToDBString().Split(',');

                        job.CreateNestParts(layout.ItemId, long.Parse(values[0]), long.Parse(values[1]), long.Parse(values[2]), long.Parse(values[3]), long.Parse(values[4]), long.Parse(values[5]), long.Parse(values[6]), long.Parse(values[7]));
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// The <see cref="Job"/> that the layout belongs to.
        /// </summary>
        public Job Job { [MethodImpl(MethodImplOptions.NoInlining)] get { return job; } }

        /// <summary>
        /// The <see cref="JobItem"/> for the current layout.
        /// </summary>
        public JobItem JobItem { [MethodImpl(MethodImplOptions.NoInlining)] get { return layout; } }

        /// <summary>
        /// The <see cref="Guid"/> for the current layout.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Guid LayoutID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// The <see cref="NestSlab"/>s in the layout.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<NestSlab> Slabs { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// The <see cref="NestContour"/>s of the layout.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<NestContour> Contours { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// The thumbnail <see cref="Bitmap"/> resulting from <see cref="Restore"/>.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Bitmap Thumbnail { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Restoring from the database calls Groups.Load on this value, so it must already be
        /// assigned by then.
        /// </summary>
        public GroupManager Groups { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public List<GartelioNote> Notes { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Copied onto each slab in RestoreSlabs before that slab's images are loaded.
        /// </summary>
        public Imaging.Filter ImageEnhancement { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public GarteLio.SawParameters Saw { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string DXFPath { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Add a layout to the database
        /// </summary>
        /// <param name="database"></param>
        /// <param name="Job"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DBNest CreateLayout(GallevanDBDataContext database, Guid Job, string ID, string description)
        {
            // Create a new empty Layout so that we can add new Slabs from a DXF
            JobItem _layout = new JobItem();

            // A new layout starts with priority 1, turn type "G", a fresh ID, the caller's ID as
            // its name and the description as its note.
            _layout.Priority = 1;
            _layout.TurnType = "G";
            _layout.TTVComputedTime = DateTime.Now;
            _layout.ItemId = Guid.NewGuid();
            _layout.Name = ID;
            _layout.Note = description;

            // Here the parameter named Job is the owning job's Guid. A temporary Job is opened
            // only to add the layout and is disposed straight after.
            using (Job _job = new Job(database, Job))
                _job.Layouts.Add(_layout);

            // The new layout is reopened by its ID with restore set, so groups, notes and saw
            // instructions are loaded just as for an existing layout.
            return new DBNest(database, _layout.ItemId, restore: true);
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLayoutStorageChanged(Guid id)
        {
            switch (id)
            {
                // Only a change to this layout's ID triggers the reload and write-back; any other
                // ID falls through with no effect.
                case Guid _itemid when _itemid == LayoutID:
                    Restore();
                    Save();
                    break;
            }


        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            // Standard dispose pattern: finalization is suppressed after managed cleanup.
            GC.SuppressFinalize(this);
        }

        public bool Disposed { [MethodImpl(MethodImplOptions.NoInlining)] get { return disposed; } }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
         public DBNest(GallevanDBDataContext database, NestFile source, Guid layoutID)
         {
             try
             {
                
                // The new layout row is attached to the database before CheckForFileUpdates, which
                // creates nest parts under its ID.
                JobItem _layout = new JobItem();
                
                layout = _layout;
                layout.DBParent = database;

                // The owning job is the current active job from the service accounts, not one
                // looked up from the layout.
                job = new Job(database, FENDETOServices.CurrentWorkAccounts.CurrentActiveJobGuid); //add current Job that will own the layout
                CheckForFileUpdates(source);

                // The layout is added to the job only after it has its ID, name and parts.
                Job.Layouts.Add(layout);
                Restore();
             }
             catch (Exception ex)
             {
                 // Disposing clears any partly built state and detaches the handler before the
                 // exception is rethrown.
                 Dispose(true);
                 throw ex;
             }
         }

        /// <summary>
        /// Intended to be used when appending a DXF to an existing nest or layout in the database
        /// </summary>
        /// <param name="database"></param>
        /// <param name="layoutID"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DBNest(GallevanDBDataContext database, Guid layoutID, bool restore = false)
        {
            try
            {
                JobItem _layout = new JobItem(database, layoutID);
                layout = _layout;
                layout.DBParent = database;

                // If several DBJob rows share the layout's JobID, the one with the latest
                // TTVComputedTime is used. If there is none, _dbJob is null and reading ItemId
                // throws, which the catch block below handles.
                DBJob _dbJob = database.GetTable<DBJob>()
                .Where(j => j.ItemId == layout.JobID)
                .OrderByDescending(j => j.TTVComputedTime)
                .FirstOrDefault();

                job = new Job(database, _dbJob.ItemId);

                // When restore is false, only the layout and job are bound; slabs, contours,
                // groups, notes and saw settings stay unloaded.
                if (restore)
                {
                    Restore();
                    // Groups are read from the layout's child data stream in the group-info
                    // format; the stream is closed after loading.
                    using (Stream groupsStream = layout.GetChildDataStream(NestViewer.GROUP_INFO_FORMAT))
                        Groups.Load(groupsStream);

                    RestoreNotes();
                    RestoreSawInstructions();
                }
            }
            catch (Exception ex)
            {
                Dispose(true);
                throw ex;
            }
        }

        /// <summary>
        /// Upgrades a contour from its older text form. It parses the vertices, decides whether the
        /// outline is closed, turns it clockwise, draws an outline thumbnail and a filled
        /// subtractor thumbnail, and then rewrites the text, orientation and bounding box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpgradeContour_15_to_16(string text, ref NestContour contour)
        {
            // Read the full polyline, with start vertex added to the end for the closed polyline
            string _fullOutlineText = RegexLib.MatchPolyline(text, true).Value;
            // The polyline text is split on VERTEX_DELIMITER, and each piece becomes a Vertex2d
            // through its implicit string conversion.
            string[] _text = _fullOutlineText.Split(NestContour.VERTEX_DELIMITER);
            Vertex2d[] _outline = new Vertex2d[_text.Length];
            for (int i = 0; i < _text.Length; i++)
                _outline[i] = _text[i];

            // Record total number of vertices
            int _totalVertCount = _outline.Length;

            // Remove duplicated vertex at the end of complete loop
            _outline = _outline.RemoveDuplicateEndVertex();
            // Closed is set only when exactly one end vertex was dropped; otherwise it keeps its
            // earlier value. Example: (0,0),(10,0),(10,5),(0,5),(0,0) has 5 vertices, leaves 4,
            // and is therefore closed.
            if (_outline.Length == _totalVertCount - 1)
                contour.Closed = true;

            // Build the notch clockwise
            if (_outline.CalculateArea() >= 0.0)
                _outline = _outline.ReorderDirection();

            // Generate images of the notch and its subtractor
            Bitmap _notchImage = new Bitmap(NOTCH_IMAGE_SIZE, NOTCH_IMAGE_SIZE);
            // The subtractor image is cleared to white and the polygon is filled black. The
            // outline image gets only a stroked outline on its default background.
            Bitmap _notchSubImage = new Bitmap(NOTCH_IMAGE_SIZE, NOTCH_IMAGE_SIZE);

            using (Graphics _g = Graphics.FromImage(_notchImage))
                _g.DrawClosedPolyline(Pens.Black, _outline.ConvertToPointFArray(), 10f);
            using (Graphics _g = Graphics.FromImage(_notchSubImage))
            {
                _g.Clear(Color.White);
                _g.FillPolygon(Brushes.Black, _outline.ConvertToPointFArray());
            }

            // Update properties on the notch
            contour.Text = string.Join(NestContour.VERTEX_DELIMITER.ToString(),
                from v in _outline
                select v.ToString());

            // Vertical is true when the outline aligns better with the Y axis.
            contour.Vertical = _outline.IsBetterAligned(Axis.Y);

            // The bounding box is rounded with Math.Round, which rounds halves to even. Example: X
            // from 2.4 to 12.6 gives X = 2 and Width = 13 - 2 = 11.
            contour.X = (int)Math.Round(_outline.Min(v => v.X));
            contour.Y = (int)Math.Round(_outline.Min(v => v.Y));

            contour.Width = (int)Math.Round(_outline.Max(v => v.X)) - contour.X;
            contour.Height = (int)Math.Round(_outline.Max(v => v.Y)) - contour.Y;

            contour.Thumbnail = _notchImage;
            contour.SubtractorThumbnail = _notchSubImage;

        }

        /// <summary>
        /// Second upgrade step. It re-parses the vertices, drops a duplicated end vertex, and
        /// rewrites the text, orientation and bounding box, but draws no thumbnails and does not
        /// change Closed or winding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void UpgradeContour_16_to_17(string text, ref NestContour contour)
        {
            // Read the full polyline, with start vertex added to the end for the closed polyline
            string _fullOutlineText = RegexLib.MatchPolyline(text, true).Value;

            // Each vertex text is converted with FENDETOConvert here, not with the implicit string
            // conversion used in UpgradeContour_15_to_16.
            Vertex2d[] _outline = _fullOutlineText.Split(NestContour.VERTEX_DELIMITER).Select(str => FENDETOConvert.StringToVertex2d(str)).ToArray();

            // Remove duplicated vertex at the end of a complete loop
            _outline = Array.ConvertAll(_outline.RemoveDuplicateEndVertex(), input => (Vertex2d)input);

            // Check the contour is consistent with file format spec
            double _dummy;
            if (!double.TryParse(contour.Width.ToString(), out _dummy))
                contour.Width = (int)Math.Round(_outline.Max(v => v.X)) - contour.X;
            if (!double.TryParse(contour.Height.ToString(), out _dummy))
                contour.Height = (int)Math.Round(_outline.Max(v => v.Y)) - contour.Y;

            // Update properties on the notch
            contour.Text = string.Join(NestContour.VERTEX_DELIMITER.ToString(),
                from v in _outline
                select v.ToString());

            // Orientation and bounding box are recomputed from the cleaned outline, using the same
            // rounding as the earlier upgrade.
            contour.Vertical = _outline.IsBetterAligned(Axis.Y);

            contour.X = (int)Math.Round(_outline.Min(v => v.X));
            contour.Y = (int)Math.Round(_outline.Min(v => v.Y));

            contour.Width = (int)Math.Round(_outline.Max(v => v.X)) - contour.X;
            contour.Height = (int)Math.Round(_outline.Max(v => v.Y)) - contour.Y;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestoreContours(EntitySet<JobItemContour> Contours)
        {
            // The list is created on first use and cleared on every call, so restoring twice does
            // not duplicate contours.
            if (this.Contours == null)
                this.Contours = new List<NestContour>();
            this.Contours.Clear();

            // The foreach casts each JobItemContour row to NestContour.
            foreach (NestContour _item in Contours)
            {
                // The iteration variable cannot be passed by ref, so the contour is copied to a
                // local first.
                NestContour _c = _item;
                // A contour is upgraded when its text still uses the V1 vertex delimiter or its
                // version is below 1.4; all other contours are added as they are.
                if (_c.Text.Contains(NestContour.VERTEX_DELIMITER_V1.ToString())
                    || _c.Version < 1.4f)
                {
                    UpgradeContour_15_to_16(_c.Text, ref _c);
                }

                AddContour(_c);
            }
        }

        /// <summary>
        /// Iterates <paramref name="Slabs"/> and assigns data from the database.
        /// </summary>
        /// <param name="Slabs"></param>
        /// <param name="device"></param>
        /// <param name="updateProgressBar"></param>
        /// <param name="usePartialResolution"></param>
        /// <param name="disableHighResolutionFiltering"></param>
        /// <param name="deferMarkup"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestoreSlabs(EntitySet<JobSlab> Slabs, D3DView device = null, GenericLargeTexture.ProgressUpdatedHandler updateProgressBar = null,
            bool usePartialResolution = false, bool disableHighResolutionFiltering = false, bool deferMarkup = false)
        {
            // Counts slabs that pass the null-slab check before continuing; it is used as the
            // progress position.
            int _selectProgress = 0;
            foreach (JobSlab _s in Slabs)
            {
                // Progress is reported only when a callback is supplied.
                if (updateProgressBar != null)
                    Common.UpdateProgress("Images", _selectProgress, _s.Slabs.Count, _s.Filename);

                Thread.Sleep(50);

                // A slab missing from the row is logged with the layout ID and filename and then
                // skipped, without advancing progress.
                if (_s.Slab == null)
                {
                    new DBErrorLogger(CurrentWorkAccounts.BuildVersion(), CurrentWorkAccounts.CurrentDataAccountGuid())
                        .LogError($"Missing slab from layout {LayoutID} with filename {_s.Filename}");
                    continue;
                }
                _s.Slab.ImageEnhancement = ImageEnhancement;

                // Materialize is repeated until the row is no longer on a filestream page.
                while (_s.OnFilestreamPage)
                {
                    _s.Materialize();
                    _s.OnFilestreamPage = _s.OnFilestreamPage;
                }

                // When raw file bytes are present, the last backslash-separated segment of the
                // slab filename is parsed as the file's Guid. Text that is not a Guid throws
                // FormatException.
                if (_s.Fileobject != null)
                {
                    Guid _fileguid = new Guid(_s.Slab.Filename.Split('\\').Last());
                    byte[] _filebyte = _s.Fileobject;
                    JobFile _file = new JobFile
                    {
                        ItemId = _fileguid,
                        Fileobject = _filebyte,
                        Extension = Path.GetExtension(_s.Slab.Filename)
                    };
                    // Only ".bin" files are reloaded through NestSlab.Load. Any other extension
                    // skips this slab entirely, including image loading and the thumbnail.
                    switch (Path.GetExtension(_s.Slab.Filename))
                    {
                        case ".bin":
                            _s.Slab = NestSlab.Load(ref _file);
                            break;
                        default:
                            continue;
                    }
                    if (_s.Slab == null)
                        continue;
                }

                // With a device, a copy in the DXF work folder under the slab ID is used if it
                // exists. Otherwise the path falls back to local data under
                // jobs/jobID/layoutID/slabID, whether or not that file exists.
                if (device != null)
                {
                    string _file = Path.Combine(DXF.WorkFolder, _s.SlabID.ToString(), _s.Slab.Filename);
                    if (File.Exists(_file))
                        _s.Slab.Filename = _file;
                    else
                    {
                        _file = Path.Combine(Paths.LocalData, Common.JOBS_PATH, JobItem.JobID.ToString(), LayoutID.ToString(), _s.SlabID.ToString(), _s.Slab.Filename);
                        _s.Slab.Filename = _file;
                    }
                }

                _s.Slab.LoadImages(device, usePartialResolution, disableHighResolutionFiltering);
                if (device != null)
                {
                    // Markup rails are updated only when a device is attached and deferMarkup is
                    // false.
                    _s.Slab.AttachDevice(device);

                    NestSlab _slab = _s.Slab;
                    if (!deferMarkup)
                    {
                        _slab.UpdateMarkupPartsRail(_s);
                        _s.Slab = _slab;
                    }
                }

                // Thumbnail ends up as the thumbnail of the last slab restored.
                Thumbnail = _s.Slab.Thumbnail;
                _selectProgress++;
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestoreFile()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Save()
        {
            try
            {
                // When the job's previous save failed, nothing is written and false is returned.
                if (Job.ModifiedState == ModelStates.SaveFailed) // preemptive attempt to avoid a conflict
                    return false;

                #region Save Layout
                // Every call replaces the contours already present in layout.Contours with the
                // current ones.
                layout.Contours.Clear();
                // Every NestContour is converted back to its ORM row. If Contours is null, the
                // exception is caught below and Save returns false.
                foreach (NestContour _c in Contours)
                    layout.Contours.Add(NestContour.ToOrmType(_c));

                // Each layout slab is matched to an in-memory slab by SlabID and Identifier.
                // Layout slabs with no match keep their current Slab.
                foreach(JobSlab _s in layout.Slabs)
                {
                    foreach(NestSlab _slab in Slabs)
                    if(_s.SlabID == _slab.Identifier)
                        _s.Slab = _slab;
                }
                #endregion

                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged with the build version and data account, shown to the user,
                // and reported as false rather than thrown.
                new DBErrorLogger(CurrentWorkAccounts.BuildVersion(), CurrentWorkAccounts.CurrentDataAccountGuid()).LogError(ex, ex.ToString());
                Common.DisplayError(ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static DBNest()
        {
            // Notes, image filter and saw parameters each get their own serializer.
            notesSerializer = new XmlSerializer(typeof(Notes));
            filterSerializer = new XmlSerializer(typeof(Imaging.Filter));
            sawSerializer = new XmlSerializer(typeof(GarteLio.SawParameters));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddContour(NestContour _c)
        {
            Contours.Add(_c);
        }

        private class JobLayout
        {
            public Job Job { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

            public JobItem Layout { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        }
    }
}
