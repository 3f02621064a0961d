using TelbeRo;
using PelleVio;
using ServiceContracts;
using GarteLio.GallevanDatabase;
using System.Collections.Generic;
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
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> NormalizedChoicesForDefinition(SlabtributeDefinition definition)
        {
            return null;
        }

        /// <summary>
        /// Each item returned names a slabtribute together with its list of choices.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ChoiceListItem> ScanForUnknownSlabtributeChoices()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddChoices(List<ChoiceListItem> choices)
        {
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
