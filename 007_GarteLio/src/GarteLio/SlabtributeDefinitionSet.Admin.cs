using GarteLio.Slabtributes;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

#nullable enable
namespace GarteLio;

public partial class SlabtributeDefinitionSet
{
    /// <summary>
    /// The set's own list of definitions (not a copy), under the administration screens' name.
    /// </summary>
    public List<SlabtributeDef> definitions => SlabtributeDefinitions;

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// The first definition of that name, or null.
    /// </summary>
    public SlabtributeDef? Find(string name) => SlabtributeDefinitions.FirstOrDefault(definition => definition.Name == name);

    public bool ContainsKey(string name) => Find(name) != null;

    public IEnumerable<string> Keys => SlabtributeDefinitions.Select(definition => definition.Name);

    public SlabtributeDef? this[string name] => Find(name);

    /// <summary>
    /// Keeps the first definition of each name: a custom definition that repeats a default one is
    /// dropped, and the order of the rest is kept.
    /// </summary>
    private void ClearDupes()
    {
        HashSet<string?> names = new HashSet<string?>();
        SlabtributeDefinitions = SlabtributeDefinitions.Where(definition => names.Add(definition.Name)).ToList();
    }

    /// <summary>
    /// A new list of the definitions staff may edit for that kind of slab: those that are not
    /// system (internal) ones, in set order. The set holds one list of definitions for every kind
    /// of slab, read when the set was built, so neither the kind nor the database narrows it.
    /// </summary>
    public List<SlabtributeDef> nonSystemSlabtributeDefinitions(ServiceContracts.GallevanDBDataContext database, SystemKindOfSlab kind)
    {
        return SlabtributeDefinitions.Where(definition => !definition.OimInternal).ToList();
    }

    /// <summary>
    /// Writes the definitions, with their choices, to the database and submits them; false when
    /// the submit failed.
    /// </summary>
    public bool Save(ServiceContracts.GallevanDBDataContext database)
    {
        SaveDefinitions(database, database.SlabtributeDefinitions);
        return database.StandardizedSubmitChanges();
    }
}
