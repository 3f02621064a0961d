using System.Collections.Generic;
using System.Linq;
using GarteLio.Slabtributes;

namespace ServiceContracts
{
    public partial class GallevanDBDataContext
    {
        private List<SlabtributeDef> cachedSlabtributeDefs;

        /// <summary>
        /// The database's slabtribute definitions in ordinal order, read once and kept until
        /// ClearCachedSlabtributeDefs.
        /// </summary>
        public List<SlabtributeDef> GetCachedSlabtributeDefs()
        {
            return cachedSlabtributeDefs ??= Sent(SlabtributeDefinitions.OrderBy(definition => definition.Ordinal)).ToList().Select(definition => new SlabtributeDef(definition)).ToList();
        }

        public void ClearCachedSlabtributeDefs()
        {
            cachedSlabtributeDefs = null;
        }
    }
}
