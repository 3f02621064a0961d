using System.Collections.Generic;
using System.Drawing;

namespace TelneVex
{
    /// <summary>
    /// The entries of the 3D preview's texture cache, by id, with the resolution each was made at.
    /// </summary>
    public static class TextureCache2<T>
    {
        public class EntryStats
        {
            public int Resolution { get; set; }
        }

        private static readonly Dictionary<string, EntryStats> entries = new Dictionary<string, EntryStats>();

        /// <summary>
        /// The entry's stats; resolution 0 for an id not cached.
        /// </summary>
        public static EntryStats GetEntryStats(string id)
        {
            return entries.TryGetValue(id, out EntryStats stats) ? stats : new EntryStats();
        }

        public static void Add(string id, int resolution)
        {
            entries[id] = new EntryStats { Resolution = resolution };
        }
    }

    /// <summary>
    /// The 3D preview's materials by id (slab, parts); deleting one makes the view build it again.
    /// </summary>
    public static class MaterialCache<T>
    {
        private static readonly Dictionary<TelneVex2.Constants.ID, T> materials = new Dictionary<TelneVex2.Constants.ID, T>();

        public static bool Contains(TelneVex2.Constants.ID id) => materials.ContainsKey(id);

        public static void Set(TelneVex2.Constants.ID id, T material)
        {
            materials[id] = material;
        }

        public static void Delete(TelneVex2.Constants.ID id)
        {
            materials.Remove(id);
        }
    }

    /// <summary>
    /// The preview's placement definitions: the background the 3D view clears to.
    /// </summary>
    public static class PlacementDefinitionLoader
    {
        public static Color AppBackground { get; set; } = ViewportBackgroundColors.ViewportDark;
    }

    public static class ViewportBackgroundColors
    {
        public static readonly Color ViewportDark = Color.FromArgb(45, 45, 48);

        public static readonly Color ViewportLight = Color.FromArgb(240, 240, 240);
    }
}
