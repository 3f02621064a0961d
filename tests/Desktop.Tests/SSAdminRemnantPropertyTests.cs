using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using GarteLio;
using GarteLio.Slabtributes;
using SSAdmin.ViewModel;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// SSAdmin's remnant properties: the granite definitions staff may edit.
    /// </summary>
    public class SSAdminRemnantPropertyTests
    {
        static SlabtributeDefinitionSet Set(params SlabtributeDef[] definitions)
        {
            var set = (SlabtributeDefinitionSet)FormatterServices.GetUninitializedObject(typeof(SlabtributeDefinitionSet));
            set.SlabtributeDefinitions = new List<SlabtributeDef>(definitions);
            return set;
        }

        [Fact]
        public void TheRemnantPropertiesListTheEditableDefinitionsButTheRemnantOnes()
        {
            var set = Set(new SlabtributeDef("Material", false, false, true), new SlabtributeDef("Status", true, false, false),
                new SlabtributeDef("Remnant Width", false, false, true), new SlabtributeDef("Customer Visible", false, false, true));

            var model = new RemnantPropertyViewModel(null, set);

            Assert.Equal(new[] { "Material" }, model.SlabtributeDefinitions.Select(d => d.Name));
            Assert.Equal(4, set.SlabtributeDefinitions.Count);
        }
    }
}
