using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using GarteLio;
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
            return cachedSlabtributeDefs ??= SlabtributeDefinitions.OrderBy(definition => definition.Ordinal).ToList().Select(definition => new SlabtributeDef(definition)).ToList();
        }

        public void ClearCachedSlabtributeDefs()
        {
            cachedSlabtributeDefs = null;
        }

        /// <summary>
        /// The stored remnant settings, as definitions (the remnant settings editor saves through them).
        /// </summary>
        public List<SlabtributeDef> GetSlabtributeDefinitions()
        {
            return SlabtributeDefinitionSet.StoredRemnantSettings();
        }

        /// <summary>
        /// The slabtribute names of extended properties, by their key.
        /// </summary>
        public Table<slabtribute_property_name> slabtribute_property_names
        {
            get { return GetTable<slabtribute_property_name>(); }
        }

        public Dictionary<int, string> KeyExtendedPropertySetKeyMap()
        {
            return slabtribute_property_names.ToDictionary(item => item.key, item => item.name);
        }
    }

    [Table(Name = "dbo.GALLEVAN_PROPERTY_NAMES")]
    public class slabtribute_property_name
    {
        [Column(Name = "key", IsPrimaryKey = true)]
        public int key;

        [Column(Name = "value")]
        public string name;
    }
}
