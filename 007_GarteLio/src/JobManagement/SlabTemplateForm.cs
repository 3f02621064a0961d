using GarteLio;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ClasslibCPP;
using ServiceContracts;

namespace JobManagement
{
    /// <summary>
    /// A form that allows the user to create new slab templates and edit existing slab 
    /// templates.
    /// </summary>
    public class SlabTemplateForm : Form
    {
        #region Controls
        System.ComponentModel.IContainer components = null;
        ComboBox comboBoxTemplateNames;
        Label labelTemplateName;
        Button buttonSave;
        SlabTemplateControl templateControl;
        BindingSource templateBindingSource;
        Button buttonReset;
        #endregion

        #region Constructors
        public void SetTemplate(Template template, DatabaseSlab cloneSlab = null)
        {
            templateControl.SetTemplate(template, cloneSlab);
        }

        /// <summary>
        /// The preferred template id comes from the profile and is parsed as a Guid, so a malformed
        /// id throws here.
        /// </summary>
        public SlabTemplateForm(GallevanDBDataContext database)
        {
            InitializeComponent();

            // The template control reads its definitions before any template is set
            templateControl.SetDatabase(database, new SlabtributeDefinitionSet(database));

            // Look up the preferred template by its id
            Guid value = new Guid(Config.GallevanProfile.Settings.PreferredSlabTemplate);
            // FindIndex returns -1 when there is no match; the fallback below then uses the first
            // editable template, which must exist.
            int index = database.ListOfEditableTemplates.FindIndex(template => template.TemplateID == value);

            // If we found the preferred slab template
            if (index > 0)
                templateControl.SetTemplate(database.ListOfEditableTemplates[index]);
            else
                templateControl.SetTemplate(database.ListOfEditableTemplates[0]);

            templateControl.Dock = DockStyle.Fill;
        }
        #endregion

        #region Template Editting

        /// <summary>
        /// Once the template is selected, the inital values are set.
        /// </summary>
        /// <param name="name"></param>
        void cmbTemplateNames_SelectionChanged(string name)
        {
            SlabTemplate st = ServiceContracts.Database.GetSlabTemplateByName(templateControl.Database, name);

            // The icon is set before SetTemplate, so the template's own stored image replaces it
            // or clears it.
            templateControl.LoadedImage = st.GalleryIcon;

            templateControl.SetTemplate(st);
        }

        void btnSave_Click(object sender, EventArgs e)
        {
            // get the template name
            string templateName = comboBoxTemplateNames.Text;

            // update the template
            ServiceContracts.Template newTemplate;
            System.Drawing.Bitmap newBitmap;

            templateControl.GetTemplate(templateName, out newTemplate, out newBitmap);

            // remember the selected template as the preferred one (a typed name selects none)
            if (comboBoxTemplateNames.SelectedIndex >= 0)
                Config.GallevanProfile.Settings.PreferredSlabTemplate = templateControl.Database.ListOfEditableTemplates[comboBoxTemplateNames.SelectedIndex].TemplateID.ToString();
        }

        /// <summary>
        /// Resets the template to its Factory Default,
        /// which is clearing all input fields.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnRegenerate_Click(object sender, EventArgs e)
        {
            // Very clearly tells the user that the dialog box is about to reset everything
            if (MessageBox.Show(
                "Are you sure you want to reset all parameters (including icon and description)?",
                "Gallevan 2017",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // get the changeable definition set
                templateControl.SetTemplate(
                    templateControl.Database
                      .ListOfEditableTemplates
                      .Where(template => template.TemplateID == new Guid(Config.GallevanProfile.Settings.PreferredSlabTemplate))
                      .FirstOrDefault() ?? templateControl.Database.ListOfEditableTemplates[0]);

                // Clear the icon
                templateControl.LoadedImage = null;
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
            this.comboBoxTemplateNames = new ComboBox();
            this.labelTemplateName = new Label();
            this.buttonSave = new Button();
            this.templateControl = new SlabTemplateControl();
            this.templateBindingSource = new BindingSource(this.components);
            this.buttonReset = new Button();
            this.SuspendLayout();

            this.buttonSave.Click += new EventHandler(this.btnSave_Click);
            this.buttonReset.Click += new EventHandler(this.btnRegenerate_Click);

            this.Controls.Add(this.templateControl);
            this.Controls.Add(this.labelTemplateName);
            this.Controls.Add(this.comboBoxTemplateNames);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonReset);
            this.ResumeLayout(false);
        }
    }
}
