using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using GarteLio;
using System.Drawing;
using GarteLio.Slabtributes;

namespace GarteLio.Slabtributes
{
    public partial class SlabtributeQueryControlManager : UserControl
    {
        /// <summary>
        /// While this is set, changes made by SetQueries are not passed on to OnSlabtributeChanged
        /// listeners. It has to be cleared afterwards, or later user edits would also go
        /// unreported.
        /// </summary>
        bool suppressEvents; // mutex flag that controls event flow so SetQueries doesn't trigger events.
        OnFilterChangedHandler slabtributeChanged; // event handler that notifies when a query has changed
        /// <summary>
        /// One shared width, so the labels of every query control line up in a single column.
        /// </summary>
        int maxLabelWidth; // how wide any of the labels are, so they can be made uniformly sized
        /// <summary>
        /// Guards the resize and recalculation cycle, so that a layout change made while
        /// recalculating does not start another recalculation.
        /// </summary>
        bool recalculating; // mutex flag for dealing with UI recalc cycle
        /// <summary>
        /// Kept apart from queryControls so this query can be reached directly, without searching
        /// the list by name.
        /// </summary>
        SlabtributeQueryControl crossSerialControl; // The control containing the cross serial, used for easy programmatic access
        SlabtributeQueryControl manufacturerControl; // The control containing manufacturer/product, used for easy programmatic access
        bool visibilityCheck; // whether turning on visibility check will disable/enable manufacturer product
        /// <summary>
        /// Every query control this manager created, in panel order. SubscribeControl and
        /// UnsubscribeControl should be paired for each entry, so event handlers do not outlive the
        /// controls.
        /// </summary>
        List<SlabtributeQueryControl> queryControls; // all of the controls in this collection
        EventHandler onResized; // handler for the OnResized event
        /// <summary>
        /// Counts pending checks, so a recalculation that is already queued is not queued twice.
        /// </summary>
        int pendingChecks; // Whether a check is currently pending or not so double recalcs don't get done
        IContainer components; // designer components
        FlowLayoutPanel flowPanel; // the flow panel where all the controls are stored inside of.

        public event OnFilterChangedHandler OnSlabtributeChanged
        {
            add
            {
            }

            remove
            {
            }
        }

        void RefreshFlowPanel()
        {
        }

        /// <summary>
        /// The parameterless form is what the Windows Forms designer needs. It starts with no
        /// definitions and no visibility or manufacturer options.
        /// </summary>
        public SlabtributeQueryControlManager()
            : this(null, false, false)
        {

        }

        /// <summary>
        /// Constructor, because every UI gotta have one.
        /// </summary>
        public SlabtributeQueryControlManager(List<SlabtributeDef> defs, bool visibilityCheck, bool disableManufacturerProduct)
        {
        }

        /// <summary>
        /// Sets the current queries of this control's subcontrols to the ones specified. This function is non-destructive meaning if
        /// a given query is not in the control, it will be reported in a list of queries.
        /// </summary>
        public void SetQueries(List<SlabtributeQuery> queries, out List<SlabtributeQuery> badQueries)
        {
            // An out parameter must be assigned on every path before return. It receives the
            // queries that matched no control here.
            badQueries = null;
        }

        void FlowPanelOnPaint(object sender, PaintEventArgs e)
        {
        }

        void DragOverControl(SlabtributeQueryControl control, Point location)
        {
        }

        void DropControl(SlabtributeQueryControl control, Point location)
        {
        }

        void FinishDrag(SlabtributeQueryControl control, Point location)
        {
        }

        /// <summary>
        /// The index is passed by ref so the caller's position counter moves past each control as
        /// it is created.
        /// </summary>
        SlabtributeQueryControl CreateQueryControl(bool visible, ref int index, SlabtributeDef def, bool enabled)
        {
            return null;
        }

        public event EventHandler OnResized
        {
            add
            {
            }

            remove
            {
            }
        }

        void OnManagerResize(object sender, EventArgs e)
        {
        }

        void InitializeManager(List<SlabtributeDef> definitions)
        {
        }

        /// <summary>
        /// Returns a list of names taken from the definitions passed in.
        /// </summary>
        List<string> CheckDefinitions(List<SlabtributeDef> definitions)
        {
            return null;
        }

        /// <summary>
        /// Creates all of the query controls with data in mind.
        /// </summary>
        public void SetQueryControls(List<SlabtributeDef> defs, bool visibilityCheck, bool disableManufacturerProduct)
        {
        }

        /// <summary>
        /// Gets or sets the maximum label width of the controls.
        /// </summary>
        public int MaxLabelWidth
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// Full width of the panel contents, as opposed to MaxLabelWidth, which covers only the
        /// label column.
        /// </summary>
        public int OverallWidth
        {
            get
            {
                return 0;
            }
        }

        void UpdateRuntimeFlags(List<SlabtributeQueryControl> controls)
        {
        }

        /// <summary>
        /// Call this to force the controls management stuff to figure out what the best width will be.
        /// </summary>
        public void SetIdealWidth()
        {
        }

        /// <summary>
        /// Sets the widths of the control labels to a specified width
        /// </summary>
        public void SetControlLabelWidth(int labelWidth)
        {
        }

        /// <summary>
        /// Sets the total width to the specified width, and proportions all the labels to a given with
        /// </summary>
        public void SetControlWidth(int totalWidth, int labelWidth, bool checkVisible)
        {
        }

        /// <summary>
        /// Maps each slabtribute name to an integer count.
        /// </summary>
        public Dictionary<string, int> GetSlabtributeQueryCounts()
        {
            return null;
        }

        /// <summary>
        /// Retrieves all the fields from all the query controls.
        /// </summary>
        public List<SlabtributeQuery> GetQuery()
        {
            return null;
        }

        public List<SlabtributeDef> GetEnabledQueries()
        {
            return null;
        }

        /// <summary>
        /// Sets the various control orders to uniformly represent the list of slabtributeDefs
        /// </summary>
        public void SetQueryOrder(List<SlabtributeDef> queryList, List<SlabtributeDef> disabledList)
        {           
        }

        /// <summary>
        /// Set the current list of slabtribute queries enabled.
        /// </summary>
        public void SetEnabledQueries(List<SlabtributeDef> enableList)
        {
        }

        /// <summary>
        /// Clears the values in all controls and sets them back to their empty state.
        /// </summary>
        public void Reset()
        {
        }

        /// <summary>
        /// Hides all the controls.
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        /// Zeroes out the entire control and places it in a state as a newly created control.
        /// </summary>
        public void ClearControls()
        {
        }

        void OnQueryFilterChanged(object sender, System.EventArgs e)
        {
        }

        void OnManufacturerLinked()
        {
        }

        /// <summary>
        /// Disposes the designer components along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }

        void InitializeComponent()
        {
        }

        void SubscribeControl(SlabtributeQueryControl control)
        {
        }

        void UnsubscribeControl(SlabtributeQueryControl control)
        {
        }
    }
}
