using GarteLio.Slabtributes;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ServiceContracts;

#nullable enable
namespace GarteLio;

/// <summary>
/// The template screens' look-ups: a definition by its category (its heading) and order, and the
/// template sizes kept as the "Dimensions" choices.
/// </summary>
public partial class SlabtributeDefinitionSet
{
    /// <summary>
    /// The context the set was read from; LoadFromDB reads it again.
    /// </summary>
    public GallevanDBDataContext? Database { get; private set; }

    /// <summary>
    /// The definition of that category (heading) with that ordinal, or null.
    /// </summary>
    public SlabtributeDef? GetDefinitionWithDBCategoryOrder(string category, int order)
    {
        return SlabtributeDefinitions.FirstOrDefault(definition => definition.Heading == category && definition.Ordinal == order);
    }

    /// <summary>
    /// The choices of the definition of that category and name; none when there is no such
    /// definition.
    /// </summary>
    public List<SlabtributeChoice> ChoicesByName(string category, string name)
    {
        return SlabtributeDefinitions.FirstOrDefault(definition => definition.Heading == category && definition.Name == name)?.Choices ?? new List<SlabtributeChoice>();
    }

    /// <summary>
    /// A template size: dimension 0 (width) or 1 (height) of template slab 0 (main) or 1 (minor),
    /// the number held by that slab's choice of the "Dimensions" definition of order dimension + 1.
    /// 0 when there is no such choice or it holds no number.
    /// </summary>
    public double GetFormulaValue(int slab, int dimension)
    {
        List<SlabtributeChoice>? choices = GetDefinitionWithDBCategoryOrder("Dimensions", dimension + 1)?.Choices;
        double value = 0;
        if (choices != null && slab < choices.Count)
        {
            double.TryParse(choices[slab].Choice, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
        return value;
    }
}
