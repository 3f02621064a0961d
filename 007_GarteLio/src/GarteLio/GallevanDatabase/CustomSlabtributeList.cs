using GarviZo;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Linq;
using System.Dynamic;


namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// Mapped to the Slabs table, keyed by SlabID, with user-defined attributes held in a
    /// dictionary.
    /// </summary>
    [Table("Slabs")]
    public class CustomSlabtributeList : DynamicObject
    {
        /// <summary>
        /// Keyed by attribute name. Each entry pairs the attribute's type with its current value.
        /// </summary>
        private Dictionary<string, KeyValuePair<Type, object>> fields;
        private Guid slabID;

        public CustomSlabtributeList(List<SlabtributeDefinition> fieldList)
        {
        }

        private Type ResolveType(string v, string s, string sn, string n)
        {
            return null;
        }

        /// <summary>
        /// Returning true tells the dynamic binder the member was handled, so no binder exception
        /// is thrown for unknown names.
        /// </summary>
        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            return true;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = null;
            return true;
        }

        [Key]
        public Guid SlabID
        {
            get => slabID;
            set => slabID = value;
        }

        /// <summary>
        /// The struct constraint limits typed access to value types, so strings and other reference
        /// types cannot be passed.
        /// </summary>
        public void SetProperty<T>(string name, T value) where T : struct
        {
        }

        public void GetProperty<T>(string name, ref T value) where T : struct
        {
        }

        private void AddField(SlabtributeDefinition slabtributeDefinition)
        {
        }
    }
}
