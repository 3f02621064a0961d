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
                slabtributeChanged += value;
            }

            remove
            {
                slabtributeChanged -= value;
            }
        }

        void RefreshFlowPanel()
        {
            flowPanel.PerformLayout();
            flowPanel.Invalidate();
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
            InitializeComponent();
            queryControls = new List<SlabtributeQueryControl>();
            if (defs != null)
                SetQueryControls(defs, visibilityCheck, disableManufacturerProduct);
        }

        /// <summary>
        /// Sets the current queries of this control's subcontrols to the ones specified. This function is non-destructive meaning if
        /// a given query is not in the control, it will be reported in a list of queries.
        /// </summary>
        public void SetQueries(List<SlabtributeQuery> queries, out List<SlabtributeQuery> badQueries)
        {
            // An out parameter must be assigned on every path before return. It receives the
            // queries that matched no control here.
            badQueries = new List<SlabtributeQuery>();
            suppressEvents = true;
            try
            {
                Reset();
                foreach (SlabtributeQuery query in queries)
                {
                    SlabtributeQueryControl control = queryControls.FirstOrDefault(c => c.Definition.Name == query.Name);
                    if (control == null)
                        badQueries.Add(query);
                    else
                        control.Query = query;
                }
            }
            finally
            {
                suppressEvents = false;
            }
        }

        void FlowPanelOnPaint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, flowPanel.Width - 1, flowPanel.Height - 1);
        }

        /// <summary>
        /// While a query's name is dragged (location on the screen), the cursor tells whether it can
        /// be dropped there: on another query.
        /// </summary>
        void DragOverControl(SlabtributeQueryControl control, Point location)
        {
            System.Windows.Forms.Control target = flowPanel.GetChildAtPoint(flowPanel.PointToClient(location));
            control.Cursor = target is SlabtributeQueryControl && target != control ? Cursors.Hand : Cursors.No;
        }

        /// <summary>
        /// Puts the dragged query where the query under the drop point was.
        /// </summary>
        void DropControl(SlabtributeQueryControl control, Point location)
        {
            SlabtributeQueryControl target = flowPanel.GetChildAtPoint(flowPanel.PointToClient(location)) as SlabtributeQueryControl;
            if (target == null || target == control)
                return;
            flowPanel.Controls.SetChildIndex(control, flowPanel.Controls.GetChildIndex(target));
            queryControls.Remove(control);
            queryControls.Insert(queryControls.IndexOf(target) + (flowPanel.Controls.GetChildIndex(control) > flowPanel.Controls.GetChildIndex(target) ? 1 : 0), control);
        }

        void FinishDrag(SlabtributeQueryControl control, Point location)
        {
            DropControl(control, location);
            control.Cursor = Cursors.Default;
            RefreshFlowPanel();
            OnQueryFilterChanged(control, EventArgs.Empty);
        }

        /// <summary>
        /// The index is passed by ref so the caller's position counter moves past each control as
        /// it is created.
        /// </summary>
        SlabtributeQueryControl CreateQueryControl(bool visible, ref int index, SlabtributeDef def, bool enabled)
        {
            SlabtributeQueryControl control = new SlabtributeQueryControl(def, visibilityCheck) { Visible = visible, Enabled = enabled, Width = flowPanel.ClientSize.Width - 6 };
            flowPanel.Controls.Add(control);
            flowPanel.Controls.SetChildIndex(control, index++);
            queryControls.Add(control);
            SubscribeControl(control);
            string name = def.Name.Replace(" ", string.Empty);
            if (name.Equals("CrossSerial", StringComparison.OrdinalIgnoreCase))
                crossSerialControl = control;
            else if (name.Equals("Manufacturer", StringComparison.OrdinalIgnoreCase))
                manufacturerControl = control;
            return control;
        }

        public event EventHandler OnResized
        {
            add
            {
                onResized += value;
            }

            remove
            {
                onResized -= value;
            }
        }

        /// <summary>
        /// The queries follow the manager's width; a resize made by that is not followed again.
        /// </summary>
        void OnManagerResize(object sender, EventArgs e)
        {
            if (recalculating)
                return;
            recalculating = true;
            SetControlWidth(ClientSize.Width, maxLabelWidth, false);
            recalculating = false;
            onResized?.Invoke(this, e);
        }

        /// <summary>
        /// One query control for each definition, in order.
        /// </summary>
        void InitializeManager(List<SlabtributeDef> definitions)
        {
            ClearControls();
            int index = 0;
            foreach (SlabtributeDef def in definitions)
                CreateQueryControl(true, ref index, def, true);
            SetIdealWidth();
        }

        /// <summary>
        /// Returns a list of names taken from the definitions passed in.
        /// </summary>
        List<string> CheckDefinitions(List<SlabtributeDef> definitions)
        {
            return definitions.Select(def => def.Name).ToList();
        }

        /// <summary>
        /// Creates all of the query controls with data in mind.
        /// </summary>
        public void SetQueryControls(List<SlabtributeDef> defs, bool visibilityCheck, bool disableManufacturerProduct)
        {
            this.visibilityCheck = visibilityCheck;
            InitializeManager(defs);
            if (disableManufacturerProduct && manufacturerControl != null)
                manufacturerControl.Enabled = false;
            UpdateRuntimeFlags(queryControls);
        }

        /// <summary>
        /// Gets or sets the maximum label width of the controls.
        /// </summary>
        public int MaxLabelWidth
        {
            get
            {
                return maxLabelWidth;
            }
            set
            {
                maxLabelWidth = value;
                SetControlLabelWidth(value);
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
                return flowPanel.DisplayRectangle.Width;
            }
        }

        /// <summary>
        /// With the visibility check, a manufacturer that is not shown cannot be searched for.
        /// </summary>
        void UpdateRuntimeFlags(List<SlabtributeQueryControl> controls)
        {
            if (visibilityCheck && manufacturerControl != null && controls.Contains(manufacturerControl))
                manufacturerControl.Enabled = manufacturerControl.QueryVisible;
        }

        /// <summary>
        /// Call this to force the controls management stuff to figure out what the best width will be.
        /// </summary>
        public void SetIdealWidth()
        {
            maxLabelWidth = queryControls.Count == 0 ? 0 : queryControls.Max(c => c.PreferredLabelWidth);
            SetControlWidth(ClientSize.Width, maxLabelWidth, false);
        }

        /// <summary>
        /// Sets the widths of the control labels to a specified width
        /// </summary>
        public void SetControlLabelWidth(int labelWidth)
        {
            foreach (SlabtributeQueryControl control in queryControls)
                control.LabelWidth = labelWidth;
        }

        /// <summary>
        /// Sets the total width to the specified width, and proportions all the labels to a given with
        /// </summary>
        public void SetControlWidth(int totalWidth, int labelWidth, bool checkVisible)
        {
            foreach (SlabtributeQueryControl control in queryControls)
            {
                if (checkVisible && !control.Visible)
                    continue;
                control.Width = Math.Max(labelWidth + 40, totalWidth - flowPanel.Padding.Horizontal - control.Margin.Horizontal - SystemInformation.VerticalScrollBarWidth);
                control.LabelWidth = labelWidth;
            }
            RefreshFlowPanel();
        }

        /// <summary>
        /// Maps each slabtribute name to an integer count.
        /// </summary>
        public Dictionary<string, int> GetSlabtributeQueryCounts()
        {
            return queryControls.ToDictionary(c => c.Definition.Name, c => c.Query == null ? 0 : 1);
        }

        /// <summary>
        /// Retrieves all the fields from all the query controls.
        /// </summary>
        public List<SlabtributeQuery> GetQuery()
        {
            return queryControls.Where(c => c.Enabled).Select(c => c.Query).Where(q => q != null).ToList();
        }

        public List<SlabtributeDef> GetEnabledQueries()
        {
            return queryControls.Where(c => c.Visible).Select(c => c.Definition).ToList();
        }

        /// <summary>
        /// Sets the various control orders to uniformly represent the list of slabtributeDefs
        /// </summary>
        public void SetQueryOrder(List<SlabtributeDef> queryList, List<SlabtributeDef> disabledList)
        {
            int index = 0;
            foreach (SlabtributeDef def in queryList.Concat(disabledList))
            {
                SlabtributeQueryControl control = queryControls.FirstOrDefault(c => c.Definition.Name == def.Name);
                if (control == null)
                    continue;
                flowPanel.Controls.SetChildIndex(control, index++);
                control.Visible = !disabledList.Contains(def);
            }
            queryControls = flowPanel.Controls.OfType<SlabtributeQueryControl>().ToList();
            RefreshFlowPanel();
        }

        /// <summary>
        /// Set the current list of slabtribute queries enabled.
        /// </summary>
        public void SetEnabledQueries(List<SlabtributeDef> enableList)
        {
            foreach (SlabtributeQueryControl control in queryControls)
                control.Visible = enableList.Any(def => def.Name == control.Definition.Name);
            RefreshFlowPanel();
        }

        /// <summary>
        /// Clears the values in all controls and sets them back to their empty state.
        /// </summary>
        public void Reset()
        {
            bool wasSuppressed = suppressEvents;
            suppressEvents = true;
            foreach (SlabtributeQueryControl control in queryControls)
                control.ResetQuery();
            suppressEvents = wasSuppressed;
        }

        /// <summary>
        /// Hides all the controls.
        /// </summary>
        public void Clear()
        {
            foreach (SlabtributeQueryControl control in queryControls)
                control.Visible = false;
        }

        /// <summary>
        /// Zeroes out the entire control and places it in a state as a newly created control.
        /// </summary>
        public void ClearControls()
        {
            foreach (SlabtributeQueryControl control in queryControls)
            {
                UnsubscribeControl(control);
                flowPanel.Controls.Remove(control);
                control.Dispose();
            }
            queryControls.Clear();
            crossSerialControl = null;
            manufacturerControl = null;
            maxLabelWidth = 0;
        }

        void OnQueryFilterChanged(object sender, System.EventArgs e)
        {
            if (sender == manufacturerControl)
                OnManufacturerLinked();
            if (!suppressEvents)
                slabtributeChanged?.Invoke(this, e);
        }

        /// <summary>
        /// The manufacturer's visibility decides whether it can be searched for.
        /// </summary>
        void OnManufacturerLinked()
        {
            UpdateRuntimeFlags(queryControls);
        }

        /// <summary>
        /// Disposes the designer components along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            components = new Container();
            flowPanel = new FlowLayoutPanel { Name = "flowPanel", Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            flowPanel.Paint += FlowPanelOnPaint;
            Controls.Add(flowPanel);
            Name = "SlabtributeQueryControlManager";
            Size = new Size(300, 200);
            Resize += OnManagerResize;
        }

        void SubscribeControl(SlabtributeQueryControl control)
        {
            control.QueryChanged += OnQueryFilterChanged;
            control.DragMoved += DragOverControl;
            control.DragFinished += FinishDrag;
        }

        void UnsubscribeControl(SlabtributeQueryControl control)
        {
            control.QueryChanged -= OnQueryFilterChanged;
            control.DragMoved -= DragOverControl;
            control.DragFinished -= FinishDrag;
        }
    }
}
