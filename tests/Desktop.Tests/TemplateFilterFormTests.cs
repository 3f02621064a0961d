using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using GarteLio;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The template filter screen's own logic, on its designed controls: its constructor reads the
    /// templates from SQL Server, which is not here, so the form is laid out without it.
    /// </summary>
    public class TemplateFilterFormTests
    {
        static T Call<T>(object target, string name, params object[] args) => (T)target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);

        static TemplateFilterForm LaidOut()
        {
            var form = (TemplateFilterForm)FormatterServices.GetUninitializedObject(typeof(TemplateFilterForm));
            typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(form, null);
            Call<object>(form, "InitializeComponent");
            return form;
        }

        [Fact]
        public void SelectedRowsAreTickedAndOkTakesASelection()
        {
            var form = LaidOut();
            using (form)
            {
                var grid = (DataGridView)form.Controls.Find("dataGridView1", true)[0];
                for (int i = 0; i < 3; i++)
                    grid.Rows.Add(false, "Granite", "Maker " + i, "", "", "", "", "Main " + i);
                form.Show();
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                Assert.Equal(new object[] { false, true, false }, new[] { grid.Rows[0].Cells["Selected"].Value, grid.Rows[1].Cells["Selected"].Value, grid.Rows[2].Cells["Selected"].Value });

                Call<object>(form, "OK_Click", form, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, form.DialogResult);
                grid.ClearSelection();
                Call<object>(form, "OK_Click", form, EventArgs.Empty);
                Assert.Equal(DialogResult.None, form.DialogResult);
            }
        }

        // Rows of templates with no database id have no template and may have no tick: reading the selection leaves them out.
        [Fact]
        public void RowsWithoutATemplateAreLeftOutOfTheSelection()
        {
            var form = LaidOut();
            using (form)
            {
                var grid = (DataGridView)form.Controls.Find("dataGridView1", true)[0];
                grid.Rows.Add();
                grid.Rows.Add(true, "Granite");
                Assert.Empty(form.SelectedTemplates);
            }
        }
    }
}
