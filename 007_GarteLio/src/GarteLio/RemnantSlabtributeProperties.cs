/*
 * Loads and saves remnant setting entries built from slabtribute definitions. Restore turns each
 * required setting into a RemnantSlabtributeProperty whose actions are parsed from the setting's
 * JSON value, then appends an inactive placeholder for each remaining property name in the
 * database. Save writes back the first action's NewValue of each entry as a text definition,
 * updating the definition with that name or creating a new one.
 */
using ServiceContracts;
using GarteLio.Slabtributes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace GarteLio
{
    public class RemnantSlabtributeProperty
    {
        private string _Name = "";
        private bool _active = true;
        private List<RemnantSlabtributeAction> _properties = new List<RemnantSlabtributeAction>();

        public string Name
        { get { return _Name; } set { _Name = value; } }
        public bool Active
        { get { return _active; } set { _active = value; } }
        public List<RemnantSlabtributeAction> Properties
        { get { return _properties; } set { _properties = value; } }

        /// <summary>
        /// The slabtribute the setting is for: its name.
        /// </summary>
        public string Type => Name;

        /// <summary>
        /// Whether the editor of this slabtribute keeps its value when the inventory is cleared.
        /// </summary>
        public bool DisableClearNonSpecific { get; set; }

    }

    public class RemnantSlabtributeAction
    {
        private string _Name = "";
        private string _NewValue = "";

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// String value of the new value to save
        /// </summary>
        public string NewValue
        {
            get { return _NewValue; }
            set { _NewValue = value; }
        }

        /// <summary>
        /// Result order: required settings in definition order, then database names sorted by name.
        /// </summary>
        public static List<RemnantSlabtributeProperty> Restore(ServiceContracts.GallevanDBDataContext database, SlabtributeDefinitionSet sds)
        {
            var addList = new List<RemnantSlabtributeProperty>();

            // Works on the set that the call returns; the set passed in is not used after this.
            sds = sds.InjectSlabtributeProperties();

            foreach (var def in sds.Extended_Properties_Required_Settings)
            {
                // For a repeated key the first entry is kept, unless the repeat has a null value;
                // then the entry is replaced in place by one with no actions and the repeat's
                // Active flag.
                if (addList.Exists(item => item.Name == def.KeyName))
                {
                    if (null == def.Value)
                    {
                        var i0 = addList.FindIndex(item => item.Name == def.KeyName);
                        addList.RemoveAt(i0);
                        addList.Insert(i0, (new RemnantSlabtributeProperty() { Name = def.KeyName, Active = def.IsActive }));
                    }
                    continue;
                }

                var rv = new RemnantSlabtributeProperty();

                rv.Name = def.KeyName;
                rv.Active = def.IsActive;

                // An entry with no actions is skipped by Save, so null-valued settings are never
                // written back.
                if (null == def.Value)
                {
                    addList.Add(rv);
                    continue;
                }

                try
                {
                    var xws = def.Value.ToString();

                    // The value text must be a JSON array of actions; a bare value such as 5 fails
                    // to parse and leaves an empty list.
                    rv.Properties = Newtonsoft.Json.JsonConvert.DeserializeObject<List<RemnantSlabtributeAction>>(xws) ?? new List<RemnantSlabtributeAction>();
                }
                catch
                {
                    rv.Properties = new List<RemnantSlabtributeAction>();
                }

                // Example: a value of 5 ends up as one "Set To" action with NewValue "5".
                if (0 == rv.Properties.Count)
                {
                    // A JSON "null" value has already been replaced by an empty list, so it also
                    // lands here.
                    rv.Properties.Add(new RemnantSlabtributeAction() { Name = "Set To", NewValue = def.Value.ToString() });
                }

                addList.Add(rv);
            }

            // Names starting with "<" are left out.
            var dList = database.slabtribute_property_names.Where(item => !item.name.StartsWith("<")).ToList();

            foreach(var item in dList.OrderBy(item => item.name))
            {
                // Names already taken from the settings are not added a second time.
                if (addList.Exists(rspItem => rspItem.Name == item.name))
                    continue;

                var r1 = new RemnantSlabtributeProperty();

                r1.Name = item.name;
                r1.Active = false;

                // The placeholder action has an empty Name and NewValue, so Save skips it until
                // both are filled in.
                r1.Properties.Add(new RemnantSlabtributeAction());

                addList.Add(r1);
            }

            return addList;
        }

        public static void Save(ServiceContracts.GallevanDBDataContext database, List<RemnantSlabtributeProperty> value)
        {
            // A null or empty list saves nothing.
            if (null == value || 0 == value.Count) return;

            var definitions = database.GetSlabtributeDefinitions();
            var keyMap = database.KeyExtendedPropertySetKeyMap();

            foreach (var item in value)
            {
                if (null == item.Properties || 0 == item.Properties.Count) continue;

                // Only the first action is saved; any later actions are ignored.
                var item0 = item.Properties.First();

                // NewValue is stored under the setting's Name.
                if (string.IsNullOrEmpty(item0.Name) || string.IsNullOrEmpty(item0.NewValue))
                    continue;

                // A definition with this name is updated and re-enabled; otherwise a new one is
                // created below.
                if (definitions.ExistsName(item.Name))
                {
                    var def = definitions.FindFirst(item.Name);

                    def.IsDisabled = false;
                    def.IsActive = item.Active;
                    def.Data = new SlabtributeText(item.Name, item0.NewValue, false, false);
                    def.ValueChanged = true;

                    def.Save();
                    continue;
                }

                var def0 = new SlabtributeDef();

                def0.KeyName = item.Name;
                def0.IsActive = item.Active;
                def0.Data = new SlabtributeText(item.Name, item0.NewValue, false, false);
                def0.ValueChanged = true;

                def0.Save();
            }
        }

        /// <summary>
        /// Returns at most one text entry, and an empty NewValue gives an empty list.
        /// </summary>
        public List<SlabtributeData> BuildSlabtributeList()
        {
            var r = new List<SlabtributeData>();

            if (string.IsNullOrEmpty(this.NewValue))
                return r;

            r.Add(new SlabtributeText(this.Name, this.NewValue, false, false));

            return r;
        }

        /// <summary>
        /// A setting definition's value as free text under the definition's name.
        /// </summary>
        public static SlabtributeData ConvertToData(SlabtributeDef def)
        {
            // A null Value passes null as the text.
            return new SlabtributeText(def.Name, def.Value?.ToString(), def.ReadOnly, def.Custom);
        }
    }
}
