using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GarteLio.Slabtributes
{
    /// <summary>
    /// The kinds of editor a slabtribute definition is shown in.
    /// </summary>
    public enum SlabtributeControlType
    {
        STRING,
        DATE,
        LIST,
        OUTLINK,
        OUTLINK_FILE,
    }

    /// <summary>
    /// The slabtribute an editor changed (or is about to change to).
    /// </summary>
    public class SlabtributeEventArgs : EventArgs
    {
        public SlabtributeEventArgs(SlabtributeData data)
        {
            Data = data;
        }

        public SlabtributeData Data { get; private set; }
    }

    public delegate void SlabtributeValueChangedHandler(bool isReadOnly, SlabtributeDef def);

    /// <summary>
    /// The text box an editor shows its value in; its width can be given in characters.
    /// </summary>
    public class SlabtributeInputBox : TextBox
    {
        /// <summary>
        /// The number of characters the whole value needs, of which the box shows some.
        /// </summary>
        public int FullLength { get; private set; }

        public void SetWidth(int shownCharacters, int fullCharacters)
        {
            Width = TextRenderer.MeasureText(new string('n', Math.Max(1, shownCharacters)), Font).Width;
            FullLength = fullCharacters;
        }
    }

    /// <summary>
    /// One slabtribute's editor: its header (with an optional enable toggle) and its value box. It
    /// keeps the values of one or several inventory items and shows the one at IndexData.
    /// </summary>
    public abstract class SlabtributeControl : UserControl
    {
        protected readonly Label headerLabel = new Label() { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
        protected readonly CheckBox enableToggle = new CheckBox() { AutoSize = true, Visible = false };
        List<List<List<SlabtributeData>>> dataBlock = new List<List<List<SlabtributeData>>>();
        bool multipleItems = false;
        bool editableList = true;
        int indexData = 0;

        public event SlabtributeValueChangedHandler ValueChanged;
        public event SlabtributeControlManager.OnSlabtributeChangedHandler OnSlabtributeChanged;
        public event SlabtributeControlManager.OnSlabtributeChangingHandler OnSlabtributeChanging;

        protected SlabtributeControl(SlabtributeControlType controlType, bool readOnly)
        {
            ControlType = controlType;
            AutoSize = true;
            UserInputControl = new SlabtributeInputBox();
            FlowLayoutPanel row = new FlowLayoutPanel() { AutoSize = true, WrapContents = false, Dock = DockStyle.Fill };
            row.Controls.AddRange(new System.Windows.Forms.Control[] { enableToggle, headerLabel, UserInputControl });
            Controls.Add(row);
            UserInputControl.Validated += (sender, e) => TakeInput(UserInputControl.Text);
            enableToggle.CheckedChanged += (sender, e) => Data.ForEach(d => d.Selected = enableToggle.Checked);
            SetReadOnly(readOnly);
        }

        /// <summary>
        /// Makes the editor of the given kind.
        /// </summary>
        public static SlabtributeControl ControlConstructor(SlabtributeControlType controlType, bool readOnly)
        {
            switch (controlType)
            {
                case SlabtributeControlType.LIST:
                    return new SlabtributeControlList(readOnly);
                case SlabtributeControlType.OUTLINK:
                    return new SlabtributeControlOutlink(readOnly);
                case SlabtributeControlType.OUTLINK_FILE:
                    return new SlabtributeControlOutlinkFile(readOnly);
                default:
                    return new SlabtributeControlStringList(readOnly) { ControlType = controlType };
            }
        }

        public SlabtributeControlType ControlType { get; protected set; }

        public SlabtributeDef DefRef { get; private set; }

        public string HeaderName { get; private set; }

        public bool HeaderIsSet { get; private set; }

        public int HeaderWidth { get; private set; }

        public bool ReadOnly { get; private set; }

        public SlabtributeInputBox UserInputControl { get; private set; }

        public System.Windows.Forms.Control UserInput => UserInputControl;

        /// <summary>
        /// The values shown: those of the inventory item at IndexData (the first block's).
        /// </summary>
        protected List<SlabtributeData> Data
        {
            get
            {
                if (dataBlock.Count == 0 || dataBlock[0].Count == 0)
                    return new List<SlabtributeData>();
                return dataBlock[0][multipleItems ? Math.Min(indexData, dataBlock[0].Count - 1) : 0];
            }
        }

        public IEnumerable<SlabtributeData> Slabtributes => Data;

        public int IndexData
        {
            get { return indexData; }
            set
            {
                indexData = value;
                UpdateInterfaceFromSlabData();
            }
        }

        public void SetHeader(SlabtributeDef def)
        {
            DefRef = def;
            HeaderName = def.Name;
            headerLabel.Text = string.IsNullOrEmpty(def.DisplayName) ? def.Name : def.DisplayName;
            HeaderWidth = TextRenderer.MeasureText(headerLabel.Text, headerLabel.Font).Width;
            HeaderIsSet = true;
        }

        public void SetLabelWidth(int width)
        {
            headerLabel.Width = width;
        }

        public void SetHideEnableToggle(bool hide)
        {
            enableToggle.Visible = !hide;
        }

        /// <summary>
        /// Turns the editor into a filter: it is editable, and filters only once its toggle is ticked.
        /// </summary>
        public void MakeFilter()
        {
            SetReadOnly(false);
            enableToggle.Checked = false;
            enableToggle.Visible = true;
        }

        /// <summary>
        /// Whether the values may be typed in, not only chosen.
        /// </summary>
        public void SetEditableList(bool on)
        {
            editableList = on;
            UserInputControl.ReadOnly = ReadOnly || !editableList;
        }

        public void SetReadOnly(bool readOnly)
        {
            ReadOnly = readOnly;
            UserInputControl.ReadOnly = ReadOnly || !editableList;
            enableToggle.Enabled = !readOnly;
        }

        public void SetDataBlock(List<List<List<SlabtributeData>>> block)
        {
            dataBlock = block;
            UpdateInterfaceFromSlabData();
        }

        /// <summary>
        /// Whether the editor holds one value per inventory item; a given block replaces the values.
        /// </summary>
        public void SetMultipleInventoryItems(bool on, List<List<List<SlabtributeData>>> block = null)
        {
            multipleItems = on;
            if (block != null)
                dataBlock = block;
            UpdateInterfaceFromSlabData();
        }

        /// <summary>
        /// Replaces the shown values with the given one.
        /// </summary>
        protected void ReplaceData(SlabtributeData data)
        {
            if (dataBlock.Count == 0)
                dataBlock.Add(new List<List<SlabtributeData>>());
            if (dataBlock[0].Count == 0)
                dataBlock[0].Add(new List<SlabtributeData>());
            List<SlabtributeData> shown = Data;
            shown.Clear();
            shown.Add(data);
            data.Selected = enableToggle.Checked;
        }

        public virtual void UpdateInterfaceFromSlabData()
        {
            UserInputControl.Text = string.Join(", ", Data.Select(d => d.DataAsText()));
        }

        /// <summary>
        /// Takes typed text as the new value once the handlers of OnSlabtributeChanging accept it,
        /// then tells OnSlabtributeChanged and ValueChanged.
        /// </summary>
        protected void TakeInput(string text)
        {
            if (ReadOnly || DefRef == null || text == string.Join(", ", Data.Select(d => d.DataAsText())))
                return;

            SlabtributeStringList data = new SlabtributeStringList(HeaderName, DefRef.OimUse, DefRef.ReadOnly, DefRef.Custom, SlabtributeStringList.defaultBlankSelection);
            data.SetData(text);
            bool valid = true;
            OnSlabtributeChanging?.Invoke(this, new SlabtributeEventArgs(data), ref valid);
            if (!valid)
            {
                UpdateInterfaceFromSlabData();
                return;
            }

            ReplaceData(data);
            OnSlabtributeChanged?.Invoke(this, new SlabtributeEventArgs(data));
            ValueChanged?.Invoke(ReadOnly, DefRef);
        }
    }

    /// <summary>
    /// The editor of a value chosen from, or typed over, a list of offered values.
    /// </summary>
    public class SlabtributeControlStringList : SlabtributeControl
    {
        bool clearInventoryDisabled = false;

        public SlabtributeControlStringList(bool readOnly) : this(SlabtributeControlType.STRING, readOnly)
        {
        }

        protected SlabtributeControlStringList(SlabtributeControlType controlType, bool readOnly) : base(controlType, readOnly)
        {
        }

        public void SetData(SlabtributeData data)
        {
            ReplaceData(data);
            UpdateInterfaceFromSlabData();
        }

        /// <summary>
        /// Offers the source's values for typing.
        /// </summary>
        public void SetDataSource(SlabtributeData source)
        {
            AutoCompleteStringCollection offered = new AutoCompleteStringCollection();
            if (source is SlabtributeStringList list)
                offered.AddRange(list.Data.ToArray());
            else if (source.DataAsText() != null)
                offered.Add(source.DataAsText());
            UserInputControl.AutoCompleteCustomSource = offered;
            UserInputControl.AutoCompleteSource = AutoCompleteSource.CustomSource;
            UserInputControl.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        /// <summary>
        /// Empties the value, unless clearing was turned off for this slabtribute.
        /// </summary>
        public void ClearData()
        {
            if (clearInventoryDisabled)
                return;
            SetData(new SlabtributeStringList(HeaderName, true, false, false, SlabtributeStringList.defaultBlankSelection));
        }

        public void DisableClearInventory(bool disable)
        {
            clearInventoryDisabled = disable;
        }
    }

    /// <summary>
    /// The editor of a measured value, shown in the definition's units.
    /// </summary>
    public class SlabtributeControlList : SlabtributeControlStringList
    {
        public SlabtributeControlList(bool readOnly) : base(SlabtributeControlType.LIST, readOnly)
        {
        }

        public GarviZo.UnitSelection? GetDisplayUnits()
        {
            return DefRef?.NumericUnit;
        }
    }

    /// <summary>
    /// A link to a page made from the definition's URL template and the names of its linked files.
    /// </summary>
    public class SlabtributeControlOutlink : SlabtributeControlStringList
    {
        public SlabtributeControlOutlink(bool readOnly) : base(SlabtributeControlType.OUTLINK, readOnly)
        {
        }

        /// <summary>
        /// The file editors linked through this one.
        /// </summary>
        public List<SlabtributeControl> SubControls { get; } = new List<SlabtributeControl>();

        public string Url { get; private set; }

        /// <summary>
        /// The URL is the template with the parameters in place of {0}; with no template, the parameters.
        /// </summary>
        public void SetUrlFromParams(string parameters)
        {
            Url = DefRef?.UrlTemplate is null ? parameters : string.Format(DefRef.UrlTemplate, Uri.EscapeDataString(parameters));
        }
    }

    /// <summary>
    /// The link label of a file editor: the file it names and the name the link shows.
    /// </summary>
    public class SlabtributeOutlinkFileInput : LinkLabel
    {
        public StrongBox<string> FileName { get; } = new StrongBox<string>();

        public string LinkName
        {
            get { return Text; }
            set { Text = value; }
        }
    }

    /// <summary>
    /// A link to a file, its value being the file's path.
    /// </summary>
    public class SlabtributeControlOutlinkFile : SlabtributeControlStringList
    {
        public SlabtributeControlOutlinkFile(bool readOnly) : base(SlabtributeControlType.OUTLINK_FILE, readOnly)
        {
        }

        public new SlabtributeOutlinkFileInput UserInput { get; } = new SlabtributeOutlinkFileInput();

        public string FileName => Path.GetFileName(UserInput.FileName.Value);

        public override void UpdateInterfaceFromSlabData()
        {
            base.UpdateInterfaceFromSlabData();
            UserInput.FileName.Value = Data.Count == 0 ? null : Data[0].DataAsText();
        }
    }
}
