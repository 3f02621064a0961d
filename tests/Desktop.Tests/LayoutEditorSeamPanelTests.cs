using System;
using System.Reflection;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The layout editor's seam panel with the pick handler that shows it.
    /// </summary>
    public class LayoutEditorSeamPanelTests
    {
        private class Picker : ISeamPicker
        {
            public SeamProperties.SeamType? Type;
            public int Deletes;
            public SeamProperties.SeamType SeamType { set { Type = value; } }
            public void Delete() => Deletes++;
        }

        private static void Click(SeamProperties panel, string handler) =>
            typeof(SeamProperties).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { panel, EventArgs.Empty });

        // The seam type goes to the picker and closes the panel; delete removes the seam through the
        // picker before the panel reports it; without a picker neither happens.
        [Fact]
        public void TheSeamPanelSetsTheTypeAndDeletesThroughItsPicker()
        {
            using (var panel = new SeamProperties())
            {
                int exits = 0, removes = 0;
                panel.ExitSeam += sender => exits++;
                panel.Remove += sender => removes++;

                Click(panel, "Del_Click");
                Assert.Equal(0, removes);

                var picker = new Picker();
                panel.Picker = picker;
                Click(panel, "Rdb_ver_Click");
                Click(panel, "Del_Click");

                Assert.Equal((SeamProperties.SeamType?)SeamProperties.SeamType.Vertical, picker.Type);
                Assert.Equal((1, 1, 1), (exits, picker.Deletes, removes));
            }
        }
    }
}
