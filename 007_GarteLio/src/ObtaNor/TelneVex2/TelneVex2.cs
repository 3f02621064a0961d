/*
 * Holds the data for a job's digital sign-off as bindable Prism objects: the job's layouts, read
 * from the database and the job folder, plus the account, credentials and service addresses.
 * DigitalSignoffModel builds one DigitalSignoffLayout per job item in its constructor. Each layout
 * gets a callback that recomputes which layouts may still be selected and whether submitting is
 * possible. The model is serialized with System.Text.Json as the sign-off package. Properties
 * marked JsonIgnore stay local, and only layouts that are both selected and selectable go out,
 * under the name layouts. SignOffResponse holds the service's reply.
 */
using Prism.Mvvm;
using GarteLio.GallevanDatabase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Text.Json.Serialization;

namespace ObtaNor.TelneVex2 {
    /// <summary>
    /// One layout of the job. When serialized, only its identifiers, description, GLB file name,
    /// picture file names and slab list are written; the UI state and the local folder path are
    /// ignored.
    /// </summary>
    public class DigitalSignoffLayout : BindableBase {
        private Guid _layoutGuid;

        private int _layoutId;
        private string _layoutDescription;
        private string _diskRoot;
        private string _glbFile;
        /// <summary>
        /// Both picture lists stay null when the layout folder does not exist at load time.
        /// </summary>
        private List<string> _pictures2D;
        private List<string> _pictures3D;
        /// <summary>
        /// Layouts start selected and selectable, so every loaded layout is part of the package
        /// until the user deselects it.
        /// </summary>
        private bool _selected = true;
        private bool _canBeSelected = true;
        private bool _current = false;
        private string _status;
        /// <summary>
        /// Internal, so System.Text.Json does not serialize these callbacks. The model sets
        /// SelectionChangedAction when it loads the layout.
        /// </summary>
        private Action _selectionChangedAction;
        private Action _stateChangedAction;
        /// <summary>
        /// Each entry maps the keys InventoryID and Location to one slab placed on the layout.
        /// </summary>
        private List<Dictionary<string, string>> _slabs;

        internal Action SelectionChangedAction {
            get => _selectionChangedAction;
            set => _selectionChangedAction = value;
        }
        internal Action StateChangedAction {
            get => _stateChangedAction;
            set => _stateChangedAction = value;
        }

        public List<Dictionary<string, string>> Slabs {
            get => _slabs;
            set { _slabs = value; RaisePropertyChanged(); }
        }

        public Guid layoutGuid {
            get => _layoutGuid;
            set { _layoutGuid = value; RaisePropertyChanged(); }
        }
        public int layoutId {
            get => _layoutId;
            set { _layoutId = value; RaisePropertyChanged(); }
        }
        public string layoutDescription {
            get => _layoutDescription;
            set { _layoutDescription = value; RaisePropertyChanged(); }
        }
        /// <summary>
        /// Local folder of the layout; it is used to find the files and is never sent.
        /// </summary>
        [JsonIgnore]
        public string DiskRoot {
            get => _diskRoot;
            set {
                _diskRoot = value;
                RaisePropertyChanged();
            }
        }
        public string glbFile {
            get => _glbFile;
            set {
                _glbFile = value;
                RaisePropertyChanged();
            }
        }
        public List<string> pictures2D {
            get => _pictures2D;
            set { _pictures2D = value; RaisePropertyChanged(); }
        }
        public List<string> pictures3D {
            get => _pictures3D;
            set { _pictures3D = value; RaisePropertyChanged(); }
        }
        [JsonIgnore]
        public bool Selected {
            get => _selected;
            // Raises the change and then calls the model's callback on every assignment, even when
            // the value is unchanged.
            set { _selected = value; RaisePropertyChanged(); SelectionChangedAction?.Invoke(); }
        }
        [JsonIgnore]
        public bool CanBeSelected {
            get => _canBeSelected;
            set { _canBeSelected = value; RaisePropertyChanged(); }
        }
        [JsonIgnore]
        public bool Current {
            get => _current;
            set { _current = value; RaisePropertyChanged(); }
        }
        [JsonIgnore]
        public string Status {
            get => _status;
            set {
                _status = value;
                RaisePropertyChanged();
            }
        }

        public DigitalSignoffLayout() { }
    }

    public class DigitalSignoffModel : BindableBase {
        private readonly GallevanDBDataContext database;

        /// <summary>
        /// The database gives the sign-off service address (its DigitalSignoff setting), the
        /// saved company ID and the job's layouts; without one the model starts empty.
        /// </summary>
        public DigitalSignoffModel(GallevanDBDataContext database, Guid jobID) {
            this.database = database;
            jobGuid = jobID;
            // With a null database, no settings or layouts are read, so the model has no layouts
            // and no company ID.
            if (database != null) {
                ServerUrl = database.DigitalSignoff;
                companyID = database.GetSetting(CompanyIDSetting);
                // Jobs.Find may return null; LoadLayouts then returns at once and leaves the job
                // fields empty.
                LoadLayouts(database.Jobs.Find(jobID), database.JobDirectory);
            }
            // Runs after loading so each loaded layout's CanBeSelected reflects the current limit.
            UpdateSubmissionState();
            // The handler is attached after the initial load, so the adds made by LoadLayouts
            // raise no notifications here. Later adds and clears refresh the serialized layout
            // list and the submit state.
            layouts.CollectionChanged += (s, e) => {
                RaisePropertyChanged(nameof(SelectedLayoutsForSerialization));
                RaisePropertyChanged(nameof(IsSubmitEnabled));
            };
        }

        #region Validation / Persistence

        /// <summary>
        /// Starts false and is reset to false whenever the company ID or the password changes.
        /// </summary>
        private bool _credentialsValidated;

        [JsonIgnore]
        public bool CredentialsValidated {
            get => _credentialsValidated;
            set {
                if (_credentialsValidated != value) {
                    _credentialsValidated = value;
                    RaisePropertyChanged();
                    RaisePropertyChanged(nameof(IsSubmitEnabled));
                }
            }
        }
        [JsonIgnore]
        public bool HasCredentials => !string.IsNullOrWhiteSpace(companyID) && !string.IsNullOrWhiteSpace(Password);

        private const string CompanyIDSetting = "DigitalSignoffCompanyID";

        /// <summary>
        /// A company ID with a password counts as validated; the company ID is kept in the
        /// database's settings for the next sign-off (the password is not stored).
        /// </summary>
        public void SaveCredentialsIfValid() {
            // Only the presence of both values is checked here; nothing is sent to the service.
            if (!HasCredentials)
                return;
            // With no database, the credentials still count as validated, but the company ID is
            // not persisted.
            database?.SetSetting(CompanyIDSetting, companyID);
            CredentialsValidated = true;
        }

        /// <summary>
        /// A sign-off needs validated credentials and at least one layout to send.
        /// </summary>
        [JsonIgnore]
        public bool IsSubmitEnabled => CredentialsValidated && SelectedLayoutsForSerialization.Any();

        /// <summary>
        /// Restores the three links shown to the user. ServerUrl is not touched; it comes only from
        /// the database.
        /// </summary>
        public void ResetUrlsToDefaults() {
            PricingURL = "https://app.signoff.example/public/v2/map_nest/";
            ProjectsURL = "https://app.signoff.example/public/v2/jobs/";
            signUpURL = "https://app.signoff.example/mapnest_new_1.aspx";
        }

        #endregion

        #region Account / URLs / Limits

        private string _accountType;
        private string _accountPlan;
        private DateTime? _accountDateCreated;
        private DateTime? _accountPlanExpiration;
        private string _accountMessage;
        private int _pendingProjects;
        private int _approvedProjects;
        private int _totalProjects;
        private int _allowedProjects;
        private string _pricingURL;
        private string _projectsURL;
        private string _signUpURL;
        private string _companyID;
        private string _password;
        [JsonIgnore]
        public string AccountType {
            get => _accountType;
            set { _accountType = value; RaisePropertyChanged(); }
        }
        [JsonIgnore]
        public string AccountPlan {
            get => _accountPlan;
            set { _accountPlan = value; RaisePropertyChanged(); }
        }
        [JsonIgnore]
        public DateTime? AccountDateCreated {
            get => _accountDateCreated;
            set { _accountDateCreated = value; RaisePropertyChanged(); }
        }
        [JsonIgnore]
        public DateTime? AccountPlanExpiration {
            get => _accountPlanExpiration;
            set { _accountPlanExpiration = value; RaisePropertyChanged(); }
        }
        [JsonIgnore]
        public string AccountMessage {
            get => _accountMessage;
            set { _accountMessage = value; RaisePropertyChanged(); }
        }
        [JsonIgnore]
        public int PendingProjects {
            get => _pendingProjects;
            // The project counters notify SelectionLimitReached, although that property is
            // computed from the layout count and AllowedProjects alone.
            set { _pendingProjects = value; RaisePropertyChanged(); RaisePropertyChanged(nameof(SelectionLimitReached)); }
        }
        [JsonIgnore]
        public int ApprovedProjects {
            get => _approvedProjects;
            set { _approvedProjects = value; RaisePropertyChanged(); RaisePropertyChanged(nameof(SelectionLimitReached)); }
        }
        [JsonIgnore]
        public int TotalProjects {
            get => _totalProjects;
            set { _totalProjects = value; RaisePropertyChanged(); RaisePropertyChanged(nameof(SelectionLimitReached)); }
        }
        [JsonIgnore]
        public int AllowedProjects {
            get => _allowedProjects;
            set { _allowedProjects = value; RaisePropertyChanged(); RaisePropertyChanged(nameof(SelectionLimitReached)); }
        }
        [JsonIgnore]
        public string PricingURL {
            get => _pricingURL;
            set { _pricingURL = value; RaisePropertyChanged(); }
        }
        [JsonIgnore]
        public string ProjectsURL {
            get => _projectsURL;
            set { _projectsURL = value; RaisePropertyChanged(); }
        }
        [JsonIgnore]
        public string signUpURL {
            get => _signUpURL;
            set { _signUpURL = value; RaisePropertyChanged(); }
        }
        /// <summary>
        /// Base address of the sign-off service; the package is posted to {ServerUrl}/signoff.
        /// </summary>
        [JsonIgnore]
        public string ServerUrl { get; set; }
        /// <summary>
        /// Serialized with the package. A real change clears the validation, which in turn
        /// refreshes IsSubmitEnabled.
        /// </summary>
        public string companyID {
            get => _companyID;
            set {
                if (_companyID != value) {
                    _companyID = value;
                    RaisePropertyChanged();
                    CredentialsValidated = false;
                }
            }
        }
        /// <summary>
        /// Kept out of the serialized package and never written to the settings.
        /// </summary>
        [JsonIgnore]
        public string Password {
            get => _password;
            set {
                if (_password != value) {
                    _password = value;
                    RaisePropertyChanged();
                    CredentialsValidated = false;
                }
            }
        }
        /// <summary>
        /// These three fields carry no change notification and are serialized as they are.
        /// </summary>
        public string email { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }

        #endregion

        #region Job Data & Layouts

        private Guid _jobGuid;
        public Guid jobGuid {
            get => _jobGuid;
            set { _jobGuid = value; RaisePropertyChanged(); }
        }
        public string jobId { get; set; }
        public string jobDescription { get; set; }

        /// <summary>
        /// Holds all the job's layouts; the serialized view filters them.
        /// </summary>
        private ObservableCollection<DigitalSignoffLayout> _layouts = new ObservableCollection<DigitalSignoffLayout>();
        [JsonIgnore]
        public ObservableCollection<DigitalSignoffLayout> layouts {
            get => _layouts;
            set {
                _layouts = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Replaces the full collection under the JSON name layouts, so the package lists only the
        /// chosen layouts.
        /// </summary>
        [JsonPropertyName("layouts")]
        public IEnumerable<DigitalSignoffLayout> SelectedLayoutsForSerialization {
            get {
                // A deferred query, evaluated again on each read. A layout needs both flags set to
                // be included.
                return layouts.Where(l => l.Selected && l.CanBeSelected);
            }
            set {
                // Used when the package is read back: the existing layouts are cleared, then the
                // given ones are added one by one, and each add raises CollectionChanged.
                layouts.Clear();
                foreach (var l in value) {
                    layouts.Add(l);
                }
            }
        }

        #endregion

        #region Helpers

        private bool LayoutExists(string layoutName) {
            // A null name counts as already present.
            if (layoutName == null) return true;
            // The match on description ignores case, so "Kitchen" matches "KITCHEN".
            return layouts.Any(l => string.Equals(l.layoutDescription, layoutName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A job's layout folder holds the layout's GLB model, its 2D overview
        /// (output2d_{id}.png) and the slab pictures (*2d.png, *3d.png).
        /// </summary>
        internal void LoadLayouts(Job job, string jobDirectory) {
            // The jobDirectory argument is only combined when a job exists.
            if (job == null) return;
            jobId = job.ID;
            jobDescription = job.Description;
            // Layouts are added in the job items' Ordinal order, which sets the order in the
            // package.
            foreach (JobItem item in job.JobItems.OrderBy(i => i.Ordinal)) {
                // For example, jobDirectory D:\Jobs and job J42 give D:\Jobs\J42\{JobItemID}.
                string root = System.IO.Path.Combine(jobDirectory, job.ID, item.JobItemID.ToString());
                var layout = new DigitalSignoffLayout {
                    layoutGuid = item.JobItemID,
                    layoutId = item.BarcodeID,
                    layoutDescription = item.Description,
                    DiskRoot = root,
                    Slabs = item.Slabs.Select(s => new Dictionary<string, string> { ["InventoryID"] = s.Slab?.InventoryID, ["Location"] = s.Location }).ToList()
                };
                // Without the folder, glbFile and the picture lists remain null.
                if (System.IO.Directory.Exists(root)) {
                    // Only the first GLB file found is taken, by file name alone; the result is
                    // null if there is none.
                    layout.glbFile = System.IO.Directory.GetFiles(root, "*.glb").Select(System.IO.Path.GetFileName).FirstOrDefault();
                    // The 2D overview is excluded by its prefix. For example, output2d_7.png is
                    // dropped and slabA_2d.png is kept.
                    layout.pictures2D = System.IO.Directory.GetFiles(root, "*2d.png").Select(System.IO.Path.GetFileName).Where(f => !f.StartsWith("output2d_")).ToList();
                    layout.pictures3D = System.IO.Directory.GetFiles(root, "*3d.png").Select(System.IO.Path.GetFileName).ToList();
                }
                // Links each layout's selection changes back to the model's counters and submit
                // state.
                layout.SelectionChangedAction = UpdateSelectionCounters;
                layouts.Add(layout);
            }
        }

        /// <summary>
        /// A changed selection changes what can be sent.
        /// </summary>
        private void UpdateSelectionCounters() {
            RaisePropertyChanged(nameof(SelectedLayoutsForSerialization));
            UpdateSubmissionState();
        }

        #endregion

        #region Selection State

        /// <summary>
        /// Compares the number of all loaded layouts, not only the selected ones, with the
        /// allowance. While AllowedProjects is 0 the limit counts as reached for any count,
        /// including an empty list.
        /// </summary>
        [JsonIgnore]
        public bool SelectionLimitReached => layouts.Count >= AllowedProjects;

        /// <summary>
        /// Once the plan allowance is reached, layouts that are not selected cannot be selected.
        /// </summary>
        private void UpdateSubmissionState() {
            // A selected layout always stays selectable. Example: with 5 layouts and
            // AllowedProjects 3, a layout the user deselects gets CanBeSelected false and leaves
            // the package.
            foreach (var layout in layouts)
                layout.CanBeSelected = layout.Selected || !SelectionLimitReached;
            RaisePropertyChanged(nameof(IsSubmitEnabled));
        }

        #endregion
    }

    /// <summary>
    /// The reply of the sign-off service, holding a message, a numeric status and a URL.
    /// </summary>
    public class SignOffResponse : BindableBase {
        private string _message;
        private int _status;
        private string _url;

        public string message {
            get => _message;
            set { _message = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// The property names are lowercase, as in the JSON keys they are read from, because
        /// System.Text.Json matches names case-sensitively unless its options say otherwise.
        /// </summary>
        public int status {
            get => _status;
            set { _status = value; RaisePropertyChanged(); }
        }

        public string url {
            get => _url;
            set { _url = value; RaisePropertyChanged(); }
        }
    }
}
