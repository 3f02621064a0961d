using GarteLio.Slabtributes;
using System.Collections.Generic;
using System.Linq;

#nullable enable
namespace GarteLio;

public partial class SlabtributeDefinitionSet
{
    /// <summary>
    /// Keeps the first definition of each name: a custom definition that repeats a default one is
    /// dropped, and the order of the rest is kept.
    /// </summary>
    private void ClearDupes()
    {
        HashSet<string?> names = new HashSet<string?>();
        SlabtributeDefinitions = SlabtributeDefinitions.Where(definition => names.Add(definition.Name)).ToList();
    }
}
