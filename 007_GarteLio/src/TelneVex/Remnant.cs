/*
 * Provides the remnant-editing side panel and a helper that saves one slab's remnant contour to a
 * layout record. The panel turns clicks, check changes and grid-size edits into its own public
 * events, which a host subscribes to; when nothing is subscribed, those actions do nothing. Values
 * flow back into the panel through properties such as LineLengthReadout and SetComboboxGrid.
 * RemnantSave works apart from the panel: it reads slabs from LayoutOp.Remnants and writes to the
 * database context it is given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using GarteLio;
using GarviZo;
using System.Windows.Forms;
using FENDETO;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Linq;
using RenveNex;
using System.Data.Linq;
using Telerik.ReportViewer.Wpf;
using Telerik;
using ServiceContracts;
using System.Windows;
using ObtaNor;
using System.ServiceModel;
using System.Windows.Threading;
using System.IO.Packaging;
using System.Security.Policy;

namespace TelneVex
{
    /// <summary>
    /// Parameterless callbacks raised by the panel; the host decides what deleting or exiting
    /// means.
    /// </summary>
    public delegate void DeleteLastPointHandler();
    public delegate void DeletePolylineHandler();
    public delegate void ExitRemnantHandler();
    public delegate void GridEnableChangedHandler(bool enabled);
    /// <summary>
    /// The grid size is always handed to listeners in inches, whatever unit the text box was filled
    /// in.
    /// </summary>
    public delegate void GridSizeChangedHandler(GarviZo.Unit.Inch gridSize);

    public partial class Remnant : UserControl
    {
        public event DeleteLastPointHandler DeleteLastPoint;
        public event DeletePolylineHandler DeletePolyline;
        public event ExitRemnantHandler ExitRemnant;
        public event GridEnableChangedHandler OnGridEnableChanged;
        public event GridSizeChangedHandler OnGridSizeChanged;

        /// <summary>
        /// Reads the unit-aware label back and casts its value to millimetres.
        /// </summary>
        public GarviZo.Unit.Millimeter LineLength
        {
            get { return (GarviZo.Unit.Millimeter)lblLineLength_D.Value; }
        }
        /// <summary>
        /// Write-only: the host pushes the current line length in, wrapped as a Measurement for the
        /// unit label to display.
        /// </summary>
        public GarviZo.Unit.Millimeter LineLengthReadout
        {
            set { lblLineLength_D.Value = new Measurement(value); }
        }
        /// <summary>
        /// Exposes the slab-selection group box so the host can place or show it.
        /// </summary>
        public Control GboxSlabList
        {
            get
            {
                return gbSlabSelect;
            }
        }

        [Category("Custom"), Description("Enable/disable polyline delete button")]
        public bool DeletePolyBtnEnabled
        {
            get
            {
                return btnDeleteRemnants.Enabled;
            }
            set
            {
                btnDeleteRemnants.Enabled = value;
            }
        }

        [Category("Custom"), Description("Enable/disable last point delete button")]
        public bool DeleteLastPointBtnEnabled
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public int ControlWidth
        {
            get { return Width; }
            set { Width = value; }
        }


        /// <summary>
        /// Setting Checked here already fires the CheckedChanged handlers wired in
        /// InitializeComponent, so both buttons turn green first.
        /// </summary>
        public Remnant()
        {
            InitializeComponent();
            cbDisplayRemnants.Checked = true;
            cbDisplayOffcuts.Checked = true;

            //OFFCUTS AND REMNANTS ARE THE SAME THING.
            //IN TIS CURRENT VERSION OFFCUTS ARE NOT USED
            cbDisplayRemnants.BackColor = System.Drawing.Color.Green;
            // The explicit gray after disabling overrides the green the handler just set, so
            // offcuts look off although still checked.
            cbDisplayOffcuts.Enabled = false;
            cbDisplayOffcuts.BackColor = System.Drawing.Color.Gray;

        }

        //Delete all REMNANTS only, not large Slab Limit
        private void DeleteAllRemnantsClick(object sender, EventArgs e)
        {
            // The null check keeps a click harmless when no host has subscribed.
            if (DeletePolyline != null)
                DeletePolyline();
        }

        /// <summary>
        /// The toggle-style checkbox shows its state by colour: green when checked, gray when not.
        /// </summary>
        private void DisplayRemnantsChanged(object sender, EventArgs e)
        {
            if (cbDisplayRemnants.Checked)
            {
                cbDisplayRemnants.BackColor = System.Drawing.Color.Green;
            }
            else
            {
                cbDisplayRemnants.BackColor = System.Drawing.Color.Gray;
            }
        }
        private void DisplayOffcutsChanged(object sender, EventArgs e)
        {
            if (cbDisplayOffcuts.Checked)
            {
                cbDisplayOffcuts.BackColor = System.Drawing.Color.Green;
            }
            else
            {
                cbDisplayOffcuts.BackColor = System.Drawing.Color.Gray;
            }
        }

        /// <summary>
        /// Changing Checked from code also raises CheckedChanged, so calling this fires
        /// OnGridEnableChanged as well.
        /// </summary>
        public void SetComboboxGrid(bool cboxChecked)
        {
            cbSnapGrid.Checked = cboxChecked;
        }

        private void GridChecked(object sender, EventArgs e)
        {
            if (OnGridEnableChanged != null)
                OnGridEnableChanged(cbSnapGrid.Checked); 
        }

        /// <summary>
        /// Runs on every text change, so listeners receive a new size for each keystroke.
        /// </summary>
        private void GridSizeChanged(object sender, EventArgs e)
        {
            // The box's value is converted to GarviZo inches before being raised.
            if (OnGridSizeChanged != null)
                OnGridSizeChanged((GarviZo.Unit.Inch)((UnitOfMeasurement)tbGridX.Value).ConvertTo(typeof(GarviZo.Unit.Inch)));
        }

        private void ExitRemnantClick(object sender, EventArgs e)
        {
            if (ExitRemnant != null)
                ExitRemnant();
        }

        private void SlabNumListDisplayChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// components owns the tooltip created in InitializeComponent, so disposing it releases
        /// that tooltip too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public static class RemnantSave
    {
        /// <summary>
        /// Returns true only when the layout exists, the slab is found and the slab has a non-outer
        /// contour; otherwise it returns false and writes nothing.
        /// </summary>
        public static bool SaveRemnantsForLayout(GallevanDBDataContext database, Guid layoutID, Guid slabID)
        {
            List<NestContour> remnantList = new List<NestContour>();
            Layout targetLayout;
            // SingleOrDefault gives null when no layout has this UDID.
            targetLayout = (from c in database.Layouts
                           where c.UDID == layoutID
                           select c).SingleOrDefault();


            // Looks the slab up by Guid among the shapes of LayoutOp.Remnants, treating each shape
            // as a NestSlab.
            NestSlab slab = (NestSlab)LayoutOp.Remnants.shapeList.Find (delegate (IBoundingBox i){ return ((NestSlab)i).Guid ==slabID;});

            if (slab != null && targetLayout != null && slab.ContourList.Find(delegate (NestContour contour) { return !contour.IsOuterContour; })!=default(NestContour))
            {
                // Only the first contour that is not the outer contour goes into the list, so at
                // most one remnant is saved per call.
                remnantList.Add(slab.ContourList.Find(delegate (NestContour contour) { return !contour.IsOuterContour; }));

                // The layout's PartialJSON is replaced, not appended to, with the list serialised
                // as JSON.
                targetLayout.PartialJSON = GarteLio.Database.ProductionRemnantListAsJSON(remnantList);

                database.SubmitChanges();

                return true;
            } else
            {
                return false; // no remnants to save
            }
        }
    }
}
