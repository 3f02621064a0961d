/*
 * Manages a vertical panel of attribute editors built from a list of definitions, and relays their
 * changes to the host. The editor list is kept in display order and the panel is refilled from it
 * after each rebuild. SetSlabtributes adds editors for new definitions and drops editors with no
 * matching definition. It then groups link editors by name or folder to size their input boxes and
 * build their link text. The data methods find editors by header name and ignore values whose name
 * matches no editor. A shared width and read-only flag are applied to editors created later.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.IO;
using TelbeRo;

namespace GarteLio.Slabtributes
{
    /// <summary>
    /// Holds one editor control per definition name, inside a single top-down flow panel.
    /// </summary>
    public class SlabtributeControlManager : UserControl
    {
        /// <summary>
        /// Kept in the order the editors appear on screen; the panel is cleared and refilled from
        /// this list.
        /// </summary>
        List<SlabtributeControl> SlabtributeControls = new List<SlabtributeControl>();
        /// <summary>
        /// Read-only state that new editors are created with; SetReadOnly changes it only when
        /// called without a property name.
        /// </summary>
        bool readOnly = false;
        public delegate void OnSlabtributeChangedHandler(object sender, SlabtributeEventArgs change);
        public event OnSlabtributeChangedHandler OnSlabtributeChanged;

        public delegate void OnSlabtributeChangingHandler(object sender, SlabtributeEventArgs args, ref bool valid);
        public event OnSlabtributeChangingHandler OnSlabtributeChanging;

        /// <summary>
        /// Widest header width seen so far; new editors get this as their input width.
        /// </summary>
        int currentWidth = 0;
        bool forceRefresh = false;
        /// <summary>
        /// Stays false until SetControlLabelWidth(int) runs; the parameterless overload does
        /// nothing before then.
        /// </summary>
        bool resizeForLabelWidth = false;
        int labelWidth = 0;

        /// <summary>
        /// Width of list control in pixels when fully expanded
        /// </summary>
         public int CurrentWidth { get { return currentWidth; } private set { currentWidth = value; } }

        /// <summary>
        /// Recomputes the shared width whenever an editor reports a change. For example, if a
        /// header of width 80 becomes the widest but currentWidth is 60, the width is recomputed
        /// from the editors whose header is set or that are read-only. Max throws if that filtered
        /// set is empty.
        /// </summary>
        private void Ctrl_ValueChangedEvent(bool isReadOnly, SlabtributeDef def)
        {
            if (isReadOnly && SlabtributeControls.All(c => c.HeaderIsSet || c.ReadOnly))
            {
                this.currentWidth = (SlabtributeControls.Where(c => c.HeaderIsSet || c.ReadOnly).Max(c => c.HeaderWidth));
            }
            else
            {
                int max = SlabtributeControls.Max(c => c.HeaderWidth);
                if (max > currentWidth)
                {
                    this.currentWidth = (SlabtributeControls.Where(c => c.HeaderIsSet || c.ReadOnly).Max(c => c.HeaderWidth));
                }
            }
        }

        public SlabtributeControlManager()
        {
            InitializeComponent();
        }

        public SlabtributeControlManager(bool showEnabledToggle)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every editor built here is a string list, whatever control type its definition gives,
        /// and all start with the default read-only state.
        /// </summary>
        public SlabtributeControlManager(List<SlabtributeDef> defs, bool disableManufacturerProduct, bool showEnabledToggle = false)
        {
            InitializeComponent();

            foreach (SlabtributeDef def in defs)
            {
                SlabtributeControl editor = new SlabtributeControlStringList(readOnly);

                editor.SetHeader(def);
                editor.ValueChanged += Ctrl_ValueChangedEvent;
    
                // Adds the manager's current handler list to the editor, not the event itself, so
                // handlers added to the manager after this are not passed to these editors.
                editor.OnSlabtributeChanged += OnSlabtributeChanged;
                editor.OnSlabtributeChanging += OnSlabtributeChanging;

                this.SlabtributeControls.Add(editor);
            }

            // Layout is suspended so the panel lays out once after all editors are added.
            flowLayoutPanel.SuspendLayout();
            flowLayoutPanel.Controls.Clear();

            flowLayoutPanel.Controls.AddRange(SlabtributeControls.ToArray());

            flowLayoutPanel.ResumeLayout();

            // The editor's setting is the inverse of the flag, so passing true shows the toggle.
            SlabtributeControls.ForEach(c => c.SetHideEnableToggle(!showEnabledToggle));
            if (disableManufacturerProduct)
            {
                // These two headers are matched by exact, case-sensitive name.
                SlabtributeControls.Where(c => c.HeaderName == "Manufacturer" || c.HeaderName == "Product").ToList().ForEach(c => c.Visible = false);
                currentWidth = MaxLabelWidth;
            }
        }

        public void MakeFilter()
        {
            foreach (SlabtributeControl sc in SlabtributeControls)
            {
                sc.MakeFilter();
            }
        }

        /// <summary>
        /// Keeps the manager's current read-only state for this rebuild.
        /// </summary>
        public void SetSlabtributes(List<SlabtributeDef> defs, bool disableManufacturerProduct)
        {
            SetSlabtributes(defs, readOnly, disableManufacturerProduct);
        }

        public void SetEditableList(bool on)
        {
            SlabtributeControls.ForEach(p => p.SetEditableList(on));
        }

        /// <summary>
        /// Without a name, every editor is refreshed; the foreach cast throws if any editor is not
        /// a SlabtributeControlStringList.
        /// </summary>
        public void UpdateInterfaceFromSlabData(string slabtributeName = null)
        {
            if(slabtributeName != null)
            {
                // With a name, only the first editor with that exact header is refreshed; no
                // match, or a match of another type, does nothing.
                SlabtributeControlStringList match = SlabtributeControls.FirstOrDefault(c => c.HeaderName == slabtributeName) as SlabtributeControlStringList;
                if(match != null)
                {
                    match.UpdateInterfaceFromSlabData();
                }
                return;
            }

            foreach(SlabtributeControlStringList sc in SlabtributeControls)
            {
                sc.UpdateInterfaceFromSlabData();
            }
        }

        /// <summary>
        /// All editors are emptied first, so editors with no entry in dataList stay empty. Every
        /// editor must be a SlabtributeControlStringList or the cast throws.
        /// </summary>
        public void SetSlabtributeData(List<SlabtributeData> dataList)
        {
            foreach (SlabtributeControlStringList sc in SlabtributeControls)
            {
                sc.ClearData();
            }

            foreach (SlabtributeData data in dataList)
            {
                SlabtributeControlStringList match = SlabtributeControls.FirstOrDefault(c => c.HeaderName == data.Name) as SlabtributeControlStringList;
                if (match != null)
                {
                    match.SetData(data);
                }

            }
        }

        /// <summary>
        /// Each editor first gets a placeholder block with one empty string list, and multiple-item
        /// mode is turned off. A null dataList leaves only these placeholders.
        /// </summary>
        public void SetSlabtributeSource(List<SlabtributeData> dataList)
        {
            foreach (SlabtributeControl sc in SlabtributeControls)
            {
                sc.SetDataBlock(new List<List<List<SlabtributeData>>>() { new List<List<SlabtributeData>>(){ new List<SlabtributeData>(1) {new SlabtributeStringList(0)} } });
                sc.SetMultipleInventoryItems(false, new List<List<List<SlabtributeData>>>() { new List<List<SlabtributeData>>() { new List<SlabtributeData>(1) { new SlabtributeStringList(0) } } });
            }

            if (dataList is null)
            {
                return;
            }

            foreach (SlabtributeData data in dataList)
            {
                SlabtributeControlStringList match = SlabtributeControls.FirstOrDefault(c => c.HeaderName == data.Name) as SlabtributeControlStringList;
                if (match != null)
                {
                    match.SetDataSource(data);
                }
            }
        }

        public void SetMultipleInventoryItems(bool on)
        {
            foreach (SlabtributeControl sc in SlabtributeControls)
            {
                sc.SetMultipleInventoryItems(on);
            }
        }

        /// <summary>
        /// Every editor gets the same index.
        /// </summary>
        public void UpdateDataFromDataIndex(int index)
        {
            foreach (SlabtributeControl sc in SlabtributeControls)
            {
                sc.IndexData = index;
            }
        }

        /// <summary>
        /// Unlike the single-list overload, this does not reset the editors before applying
        /// sources, and a null list changes nothing.
        /// </summary>
        public void SetSlabtributeSource(List<List<SlabtributeData>> dataList)
        {
            if (dataList is null)
            {
                return;
            }

            foreach (List<SlabtributeData> data in dataList)
            {
                foreach (SlabtributeData d in data)
                {
                    SlabtributeControlStringList match = SlabtributeControls.FirstOrDefault(c => c.HeaderName == d.Name) as SlabtributeControlStringList;
                    if (match != null)
                    {
                        match.SetDataSource(d);
                    }
                }

            }
        }

        /// <summary>
        /// With a property name, only the first editor with that header is changed. It is hidden
        /// when made read-only, and the shared width is recomputed with 2 added. An unknown name
        /// changes nothing.
        /// </summary>
        public void SetReadOnly(bool readOnly, string propertyName = "")
        {
            if (propertyName != "")
            {
                SlabtributeControl match = SlabtributeControls.FirstOrDefault(p => p.HeaderName == propertyName);
                if (match is null)
                {
                    return;
                }
                match.SetReadOnly(readOnly);
                if (readOnly)
                {
                    match.Visible = false;
                }
                currentWidth = (SlabtributeControls.Where(c => c.HeaderIsSet || c.ReadOnly).Max(c => c.HeaderWidth)) + 2;
                return;
            }

            // Without a name, the flag is also stored for editors created later. Turning read-only
            // off leaves Visible as it was.
            this.readOnly = readOnly;
            SlabtributeControls.ForEach(c => c.SetReadOnly(readOnly));
            if (readOnly)
            {
                SlabtributeControls.ForEach(c => c.Visible = false);
            }
        }

        /// <summary>
        /// Each editor takes its own definition's read-only flag, but hiding depends on the
        /// manager's flag.
        /// </summary>
        void SetReadOnly(List<SlabtributeDef> defs)
        {
            foreach (SlabtributeDef def in defs)
            {
                SlabtributeControl match = SlabtributeControls.FirstOrDefault(p => p.HeaderName == def.Name);
                if (match is null)
                {
                    continue;
                }

                match.SetReadOnly(def.SetReadOnly);
                if (readOnly)
                {
                    match.Visible = false;
                }
            }
        }

        /// <summary>
        /// Returns the linked property names of definitions that wait for an ID. If none do, it
        /// returns the first definition's name, so defs must not be empty.
        /// </summary>
        List<string> GetPrimaryPropertyNames(List<SlabtributeDef> defs)
        {
            List<string> primaries = defs.Where(p => p.SuspendUntilIDKnown).Select(p => p.SuspendIDPropertyName).ToList();
            if (primaries.Count > 0)
            {
                return primaries;
            }

            return new List<string>() { defs.First().Name };
        }

        /// <summary>
        /// Rebuilds the editor set to match defs in place, so existing editors keep their data and
        /// only get a new header. A null defs changes nothing.
        /// </summary>
        public void SetSlabtributes(List<SlabtributeDef> defs, bool forceReadOnly, bool disableManufacturerProduct, bool updateTimeStamp = false)
        {
            if (defs is null)
                return;

            flowLayoutPanel.SuspendLayout();

            // Editors whose header matches no definition are dropped; the panel refill below
            // removes them from the screen.
            List<SlabtributeControl> removals = SlabtributeControls.Where(c => defs.All(d => d.Name != c.HeaderName)).ToList();
            foreach (SlabtributeControl rem in removals)
            {
                SlabtributeControls.Remove(rem);
            }

            foreach (SlabtributeDef def in defs)
            {
                SlabtributeControl existing = SlabtributeControls.FirstOrDefault(c => c.HeaderName == def.Name);
                if (existing is null)
                {
                    SlabtributeControl editor;
                    DebugTesting.Recording.StartTime("ControlType_" + def.ControlType.ToString());
                    // The editor type comes from the definition's control type, timed under a key
                    // built from that type.
                    editor = SlabtributeControl.ControlConstructor(def.ControlType, readOnly);

                    DebugTesting.Recording.StopAndPrint("ControlType_" + def.ControlType.ToString());
                    editor.SetHeader(def);
                    editor.ValueChanged += Ctrl_ValueChangedEvent;
                    // New editors start at the width the manager has worked out so far.
                    editor.UserInputControl.Width = CurrentWidth;
                    editor.OnSlabtributeChanged += OnSlabtributeChanged;
                    editor.OnSlabtributeChanging += OnSlabtributeChanging;
                    // Uses the width last passed to SetControlLabelWidth, or 0 if it was never
                    // called.
                    editor.SetLabelWidth(labelWidth);

                    this.SlabtributeControls.Add(editor);
                }

                existing?.SetHeader(def);
            }

            //Optimize setting control outlink textboxes
            List<SlabtributeControl> outlinkCtrls = SlabtributeControls.Where(p => (p as SlabtributeControlOutlinkFile) is not null || (p as SlabtributeControlOutlink) is not null).ToList();
            // Groups link editors under one key: their header name for web links, their folder for
            // file links.
            Dictionary<string, List<SlabtributeControl>> linkToControls = new Dictionary<string, List<SlabtributeControl>>();

            // The count is read on every pass, so the sub-controls added at the end of the list
            // are visited too, after the editors found first.
            for (int k = 0; k < outlinkCtrls.Count; k++)
            {
                SlabtributeControl control = outlinkCtrls[k];
                if (control is SlabtributeControlOutlink)
                {
                    List<SlabtributeControl> subCtrls = ((SlabtributeControlOutlink)control).SubControls;

                    if (linkToControls.TryGetValue(((SlabtributeControlOutlink)control).HeaderName, out List<SlabtributeControl> ctrls))
                    {
                        ctrls.Add(control);
                        linkToControls[((SlabtributeControlOutlink)control).HeaderName] = ctrls;
                    }
                    else
                    {
                        linkToControls.Add(((SlabtributeControlOutlink)control).HeaderName, new List<SlabtributeControl>() { control });
                    }

                    outlinkCtrls.AddRange(subCtrls);
                }
                else
                {
                    // File links with no file name are left out of every group.
                    if(((SlabtributeControlOutlinkFile)control).UserInput.FileName.Value is null)
                    {
                        continue;
                    }

                    //Separate by directory because this is the hard limit for message and popup box length
                    string dir = Path.GetDirectoryName(((SlabtributeControlOutlinkFile)control).UserInput.FileName.Value);

                    // GetDirectoryName returns null for a root path, so those files are also left
                    // out.
                    if(dir is null)
                    {
                        continue;
                    }

                    if (linkToControls.TryGetValue(dir, out List<SlabtributeControl> ctrls))
                    {
                        ctrls.Add(control);
                        linkToControls[dir] = ctrls;
                    }
                    else
                    {
                        linkToControls.Add(dir, new List<SlabtributeControl>() { control });
                    }
                }
            }

            //sum up lengths for each keyed list, set userinput control to that width
            foreach(string key in linkToControls.Keys)
            {
                List<SlabtributeControl> ctrls = linkToControls[key];
                // The group's width is the total text length of its input boxes. For example,
                // lengths 50 and 90 give 140.
                int width = ctrls.Sum(c => c.UserInputControl.Text.Length);

                if(ctrls.First() is SlabtributeControlOutlink)
                {
                    if (((SlabtributeControlOutlink)ctrls.First()).DefRef.UrlTemplate is null)
                    {
                        ((SlabtributeControlOutlinkFile)ctrls.Last()).UserInput.LinkName = key;
                    }
                }

                // Runs once for totals under 120, otherwise width / 120 + 1 times; 140 gives 2
                // passes and 250 gives 3.
                for(int i =0; i < ((width < 120)? 1 : (width / 120) + 1); i++)
                {
                    string str = key;
                    if (i != 0)
                    {
                        // Passes after the first add this marker to the key.
                        str += " (cont) ";
                    }

                // Only the group's last editor is sized: the capped width (120 at most) and the
                // full total. A total of 140 sets (120, 140).
                ctrls[ctrls.Count - 1].UserInputControl.SetWidth((width < 120) ? width : 120, width);

                //For Additional Links
                for (int j = 0; j < ctrls.Count(); j++)
                {
                    //This shouldn't happen, but just in case...
                    if (ctrls[j] is SlabtributeControlOutlinkFile)
                    {
                        // File names are joined with a "/" after each one.
                        str += ((SlabtributeControlOutlinkFile)ctrls[j]).FileName + "/";
                    }
                }

                if (ctrls.First() is SlabtributeControlOutlink)
                {
                    SlabtributeControlOutlink scolink = (SlabtributeControlOutlink)ctrls.First();
                    // Removes the "/" left after the last name before the text becomes the link's
                    // URL parameters.
                    str = str.Trim('/');
                    scolink.SetUrlFromParams(str);
                }
                }
            }

            // Refilled in list order, so editors added in this call appear after the ones kept.
            flowLayoutPanel.Controls.Clear();
            flowLayoutPanel.Controls.AddRange(SlabtributeControls.ToArray());

            flowLayoutPanel.ResumeLayout();

            if(disableManufacturerProduct)
            {
                SlabtributeControls.Where(c => c.HeaderName == "Manufacturer" || c.HeaderName == "Product").ToList().ForEach(c => c.Visible = false);
            }

            if(updateTimeStamp)
            {
                // Sets the last-modified date to the current local time. SetSlabtributeData first
                // empties every editor, so this clears the others.
                this.SetSlabtributeData(new List<SlabtributeData>() { new SlabtributeDate(SlabtributeStandards.STANDARD_DATE_LAST_MODIFIED, true, true, false, DateTime.Now) });
            }
        }

        public int MaxLabelWidth { get; private set; }

        /// <summary>
        /// Widens the shared width to at least the stored label width and gives that width to every
        /// editor.
        /// </summary>
        void SetControlLabelWidth()
        {
            if (resizeForLabelWidth == false)
                return;

            currentWidth = Math.Max(currentWidth, labelWidth);

            foreach (SlabtributeControlStringList sc in SlabtributeControls)
            {
                sc.SetLabelWidth(currentWidth);
            }
        }

        public void SetControlLabelWidth(int labelWidth)
        {
            resizeForLabelWidth = true;

            // Compares header name lengths in characters among editable editors with headers set.
            // For example, labelWidth 100 and a longest name of 12 give currentWidth 100. Throws
            // if no editor qualifies.
            int max = SlabtributeControls.Where(c => !c.ReadOnly && c.HeaderIsSet).Max(c => c.HeaderName.Length);
            currentWidth = (labelWidth > max) ? labelWidth : max;

           this.labelWidth = labelWidth;

            

            // Editors get the passed width, not the possibly larger currentWidth.
            foreach (SlabtributeControlStringList sc in SlabtributeControls)
            {
                sc.SetLabelWidth(labelWidth);
            }
        }

        public List<SlabtributeData> GetSlabtributes()
        {
            // Flattens every editor's values into one list, in editor order.
            return SlabtributeControls.SelectMany(c => c.Slabtributes).ToList();
        }

        public void Reset()
        {
            // Every editor other than STRING gets a date of DateTime.MinValue, then Clear resets
            // all data blocks, in that order.
            this.SetSlabtributeData(SlabtributeControls.Where(p => p.ControlType != SlabtributeControlType.STRING).Select(i => new SlabtributeDate(i.HeaderName, true, i.DefRef.SetReadOnly, false, DateTime.MinValue)).ToList<SlabtributeData>());
            this.Clear();
        }

        /// <summary>
        /// Each data block has three nesting levels holding a single string list named after the
        /// editor.
        /// </summary>
        public void Clear(bool clearToUnknown = false)
        {
            if (clearToUnknown)
            {
                foreach (SlabtributeControl control in SlabtributeControls)
                {
                    // Date editors keep their data when clearing to unknown.
                    if (control.ControlType == SlabtributeControlType.DATE)
                    {
                        continue;
                    }
                    control.SetDataBlock(new List<List<List<SlabtributeData>>>() { new List<List<SlabtributeData>>() { new List<SlabtributeData>() { new SlabtributeStringList(control.HeaderName, true, false, false, new List<string>() { SlabtributeStandards.SPECIAL_UNKNOWN }) } } });
                }
            }
            else
            {
                foreach (SlabtributeControl control in SlabtributeControls)
                {
                    // A plain clear covers every editor, dates included, with the default blank
                    // selection.
                    control.SetDataBlock(new List<List<List<SlabtributeData>>>() { new List<List<SlabtributeData>>() { new List<SlabtributeData>() { new SlabtributeStringList(control.HeaderName, true, false, false, SlabtributeStringList.defaultBlankSelection) } } });
                }
            }
        }

        private void flowLayoutPanel_Click(object sender, EventArgs e)
        {
            // Clicking empty panel space moves focus to the manager.
            Focus();
        }

        public void SetUserInputControlWidth(int newWidth)
        {
            foreach(SlabtributeControl ctrl in SlabtributeControls) 
            {
                // Applies the same width to each editor's input.
                ctrl.UserInput.Width = newWidth;
            }
        }

        /// <summary>
        /// Only editors whose definition is STRING are checked. Each takes the first state whose
        /// filtered type name equals its header, and editors with no state are skipped.
        /// </summary>
        public void SetClearStates(List<RemnantSlabtributeProperty> states)
        {
            if (states is null)
            {
                return;
            }

            foreach (SlabtributeControl slabtribute in SlabtributeControls.Where(p => p.DefRef.ControlType == SlabtributeControlType.STRING))
            {
                RemnantSlabtributeProperty match = states.FirstOrDefault(p => Slabtribute.NameFilter(p.Type) == slabtribute.HeaderName);
                if (match is null)
                {
                    continue;
                }
                ((SlabtributeControlStringList)slabtribute).DisableClearInventory(match.DisableClearNonSpecific);
            }
        }

        public void SetForceRefresh(bool enabled)
        {
            // Only stores the flag.
            forceRefresh = enabled;
        }

        public GarviZo.UnitSelection? GetDisplayUnits(string slabtribute)
        {
            // Matches the header regardless of case; a null name throws here.
            SlabtributeControl ctrl = SlabtributeControls.FirstOrDefault(p => p.HeaderName.ToUpper() == slabtribute.ToUpper());

            if(ctrl is null)
                return null;

            // Only list editors report display units; other editors and unknown names give null.
            if(ctrl is not SlabtributeControlList)
                return null;

            return ((SlabtributeControlList)ctrl).GetDisplayUnits();
        }

        /// <summary>
        /// One editor per definition of the set, each emptied.
        /// </summary>
        public void CreateDefaultList(ServiceContracts.GallevanDBDataContext database, SlabtributeDefinitionSet sds, bool showEnabledToggle = true)
        {
            // Builds with the current read-only state and keeps Manufacturer and Product visible;
            // all values are then cleared.
            SetSlabtributes(sds.SlabtributeDefinitions, readOnly, false);
            SlabtributeControls.ForEach(c => c.SetHideEnableToggle(!showEnabledToggle));
            Clear();
        }

        /// <summary>
        /// The default list, filled with the given values.
        /// </summary>
        public void CreateSlabtributeListFromDatabase(ServiceContracts.GallevanDBDataContext database, SlabtributeDefinitionSet sds, List<SlabtributeData> dataList)
        {
            // Data must come after the default list is built, since SetSlabtributeData only fills
            // editors that exist.
            CreateDefaultList(database, sds);
            SetSlabtributeData(dataList);
        }

        /// <summary>
        /// Disposes the container, if any, before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the panel top-down without wrapping, filling the manager and growing or
        /// shrinking to fit the editors.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.AutoSize = true;
            this.flowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(1273, 490);
            this.flowLayoutPanel.TabIndex = 0;
            this.flowLayoutPanel.WrapContents = false;
            this.flowLayoutPanel.Click += new System.EventHandler(this.flowLayoutPanel_Click);
            // 
            // SlabtributeControlManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel);
            this.Name = "SlabtributeControlManager";
            this.Size = new System.Drawing.Size(1273, 490);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Container for designer components; Dispose releases it only when it is not null.
        /// </summary>
        IContainer components;
        FlowLayoutPanel flowLayoutPanel;
    }
}
