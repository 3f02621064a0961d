/*
 * Gathers the non-system slab attribute definitions for granite that a remnant can show, with a
 * fixed set of position, size and identifier attributes removed.
 */
using System.Collections.Generic;
using GarteLio.Slabtributes;
using ServiceContracts;

namespace SSAdmin.ViewModel
{
    public class RemnantPropertyViewModel
    {
        List<SlabtributeDef> _slabtributeDefinitions;
        public List<SlabtributeDef> SlabtributeDefinitions
        {
            get { return _slabtributeDefinitions; }
            private set
            {
                _slabtributeDefinitions = value;
            }
        }
        GallevanDBDataContext db;
        public RemnantPropertyViewModel(GallevanDBDataContext database, GarteLio.SlabtributeDefinitionSet sds)
        {
            db = database;
            SlabtributeDefinitions = sds.nonSystemSlabtributeDefinitions(db, GarteLio.SystemKindOfSlab.Granite);
            // Matches are exact and case-sensitive, and every entry with a listed name is dropped.
            // A name that is absent removes nothing. The list returned by
            // nonSystemSlabtributeDefinitions is changed in place.
            SlabtributeDefinitions.RemoveAll(item => (item.Name == "Customer Visible"));
            SlabtributeDefinitions.RemoveAll(item => (item.Name == "Remnant Position X"));
            SlabtributeDefinitions.RemoveAll(item => (item.Name == "Remnant Position Y"));
            SlabtributeDefinitions.RemoveAll(item => (item.Name == "Remnant Rotation"));
            SlabtributeDefinitions.RemoveAll(item => (item.Name == "Remnant Length"));
            SlabtributeDefinitions.RemoveAll(item => (item.Name == "Remnant Width"));
            SlabtributeDefinitions.RemoveAll(item => (item.Name == "Blue Quote Stone ID"));
            SlabtributeDefinitions.RemoveAll(item => (item.Name == "Granite Yards Block Id"));
        }
    }
}
