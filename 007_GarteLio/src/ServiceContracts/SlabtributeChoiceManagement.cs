using TelbeRo;
using PelleVio;
using ServiceContracts;
using GarteLio.GallevanDatabase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;

namespace ServiceContracts
{
    /// <summary>
    /// This class works against the GallevanDBDataContext given to its constructor.
    /// </summary>
    public class SlabtributeChoiceManagement
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SlabtributeChoiceManagement(GallevanDBDataContext dataContext)
        {
            this.dataContext = dataContext;
        }

        private readonly GallevanDBDataContext dataContext;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> NormalizedChoicesForDefinition(SlabtributeDefinition definition)
        {
            // Compared trimmed and in upper case, so "Black " and "black" are one choice.
            return dataContext.SlabtributeChoices.Where(choice => choice.SlabtributeDefinitionUID == definition.DefinitionID).Select(choice => choice.Choice).ToList().Where(choice => choice != null).Select(choice => choice.Trim().ToUpperInvariant()).ToList();
        }

        /// <summary>
        /// Each item returned names a slabtribute together with its list of choices.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ChoiceListItem> ScanForUnknownSlabtributeChoices()
        {
            List<ChoiceListItem> unknown = new List<ChoiceListItem>();
            foreach (SlabtributeDefinition definition in dataContext.SlabtributeDefinitions.Where(definition => definition.Type == "Choice").ToList())
            {
                List<string> known = NormalizedChoicesForDefinition(definition);
                // The slab column is named after the definition; the name comes from the database.
                List<string> found = dataContext.ExecuteQuery<string>("SELECT DISTINCT CAST([" + definition.Name.Replace("]", "]]") + "] AS nvarchar(max)) FROM [Slabs]").Where(value => !string.IsNullOrWhiteSpace(value) && !known.Contains(value.Trim().ToUpperInvariant())).ToList();
                if (found.Count > 0)
                {
                    unknown.Add(new ChoiceListItem { name = definition.Name, choices = found });
                }
            }
            return unknown;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddChoices(List<ChoiceListItem> choices)
        {
            foreach (ChoiceListItem item in choices)
            {
                SlabtributeDefinition definition = dataContext.SlabtributeDefinitions.Single(candidate => candidate.Name == item.name);
                List<string> known = NormalizedChoicesForDefinition(definition);
                // New choices follow the existing ones.
                int ordinal = dataContext.SlabtributeChoices.Where(choice => choice.SlabtributeDefinitionUID == definition.DefinitionID).Max(choice => choice.Ordinal) ?? 0;
                foreach (string choice in item.choices.Where(choice => !known.Contains(choice.Trim().ToUpperInvariant())))
                {
                    dataContext.SlabtributeChoices.InsertOnSubmit(new SlabtributeChoice { SlabtributeChoiceID = Guid.NewGuid(), SlabtributeDefinitionUID = definition.DefinitionID, Choice = choice.Trim(), Ordinal = ++ordinal });
                }
            }
            dataContext.StandardizedSubmitChanges();
        }

        /// <summary>
        /// Each item holds one slabtribute name and the choice strings that belong to it.
        /// </summary>
        public class ChoiceListItem
        {
            public string name;
            public List<string> choices;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ChoiceListItem()
            {
            }
        }
    }
}
