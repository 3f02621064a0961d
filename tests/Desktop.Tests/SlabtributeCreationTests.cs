using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GarteLio.Slabtributes;
using SSAdmin;
using Xunit;

namespace Desktop.Tests
{
    public class SlabtributeCreationTests
    {
        private static List<SlabtributeDef> Definitions(out SlabtributeDef grade, out SlabtributeDef type)
        {
            grade = new SlabtributeDef { Heading = "Grade", Type = Slabtribute.FieldTypes.Domain, CanRename = false, CanHide = true };
            type = new SlabtributeDef { Heading = "Type", Type = Slabtribute.FieldTypes.Domain, Parent = grade };
            return new List<SlabtributeDef> { grade, type };
        }

        private static void ClickOk(SlabtributeCreationForm form)
        {
            form.Show();
            ((Button)form.Controls.Find("btnOk", true).Single()).PerformClick();
        }

        [Fact]
        public void EditingPassesTheRestrictionsToTheChildrenWhenTheDuplicatePromptSaysMerge()
        {
            var definitions = Definitions(out var grade, out var type);
            string prompt = null;
            EventHandler merge = (sender, e) =>
            {
                var duplicate = Application.OpenForms.OfType<SlabtributeDuplicateForm>().FirstOrDefault();
                if (duplicate != null)
                {
                    prompt = duplicate.Controls.OfType<Label>().Single().Text;
                    ((Button)duplicate.Controls.Find("btnYes", true).Single()).PerformClick();
                }
            };
            Application.Idle += merge;
            try
            {
                using (var form = new SlabtributeCreationForm(definitions, grade))
                {
                    Assert.Equal("Slabtribute Mod: Grade", form.Text);
                    ClickOk(form);
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                }
            }
            finally
            {
                Application.Idle -= merge;
            }

            Assert.StartsWith("Existing slabtributes", prompt);
            Assert.Equal((false, true), (type.CanRename, type.CanHide));
            Assert.Equal((false, true), (grade.CanRename, grade.CanHide));
        }

        [Fact]
        public void EditingADefinitionKeepsTheNewLabelAndHiddenFlag()
        {
            var definitions = Definitions(out _, out var type);
            using (var form = new SlabtributeCreationForm(definitions, type))
            {
                form.Controls.Find("tbLabel", true).Single().Text = "Kind";
                ((CheckBox)form.Controls.Find("cbHidden", true).Single()).Checked = true;
                ClickOk(form);

                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            Assert.Equal(("Kind", (bool?)true), (type.Heading, type.Hidden));
        }

        [Fact]
        public void ANewDefinitionTakesItsLabelHiddenFlagAndTheChosenParent()
        {
            var definitions = Definitions(out var grade, out _);
            using (var form = new SlabtributeCreationForm(definitions))
            {
                form.Controls.Find("tbLabel", true).Single().Text = "Body";
                ((ComboBox)form.Controls.Find("cbCategorySelect", true).Single()).SelectedItem = "Grade";
                ((CheckBox)form.Controls.Find("cbHidden", true).Single()).Checked = true;
                ClickOk(form);

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("Body", form.NewSlabtribute.Heading);
                Assert.Same(grade, form.NewSlabtribute.Parent);
                Assert.True(form.NewSlabtribute.IndependentUnit);
                Assert.True(form.NewSlabtribute.Hidden);
            }
        }
    }
}
