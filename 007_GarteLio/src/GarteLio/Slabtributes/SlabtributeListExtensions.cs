using System.Collections.Generic;
using System.Linq;

namespace GarteLio.Slabtributes
{
    /// <summary>
    /// Lookups over a slab's list of slabtribute values.
    /// </summary>
    public static class SlabtributeListExtensions
    {
        /// <summary>
        /// The shown value of that name, or null.
        /// </summary>
        public static SlabtributeData FindSlabtribute(this List<SlabtributeData> list, string name)
        {
            return list.Find(s => s.Name == name && s.Type != Slabtribute.Types.Hidden);
        }

        /// <summary>
        /// One "name=text" line per value, in list order: the text the slabtribute checksums are
        /// taken over.
        /// </summary>
        public static string GenerateString(this List<SlabtributeData> list)
        {
            return string.Concat(list.Select(s => s.Name + "=" + s.Text + "\n"));
        }
    
        /// <summary>
        /// Whether a definition of that name is in the list.
        /// </summary>
        public static bool ExistsName(this List<SlabtributeDef> list, string name)
        {
            return list.Exists(def => def.Name == name);
        }

        /// <summary>
        /// The first definition of that name, or null.
        /// </summary>
        public static SlabtributeDef FindFirst(this List<SlabtributeDef> list, string name)
        {
            return list.Find(def => def.Name == name);
        }
    }
}
