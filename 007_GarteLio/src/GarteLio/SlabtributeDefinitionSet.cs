/*
 * Loads a database context's slabtribute definitions into one list and saves them back. Stored
 * definitions whose names the default list lacks become custom definitions, each is given an empty
 * value of its type, and unless choices are ignored the stored choices are attached as a parent
 * and child tree, with the top-level ones exposed as designs. Construction runs the load once,
 * then records definitions whose name differs from their data's name. Saving walks the same list,
 * filling or creating definition rows and choice rows and queuing inserts and deletes on the
 * context without submitting them. Lookups filter the list by field type, by a table and column
 * id, or by name.
 */
using GarviZo;
using ServiceContracts;
using GarteLio.Slabtributes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using SlabtributeDefinition = GarteLio.GallevanDatabase.SlabtributeDefinition;

#pragma warning disable CS1591
#nullable enable
namespace GarteLio;

public partial class SlabtributeDefinitionSet
{
    /// <summary>
    /// The stored definitions kept at the last load, appended after the defaults as one block;
    /// ClearSlabtributeDefList uses their first entry and count to cut that block out again.
    /// </summary>
    private List<SlabtributeDef> _customDefinitions;

    /// <summary>
    /// When true, LoadFromDB reads no choices and SaveChoices deletes no stored choice rows,
    /// because the in-memory choices were never loaded and their absence says nothing.
    /// </summary>
    private readonly bool _choicesIgnored;

    private List<SlabtributeDef>? _defaultDefinitions;

    /// <summary>
    /// Set by BuildSlabtributeChoices once it finishes without rejecting an added choice.
    /// </summary>
    private bool _choicesBuilt;

    /// <summary>
    /// Maps older slabtribute names to current ones; keys match exactly and case-sensitively, so
    /// "SourceID" becomes "Source ID" but "sourceid" stays as it is.
    /// </summary>
    private static readonly Dictionary<string, string> RenamedSlabtributes = new Dictionary<string, string>
    {
        { "InventoryID", "Inventory ID" },
        { "SSDescription", "Description" },
        { "SourceID", "Source ID" },
        { "Job Type$HoldDate", "OnHold" },
        { "L", "Usable size" },
        { "CalibrationStatus", "Calibration status" }
    };

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SlabtributeDefinitionSet(GallevanDBDataContext database, bool ignoreSlabtributeChoices = false)
    {
        Database = database;
        _choicesIgnored = ignoreSlabtributeChoices;
        LoadFromDB();
        // Computed once, after the load, so a later LoadFromDB does not refresh it; it relies on
        // every definition having Data, which ProcessDefinition gives to custom ones.
        InconsistentDefinitions = SlabtributeDefinitions.Where((SlabtributeDef s) => !s.Name!.Equals(s.Data!.Name)).ToList();
        // Clears the context's cached definitions only after the load has read them; with no
        // context nothing is cleared.
        database?.ClearCachedSlabtributeDefs();
    }

    /// <summary>
    /// Reads the definitions again from the database: the defaults, then the stored custom ones,
    /// then (unless the set ignores them) the stored choices.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LoadFromDB()
    {
        // Stored definitions are read before the defaults are built, so a failed read still leaves
        // a usable list of defaults.
        List<SlabtributeDef> storedDefinitions = LoadStoredDefinitions(Database);
        SlabtributeDefinitions = BuildDefaultSlabtributesTo57();
        // Must come after the defaults are assigned, because LoadCustomDefinitions keeps only
        // stored names that SlabtributeDefinitions does not yet hold.
        LoadCustomDefinitions(ref _customDefinitions, storedDefinitions);
        SlabtributeDefinitions.AddRange(_customDefinitions);
        ClearDupes();
        if (!_choicesIgnored)
        {
            // Choices are matched by each definition's UniqueID, so they are read only after the
            // custom definitions are in the list; the designs are then rebuilt for every
            // definition, with nothing added.
            LoadStoredChoices(Database);
            BuildSlabtributeChoices(null, null);
        }
    }

    public List<SlabtributeDef> InconsistentDefinitions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private set;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static List<SlabtributeDef> LoadStoredDefinitions(GallevanDBDataContext? database = null)
    {
        try
        {
            // With a context, its cached definitions are used; without one, they load through the
            // current connection's connection string, and null is passed when there is no current
            // connection.
            return database?.GetCachedSlabtributeDefs().ToList() ?? Slabtributes.SlabtributeDef.MyDB.LoadSlabtributeDefs(PublicSettings.CurrentConnection?.Connection.ConnectionString).ToList();
        }
        catch (Exception ex)
        {
            // SQL failures and missing keys show a message and yield an empty list, so loading
            // goes on with the defaults alone; any other exception is rethrown with its stack
            // trace kept.
            if (ex is SqlException || ex is KeyNotFoundException)
            {
                ShowDatabaseProblem();
                return new List<SlabtributeDef>();
            }

            throw;
        }
    }

    /// <summary>
    /// A WPF message box, in a method of its own so that the WinForms programs JIT the load
    /// without WPF.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void ShowDatabaseProblem()
    {
        MessageBox.Show("There is a problem with the database; please contact Contoso Support for assistance.", "Whoa!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
    }

    /// <summary>
    /// Each call returns a new list, which LoadFromDB then extends, so no two sets share it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<SlabtributeDef> BuildDefaultSlabtributesTo57()
    {
        return new List<SlabtributeDef>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<SlabtributeDef> BuildDefaultSlabtributesPost57()
    {
        return new List<SlabtributeDef>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void ConfigureDefaultDefinitions(SlabtributeDef first, SlabtributeDef second, SlabtributeDef third, SlabtributeDef fourth, SlabtributeDef fifth, SlabtributeDef sixth, SlabtributeDef seventh, SlabtributeDef eighth, SlabtributeDef ninth, SlabtributeDef tenth)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitializeDefaultSlabDefs()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LoadCustomDefinitions(ref List<SlabtributeDef> target, List<SlabtributeDef> source)
    {
        // The stored definitions the defaults do not already hold, in their stored order.
        target = source.Where(stored => !SlabtributeDefinitions.Any(definition => definition.Name == stored.Name)).ToList();
        // Only the kept custom definitions are processed. For example, if the stored rows are
        // "Color" and "Inventory ID" and the defaults hold "Inventory ID", only Color is kept and
        // given data. Names are compared exactly.
        target.ForEach(ProcessDefinition);
    }

    /// <summary>
    /// The defaults first, then the custom definitions in stored order; the lookups and saves walk
    /// it in this order.
    /// </summary>
    public List<SlabtributeDef> SlabtributeDefinitions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ProcessDefinition(SlabtributeDef definition)
    {
        // A definition starts its slabtributes with an empty value of its type.
        definition.Data ??= ConvertToData(definition);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ContainsUniqueChoices(SlabtributeDef currentDef)
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool ContainsChoice(string choice, bool onlyCompareSyncable = false)
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool CopyCustomSlabtributeDefs(string connectionstringFrom, string connectionStringTo)
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string UpgradeSlabtributeName(string slabtributeName)
    {
        // For example, "L" becomes "Usable size"; any name not in the table, including an already
        // current one, comes back unchanged.
        if (RenamedSlabtributes.TryGetValue(slabtributeName, out var value))
        {
            return value;
        }

        return slabtributeName;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Measurement? BuildMeasurement(SlabtributeDef def, string name, double value)
    {
        return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string BuildDisplayString(SlabtributeDef def, string name, double value, string format = "0.00")
    {
        // The value is formatted in the current culture, so 3.14159 with the default format gives
        // "Width 3.14" or "Width 3,14" depending on the decimal separator.
        return name + " " + value.ToString(format);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SlabtributeDef? GetSlabtributeDef(string id)
    {
        // The id has the form table + "$" + column and is compared ignoring case under the current
        // culture; the first match wins, and null is returned when none matches.
        return SlabtributeDefinitions.FirstOrDefault((SlabtributeDef x) => string.Equals(x.DBTable + "$" + x.DBColumn, id, StringComparison.CurrentCultureIgnoreCase));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<SlabtributeDef> GetSlabtributeList(bool isOIMInternal, Slabtribute.FieldTypes fType)
    {
        // Filters on the field type of each definition's Data, keeping list order, so every
        // definition must have Data.
        return SlabtributeDefinitions.Where((SlabtributeDef s) => s.Data!.FieldType!.Equals(fType)).ToList();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<SlabtributeDef> GetCustomSlabtributeList(Slabtribute.FieldTypes fType)
    {
        return SlabtributeDefinitions.Where((SlabtributeDef s) => s.Data!.FieldType!.Equals(fType)).ToList();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<SlabtributeDef> GetSlabtributeListNoReadOnly(bool isOIMInternal, Slabtribute.FieldTypes fType)
    {
        // The same filter as GetSlabtributeList, also dropping definitions whose data is
        // read-only.
        return SlabtributeDefinitions.Where((SlabtributeDef s) => s.Data!.FieldType!.Equals(fType) && !s.Data.IsReadonly).ToList();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static SlabtributeData? ConvertToData(SlabtributeDef def)
    {
        // Numeric starts at 0, Date at DateTime.MinValue and Boolean at null; every other type,
        // Unknown included, becomes text data that keeps the definition's type.
        switch (def.Type)
        {
            case Slabtribute.FieldTypes.Numeric:
                return new SlabtributeNumeric(def.Name, def.OimUse, def.ReadOnly, def.Custom, 0);
            case Slabtribute.FieldTypes.Date:
                return new SlabtributeDate(def.Name, def.OimUse, def.ReadOnly, def.Custom, DateTime.MinValue);
            case Slabtribute.FieldTypes.Boolean:
                return new SlabtributeBoolean(def.Name, def.OimUse, def.ReadOnly, def.Custom, (bool?)null);
            default:
                return new SlabtributeText(def.Name, def.OimUse, def.ReadOnly, def.Custom, def.Type, null);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<SlabtributeData> BuildSlabtributeList()
    {
        // Builds new empty-valued data for every definition rather than reusing their Data, so
        // callers can change the results without touching the definitions.
        List<SlabtributeData> list = new List<SlabtributeData>();
        foreach (SlabtributeDef slabtributeDefinition in SlabtributeDefinitions)
        {
            SlabtributeData? slabtributeData = ConvertToData(slabtributeDefinition);
            if (slabtributeData != null)
            {
                list.Add(slabtributeData);
            }
        }

        return list;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UpdateDefs(ref List<SlabtributeData> target, GallevanDBDataContext? database = null)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MergeSlabtributeDefList(List<SlabtributeDef> merge)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ClearSlabtributeDefList()
    {
        if (_customDefinitions == null || _customDefinitions.Count == 0)
        {
            return;
        }

        // With five defaults and three custom definitions, the first custom one sits at index 5,
        // so entries 5 to 7 are removed; the custom list itself is kept.
        SlabtributeDefinitions.RemoveRange(SlabtributeDefinitions.IndexOf(SlabtributeDefinitions.FirstOrDefault((SlabtributeDef x) => x.Equals(_customDefinitions.First()))), _customDefinitions.Count());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RefreshDefinitions()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateDatabaseSchema(SqlConnection connection)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool BuildSlabtributeChoices(SlabtributeDef? target, SlabtributeChoice? addedChoice)
    {
        // The target alone, or every definition: an added choice joins the target's choices
        // (false when it has one of that value), and the top-level choices, in order, become the
        // designs the administration tree shows.
        foreach (SlabtributeDef definition in target == null ? SlabtributeDefinitions : new List<SlabtributeDef> { target })
        {
            // A definition with no stored choices gets an empty list, so it still gets an empty
            // set of designs.
            definition.Choices ??= new List<SlabtributeChoice>();
            if (addedChoice != null && !definition.AddChoice(addedChoice))
            {
                // Stops at the rejected choice: definitions already passed keep their rebuilt
                // designs, and _choicesBuilt is left unchanged.
                return false;
            }
            // Designs are replaced rather than added to, so repeated calls do not duplicate them.
            definition.Designs = new SlabtributeChoices();
            // With top-level choices A at ordinal 2 and B at ordinal 1, and C a child of A, the
            // designs are B then A; C is reached through A's children.
            definition.Designs.AddRange(definition.Choices.Where(choice => choice.ParentChoice == null).OrderBy(choice => choice.Ordinal));
        }
        _choicesBuilt = true;
        return true;
    }

    /// <summary>
    /// Gives each definition its stored choices in ordinal order, a choice with a parent among
    /// its parent's children; nothing is read without a database or definitions.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LoadStoredChoices(GallevanDBDataContext? database)
    {
        if (database == null || SlabtributeDefinitions.Count == 0)
        {
            return;
        }
        // One read for all definitions; rows sort by ordinal, those with no ordinal first, and
        // such rows get -1 below.
        List<GallevanDatabase.SlabtributeChoice> rows = database.SlabtributeChoices.OrderBy(row => row.Ordinal).ToList();
        foreach (SlabtributeDef definition in SlabtributeDefinitions)
        {
            List<GallevanDatabase.SlabtributeChoice> own = rows.Where(row => row.SlabtributeDefinitionUID == definition.UniqueID).ToList();
            // Keyed by choice id, so a duplicate id among one definition's rows throws; each
            // choice's default heading starts as its stored text.
            Dictionary<Guid, SlabtributeChoice> choices = own.ToDictionary(row => row.SlabtributeChoiceID, row => new SlabtributeChoice(row.SlabtributeChoiceID, row.Choice, row.Ordinal ?? -1, definition) { DefaultHeading = row.Choice });
            // Only a parent among the same definition's choices is linked; a row whose parent is
            // not found stays top-level.
            foreach (GallevanDatabase.SlabtributeChoice row in own.Where(row => row.ParentChoiceUID != null && choices.ContainsKey(row.ParentChoiceUID.Value)))
            {
                SlabtributeChoice parent = choices[row.ParentChoiceUID!.Value];
                choices[row.SlabtributeChoiceID].ParentChoice = parent;
                (parent.Children ??= new SlabtributeChoices()).Add(choices[row.SlabtributeChoiceID]);
            }
            // Replaces any choices the definition held before.
            definition.Choices = choices.Values.ToList();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SaveDefinitions(GallevanDBDataContext database, IQueryable<SlabtributeDefinition> storedDefinitions)
    {
        // One read of the stored rows; a definition with no row gets a new one.
        List<SlabtributeDefinition> stored = storedDefinitions.ToList();
        foreach (SlabtributeDef source in SlabtributeDefinitions)
        {
            // Rows are matched to definitions by UniqueID.
            SlabtributeDefinition? target = stored.FirstOrDefault(definition => definition.DefinitionID == source.UniqueID);
            if (target == null)
            {
                if (source.UniqueID == Guid.Empty)
                {
                    // An empty id gets a new Guid, written back to the definition, so SaveChoices
                    // files its choice rows under the same id as the new row.
                    source.UniqueID = Guid.NewGuid();
                }
                target = new SlabtributeDefinition { DefinitionID = source.UniqueID };
                database.SlabtributeDefinitions.InsertOnSubmit(target);
            }
            SaveDefinition(database, source, target);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CopyToDefinition(SlabtributeDef source, SlabtributeDefinition target)
    {
        target.Name = source.Name;
        // An Unknown type keeps its raw stored text when it has one; otherwise the enum name, such
        // as "Numeric", is stored.
        target.Type = source.Type == Slabtribute.FieldTypes.Unknown && source.TypeString != null ? source.TypeString : source.Type.ToString();
        target.FieldType = source.Type;
        target.Internal = source.OimUse;
        target.ReadOnly = source.ReadOnly;
        target.Custom = source.Custom;
        target.Ordinal = (short)source.Ordinal;
        target.NumericUnits = source.NumericUnitString;
        target.NumericType = source.MetricsUnitString;
        target.Computed = source.ComputedDef;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SaveDefinition(GallevanDBDataContext database, SlabtributeDef source, SlabtributeDefinition target)
    {
        CopyToDefinition(source, target);
        // A definition without choices saves an empty set, so unless choices are ignored every
        // stored choice row of that definition is deleted.
        SaveChoices(database, source, target, source.Choices ?? new List<SlabtributeChoice>());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SaveChoices(GallevanDBDataContext database, SlabtributeDef definition, SlabtributeDefinition target, IEnumerable<SlabtributeChoice> choices)
    {
        // Reads this definition's stored choice rows once, to match against and to find the rows
        // to delete.
        List<GallevanDatabase.SlabtributeChoice> stored = database.SlabtributeChoices.Where(row => row.SlabtributeDefinitionUID == definition.UniqueID).ToList();
        foreach (SlabtributeChoice choice in choices)
        {
            GallevanDatabase.SlabtributeChoice? row = stored.FirstOrDefault(candidate => candidate.SlabtributeChoiceID == choice.UniqueID);
            if (row == null)
            {
                // A new row takes the choice's own id, so it matches on the next save instead of
                // being inserted again.
                row = new GallevanDatabase.SlabtributeChoice { SlabtributeChoiceID = choice.UniqueID, SlabtributeDefinitionUID = definition.UniqueID };
                database.SlabtributeChoices.InsertOnSubmit(row);
            }
            // Links the row to the definition row object, so a definition and its choices inserted
            // together stay related.
            row.SlabtributeDefinition = target;
            row.Choice = choice.Choice;
            row.Ordinal = choice.Ordinal;
            // Top-level choices store a null parent.
            row.ParentChoiceUID = choice.ParentChoice?.UniqueID;
        }
        // A stored choice the definition no longer holds was removed from it; with the choices
        // never read, none is.
        if (!_choicesIgnored)
        {
            // The deleted rows are those whose id matches none of the saved choices.
            database.SlabtributeChoices.DeleteAllOnSubmit(stored.Where(row => !choices.Any(choice => choice.UniqueID == row.SlabtributeChoiceID)));
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddColumns(SqlConnection connection, List<string> columns)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void InsertDefinitions(SqlConnection connection, List<SlabtributeDef> definitions)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void ExecuteCommand(SqlCommand command)
    {
    }

    public bool SilentRemove
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set;
    } = true;


    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RemoveDefinitions(GallevanDBDataContext database, IQueryable<SlabtributeDefinition> storedDefinitions)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ResetChoices()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static List<string> GetColumnNames(SqlConnection connection)
    {
        return new List<string>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void DropColumns(SqlConnection connection, List<string> columns)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateColumns(SqlConnection connection, List<SlabtributeDef> definitions)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetDatabaseType(SlabtributeDef toAdd)
    {
        return "";
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<string> GetSlabtributeDefNames()
    {
        // Names come in list order, and null names pass through as they are.
        return SlabtributeDefinitions.Select((SlabtributeDef x) => x.Name).ToList()!;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SortDefinitions(List<SlabtributeDef> definitions)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private List<string>? GetDuplicateNames(List<SlabtributeDef> definitions)
    {
        return null;
    }
}

#nullable restore
#pragma warning restore CS1591
