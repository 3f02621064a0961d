/*
 * Lets the user pick a database connection, either a SQLite database (new or existing) or a SQL
 * Server connection string that uses Windows integrated security. The radio and checkbox handlers
 * reset the shared fields (existingDbFile, OpenDbFilePath, dbName, dbType) and show or hide
 * controls. isBeingConstructed keeps those handlers inert while the constructor sets initial
 * state. Save, from either tab's button, always stores the SQL Server connection built from the
 * server, instance and database fields in PublicSettings, then closes with DialogResult.OK. The
 * refresh button opens that same connection and writes its properties, or the error, into a rich
 * text box.
 */
using FENDETO.Modeling;
using GarteLio.core;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GarteLio
{
	public class AddDbConnectionForm : Form
	{
		/// <summary>
		/// Background colour for the form; classColorLight goes to group boxes and the existing-db
		/// radio in SetFormStyleColors.
		/// </summary>
		private Color classColor = Color.FromArgb(196, 223, 255);

		private Color classColorLight = Color.FromArgb(225, 240, 255);

		private string conString;

		private string dbHost;

		private string dbName;

		private string dbType;

		/// <summary>
		/// Existing database found by Open: the full file path in the folder-dialog branches, but
		/// only the folder in the file-dialog branch; every mode change clears it.
		/// </summary>
		private string existingDbFile;

		private string mssqlDbName;

		/// <summary>
		/// Folder last accepted by setDbPathAndName; dbName holds its last path segment.
		/// </summary>
		private string OpenDbFilePath;

		/// <summary>
		/// True only while the constructor runs; the CheckedChanged handlers do nothing while it is
		/// set.
		/// </summary>
		private bool isBeingConstructed;

		private System.ComponentModel.IContainer components;

		private TextBox txtConfigName;

		private Label label2;

		private ToolTip ctxToolTip;

		private TabControl tabCntrlConnectionType;

		private TabPage tabPageSqlLite;

		private TabPage tabPageMicrosoft;

		private Label lblDbFileSelected;

		private Button btnOpen;

		private Button btnSave;

		private Button btnCancel;

		private GroupBox groupBox2;

		private Label lblOrMachinePath;

		private TextBox txtOrMachinePath;

		private RadioButton rbSqlLiteNewDb;

		private RadioButton rbSqlLiteExisitingDb;

		private RichTextBox rtcFileDB;

		private TabPage tabPageMicrosoftWindows;

		private GroupBox groupBox3;

		private ComboBox cbWinDbName;

		private Label label8;

		private Panel panel1;

		private Panel panel3;

		private Panel panel4;

		private Panel panel5;

		private RichTextBox rtcMssqlWinBd;

		private Panel panel10;

		private Label label3;

		private Button btnRefreshWinLocalServers;

		private Label label4;

		private TextBox txtMssqlWinDbServerName;

		private GroupBox groupBox4;

		private TextBox txtMssqlWinServerInst;

		private Label label7;

		private TextBox txtMssqlWinServerPort;

		private Label label6;

		private ListBox lstLocalServers;

		private FolderBrowserDialog fbdlgSaveSqlLiteDbName;

		private GroupBox groupBox5;

		private RadioButton rbWsSqlServerExpress;

		private Label label10;

		private TextBox txtWsServerProductCode;

		private Label label9;

		private TextBox txtWsServerPath;

		private Button btnWsSrchBrowse;

		private RadioButton rbWsSqlServer;

		private Label label12;

		private Panel panel8;

		private TextBox txtWsDbName;

		private RichTextBox rtbMsSqlWindowsBidDb;

		private Panel panel11;

		private Panel panel12;

		private Panel panel13;

		private Panel panel14;

		private Button btnWsStartServerSvc;

		private Panel panel15;

		private RichTextBox rtbInstallWSServerMessages;

		private CheckBox cbCreateNewDbFile;

		private CheckBox cbSqlLiteOverwrite;

		private TextBox txtSqlLiteDatabaseNamePath;

		private Label label13;

		private Panel panel16;
		public AddDbConnectionForm()
		{
			// Raised first and lowered last, so any handler fired by the setup below is a no-op.
			isBeingConstructed = true;
			InitializeComponent();
			SetFormStyleColors();
			OpenDbFilePath = string.Empty;
			cbCreateNewDbFile.Checked = true;
			existingDbFile = string.Empty;
			// Selects the Compact option on the Windows tab and sets an initial dbType.
			initWindowsLocalServers();
			isBeingConstructed = false;
		}

		// --- Formstyle colors
		private void SetFormStyleColors()
		{
			this.BackColor = classColor;
			rbSqlLiteExisitingDb.BackColor = classColorLight;
			groupBox2.BackColor = classColorLight;

			// These are the roots of the walk; the tab pages are also children of the form's tab
			// control, so their controls appear twice in ctlList and are simply recoloured twice.
			var controlList = new List<System.Windows.Forms.Control>() { this, tabPageSqlLite, tabPageMicrosoft, tabPageMicrosoftWindows };

			List<System.Windows.Forms.Control> ctlList = control2List(controlList);
			

			foreach (System.Windows.Forms.Control ctl in ctlList)
			{
				Console.WriteLine("CTL = " + ctl.GetType().Name);

				// Matches the exact runtime type name, so subclasses of Button or GroupBox keep
				// their colours and other controls are left alone.
				if (ctl.GetType().Name == "Button")
				{
					ctl.BackColor = Color.LightGray;
				}
				else if (ctl.GetType().Name == "GroupBox")
				{
					ctl.BackColor = classColorLight;
				}
			}
		}

		/// <summary>
		/// Flattens each control and its descendants depth-first, parent before children, into one
		/// list; an empty input gives an empty list. E.g. [groupBox2] yields groupBox2,
		/// lblOrMachinePath, txtOrMachinePath, both radios, then panel16.
		/// </summary>
		private List<System.Windows.Forms.Control> control2List(List<System.Windows.Forms.Control> controlList)
		{
			List<System.Windows.Forms.Control> myControlList = new List<System.Windows.Forms.Control>();

			foreach (System.Windows.Forms.Control ctl in controlList)
			{
				myControlList.Add(ctl);

				var childCtlList = new List<System.Windows.Forms.Control>();

				// Copied into a List because the recursive call takes a List, not a
				// ControlCollection.
				foreach (System.Windows.Forms.Control c in ctl.Controls)
				{
					childCtlList.Add(c);
				}

				if (childCtlList.Count > 0)
				{
					var childControls = control2List(childCtlList);

					myControlList.AddRange(childControls);
				}
			}

			return myControlList;
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
			// Machine settings and machines are reloaded before any dialog is shown.
			MachineDatabase.GetInstance().Loadsettings();
			MachineDatabase.GetInstance().loadMachines();
			existingDbFile = string.Empty;
			if (rbSqlLiteExisitingDb.Checked)
			{
				// The extension of the path box picks the branch; the text the existing-db handler
				// puts there has no extension, so that mode reaches the folder dialog in the else
				// branch.
				var fileExtension = Path.GetExtension(txtOrMachinePath.Text);
				if (fileExtension.ToLower().Contains("sdf"))
				{
					var inioFolderDialog = new FolderBrowserDialog();
					inioFolderDialog.Description = "Choose Folder Containing the Sql Compact Data File";
					inioFolderDialog.ShowNewFolderButton = false;
					DialogResult dresult = inioFolderDialog.ShowDialog();
					if (dresult == DialogResult.OK)
					{
						txtSqlLiteDatabaseNamePath.Text = inioFolderDialog.SelectedPath;
						// Only a file with this fixed name in the chosen folder counts as
						// existing; the path box is filled even when that file is absent.
						var fileExist = Path.Combine(inioFolderDialog.SelectedPath, "LongRunDB.sdf");
						if (File.Exists(fileExist))
						{
							cbCreateNewDbFile.Checked = false;
							existingDbFile = fileExist;
						}
					}
				}
				else
				{
					fbdlgSaveSqlLiteDbName.RootFolder = Environment.SpecialFolder.Desktop;
					fbdlgSaveSqlLiteDbName.Description = "Select the Folder of the Current Sqlite Data";
					DialogResult dresult = fbdlgSaveSqlLiteDbName.ShowDialog();
					if (dresult == DialogResult.OK)
					{
						// Here the path box and state change only if the fixed-name file exists;
						// otherwise the selection is dropped.
						var fileExist = Path.Combine(fbdlgSaveSqlLiteDbName.SelectedPath, "LongRunDB.db");
						if (File.Exists(fileExist))
						{
							txtSqlLiteDatabaseNamePath.Text = fbdlgSaveSqlLiteDbName.SelectedPath;
							cbCreateNewDbFile.Checked = false;
							existingDbFile = fileExist;
						}
					}
				}
			}
			else
			{
				// New-database mode: a .db file is picked and its folder becomes the database
				// location.
				var ofdlg = new System.Windows.Forms.OpenFileDialog();
				ofdlg.Filter = "db Files (*.db)|*.db";
				var result = ofdlg.ShowDialog();
				if (result == DialogResult.OK)
				{
					var path = Path.GetDirectoryName(ofdlg.FileName);
					setDbPathAndName(path);
					var db = DBaccess.GetInstance();
					// If the file opens, its tables are cleared and the DBaccess instance is
					// closed again.
					if (db.Open(ofdlg.FileName))
					{
						db.ClearTables();
						db.Close();
					}
					// Stores the folder, not the file path as the branches above do.
					existingDbFile = path;
				}
			}
		}

		// --- [Saves the server and database chosen in the form as a connection and makes it the current one]
		private void btnSave_Click(object sender, EventArgs e)
		{
			// Reads only the SQL Server fields, whatever tab or SQLite mode is active; conString,
			// dbHost and mssqlDbName mirror the builder's parts.
			var builder = buildMssqlWinBdString();
			conString = builder.ConnectionString;
			dbHost = builder.DataSource;
			mssqlDbName = builder.InitialCatalog;
			var connection = new ServiceContracts.GallevanDBDataContext.ConnectionParameters { Connection = builder, ConnectionName = txtConfigName.Text };
			connection.BuildDefaultConnectionName();
			// Becomes the current connection and is persisted before the dialog closes with OK.
			PublicSettings.CurrentConnection = connection;
			PublicSettings.Save();
			base.DialogResult = DialogResult.OK;
			base.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void rbSqlLiteNewDb_CheckedChanged(object sender, EventArgs e)
		{
			// Does not test Checked, so it runs both when this radio is selected and when its
			// sibling clears it.
			if (!isBeingConstructed)
			{
				existingDbFile = string.Empty;
				HidePrompts();
				OpenDbFilePath = string.Empty;
				lblOrMachinePath.Text = String.Empty;
				txtOrMachinePath.Text = string.Empty;
				btnOpen.Visible = false;
				txtOrMachinePath.ReadOnly = true;
				txtSqlLiteDatabaseNamePath.ReadOnly = false;
				txtSqlLiteDatabaseNamePath.Visible = true;
				cbCreateNewDbFile.Visible = true;
				cbSqlLiteOverwrite.Visible = true;
				cbCreateNewDbFile.Enabled = true;
				cbCreateNewDbFile.Checked = true;
				cbSqlLiteOverwrite.Enabled = true;
				dbType = "SqlLite.SqlLiteConnection";
				// Moves to the SQLite tab and resets the location to the default folder.
				tabCntrlConnectionType.SelectTab(0);
				initConnectionTemp();
			}
		}

		private void initConnectionTemp()
		{
			// A fixed subfolder of the user's roaming application-data folder; if it does not
			// exist, setDbPathAndName leaves OpenDbFilePath empty as the caller just set it.
			var path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\"+ @"pong_assist_db\Machines";
			setDbPathAndName(path);
		}

		private void rbSqlLiteExisitingDb_CheckedChanged(object sender, EventArgs e)
		{
			if (!isBeingConstructed)
			{
				existingDbFile = string.Empty;
				HidePrompts();
				OpenDbFilePath = string.Empty;
				// Existing-db mode: Open becomes visible, the create-new box is checked but
				// locked, and overwrite is hidden and cleared.
				lblOrMachinePath.Text = "Path to db folder";
				txtOrMachinePath.Text = "Path to db folder";
				btnOpen.Visible = true;
				btnOpen.Text = "Open";
				txtOrMachinePath.ReadOnly = true;
				txtSqlLiteDatabaseNamePath.Visible = true;
				cbCreateNewDbFile.Checked = true;
				cbCreateNewDbFile.Visible = true;
				cbCreateNewDbFile.Enabled = false;
				cbSqlLiteOverwrite.Visible = false;
				cbSqlLiteOverwrite.Checked = false;
				cbSqlLiteOverwrite.Enabled = false;
				dbType = "SqlLite.SqlLiteConnection";
				tabCntrlConnectionType.SelectTab(0);
				initConnectionTemp();
			}
		}

		private void cbCreateNewDbFile_CheckedChanged(object sender, EventArgs e)
		{
			if (!isBeingConstructed)
			{
				if (cbCreateNewDbFile.Checked)
				{
					cbSqlLiteOverwrite.Visible = true;
					cbSqlLiteOverwrite.Checked = false;
					cbSqlLiteOverwrite.Enabled = true;
					existingDbFile = string.Empty;
				}
				else
				{
					cbSqlLiteOverwrite.Checked = false;
					cbSqlLiteOverwrite.Visible = false;
				}
				initConnectionTemp();
			}
		}

		// --- [Saves the configuration from the Windows-server tab, as Save does]
		private void btnWsStartServerSvc_Click(object sender, EventArgs e)
		{
			btnSave_Click(sender, e);
		}

		private void btnRefreshWinLocalServers_Click(object sender, EventArgs e)
		{
			TestMssqlConnection();
		}

		private void TestMssqlConnection()
		{
			try
			{
				// Output is built with %r markers and turned into newlines once at the end.
				rtcMssqlWinBd.Clear();
				var builder = buildMssqlWinBdString();
				var connection = new SqlConnection(builder.ConnectionString);
				// Throws if the server or catalog cannot be reached; the catch below then reports
				// the error.
				connection.Open();
				MessageBox.Show("Connection successful(Sql Error=" + connection.Site + ")", "Test Sql Connection");
				rtcMssqlWinBd.Text += "ConnectionString Test:\nOPEN SUCCESS!%r";
				rtcMssqlWinBd.Text += "DataSource      = (" + connection.DataSource + ")%r";
				rtcMssqlWinBd.Text += "Database        = " + connection.Database + "%r";
				rtcMssqlWinBd.Text += "ServerVersion   = " + connection.ServerVersion + "%r";
				rtcMssqlWinBd.Text += "State           = " + connection.State + "%r";
				rtcMssqlWinBd.Text += "WorkstationId   = " + connection.WorkstationId + "%r";
				rtcMssqlWinBd.Text = rtcMssqlWinBd.Text.Replace("%r", "\n");
				connection.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Exception - Connection NOT successful (Sql Error=" + ex.Message + ")", "Test Sql Connection");
				// First single-quoted fragment of the error message, or empty if none, prefixed to
				// a server\instance text that is shown only if the retry fails.
				var match = System.Text.RegularExpressions.Regex.Match(ex.Message, "'(.+?)'");
				var str = match.ToString() + @"\.\" + txtMssqlWinDbServerName.Text + @"\" + txtMssqlWinServerInst.Text;
				try
				{
					// Retries with a connection string rebuilt from the same fields.
					var sqlExpress = new SqlConnection(buildMssqlWinBdString().ConnectionString);
					sqlExpress.Open();
					MessageBox.Show("Connection successful(Sql Error=" + sqlExpress.State + ")", "Test Sql Connection");
					sqlExpress.Close();
				}
				catch (Exception ex2)
				{
					rtcMssqlWinBd.Text += str + "%r    " + ex2.Message + "%r" + ex2.StackTrace;
					rtcMssqlWinBd.Text = rtcMssqlWinBd.Text.Replace("%r", "\n");
				}
			}
		}

		// --- [Builds the ms sql connection from the server name, instance and database chosen in the form]
		private SqlConnectionStringBuilder buildMssqlWinBdString()
		{
			var builder = new SqlConnectionStringBuilder();
			// E.g. server HOST and instance SQLEXPRESS give DataSource HOST\SQLEXPRESS; the port
			// box is not read.
			builder.DataSource = txtMssqlWinDbServerName.Text + @"\" + txtMssqlWinServerInst.Text;
			builder.InitialCatalog = cbWinDbName.Text;
			// Windows authentication, so no user name or password goes into the string.
			builder.IntegratedSecurity = true;
			return builder;
		}

		// --- [Used to show supporting labels in the form based on selected db type during rbchecked events]
		private void HidePrompts()
		{
			label13.Visible = false;
			lblOrMachinePath.Visible = true;
		}

		// --- [Takes the given folder as the effective database location] Sets string OpenDbFilePath to
		// --- effective database location/path, Sets string dbName to effective database name
		private bool setDbPathAndName(string fileName)
		{
			// Returns false and leaves both fields unchanged if the folder is missing.
			if (!Directory.Exists(fileName))
			{
				return false;
			}
			OpenDbFilePath = fileName;
			// E.g. C:\data\Machines: lastBackslash 7, nameLength 16-7-1=8, dbName Machines; with
			// no backslash lastBackslash is -1 and the whole string becomes the name.
			int lastBackslash = fileName.LastIndexOf('\\');
			int nameLength = OpenDbFilePath.Length - lastBackslash - 1;
			dbName = OpenDbFilePath.Substring(lastBackslash + 1, nameLength);
			return true;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.txtConfigName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.ctxToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.tabCntrlConnectionType = new System.Windows.Forms.TabControl();
			this.tabPageSqlLite = new System.Windows.Forms.TabPage();
			this.label13 = new System.Windows.Forms.Label();
			this.cbSqlLiteOverwrite = new System.Windows.Forms.CheckBox();
			this.txtSqlLiteDatabaseNamePath = new System.Windows.Forms.TextBox();
			this.cbCreateNewDbFile = new System.Windows.Forms.CheckBox();
			this.rtcFileDB = new System.Windows.Forms.RichTextBox();
			this.lblDbFileSelected = new System.Windows.Forms.Label();
			this.btnOpen = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lblOrMachinePath = new System.Windows.Forms.Label();
			this.txtOrMachinePath = new System.Windows.Forms.TextBox();
			this.rbSqlLiteNewDb = new System.Windows.Forms.RadioButton();
			this.rbSqlLiteExisitingDb = new System.Windows.Forms.RadioButton();
			this.panel16 = new System.Windows.Forms.Panel();
			this.tabPageMicrosoft = new System.Windows.Forms.TabPage();
			this.tabPageMicrosoftWindows = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.rtbInstallWSServerMessages = new System.Windows.Forms.RichTextBox();
			this.panel15 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.label12 = new System.Windows.Forms.Label();
			this.txtWsDbName = new System.Windows.Forms.TextBox();
			this.panel8 = new System.Windows.Forms.Panel();
			this.btnWsSrchBrowse = new System.Windows.Forms.Button();
			this.txtWsServerPath = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.txtWsServerProductCode = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.rbWsSqlServer = new System.Windows.Forms.RadioButton();
			this.rbWsSqlServerExpress = new System.Windows.Forms.RadioButton();
			this.rtcMssqlWinBd = new System.Windows.Forms.RichTextBox();
			this.btnWsStartServerSvc = new System.Windows.Forms.Button();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel10 = new System.Windows.Forms.Panel();
			this.panel11 = new System.Windows.Forms.Panel();
			this.cbWinDbName = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnRefreshWinLocalServers = new System.Windows.Forms.Button();
			this.lstLocalServers = new System.Windows.Forms.ListBox();
			this.label8 = new System.Windows.Forms.Label();
			this.rtbMsSqlWindowsBidDb = new System.Windows.Forms.RichTextBox();
			this.txtMssqlWinDbServerName = new System.Windows.Forms.TextBox();
			this.panel4 = new System.Windows.Forms.Panel();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.txtMssqlWinServerInst = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtMssqlWinServerPort = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.panel12 = new System.Windows.Forms.Panel();
			this.panel13 = new System.Windows.Forms.Panel();
			this.panel14 = new System.Windows.Forms.Panel();
			this.fbdlgSaveSqlLiteDbName = new System.Windows.Forms.FolderBrowserDialog();
			this.tabCntrlConnectionType.SuspendLayout();
			this.tabPageSqlLite.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabPageMicrosoftWindows.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel8.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel10.SuspendLayout();
			this.panel11.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtConfigName
			// 
			this.txtConfigName.Location = new System.Drawing.Point(0, 0);
			this.txtConfigName.Name = "txtConfigName";
			this.txtConfigName.Size = new System.Drawing.Size(100, 20);
			this.txtConfigName.TabIndex = 10;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(-1170, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(73, 13);
			this.label2.TabIndex = 67;
			this.label2.Text = "Configuration";
			// 
			// tabCntrlConnectionType
			// 
			this.tabCntrlConnectionType.Controls.Add(this.tabPageSqlLite);
			this.tabCntrlConnectionType.Controls.Add(this.tabPageMicrosoft);
			this.tabCntrlConnectionType.Controls.Add(this.tabPageMicrosoftWindows);
			this.tabCntrlConnectionType.Dock = System.Windows.Forms.DockStyle.Left;
			this.tabCntrlConnectionType.Location = new System.Drawing.Point(0, 0);
			this.tabCntrlConnectionType.Name = "tabCntrlConnectionType";
			this.tabCntrlConnectionType.SelectedIndex = 0;
			this.tabCntrlConnectionType.Size = new System.Drawing.Size(649, 296);
			this.tabCntrlConnectionType.TabIndex = 68;
			// 
			// tabPageSqlLite
			// 
			this.tabPageSqlLite.Controls.Add(this.label13);
			this.tabPageSqlLite.Controls.Add(this.cbSqlLiteOverwrite);
			this.tabPageSqlLite.Controls.Add(this.txtSqlLiteDatabaseNamePath);
			this.tabPageSqlLite.Controls.Add(this.cbCreateNewDbFile);
			this.tabPageSqlLite.Controls.Add(this.rtcFileDB);
			this.tabPageSqlLite.Controls.Add(this.lblDbFileSelected);
			this.tabPageSqlLite.Controls.Add(this.btnOpen);
			this.tabPageSqlLite.Controls.Add(this.btnSave);
			this.tabPageSqlLite.Controls.Add(this.btnCancel);
			this.tabPageSqlLite.Controls.Add(this.groupBox2);
			this.tabPageSqlLite.Location = new System.Drawing.Point(4, 22);
			this.tabPageSqlLite.Name = "tabPageSqlLite";
			this.tabPageSqlLite.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageSqlLite.Size = new System.Drawing.Size(641, 270);
			this.tabPageSqlLite.TabIndex = 1;
			this.tabPageSqlLite.Text = "SQLite";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(22, 49);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(570, 13);
			this.label13.TabIndex = 82;
			this.label13.Text = "Create a new SQLite db as a file under the specified folder that was created or s" +
    "elected for existing db.";
			this.label13.Visible = false;
			// 
			// cbSqlLiteOverwrite
			// 
			this.cbSqlLiteOverwrite.AutoSize = true;
			this.cbSqlLiteOverwrite.Location = new System.Drawing.Point(302, 170);
			this.cbSqlLiteOverwrite.Name = "cbSqlLiteOverwrite";
			this.cbSqlLiteOverwrite.Size = new System.Drawing.Size(309, 17);
			this.cbSqlLiteOverwrite.TabIndex = 81;
			this.cbSqlLiteOverwrite.Text = "Overwrite if file exists ( next check box must be selected as well )";
			this.cbSqlLiteOverwrite.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cbSqlLiteOverwrite.UseVisualStyleBackColor = true;
			// 
			// txtSqlLiteDatabaseNamePath
			// 
			this.txtSqlLiteDatabaseNamePath.Enabled = false;
			this.txtSqlLiteDatabaseNamePath.Location = new System.Drawing.Point(45, 203);
			this.txtSqlLiteDatabaseNamePath.Name = "txtSqlLiteDatabaseNamePath";
			this.txtSqlLiteDatabaseNamePath.Size = new System.Drawing.Size(547, 20);
			this.txtSqlLiteDatabaseNamePath.TabIndex = 80;
			this.txtSqlLiteDatabaseNamePath.Visible = false;
			// 
			// cbCreateNewDbFile
			// 
			this.cbCreateNewDbFile.AutoSize = true;
			this.cbCreateNewDbFile.Location = new System.Drawing.Point(6, 170);
			this.cbCreateNewDbFile.Name = "cbCreateNewDbFile";
			this.cbCreateNewDbFile.Size = new System.Drawing.Size(286, 17);
			this.cbCreateNewDbFile.TabIndex = 79;
			this.cbCreateNewDbFile.Text = "Create new file using file name specified by file selection";
			this.cbCreateNewDbFile.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.cbCreateNewDbFile.UseVisualStyleBackColor = true;
			// 
			// rtcFileDB
			// 
			this.rtcFileDB.BackColor = System.Drawing.Color.LightGray;
			this.rtcFileDB.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtcFileDB.ForeColor = System.Drawing.Color.Red;
			this.rtcFileDB.Location = new System.Drawing.Point(200, 225);
			this.rtcFileDB.Name = "rtcFileDB";
			this.rtcFileDB.Size = new System.Drawing.Size(190, 20);
			this.rtcFileDB.TabIndex = 78;
			this.rtcFileDB.Text = "";
			this.rtcFileDB.Visible = false;
			// 
			// lblDbFileSelected
			// 
			this.lblDbFileSelected.AutoSize = true;
			this.lblDbFileSelected.Location = new System.Drawing.Point(79, 230);
			this.lblDbFileSelected.Name = "lblDbFileSelected";
			this.lblDbFileSelected.Size = new System.Drawing.Size(115, 13);
			this.lblDbFileSelected.TabIndex = 77;
			this.lblDbFileSelected.Text = "pong_assistant.myd_b";
			this.lblDbFileSelected.Visible = false;
			// 
			// btnOpen
			// 
			this.btnOpen.Location = new System.Drawing.Point(198, 229);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(101, 25);
			this.btnOpen.TabIndex = 14;
			this.btnOpen.Text = "Open";
			this.ctxToolTip.SetToolTip(this.btnOpen, "Open existing database using values provided before accepting");
			this.btnOpen.UseVisualStyleBackColor = true;
			this.btnOpen.Visible = false;
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(197, 80);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(101, 25);
			this.btnSave.TabIndex = 6;
			this.btnSave.Text = "&Save";
			this.ctxToolTip.SetToolTip(this.btnSave, "Save current configuration after choosing the features");
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(428, 80);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(101, 25);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "&Cancel";
			this.ctxToolTip.SetToolTip(this.btnCancel, "Close this form without doing anything else");
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lblOrMachinePath);
			this.groupBox2.Controls.Add(this.txtOrMachinePath);
			this.groupBox2.Controls.Add(this.rbSqlLiteNewDb);
			this.groupBox2.Controls.Add(this.rbSqlLiteExisitingDb);
			this.groupBox2.Controls.Add(this.panel16);
			this.groupBox2.Location = new System.Drawing.Point(18, 6);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(599, 126);
			this.groupBox2.TabIndex = 28;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "DataBase Type";
			// 
			// lblOrMachinePath
			// 
			this.lblOrMachinePath.AutoSize = true;
			this.lblOrMachinePath.Location = new System.Drawing.Point(11, 69);
			this.lblOrMachinePath.Name = "lblOrMachinePath";
			this.lblOrMachinePath.Size = new System.Drawing.Size(144, 13);
			this.lblOrMachinePath.TabIndex = 18;
			this.lblOrMachinePath.Text = "Path to DB folder/data source";
			// 
			// txtOrMachinePath
			// 
			this.txtOrMachinePath.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.txtOrMachinePath.Location = new System.Drawing.Point(166, 66);
			this.txtOrMachinePath.Name = "txtOrMachinePath";
			this.txtOrMachinePath.ReadOnly = true;
			this.txtOrMachinePath.Size = new System.Drawing.Size(427, 20);
			this.txtOrMachinePath.TabIndex = 35;
			// 
			// rbSqlLiteNewDb
			// 
			this.rbSqlLiteNewDb.AutoSize = true;
			this.rbSqlLiteNewDb.BackColor = System.Drawing.Color.LightGray;
			this.rbSqlLiteNewDb.Checked = true;
			this.rbSqlLiteNewDb.Location = new System.Drawing.Point(8, 19);
			this.rbSqlLiteNewDb.Name = "rbSqlLiteNewDb";
			this.rbSqlLiteNewDb.Size = new System.Drawing.Size(87, 17);
			this.rbSqlLiteNewDb.TabIndex = 1;
			this.rbSqlLiteNewDb.TabStop = true;
			this.rbSqlLiteNewDb.Text = "SQLite new*";
			this.ctxToolTip.SetToolTip(this.rbSqlLiteNewDb, "Create a new pong asssistant down using an SQLite CE database, if one does not ye" +
        "t exist");
			this.rbSqlLiteNewDb.UseVisualStyleBackColor = false;
			this.rbSqlLiteNewDb.CheckedChanged += new System.EventHandler(this.rbSqlLiteNewDb_CheckedChanged);
			// 
			// rbSqlLiteExisitingDb
			// 
			this.rbSqlLiteExisitingDb.AutoSize = true;
			this.rbSqlLiteExisitingDb.BackColor = System.Drawing.Color.LightGray;
			this.rbSqlLiteExisitingDb.Location = new System.Drawing.Point(8, 42);
			this.rbSqlLiteExisitingDb.Name = "rbSqlLiteExisitingDb";
			this.rbSqlLiteExisitingDb.Size = new System.Drawing.Size(90, 17);
			this.rbSqlLiteExisitingDb.TabIndex = 5;
			this.rbSqlLiteExisitingDb.Text = "SQlite existing";
			this.ctxToolTip.SetToolTip(this.rbSqlLiteExisitingDb, "Open an existing SQLite database");
			this.rbSqlLiteExisitingDb.UseVisualStyleBackColor = false;
			this.rbSqlLiteExisitingDb.CheckedChanged += new System.EventHandler(this.rbSqlLiteExisitingDb_CheckedChanged);
			// 
			// panel16
			// 
			this.panel16.Location = new System.Drawing.Point(571, 95);
			this.panel16.Name = "panel16";
			this.panel16.Size = new System.Drawing.Size(21, 21);
			this.panel16.TabIndex = 32;
			// 
			// tabPageMicrosoft
			// 
			this.tabPageMicrosoft.Location = new System.Drawing.Point(4, 22);
			this.tabPageMicrosoft.Name = "tabPageMicrosoft";
			this.tabPageMicrosoft.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageMicrosoft.Size = new System.Drawing.Size(641, 270);
			this.tabPageMicrosoft.TabIndex = 2;
			this.tabPageMicrosoft.Text = "Microsoft";
			// 
			// tabPageMicrosoftWindows
			// 
			this.tabPageMicrosoftWindows.Controls.Add(this.groupBox3);
			this.tabPageMicrosoftWindows.Controls.Add(this.btnWsStartServerSvc);
			this.tabPageMicrosoftWindows.Location = new System.Drawing.Point(4, 22);
			this.tabPageMicrosoftWindows.Name = "tabPageMicrosoftWindows";
			this.tabPageMicrosoftWindows.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageMicrosoftWindows.Size = new System.Drawing.Size(641, 270);
			this.tabPageMicrosoftWindows.TabIndex = 3;
			this.tabPageMicrosoftWindows.Text = "Microsoft Windows";
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.rtbInstallWSServerMessages);
			this.groupBox3.Controls.Add(this.panel15);
			this.groupBox3.Controls.Add(this.panel1);
			this.groupBox3.Controls.Add(this.rtcMssqlWinBd);
			this.groupBox3.Controls.Add(this.panel3);
			this.groupBox3.Controls.Add(this.panel4);
			this.groupBox3.Location = new System.Drawing.Point(3, -2);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(636, 238);
			this.groupBox3.TabIndex = 36;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Workstation/Server Install";
			// 
			// rtbInstallWSServerMessages
			// 
			this.rtbInstallWSServerMessages.Location = new System.Drawing.Point(239, 179);
			this.rtbInstallWSServerMessages.Name = "rtbInstallWSServerMessages";
			this.rtbInstallWSServerMessages.Size = new System.Drawing.Size(386, 54);
			this.rtbInstallWSServerMessages.TabIndex = 63;
			this.rtbInstallWSServerMessages.Text = "";
			// 
			// panel15
			// 
			this.panel15.BackColor = System.Drawing.Color.LightGray;
			this.panel15.Location = new System.Drawing.Point(239, 124);
			this.panel15.Name = "panel15";
			this.panel15.Size = new System.Drawing.Size(386, 48);
			this.panel15.TabIndex = 45;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panel1.Controls.Add(this.panel5);
			this.panel1.ForeColor = System.Drawing.SystemColors.Control;
			this.panel1.Location = new System.Drawing.Point(239, 12);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(386, 109);
			this.panel1.TabIndex = 43;
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panel5.Controls.Add(this.label12);
			this.panel5.Controls.Add(this.txtWsDbName);
			this.panel5.Controls.Add(this.panel8);
			this.panel5.ForeColor = System.Drawing.SystemColors.Control;
			this.panel5.Location = new System.Drawing.Point(13, 19);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(360, 85);
			this.panel5.TabIndex = 40;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(5, 71);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(109, 13);
			this.label12.TabIndex = 48;
			this.label12.Text = "Database name (opt)";
			// 
			// txtWsDbName
			// 
			this.txtWsDbName.ForeColor = System.Drawing.Color.Black;
			this.txtWsDbName.Location = new System.Drawing.Point(140, 69);
			this.txtWsDbName.Name = "txtWsDbName";
			this.txtWsDbName.Size = new System.Drawing.Size(216, 20);
			this.txtWsDbName.TabIndex = 49;
			// 
			// panel8
			// 
			this.panel8.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panel8.Controls.Add(this.btnWsSrchBrowse);
			this.panel8.Controls.Add(this.txtWsServerPath);
			this.panel8.Controls.Add(this.label9);
			this.panel8.Controls.Add(this.txtWsServerProductCode);
			this.panel8.Controls.Add(this.label10);
			this.panel8.Controls.Add(this.rbWsSqlServer);
			this.panel8.Controls.Add(this.rbWsSqlServerExpress);
			this.panel8.ForeColor = System.Drawing.SystemColors.Control;
			this.panel8.Location = new System.Drawing.Point(-4, 4);
			this.panel8.Name = "panel8";
			this.panel8.Size = new System.Drawing.Size(359, 62);
			this.panel8.TabIndex = 38;
			this.panel8.Visible = false;
			// 
			// btnWsSrchBrowse
			// 
			this.btnWsSrchBrowse.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.btnWsSrchBrowse.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnWsSrchBrowse.Location = new System.Drawing.Point(304, 29);
			this.btnWsSrchBrowse.Name = "btnWsSrchBrowse";
			this.btnWsSrchBrowse.Size = new System.Drawing.Size(50, 20);
			this.btnWsSrchBrowse.TabIndex = 42;
			this.btnWsSrchBrowse.Text = "search";
			this.btnWsSrchBrowse.UseVisualStyleBackColor = false;
			// 
			// txtWsServerPath
			// 
			this.txtWsServerPath.ForeColor = System.Drawing.Color.Black;
			this.txtWsServerPath.Location = new System.Drawing.Point(108, 29);
			this.txtWsServerPath.Name = "txtWsServerPath";
			this.txtWsServerPath.Size = new System.Drawing.Size(194, 20);
			this.txtWsServerPath.TabIndex = 45;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(34, 31);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(57, 13);
			this.label9.TabIndex = 44;
			this.label9.Text = "File Path: ";
			// 
			// txtWsServerProductCode
			// 
			this.txtWsServerProductCode.ForeColor = System.Drawing.Color.Black;
			this.txtWsServerProductCode.Location = new System.Drawing.Point(107, 5);
			this.txtWsServerProductCode.Name = "txtWsServerProductCode";
			this.txtWsServerProductCode.Size = new System.Drawing.Size(246, 20);
			this.txtWsServerProductCode.TabIndex = 46;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(11, 7);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(85, 13);
			this.label10.TabIndex = 43;
			this.label10.Text = "Product Code: *";
			// 
			// rbWsSqlServer
			// 
			this.rbWsSqlServer.AutoSize = true;
			this.rbWsSqlServer.Location = new System.Drawing.Point(235, 13);
			this.rbWsSqlServer.Name = "rbWsSqlServer";
			this.rbWsSqlServer.Size = new System.Drawing.Size(118, 17);
			this.rbWsSqlServer.TabIndex = 40;
			this.rbWsSqlServer.Text = "MS-SQL Server 2012";
			this.rbWsSqlServer.UseVisualStyleBackColor = true;
			// 
			// rbWsSqlServerExpress
			// 
			this.rbWsSqlServerExpress.AutoSize = true;
			this.rbWsSqlServerExpress.Checked = true;
			this.rbWsSqlServerExpress.Location = new System.Drawing.Point(20, 67);
			this.rbWsSqlServerExpress.Name = "rbWsSqlServerExpress";
			this.rbWsSqlServerExpress.Size = new System.Drawing.Size(145, 17);
			this.rbWsSqlServerExpress.TabIndex = 41;
			this.rbWsSqlServerExpress.TabStop = true;
			this.rbWsSqlServerExpress.Text = "MS-SQL Server Compact 4";
			this.rbWsSqlServerExpress.UseVisualStyleBackColor = true;
			// 
			// rtcMssqlWinBd
			// 
			this.rtcMssqlWinBd.BackColor = System.Drawing.SystemColors.Control;
			this.rtcMssqlWinBd.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtcMssqlWinBd.Location = new System.Drawing.Point(240, 179);
			this.rtcMssqlWinBd.Name = "rtcMssqlWinBd";
			this.rtcMssqlWinBd.Size = new System.Drawing.Size(386, 54);
			this.rtcMssqlWinBd.TabIndex = 62;
			this.rtcMssqlWinBd.Text = "";
			// 
			// btnWsStartServerSvc
			// 
			this.btnWsStartServerSvc.Enabled = false;
			this.btnWsStartServerSvc.Location = new System.Drawing.Point(8, 243);
			this.btnWsStartServerSvc.Name = "btnWsStartServerSvc";
			this.btnWsStartServerSvc.Size = new System.Drawing.Size(625, 22);
			this.btnWsStartServerSvc.TabIndex = 44;
			this.btnWsStartServerSvc.Text = "Save New Database Configuration";
			this.btnWsStartServerSvc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnWsStartServerSvc.UseVisualStyleBackColor = true;
			this.btnWsStartServerSvc.Click += new System.EventHandler(this.btnWsStartServerSvc_Click);
			// 
			// panel3
			// 
			this.panel3.AutoScroll = true;
			this.panel3.BackColor = System.Drawing.Color.LightGray;
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel3.Controls.Add(this.panel10);
			this.panel3.Controls.Add(this.label8);
			this.panel3.Controls.Add(this.rtbMsSqlWindowsBidDb);
			this.panel3.Controls.Add(this.txtMssqlWinDbServerName);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel3.Location = new System.Drawing.Point(3, 16);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(240, 219);
			this.panel3.TabIndex = 64;
			// 
			// panel10
			// 
			this.panel10.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panel10.Controls.Add(this.panel11);
			this.panel10.ForeColor = System.Drawing.SystemColors.Control;
			this.panel10.Location = new System.Drawing.Point(-2, 7);
			this.panel10.Name = "panel10";
			this.panel10.Size = new System.Drawing.Size(230, 179);
			this.panel10.TabIndex = 54;
			// 
			// panel11
			// 
			this.panel11.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panel11.Controls.Add(this.cbWinDbName);
			this.panel11.Controls.Add(this.label3);
			this.panel11.Controls.Add(this.btnRefreshWinLocalServers);
			this.panel11.Controls.Add(this.lstLocalServers);
			this.panel11.ForeColor = System.Drawing.SystemColors.Control;
			this.panel11.Location = new System.Drawing.Point(10, 3);
			this.panel11.Name = "panel11";
			this.panel11.Size = new System.Drawing.Size(216, 170);
			this.panel11.TabIndex = 48;
			// 
			// cbWinDbName
			// 
			this.cbWinDbName.ForeColor = System.Drawing.Color.Black;
			this.cbWinDbName.FormattingEnabled = true;
			this.cbWinDbName.Location = new System.Drawing.Point(24, 35);
			this.cbWinDbName.Name = "cbWinDbName";
			this.cbWinDbName.Size = new System.Drawing.Size(178, 21);
			this.cbWinDbName.TabIndex = 53;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(21, 18);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(109, 13);
			this.label3.TabIndex = 51;
			this.label3.Text = "Windows Local Server";
			// 
			// btnRefreshWinLocalServers
			// 
			this.btnRefreshWinLocalServers.BackColor = System.Drawing.SystemColors.Control;
			this.btnRefreshWinLocalServers.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnRefreshWinLocalServers.Location = new System.Drawing.Point(23, 73);
			this.btnRefreshWinLocalServers.Name = "btnRefreshWinLocalServers";
			this.btnRefreshWinLocalServers.Size = new System.Drawing.Size(177, 25);
			this.btnRefreshWinLocalServers.TabIndex = 54;
			this.btnRefreshWinLocalServers.Text = "Refresh Local Servers";
			this.btnRefreshWinLocalServers.UseVisualStyleBackColor = false;
			this.btnRefreshWinLocalServers.Click += new System.EventHandler(this.btnRefreshWinLocalServers_Click);
			// 
			// lstLocalServers
			// 
			this.lstLocalServers.ForeColor = System.Drawing.Color.Black;
			this.lstLocalServers.FormattingEnabled = true;
			this.lstLocalServers.Location = new System.Drawing.Point(24, 104);
			this.lstLocalServers.Name = "lstLocalServers";
			this.lstLocalServers.Size = new System.Drawing.Size(178, 56);
			this.lstLocalServers.TabIndex = 55;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(24, 194);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(191, 13);
			this.label8.TabIndex = 23;
			this.label8.Text = "Computer Name/Host IP Address *";
			// 
			// rtbMsSqlWindowsBidDb
			// 
			this.rtbMsSqlWindowsBidDb.BackColor = System.Drawing.Color.LightGray;
			this.rtbMsSqlWindowsBidDb.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbMsSqlWindowsBidDb.ForeColor = System.Drawing.Color.LightGray;
			this.rtbMsSqlWindowsBidDb.Location = new System.Drawing.Point(19, 156);
			this.rtbMsSqlWindowsBidDb.Name = "rtbMsSqlWindowsBidDb";
			this.rtbMsSqlWindowsBidDb.Size = new System.Drawing.Size(198, 14);
			this.rtbMsSqlWindowsBidDb.TabIndex = 65;
			this.rtbMsSqlWindowsBidDb.Text = "";
			// 
			// txtMssqlWinDbServerName
			// 
			this.txtMssqlWinDbServerName.Location = new System.Drawing.Point(23, 210);
			this.txtMssqlWinDbServerName.Name = "txtMssqlWinDbServerName";
			this.txtMssqlWinDbServerName.Size = new System.Drawing.Size(178, 20);
			this.txtMssqlWinDbServerName.TabIndex = 64;
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panel4.Controls.Add(this.groupBox4);
			this.panel4.Controls.Add(this.panel12);
			this.panel4.Controls.Add(this.panel13);
			this.panel4.Controls.Add(this.panel14);
			this.panel4.ForeColor = System.Drawing.SystemColors.Control;
			this.panel4.Location = new System.Drawing.Point(239, 123);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(386, 96);
			this.panel4.TabIndex = 53;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.txtMssqlWinServerInst);
			this.groupBox4.Controls.Add(this.label7);
			this.groupBox4.Controls.Add(this.txtMssqlWinServerPort);
			this.groupBox4.Controls.Add(this.label6);
			this.groupBox4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.groupBox4.Location = new System.Drawing.Point(172, 0);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(222, 85);
			this.groupBox4.TabIndex = 144;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Microsoft Windows*";
			// 
			// txtMssqlWinServerInst
			// 
			this.txtMssqlWinServerInst.ForeColor = System.Drawing.Color.Black;
			this.txtMssqlWinServerInst.Location = new System.Drawing.Point(85, 64);
			this.txtMssqlWinServerInst.Name = "txtMssqlWinServerInst";
			this.txtMssqlWinServerInst.Size = new System.Drawing.Size(127, 20);
			this.txtMssqlWinServerInst.TabIndex = 141;
			this.txtMssqlWinServerInst.Text = "SQLEXPRESS";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(11, 67);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(68, 13);
			this.label7.TabIndex = 139;
			this.label7.Text = "Instance ID*:";
			// 
			// txtMssqlWinServerPort
			// 
			this.txtMssqlWinServerPort.ForeColor = System.Drawing.Color.Black;
			this.txtMssqlWinServerPort.Location = new System.Drawing.Point(85, 43);
			this.txtMssqlWinServerPort.Name = "txtMssqlWinServerPort";
			this.txtMssqlWinServerPort.Size = new System.Drawing.Size(126, 20);
			this.txtMssqlWinServerPort.TabIndex = 140;
			this.txtMssqlWinServerPort.Text = "1401";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(38, 45);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(41, 13);
			this.label6.TabIndex = 145;
			this.label6.Text = "Port*: ";
			// 
			// panel12
			// 
			this.panel12.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panel12.ForeColor = System.Drawing.SystemColors.Control;
			this.panel12.Location = new System.Drawing.Point(10, 76);
			this.panel12.Name = "panel12";
			this.panel12.Size = new System.Drawing.Size(357, 5);
			this.panel12.TabIndex = 57;
			// 
			// panel13
			// 
			this.panel13.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panel13.ForeColor = System.Drawing.SystemColors.Control;
			this.panel13.Location = new System.Drawing.Point(10, 84);
			this.panel13.Name = "panel13";
			this.panel13.Size = new System.Drawing.Size(357, 5);
			this.panel13.TabIndex = 58;
			// 
			// panel14
			// 
			this.panel14.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panel14.ForeColor = System.Drawing.SystemColors.Control;
			this.panel14.Location = new System.Drawing.Point(10, 89);
			this.panel14.Name = "panel14";
			this.panel14.Size = new System.Drawing.Size(357, 5);
			this.panel14.TabIndex = 59;
			// 
			// SqliteAddDbForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(649, 296);
			this.ControlBox = false;
			this.Controls.Add(this.tabCntrlConnectionType);
			this.Controls.Add(this.label2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SqliteAddDbForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "New Database Connection";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.AddDbConnectionForm_Load);
			this.tabCntrlConnectionType.ResumeLayout(false);
			this.tabPageSqlLite.ResumeLayout(false);
			this.tabPageSqlLite.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.tabPageMicrosoftWindows.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel8.ResumeLayout(false);
			this.panel8.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel10.ResumeLayout(false);
			this.panel11.ResumeLayout(false);
			this.panel11.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Called from the constructor: selects the Compact option on the Windows tab and sets
		/// dbType, which either SQLite radio handler later overwrites.
		/// </summary>
		private void initWindowsLocalServers()
		{
			dbType = "Sqlite.Sqlconnection";
			rbWsSqlServerExpress.Checked = true;
			rbWsSqlServer.Checked = false;
		}

		private void AddDbConnectionForm_Load(object sender, EventArgs e)
		{

		}
	}
}
