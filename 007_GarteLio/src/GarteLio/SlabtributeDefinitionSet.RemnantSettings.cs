using GarteLio.Slabtributes;
using System.Collections.Generic;

#nullable enable
namespace GarteLio;

/// <summary>
/// The remnant default settings: one definition per slabtribute name, whose text value is the
/// setting's action list. This schema has no table for them, so they are kept for the running
/// program only.
/// </summary>
public partial class SlabtributeDefinitionSet
{
    static readonly List<SlabtributeDef> remnantSettings = new List<SlabtributeDef>();

    /// <summary>
    /// The stored remnant settings, in the order first saved (set by InjectSlabtributeProperties).
    /// </summary>
    public List<SlabtributeDef> Extended_Properties_Required_Settings { get; private set; } = new List<SlabtributeDef>();

    /// <summary>
    /// Gives the set the stored remnant settings; returns the set.
    /// </summary>
    public SlabtributeDefinitionSet InjectSlabtributeProperties()
    {
        Extended_Properties_Required_Settings = StoredRemnantSettings();
        return this;
    }

    /// <summary>
    /// A copy of the stored remnant settings list.
    /// </summary>
    public static List<SlabtributeDef> StoredRemnantSettings()
    {
        lock (remnantSettings)
            return new List<SlabtributeDef>(remnantSettings);
    }

    /// <summary>
    /// Stores a remnant setting in place of the one of its key name, or after the others.
    /// </summary>
    internal static void SaveRemnantSetting(SlabtributeDef def)
    {
        lock (remnantSettings)
        {
            int index = remnantSettings.FindIndex(setting => setting.KeyName == def.KeyName);
            if (index < 0)
                remnantSettings.Add(def);
            else
                remnantSettings[index] = def;
        }
    }
}
