using GarteLio;
using GarteLio.Slabtributes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace JobManagement
{
    /// <summary>
    /// Edits one slab template: its slabtribute list and a thumbnail icon of at most 64 pixels
    /// wide.
    /// </summary>
    public class SlabTemplateControl : UserControl
    {
        #region Privates
        bool imageChanged = false;
        ServiceContracts.Template loadedTemplate = null;
        SlabtributeDefinitionSet definitionSet = null;
        Bitmap loadedImage = null;
        #endregion

        #region Controls
        System.ComponentModel.IContainer components = null;
        TableLayoutPanel tableLayoutPanelMain;
        SlabtributeControlManager slabtributeControlManager;
        Button buttonUploadImage;
        PictureBox pictureBoxImage;
        Button buttonImage;
        GroupBox groupBoxImage;
        TableLayoutPanel tableLayoutPanelImage;
        Label labelImage;
        Label labelImageSize;
        BindingSource slabtributeBindingSource;
        BindingSource definitionBindingSource;
        GroupBox groupBoxSlabtributes;
        GroupBox groupBoxDefinitions;
        GroupBox gboxSlabProperties;
        ToolTip toolTip;
        RenveNex.TextBoxUnits textBoxUnits1;
        RenveNex.TextBoxUnits textBoxUnits2;
        #endregion

        #region Properties
        /// <summary>
        /// Throws NullReferenceException until SetDatabase has supplied a definition set.
        /// </summary>
        public ServiceContracts.GallevanDBDataContext Database
        {
            get
            {
                return definitionSet.Database;
            }
        }

        /// <summary>
        /// The setter does nothing; the value is only updated by GetTemplate.
        /// </summary>
        public bool ImageChanged
        {
            get { return imageChanged; }
            private set { }
        }
        #endregion

        #region Form Initialization and Templates
        /// <summary>
        /// Constructor
        /// </summary>
        public SlabTemplateControl()
        {
            InitializeComponent();

            // Initially disable modification controls
            SetControlsToNotEdited(true);
        }

        /// <summary>
        /// Initial definition required to provide slab tributes
        /// </summary>
        /// <param name="database"></param>
        /// <param name="sds"></param>
        public void SetDatabase(ServiceContracts.GallevanDBDataContext database, SlabtributeDefinitionSet sds)
        {
            // Must run before SetTemplate, which reads definitionSet.Database in both of its
            // branches.
            definitionSet = sds;

            // Create the default list of slabtributes
            slabtributeControlManager.CreateDefaultList(database, sds, false);
        }

        /// <summary>
        /// Called when the form is loading. There might already be a loaded template
        /// from database, which should be loaded at form loading.
        /// </summary>
        /// <param name="newTemplate"></param>
        /// <param name="cloneSlab"></param>
        public void SetTemplate(ServiceContracts.Template newTemplate, DatabaseSlab cloneSlab = null)
        {
            if (newTemplate != null)
            {
                // If there's a template loaded, instantiate it
                loadedTemplate = newTemplate;

                // Now load Image
                if (loadedTemplate.TemplateImage == null)
                {
                    loadedImage = null;
                    pictureBoxImage.Image = null;
                }
                else
                {
                    // The Bitmap is built over the stream, and GDI+ needs that stream open for the
                    // bitmap's lifetime, so closing it straight after relies on the copy below.
                    MemoryStream ms = new MemoryStream(loadedTemplate.TemplateImage.ToArray());
                    loadedImage = new Bitmap(ms);
                    // The picture box gets its own copy and loadedImage refers to that copy, so later
                    // reference comparisons see a difference only once a new image is assigned.
                    pictureBoxImage.Image = new Bitmap(loadedImage);
                    loadedImage = (Bitmap)pictureBoxImage.Image;

                    ms.Close();
                }

                ServiceContracts.GallevanDBDataContext database = definitionSet.Database;

                // If a clone slab exists, use it instead of the template's original
                List<SlabtributeData> slabDataList =
                    cloneSlab == null ?
                        ServiceContracts.Database.DeserializeSlabtributeDataFromTemplate(database, loadedTemplate) :
                        cloneSlab.SlabtributeData;

                // Instantiate the template
                if (slabDataList == null)
                {
                    // A template with no stored slabtribute data falls back to the default list.
                    slabtributeControlManager.CreateDefaultList(database, definitionSet);
                }
                else
                {
                    slabtributeControlManager.CreateSlabtributeListFromDatabase(database, definitionSet, slabDataList);
                }

                // Util access buttons must be set to true to edit a slab template
                SetControlsToNotEdited(false);
            }
            else
            {
                // If there's no loaded template, clear form data (except for Template Name and Description)
                loadedTemplate = null;
                loadedImage = null;
                pictureBoxImage.Image = null;

                // Create a default set of slabs
                slabtributeControlManager.CreateDefaultList(definitionSet.Database, definitionSet);

                // Util access buttons must be set to false until a template is named
                SetControlsToNotEdited(true);
            }
        }

        /// <summary>
        /// Currently has no body, so calls to it change no control state.
        /// </summary>
        public void SetControlsToNotEdited(bool isNotEdited)
        {
        }

        /// <summary>
        /// Method called when the Save Template is clicked (used in SlabTemplateForm)
        /// </summary>
        /// <returns></returns>
        public void GetTemplate(String templateName, out ServiceContracts.Template slabTemplate, out Bitmap image)
        {
            // See if the gallery icon changed
            if (pictureBoxImage.Image == null)
            {
                // No icon in the picture box means nothing to save, and it is not counted as a
                // change.
                image = null;
                imageChanged = false;
            }
            // See if the template was modified from its base
            else if ((loadedImage == null) || ((Bitmap)pictureBoxImage.Image != loadedImage))
            {
                imageChanged = true;
                image = (Bitmap)pictureBoxImage.Image;
            }
            else
            {
                imageChanged = false;
                image = null;
            }

            // Only name, description and type are filled in; no slabtribute data is written to the
            // returned template.
            slabTemplate = new ServiceContracts.Template();
            slabTemplate.Name = templateName;
            slabTemplate.Description = string.Empty;
            slabTemplate.TypeID = (int)ServiceContracts.EnumObjectType.Template;

            if (image != null)
            {
                MemoryStream ms = new MemoryStream();
                (new Bitmap(image)).Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                slabTemplate.TemplateImage = new System.Data.Linq.Binary(ms.ToArray());
                ms.Close();
            }

            // The returned template becomes the loaded one, even though loadedImage is left as it
            // was.
            loadedTemplate = slabTemplate;
            return;
        }
        #endregion
        #region Methods that use SlabtributeManager

        public List<SlabtributeData> GetSelectedSlabtributes()
        {
            // Only slabtributes marked Selected are returned; an empty list means none are
            // selected.
            return slabtributeControlManager.GetSlabtributes().Where(item => item.Selected).ToList(); ;
        }
        #endregion
        #region Image Methods
        /// <summary>
        /// Gets a Bitmap of the currently loaded image.
        /// The Template Preview image is used to generate this image.
        /// <returns>Image of currently loaded thumbnail icon.</returns>
        /// </summary>
        public Bitmap LoadedImage
        {
            get
            {
                if (pictureBoxImage.Image == null)
                    return null;
                else
                    return (Bitmap)pictureBoxImage.Image;
            }
            set
            {
                // Images wider than 64 pixels are silently ignored and leave both the icon and the
                // profile setting unchanged. Height is not checked.
                if (value != null && value.Width > 64)
                    return;

                if (value != null)
                {
                    // Drawing onto a fresh bitmap of the same size means the picture box does not
                    // keep the caller's image, for example one opened from a file.
                    pictureBoxImage.Image = new Bitmap(value.Width, value.Height);
                    Graphics g = Graphics.FromImage(pictureBoxImage.Image);
                    g.DrawImage(value, 0, 0);
                }
                else
                    pictureBoxImage.Image = null;

                // Also stored as the profile's default template icon, including null when the icon
                // is cleared.
                Config.GallevanProfile.Settings.defaultSlabTemplateImage = value;
            }
        }
        /// <summary>
        /// Uploads an image using a Dialog Box (png, bmp and jpg files)
        /// </summary>
        private void UploadImageButon_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            openFileDialog.Filter =
                "Image Files (.png,.bmp,.jpg)|*.png;*.bmp;*.jpg";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Image.FromFile keeps the file locked while that image is alive.
                this.LoadedImage = (Bitmap)Image.FromFile((openFileDialog.FileName));
            }
            
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanelMain = new TableLayoutPanel();
            this.slabtributeControlManager = new SlabtributeControlManager();
            this.buttonUploadImage = new Button();
            this.pictureBoxImage = new PictureBox();
            this.buttonImage = new Button();
            this.groupBoxImage = new GroupBox();
            this.tableLayoutPanelImage = new TableLayoutPanel();
            this.labelImage = new Label();
            this.labelImageSize = new Label();
            this.slabtributeBindingSource = new BindingSource(this.components);
            this.definitionBindingSource = new BindingSource(this.components);
            this.groupBoxSlabtributes = new GroupBox();
            this.groupBoxDefinitions = new GroupBox();
            this.gboxSlabProperties = new GroupBox();
            this.toolTip = new ToolTip(this.components);
            this.textBoxUnits1 = new RenveNex.TextBoxUnits();
            this.textBoxUnits2 = new RenveNex.TextBoxUnits();
            this.SuspendLayout();

            this.buttonUploadImage.Click += new EventHandler(this.UploadImageButon_Click);

            this.tableLayoutPanelImage.Dock = DockStyle.Fill;
            this.tableLayoutPanelImage.Controls.Add(this.labelImage);
            this.tableLayoutPanelImage.Controls.Add(this.pictureBoxImage);
            this.tableLayoutPanelImage.Controls.Add(this.labelImageSize);
            this.tableLayoutPanelImage.Controls.Add(this.buttonUploadImage);
            this.tableLayoutPanelImage.Controls.Add(this.buttonImage);
            this.groupBoxImage.Controls.Add(this.tableLayoutPanelImage);

            this.slabtributeControlManager.Dock = DockStyle.Fill;
            this.groupBoxSlabtributes.Controls.Add(this.slabtributeControlManager);

            this.gboxSlabProperties.Controls.Add(this.textBoxUnits1);
            this.gboxSlabProperties.Controls.Add(this.textBoxUnits2);

            this.tableLayoutPanelMain.Dock = DockStyle.Fill;
            this.tableLayoutPanelMain.Controls.Add(this.groupBoxSlabtributes);
            this.tableLayoutPanelMain.Controls.Add(this.groupBoxDefinitions);
            this.tableLayoutPanelMain.Controls.Add(this.gboxSlabProperties);
            this.tableLayoutPanelMain.Controls.Add(this.groupBoxImage);

            this.Controls.Add(this.tableLayoutPanelMain);
            this.ResumeLayout(false);
        }
    }
}
