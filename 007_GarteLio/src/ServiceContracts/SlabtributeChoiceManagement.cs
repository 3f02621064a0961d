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

        /// <summary>
        /// The scan choices form's context: its choices come from the scan of the database.
        /// </summary>
        public SlabtributeChoiceManagement(GallevanDBDataContext dataContext, GallevanCommands.ScanFormFileSystemHelper fileSystemHelper) : this(dataContext)
        {
        }

        private readonly GallevanDBDataContext dataContext;

        // What the last All() found: each definition followed by its scanned choices.
        private List<ChoiceListItem> scanned = new List<ChoiceListItem>();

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
                    dataContext.SlabtributeChoices.InsertOnSubmit(new SlabtributeChoice { SlabtributeChoiceID = Guid.NewGuid(), SlabtributeDefinitionUID = definition.DefinitionID, SlabtributeDefinition = definition, Choice = choice.Trim(), Ordinal = ++ordinal });
                }
            }
            dataContext.StandardizedSubmitChanges();
        }

        /// <summary>
        /// The definitions with values no choice of theirs holds, each followed by one new choice of it
        /// per such value (not yet numbered: Ordinal -1).
        /// </summary>
        public List<ChoiceListItem> All()
        {
            scanned = new List<ChoiceListItem>();
            foreach (ChoiceListItem unknown in ScanForUnknownSlabtributeChoices())
            {
                GarteLio.Slabtributes.SlabtributeDef definition = dataContext.GetCachedSlabtributeDefs().Single(candidate => candidate.Name == unknown.name);
                scanned.Add(new DefListItem { name = unknown.name, choices = unknown.choices, Definition = definition });
                scanned.AddRange(unknown.choices.Select(value => new ChoiceListItem { name = unknown.name, choices = new List<string> { value }, Choice = new GarteLio.SlabtributeChoice(Guid.NewGuid(), value.Trim(), -1, definition) }));
            }
            return scanned;
        }

        /// <summary>
        /// The scanned choices of a definition join its choices, and its unnumbered choices are numbered
        /// after its highest, in their order. Rearranging it again changes nothing.
        /// </summary>
        public void RearrangeChoices(GarteLio.Slabtributes.SlabtributeDef owner)
        {
            owner.Choices = owner.Choices ?? new List<GarteLio.SlabtributeChoice>();
            scanned.Where(item => item.Choice != null && item.Choice.Owner == owner).ToList().ForEach(item => owner.AddChoice(item.Choice));
            foreach (GarteLio.SlabtributeChoice choice in owner.Choices.Where(choice => choice.Ordinal < 0).ToList())
            {
                choice.Ordinal = owner.Choices.Max(other => other.Ordinal) + 1;
            }
        }

        /// <summary>
        /// Writes the scanned choices that joined their definitions to the database.
        /// </summary>
        public void CommitChanges()
        {
            AddChoices(scanned.OfType<DefListItem>().Select(item => new ChoiceListItem { name = item.name, choices = scanned.Where(choice => choice.Choice?.Owner == item.Definition && item.Definition.Choices?.Contains(choice.Choice) == true).Select(choice => choice.Choice.Choice).ToList() }).Where(item => item.choices.Count > 0).ToList());
        }

        /// <summary>
        /// Each item holds one slabtribute name and the choice strings that belong to it.
        /// </summary>
        public class ChoiceListItem
        {
            public string name;
            public List<string> choices;

            /// <summary>
            /// The scanned choice; null for a definition's item.
            /// </summary>
            public GarteLio.SlabtributeChoice Choice;

            public int Depth => Choice.GetDepth();

            public int CompareTo(ChoiceListItem other) => Choice.CompareTo(other.Choice);

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ChoiceListItem()
            {
            }
        }

        /// <summary>
        /// A definition whose scanned choices follow it.
        /// </summary>
        public class DefListItem : ChoiceListItem
        {
            public GarteLio.Slabtributes.SlabtributeDef Definition;
        }
    }
}
