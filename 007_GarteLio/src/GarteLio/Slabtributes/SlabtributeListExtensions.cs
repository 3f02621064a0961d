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
    }
}
