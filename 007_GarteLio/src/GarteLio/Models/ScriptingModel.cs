/*
 * Holds the editable script texts for several named targets, grouped into folders, and writes
 * changed ones to storage. SetDatabase fills Modules with one folder of four ScriptTarget entries,
 * each carrying a storage key and a built-in default script; until then Modules is null. The
 * editor binds to SelectedScript and Text, and setting Text both replaces the selected target's
 * script and flags it changed. GetScript looks a script up by storage key across all folders. Save
 * walks every target, asks before writing each flagged one, and clears its flag after the write.
 */
using Prism.Mvvm;
using ServiceContracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace GarteLio.Models
{
    /// <summary>
    /// One editable script slot: fixed identity and default text from the constructor, plus the
    /// current Script and a ScriptChanged flag that callers keep in step. Setters go through
    /// SetProperty, so a bound view is notified only when a value actually differs.
    /// </summary>
    public class ScriptTarget : BindableBase
    {
        private string _default;
        private string _desc;
        /// <summary>
        /// Every target built in SetDatabase passes an empty string here.
        /// </summary>
        private string _predefined;
        /// <summary>
        /// The constructor does not set this, so it starts null rather than holding the Default
        /// text.
        /// </summary>
        private string _script;
        /// <summary>
        /// Key under which GetScript finds the script and Save writes it; the ScriptingModel ID
        /// constants supply it.
        /// </summary>
        private string _storageID;
        private string _targetName;
        /// <summary>
        /// Assigning Script does not set this; ScriptingModel.Text sets it, and Save clears it
        /// after writing.
        /// </summary>
        private bool _scriptChanged;

        /// <summary>
        /// Argument order matters: the third value is the storage key and the last is the default
        /// script, both plain strings, so swapping them compiles without complaint.
        /// </summary>
        public ScriptTarget(string target, string description, string storageID, string predefined, string defaultScript)
        {
            // These assignments go through the private setters and raise PropertyChanged, though
            // no listener can be attached yet.
            Name = target;
            Description = description;
            StorageID = storageID;
            Predefined = predefined;
            Default = defaultScript;
        }

        #region Properties
        /// <summary>
        /// Display name; like the next four properties it has a private setter, so only the
        /// constructor assigns it.
        /// </summary>
        public string Name { get => _targetName; private set => SetProperty(ref _targetName, value); }
        /// <summary>
        /// Set once; GetScript and Save rely on it to tell targets apart, and with a duplicate key
        /// GetScript returns only the first match.
        /// </summary>
        public string StorageID { get => _storageID; private set => SetProperty(ref _storageID, value); }
        public string Description { get => _desc; private set => SetProperty(ref _desc, value); }
        public string Predefined { get => _predefined; private set => SetProperty(ref _predefined, value); }
        /// <summary>
        /// Holds the built-in script given at construction, kept apart from the editable Script.
        /// </summary>
        public string Default { get => _default; private set => SetProperty(ref _default, value); }
        /// <summary>
        /// Public setter: writing here directly does not set ScriptChanged, so Save skips the
        /// change unless the flag is set as well.
        /// </summary>
        public string Script { get => _script; set => SetProperty(ref _script, value); }
        /// <summary>
        /// Save tests this with == true and writes only targets where it is set.
        /// </summary>
        public bool ScriptChanged { get => _scriptChanged; set => SetProperty(ref _scriptChanged, value); }
        #endregion Properties
    }

    /// <summary>
    /// Plain container grouping targets under a display name; it does not derive from BindableBase,
    /// so renaming it or replacing its list raises no change notification.
    /// </summary>
    public class ScriptFolder
    {
        /// <summary>
        /// Starts as an empty list so a collection initializer such as ScriptTargets = { ... } in
        /// SetDatabase can add to it; replacing it with null would make the SelectMany lookups in
        /// ScriptingModel throw.
        /// </summary>
        private List<ScriptTarget> _scriptTargets = new List<ScriptTarget>();
        private string _name;

        /// <summary>
        /// Only the name is set; targets are added afterwards through ScriptTargets.
        /// </summary>
        public ScriptFolder(string name)
        {
            Name = name;
        }

        #region Properties
        public string Name { get => _name; set => _name = value; }
        public List<ScriptTarget> ScriptTargets { get => _scriptTargets; set => _scriptTargets = value; }
        #endregion Properties
    }

    /// <summary>
    /// View model for the script editor; it owns the folder list and the selection, and it sends
    /// changed scripts to storage through QueryData.
    /// </summary>
    public class ScriptingModel : BindableBase
    {
        /// <summary>
        /// Null until SetDatabase runs with a non-null database; GetScript, Save and AllTargets all
        /// dereference it.
        /// </summary>
        private List<ScriptFolder> _modules;
        /// <summary>
        /// Source for Text; while this is null, Text reads as null and ignores writes.
        /// </summary>
        private ScriptTarget _selectedScript;
        private ICommand _resetScript;

        /// <summary>
        /// Storage keys for the four built-in targets; the same strings are passed to GetScript to
        /// read a script back, and Save uses them as the key when writing.
        /// </summary>
        public const string SlabMakerInitializerID = "SlabMakerInitializer";
        public const string SlabMakerValidationID = "SlabMakerValidation";
        public const string SlabManagerOverlayID = "SlabManagerOverlay";
        public const string SlabManagerImageExportLabelID = "SlabManagerImageExportLabel";

        /// <summary>
        /// Leaves Modules null, so SetDatabase must be called before GetScript or Save.
        /// </summary>
        public ScriptingModel()
        { }

        /// <summary>
        /// A call with no arguments picks the parameterless constructor instead, since C# prefers
        /// the overload that needs no default values; this one runs only when a database argument,
        /// possibly null, is passed.
        /// </summary>
        public ScriptingModel(GallevanDBDataContext database = null)
        {
            // Delegates to SetDatabase, so a null database here leaves Modules null, just as the
            // parameterless constructor does.
            SetDatabase(database);
        }

        #region Properties
        /// <summary>
        /// Replacing the list raises one change notification for the whole tree; edits inside a
        /// folder's list raise none.
        /// </summary>
        public List<ScriptFolder> Modules { get => _modules; set => SetProperty(ref _modules, value); }
        /// <summary>
        /// Only SelectedScript is announced on change; Text is derived from it but gets no
        /// notification of its own.
        /// </summary>
        public ScriptTarget SelectedScript { get => _selectedScript; set => SetProperty(ref _selectedScript, value); }

        /// <summary>
        /// Constant true; no script content is checked here.
        /// </summary>
        public bool ScriptValid => true;
        #endregion Properties

        /// <summary>
        /// Plain get and set without SetProperty, so the command must be assigned before a view
        /// binds to it for the view to pick it up.
        /// </summary>
        public ICommand ResetScriptToDefault
        {
            get => _resetScript;
            set => _resetScript = value;
        }


        #region Methods
        #region Public
        /// <summary>
        /// Gets a script by its ID
        /// </summary>
        /// <param name="ID">THe ID of the target for the script</param>
        /// <returns>The script. Empty string if no script is found.</returns>
        public string GetScript(string ID)
        {
            // NOTE: This gets the FIRST matching ID, so overlapping scripts could be an issue.
            ScriptTarget selectedTarget = Modules.SelectMany(folder => folder.ScriptTargets).FirstOrDefault(scriptTarget => scriptTarget.StorageID == ID);
            // Matches by ordinal, case-sensitive string equality and takes the first hit in folder
            // order, then list order. A match whose Script was never assigned yields null; only a
            // missing key yields the empty string, so callers should handle both.
            return (selectedTarget == null) ? "" : selectedTarget.Script;
        }

        /// <summary>
        /// Save the script changes to the database.
        /// </summary>
        public void Save()
        {
            // Flattens all folders in order and handles each flagged target in turn, so earlier
            // ones are written before the user is asked about later ones.
            foreach (ScriptTarget scriptTarget in Modules.SelectMany(folders => folders.ScriptTargets))
            {
                // Unflagged targets are skipped without a prompt, so a session with no edits
                // writes nothing and shows no dialog.
                if (scriptTarget.ScriptChanged == true)
                {
                    // Answering No stops the whole loop: targets already written stay written, and
                    // later flagged ones keep their flag without being asked about. Example: with
                    // targets A, B and C where B and C are flagged, Yes for B then No for C saves
                    // only B and leaves C flagged.
                    if (MessageBox.Show($"Module '{scriptTarget.StorageID}' has unsaved changes. Do you want to save before proceeding ?", "Missing Save", MessageBoxButton.YesNo) == MessageBoxResult.No)
                        return;
                    else
                    {
                            // Writes the current Script under the target's StorageID through
                            // QueryData.
                            QueryData.CustomVariablesInsertUpdateData(scriptTarget.StorageID, scriptTarget.Script);
                        // Cleared only after the write call returns, so if that call throws the
                        // flag stays set and the next Save prompts again.
                        scriptTarget.ScriptChanged = false;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds Modules from scratch on every non-null call, replacing the targets and with
        /// them any Script edits and flags they held; a null database leaves Modules as it was.
        /// </summary>
        public void SetDatabase(GallevanDBDataContext database)
        {
            if (database != null)
            {
                // The lambda is wrapped in an Action and invoked at once, so it runs synchronously
                // on the calling thread before SetDatabase returns.
                new Action(() =>
                {
                    // Assigned in one step after the full list is built, so bindings see a
                    // complete tree.
                    Modules = new List<ScriptFolder>
                    {

                        new ScriptFolder("Slab Maker")
                        {
                            // A collection initializer that adds to the list ScriptFolder already
                            // created, and this order sets the lookup order for GetScript. Each
                            // target gets an empty Predefined value and a verbatim default script
                            // in which doubled quotes stand for single quotes. The overlay default
                            // splices in PackageResource.slab_manager_overlay_label by string
                            // concatenation when this runs, so that label text becomes part of the
                            // stored default.
                            ScriptTargets =
                            {
#region SlabMakerInitializer
                                new ScriptTarget("Slab Maker Initializer",
                                    "Load new startup program, ready image, and trigger delay.",
                                    ScriptingModel.SlabMakerInitializerID,
                                    "",
                                    @"public override void Initialize()
{
    SetInputDeviceByID(""Style30Program"");          // Defines a Device_ID to be called later, and the device referenced to it.

    SetVariablePairs(""Style30Program"",
        new string[]
            {
                ""Program_ProgramControl.CurrentProgram:INT"",
                ""Program Training.Program.position.Z:INT"",
            },
        new string[]
            {
                ""23"",                                 // Program # to load                         --> Program_ProgramControl.CurrentProgram
                ""1965"",                               // Distance between gun and part for startup --> Program Training.Program.position.Z
            }
        );

    SetInputDeviceByID(""Style30ManualInvoke"");    // Invokes the device IDed as ""Style30ManualInvoke"" to trigger a ready image capture.

    SetInputDeviceByID(""ArgStudTraining"");        // Defines a Device_ID to be called later, and the device referenced to it.

    SetVariablePairs(""ArgStudTraining"",
        new string[]
            {
                ""ArgStudTraining_StudControl2.WeldImageDelayTime:INT""
            },
        new string[]
            {
                ""0""                                   // Milliseconds to wait before triggering the optical diagnostic --> ArgStudTraining_StudControl2.WeldImageDelayTime
            }
        );

    SetInputDeviceByID(""ArgStudManualInvoke"");    // Invokes the device IDed as ""ArgStudManualInvoke"" as a sacrificial weld to prime the welder (NOTE: REQUIRED)
}
"
                                ),
#endregion

#region SlabMakerValidation
                                new ScriptTarget("Slab Maker Validation",
                                "The script required to perform the welding task.",
                                ScriptingModel.SlabMakerValidationID,
                                "",
@"internal static string QueryForFirstPart = ""select * from dbo.QueryForFirstPart('{0}')"";
public override ProcessResult PerformProcess(GarteLio.Device.Data.WeldResult result)
{
    if (result.ExecStatus == GarteLio.Device.Data.ExecutionStatus.Failure)
    {
        // Expunge unwanted lines from diagnostic readout.
        result.ImageA = result.ImageA.Where(l => !l.ToLower().StartsWith(condition)).TakeWhile(l => !l.Contains(""Piston""));
        return new ProcessResult(ProcessResult.Result.Negative, ""Capacitor Voltage did not reach its target.\n"" + string.Join(""\n"", result.ImageA), -1.0, result.WeldID);
    }

    IEnumerable<IGrouping<string, string>> interpretations = result.ImageA.GroupBy(element => element.Split('|')[0]);                                           // Grouped interpretations from response.  These are used for diagnostics logging and validation of operation.
    GarteLio.Device.Data.WeldResultValue record = result.ChannelValues.First();                                                                                  // The weld channel values for this weld.

    string search = string.Format(QueryForFirstPart, query.FirstPartID);                                                                                       // Use this to lookup the first part from the database.
    GarteLio.Device.Data.WeldDataResult firstPart = ((GarteLio.Device.Data.WeldDataResult)Database.ExecuteQuery<GarteLio.Device.Data.WeldDataResult>(search)).First();       // Retrieve the result of lookup.

    // Determine absolute passing and failing limits.
    decimal GHValue = Math.Abs(record.DistOfPartAtGHTDC);
    decimal GHRef = Math.Abs(firstPart.impedance_test_static);
    decimal kp1 = Math.Abs(record.DistOfPartAtK1Peak);
    decimal KP1Ref = Math.Abs(firstPart.KP1_6Wt);
    decimal validatePartHeight = Math.Abs(record.DistOfPartPeakWeld);
    decimal poppedHeight = Math.Abs(record.DistOfPartAtK1Peak) * 0.95m;
    decimal knockDown = 40.0m;
    decimal retraceCheck = Math.Abs(record.RetracePartDist);


    bool GHLowerLimit = Math.Abs(GHValue - GHRef) < 0.02m * GHRef;
    bool KP1UpperLimit = (firstPart.KP1_6Wt + 50) > kp1;
    bool KP1LowerLimit = (firstPart.KP1_6Wt - 50) < kp1;
    bool validateHeight = validatePartHeight > poppedHeight;
    bool knockDownCheck = validatePartHeight > (poppedHeight + knockDown);
    bool retraceHeight = retraceCheck < 0.2m;

    if (!GHLowerLimit)
    {
        // Expunge the match output lines from diagnostic.
        result.ImageA = result.ImageA.Reverse().SkipWhile(l => !l.ToLower().StartsWith(CapVoltLabel)).Reverse().TakeWhile(l => !l.Contains(""Lift time""));
        return new ProcessResult(ProcessResult.Result.Negative, string.Format(""GH value of ({0} out of range --> {1}).\n"", record.DistOfPartAtGHTDC, "">= "" + (GHRef * 0.98m).ToString()) + ""Interpretation of Diagnostic: \n"" + string.Join(""\n"", result.ImageA), -1.0f, result.WeldID);
    }

    if (!KP1LowerLimit)
    {
        // Expunge the match output lines from diagnostic.
        result.ImageA = result.ImageA.Reverse().SkipWhile(l => !l.ToLower().StartsWith(CapVoltLabel)).Reverse().TakeWhile(l => !l.Contains(""Lift time""));
        return new ProcessResult(ProcessResult.Result.Negative, string.Format(""KP1 value of ({0} out of range --> {1} and {2}).\n"", record.DistOfPartAtK1Peak, "">= "" + (firstPart.KP1_6Wt - 50), ""to <= "" + (firstPart.KP1_6Wt + 50)) + ""Interpretation of Diagnostic: \n"" + string.Join(""\n"", result.ImageA), -1.0, result.WeldID);
    }

    if (!KP1UpperLimit)
    {
        // Expunge the match output lines from diagnostic.
        result.ImageA = result.ImageA.Reverse().SkipWhile(l => !l.ToLower().StartsWith(CapVoltLabel)).Reverse().TakeWhile(l => !l.Contains(""Lift time""));
        return new ProcessResult(ProcessResult.Result.Negative, string.Format(""KP1 value of ({0} out of range --> {1} and {2}).\n"", record.DistOfPartAtK1Peak, "">= "" + (firstPart.KP1_6Wt - 50), ""to <= "" + (firstPart.KP1_6Wt + 50)) + ""Interpretation of Diagnostic: \n"" + string.Join(""\n"", result.ImageA), -1.0, result.WeldID);
    }

    if (!validateHeight)
    {
        // Expunge the match output lines from diagnostic.
        result.ImageA = result.ImageA.Reverse().SkipWhile(l => !l.ToLower().StartsWith(CapVoltLabel)).Reverse().TakeWhile(l => !l.Contains(""Lift time""));
        return new ProcessResult(ProcessResult.Result.Negative, string.Format(""Weld Peak should be less than popped stud distance--> Weld Peak of part: {0}\n"", record.DistOfPartPeakWeld) + ""Interpretation of Diagnostic: \n"" + string.Join(""\n"", result.ImageA), -1.0, result.WeldID);
    }

    if (knockDownCheck)
    {
        // Expunge the match output lines from diagnostic.
        result.ImageA = result.ImageA.Reverse().SkipWhile(l => !l.ToLower().StartsWith(CapVoltLabel)).Reverse().TakeWhile(l => !l.Contains(""Lift time""));
        return new ProcessResult(ProcessResult.Result.Negative, string.Format(""Weld peak should be within 40mm of popped stud distance-->Weld peak position of the part: {0}\n"", record.DistOfPartPeakWeld) + ""Interpretation of Diagnostic: \n"" + string.Join(""\n"", result.ImageA), -1.0, result.WeldID);
    }

    if (!retraceHeight)
    {
        // Expunge the match output lines from diagnostic.
        result.ImageA = result.ImageA.Reverse().SkipWhile(l => !l.ToLower().StartsWith(CapVoltLabel)).Reverse().TakeWhile(l => !l.Contains(""Lift time""));
        return new ProcessResult(ProcessResult.Result.Negative, string.Format(""RETRACE Board Knock Down detected--> Retrace Distance is: {0}\n"", record.RetracePartDist) + ""Interpretation of Diagnostic: \n"" + string.Join(""\n"", result.ImageA), -1.0, result.WeldID);
    }


    // Otherwise, return valid result.
     result.ImageA = result.ImageA.Reverse().SkipWhile(l => !l.ToLower().StartsWith(CapVoltLabel)).Reverse().TakeWhile(l => !l.Contains(""Lift time""));
    return new ProcessResult(ProcessResult.Result.Positive, ""Successful weld."", 0.0f, result.WeldID);                                                           // <--- denotes the active return result (706.28)
    // TODO: Remove this!!!
    //return new ProcessResult(ProcessResult.Result.Negative, ""Successful weld."", 0.0f, result.WeldID);                                                           // <--- denotes the active return result (706.28)
}
"
                                ),
#endregion SlabMakerValidation

#region SlabManagerOverlay
                                new ScriptTarget("Slabmanager Overlay",
                                "The script required to write text on overlay.",
                                ScriptingModel.SlabManagerOverlayID,
                                "",
@"public override void ModifyImage()
{
    if (Math.Abs(zoom - lastZoom) >= 0.05)
        Initialize();

    if (!collection.Resolve(ref font, ""Era Rc"", 7.0f, 1, 96))
    {
        Image = null;
        return;
    }

    collection.Resolve(ref white, Color.White);
    collection.Resolve(ref black, Color.Black);

    collection.Resolve(ref secondaryMargin, ""__secondary_margin"", 2);
    collection.Resolve(ref primaryMargin, ""__primary_margin"", 5);

    // This should be working.
    collection.Resolve(ref part_id, $""{PartID}"", font, white, black);
    collection.Resolve(ref unit_date, $""{DateTime.Now}"", font, white, black);


    float part_id__x = Width - primaryMargin - part_id.Width;
    float part_id__y = primaryMargin;

    float unit_date__x = primaryMargin;
    float unit_date__y = part_id__y;

    collection.Resolve(ref part_hex_id, $""0{PartID.ToString(""x6"")}"".ToUpper(), font, white, black);
    collection.Resolve(ref machine_id, $""{Model.ModelName}{Index}"", font, white, black);


    float part_hex_id__x = Width - primaryMargin - part_hex_id.Width;
    float part_hex_id__y = Height - primaryMargin - part_hex_id.Height;

    float machine_id__y = Height - primaryMargin - machine_id.Height;
    float machine_id__x = primaryMargin;


    float accumulation = 0.0f;

    collection.Resolve(ref fault, Fault);
    collection.Resolve(ref weld_time, $""{WeldTime}"", font, white, black);
    collection.Resolve(ref cap_voltage, $""{CapVoltagePostWeld} Vrms"", font, white, black);

    collection.ResolveArray(ref distance, Distances, font, white, black);
    collection.ResolveArray(ref impedance, Impedance, font, white, black);

    // Reserve space for the status element.
    accumulation += NormalizedLabel.Height + secondaryMargin;

    // Compute the size of the fault element.
    accumulation += Math.Max(fault.Height, weld_time.Height + cap_voltage.Height + secondaryMargin) + primaryMargin * 2;

    // Accumulative over the distance and impedance.
    accumulation += 4 * Math.Max(distance.Max(m => m.Height), impedance.Max(m => m.Height)) + primaryMargin * 3;

    collection.Resolve(ref buffer, (int)Width, (int)(Height - accumulation), 1, 96, Color.White);

    float delta = Width / 4.0f;

    float a = NormalizedLabel.Height + secondaryMargin;                             // The status element (this is the actual height, not the bounds value). (11.75)
    float b = Math.Max(fault.Height, weld_time.Height + cap_voltage.Height + secondaryMargin);
    float c = Math.Max(distance.Max(d => d.Height), impedance.Max(i => i.Height));  // Array bounding height. (21.110)

    // Calculate element positions.

    float label__x = primaryMargin;
    float label__y = Math.Max(a - primaryMargin, 0) / 2 + 2.0f;


    // Start position of element a.
    float a__offset = Height - accumulation + secondaryMargin;

    float dont__x = primaryMargin;
    float dont__y = a__offset;


    // Start position of element b.
    float b__offset = a__offset + NormalizedLabel.Height + secondaryMargin;

    // Both element y1s share the same properties.
    float y1 = b__offset + Math.Max(b - primaryMargin, 0) / 2 + 0.5f;

    float voltage__x = primaryMargin;
    float voltage__y = y1;

    float weldTime__x = Width - primaryMargin - Math.Max(weld_time.Width, cap_voltage.Width);
    float weldTime__y = y1;

    float weldFault__x = Width / 2 - fault.Width * (1.0f / 2.0f);
    float weldFault__y = y1;


    // Start position of element c.
    float c__offset = b__offset + Math.Max(fault.Height, weld_time.Height + cap_voltage.Height + secondaryMargin) + primaryMargin * 2;


    // Start position of element d.
    float d__offset = c__offset + 2 * Math.Max(distance.Max(d => d.Height), impedance.Max(i => i.Height)) + primaryMargin;

    // Both element rows share the same properties.
    float h = Math.Max(distance.Max(d => d.Height), impedance.Max(i => i.Height));

    float r1__y = d__offset + primaryMargin;
    float r3__y = r1__y;

    float r2__y = r1__y + h + primaryMargin;
    float r4__y = r2__y;

    // Start position of element e.
    float e__offset = d__offset + 2 * h + 2 * primaryMargin;

    // Both element rows share the same properties.
    float r5__y = e__offset + primaryMargin;
    float r7__y = r5__y;

    float r6__y = r5__y + h + primaryMargin;
    float r8__y = r6__y;


    Initialize(buffer.Width, buffer.Height, buffer.DpiX, buffer.DpiY);

    DrawString(""" + PackageResource.slab_manager_overlay_label + @""", ""Era Rc"", 7.0f, UnitProperty.Dips, black, DrawModifiers.FONT_STYLE_BOLD, label__x, label__y);
    DrawString(""Do Not Move"", ""Era Rc"", 7.0f, UnitProperty.Dips, black, DrawModifiers.FONT_STYLE_BOLD, dont__x, dont__y);

    // Set the contents to their respective locations.
    DrawImage(part_id, part_id__x, part_id__y, 1.0f, 1.0f);
    DrawImage(unit_date, unit_date__x, unit_date__y, 1.0f, 1.0f);
    DrawImage(machine_id, machine_id__x, machine_id__y, 1.0f, 1.0f);
    DrawImage(part_hex_id, part_hex_id__x, part_hex_id__y, 1.0f, 1.0f);
    DrawImage(fault, weldFault__x, weldFault__y, 1.0f, 1.0f);
    DrawImage(weld_time, weldTime__x, weldTime__y, 1.0f, 1.0f);
    DrawImage(cap_voltage, voltage__x, voltage__y, 1.0f, 1.0f);

    DrawImageArray(new[] { distance[0], distance[1], distance[2], distance[3] }, delta, new[] { r1__y, r2__y, r3__y, r4__y }, 1.0f, 1.0f);
    DrawImageArray(new[] { impedance[3], impedance[2], impedance[1], impedance[0] }, delta, new[] { r5__y, r6__y, r7__y, r8__y }, 1.0f, 1.0f);

    DrawRectangle(new RectangleF(0, Height - accumulation, Width, secondaryMargin), black, DrawModifiers.FONT_STYLE_NONE);
    DrawRectangle(new RectangleF(0, Height - accumulation + secondaryMargin + NormalizedLabel.Height, Width, secondaryMargin), black, DrawModifiers.FONT_STYLE_NONE);
    DrawRectangle(new RectangleF(0, Height - accumulation + 2*secondaryMargin + NormalizedLabel.Height + Math.Max(fault.Height, weld_time.Height + cap_voltage.Height), Width, secondaryMargin), black, DrawModifiers.FONT_STYLE_NONE);
    DrawRectangle(new RectangleF(0, Height - accumulation + 3*secondaryMargin + NormalizedLabel.Height + Math.Max(fault.Height, weld_time.Height + cap_voltage.Height) + 2 * Math.Max(distance.Max(d => d.Height), impedance.Max(i => i.Height)), Width, secondaryMargin), black, DrawModifiers.FONT_STYLE_NONE);
    DrawRectangle(new RectangleF(0, Height - accumulation + 4*secondaryMargin + NormalizedLabel.Height + Math.Max(fault.Height, weld_time.Height + cap_voltage.Height) + 4 * Math.Max(distance.Max(d => d.Height), impedance.Max(i => i.Height)), Width, secondaryMargin), black, DrawModifiers.FONT_STYLE_NONE);
}
"
                                ),
#endregion SlabManagerOverlay

#region SlabManagerImageExportLabel
                                new ScriptTarget("Slabmanager Image Export Label",
                                "The script required to write text on the exported portion of the overlay.",
                                ScriptingModel.SlabManagerImageExportLabelID,
                                "",
@"public override ImageResult PerformImageModification()
{
    collection = collection ?? new MemoryResourceCollection();

    if (!collection.Resolve(ref font, ""Era Rc"", 7.0f, 1, Target.DpiX))
        return new ImageResult(ModificationResult.Neutral, string.Format(""Font '{0}' could not be resolved."", ""Era Rc""));

    collection.Resolve(ref white, Color.White);
    collection.Resolve(ref black, Color.Black);

    collection.Resolve(ref secondaryMargin, ""__secondary_margin"", 2);

    collection.Resolve(ref rotated, Target.RotateAndFlip(), true);                                          // Rotate and resolve target image.
    collection.Resolve(ref resized, rotated.Target, 0, Target.Height - scale * Target.Height);             // Resize the image.
    collection.Resolve(ref pasted, new Bitmap((int)Target.Width, (int)Target.Height), false);               // Create new surface to write onto.

    label = PackageResource.slab_manager_overlay_label; // part.Name;
    collection.Resolve(ref label_sz, label, font, white, black);

    if (label_sz.Width > pasted.Width - secondaryMargin)        // Scale if needed.
    {
        collection.Resolve(ref scaled_sz, (int)pasted.Width - secondaryMargin, (int)label_sz.Height, 1, Target.DpiX, original: label_sz);
        label_sz = scaled_sz;       
    }

    resized.Initialize((int)Target.Width, (int)(Target.Height - scale * Target.Height), Target.DpiX, Target.DpiY);      // Create an initialization of the image. Clear pixels on load.
    resized.DrawImage(Target, 0, 0);                                                                                    // Draw the target image on this drawing surface.

    pasted.Initialize();                                                            // Create an initialization of the image.
    pasted.DrawImage(resized, 0, scale * pasted.Height);    // Draw the resized image from source on this image.

    x = (int)((pasted.Width - label_sz.Width) * 0.5);       // Center allign...
    y = (int)((pasted.Height * scale - label_sz.Height) * 0.5);

    pasted.DrawString(label, ""Era Rc"", 7.0f, UnitProperty.Dips, black, DrawModifiers.FONT_STYLE_BOLD, x, y);           // Draw part label.

    if (pasted.ImageBytes == null)
        return new ImageResult(ModificationResult.Neutral, ""Paste result failed to generate using the specified parameters."");

    return new ImageResult(ModificationResult.Success) { Image = pasted };              // Return pasted image.
}
"
                                    )
#endregion SlabManagerImageExportLabel
                            }
                        },
                    };
                }).Invoke();
            }
        }
        #endregion Public

        #region Private
        /// <summary>
        /// Same folder-then-target flattening as GetScript and Save; it is lazy, so each
        /// enumeration reflects the current lists, and reading it while Modules is null throws.
        /// </summary>
        private IEnumerable<ScriptTarget> AllTargets => Modules.SelectMany(folder => folder.ScriptTargets);
        private void OnShowResult()
        {
        }

        private bool CanShowResult()
        {
            return true;
        }
        #endregion Private
        #endregion Methods

        /// <summary>
        /// The script text of the selected target, as the script editor shows it. Setting it marks
        /// that target changed, so Save writes it.
        /// </summary>
        public string Text
        {
            // Null-conditional read: returns null when nothing is selected.
            get => SelectedScript?.Script;
            set
            {
                // With no selection the assigned value is dropped silently.
                if (SelectedScript != null)
                {
                    // Goes through SetProperty, so a view bound to SelectedScript.Script is
                    // notified when the text differs.
                    SelectedScript.Script = value;
                    // Set on every assignment, even one that repeats the current text, so Save
                    // will prompt for this target.
                    SelectedScript.ScriptChanged = true;
                }
            }
        }
    }
}
