/*
 * Keeps a slab's attributes as named entries, each holding a declared type and a value, and lets
 * callers read and write them as dynamic members or through typed methods. The constructor creates
 * one entry per definition with a null value and a type resolved by the definition's own rule.
 * Later dynamic or typed sets fill in or add entries.
 */
using GarviZo;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Linq;
using System.Dynamic;


namespace GarteLio.GallevanDatabase
{
    [Table("Slabs")]
    public class CustomSlabtributeList : DynamicObject
    {
        /// <summary>
        /// Maps an attribute name to the pair (declared type, current value); the value is null
        /// until something sets it.
        /// </summary>
        private Dictionary<string, KeyValuePair<Type, object>> fields;
        private Guid slabID;

        /// <summary>
        /// A null list throws at the foreach, and a definition whose name repeats an earlier one
        /// replaces that entry.
        /// </summary>
        public CustomSlabtributeList(List<SlabtributeDefinition> fieldList)
        {
            fields = new Dictionary<string, KeyValuePair<Type, object>>();
            foreach (SlabtributeDefinition definition in fieldList)
                AddField(definition);
        }

        /// <summary>
        /// The value type of a column of the given SQL type, numeric type, units and name, by the
        /// definitions' own rule.
        /// </summary>
        private Type ResolveType(string v, string s, string sn, string n)
        {
            return new SlabtributeDefinition { Type = v, NumericType = s, NumericUnits = sn, Name = n }.GetDataType();
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            KeyValuePair<Type, object> field;
            // For example, x = 5 on a new name records Int32, and x = null records object; on an
            // existing name the declared type stays and the value is stored as given.
            Type type = fields.TryGetValue(binder.Name, out field) ? field.Key : value?.GetType() ?? typeof(object);
            fields[binder.Name] = new KeyValuePair<Type, object>(type, value);
            // Returning true for every name means a dynamic set never fails with a binder error.
            return true;
        }

        /// <summary>
        /// An attribute that is not there reads as null.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            KeyValuePair<Type, object> field;
            result = fields.TryGetValue(binder.Name, out field) ? field.Value : null;
            return true;
        }

        [Key]
        public Guid SlabID
        {
            get => slabID;
            set => slabID = value;
        }

        public void SetProperty<T>(string name, T value) where T : struct
        {
            // The declared type becomes Nullable<T>, but the stored box holds a plain T
            // (SetProperty("W", 2.5) stores a boxed double), so GetProperty<double> can read it
            // back.
            fields[name] = new KeyValuePair<Type, object>(typeof(T?), value);
        }

        /// <summary>
        /// Leaves value as it is when the attribute is not there or holds no T.
        /// </summary>
        public void GetProperty<T>(string name, ref T value) where T : struct
        {
            KeyValuePair<Type, object> field;
            // A null value fails the is test, so an entry that was never set leaves the caller's
            // value untouched.
            if (fields.TryGetValue(name, out field) && field.Value is T)
                value = (T)field.Value;
        }

        private void AddField(SlabtributeDefinition slabtributeDefinition)
        {
            // Re-adding a known name resets its value to null.
            fields[slabtributeDefinition.Name] = new KeyValuePair<Type, object>(ResolveType(slabtributeDefinition.Type, slabtributeDefinition.NumericType, slabtributeDefinition.NumericUnits, slabtributeDefinition.Name), null);
        }
    }
}
