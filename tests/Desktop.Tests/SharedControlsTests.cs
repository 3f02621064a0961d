using System.Globalization;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GarteLio;
using GarteLio.Slabtributes;
using System.Collections.Generic;
using GarviZo;
using PelleVio;
using RenveNex;
using Xunit;

namespace Desktop.Tests
{
    public class SharedControlsTests
    {
        [Fact]
        public void UnitsControlsShowAndKeepWhatIsTypedInTheUnitsChosen()
        {
            using (Form form = new Form())
            using (CalibrationDistortionLegend legend = new CalibrationDistortionLegend())
            {
                TextBoxUnits box = new TextBoxUnits { Name = "lengthBox", Value = new Measurement(0, UnitSelection.Millimeter) };
                box.DisplayUnits = UnitSelection.Inch;
                DataGridView grid = new DataGridView();
                grid.Columns.Add(new TextBoxUnitsColumn { Name = "length" });
                ((TextBoxUnitsCell)grid.Columns[0].CellTemplate).DisplayUnits = UnitSelection.Millimeter;
                form.Controls.AddRange(new Control[] { box, grid, legend });
                form.Show();

                box.Focus();
                box.Text = "50.8 mm";
                grid.Focus();
                Assert.Equal(2, box.Value.Value.Datum, 6);
                Assert.Equal(UnitSelection.Inch, box.Value.Units);
                Assert.Equal("2 in", box.Text);

                grid.Rows.Add(new Measurement(1, UnitSelection.Inch));
                Assert.Equal("25.4 mm", grid.Rows[0].Cells[0].FormattedValue);

                // The note editor's font size is such a box: a size typed in millimetres is the
                // note's font height in inches.
                NotesControl notes = new NotesControl();
                form.Controls.Add(notes);
                GartelioNote note = new GartelioNote { Text = "Seam here" };
                int changes = 0;
                notes.Change += (sender, e) => changes++;
                notes.Note = note;
                notes.EditNote();
                TextBoxUnits size = (TextBoxUnits)notes.Controls.Find("txtSize", true).Single();
                size.Focus();
                size.Text = "25.4 mm";
                grid.Focus();
                Assert.Equal(1f, note.Font.Size, 3);
                Assert.Equal(GraphicsUnit.Inch, note.Font.Unit);
                Assert.True(changes > 0);

                legend.MinimumDistortion = new Measurement(1.5, UnitSelection.Millimeter);
                Assert.Equal(1.5, legend.MinimumDistortion.InMillimeters, 6);
                Assert.Contains("1.5", legend.Controls.Find("minimumLabel", true).Single().Text);
            }
        }
    
        static System.Exception Thrown()
        {
            try
            {
                throw new System.InvalidOperationException("The slab is locked", new System.IO.IOException("Share violation"));
            }
            catch (System.Exception ex)
            {
                return ex;
            }
        }

        [Fact]
        public void ErrorDialogShowsTheExceptionAndKeepsTheDescription()
        {
            System.Exception ex = Thrown();
            ExceptionForm.SoftwareVersion = "9.1";
            using (ExceptionForm dialog = new ExceptionForm(ex, "Layout 12"))
            {
                dialog.Show();
                Assert.Contains("Version: 9.1", dialog.Details);
                Assert.Contains(FENDETOExceptionHelper.ExtraInfoTag + ": Layout 12", dialog.Details);
                Assert.Contains("System.InvalidOperationException: The slab is locked", dialog.Details);
                Assert.Contains("System.IO.IOException: Share violation", dialog.Details);
                Assert.Contains("Thrown", dialog.Details);

                TextBox details = (TextBox)dialog.Controls.Find("textBoxTechnicalDetail", true).Single();
                Button toggle = (Button)dialog.Controls.Find("buttonDimension", true).Single();
                Assert.False(details.Parent.Visible);
                toggle.PerformClick();
                Assert.True(details.Parent.Visible);
                Assert.Equal(dialog.Details, details.Text);

                TextBox description = (TextBox)dialog.Controls.Find("textBoxCustomerDescription", true).Single();
                description.Text = "Saving the layout";
                Assert.Equal("Saving the layout", description.Text);

                dialog.processKeyPress(new KeyPressEventArgs((char)Keys.Escape));
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            ExceptionForm.UnitTestForcedResult = DialogResult.Abort;
            Assert.Equal(DialogResult.Abort, ExceptionForm.Show(ex));
            ExceptionForm.UnitTestForcedResult = DialogResult.None;
        }
    
        [Fact]
        public void SlabtributeQueryEditorKeepsTheTypedSearchesAndReportsTheUnknownOnes()
        {
            var color = new SlabtributeDef("Color", false, false, true) { FieldType = Slabtribute.FieldTypes.Text32 };
            var thickness = new SlabtributeDef("Thickness", false, false, true) { FieldType = Slabtribute.FieldTypes.Numeric, NumericUnit = UnitSelection.Millimeter };
            using (Form form = new Form())
            using (var editor = new SlabtributeQueryControlManager(new List<SlabtributeDef> { color, thickness }, false, false))
            {
                form.Controls.Add(editor);
                form.Show();
                int changes = 0;
                editor.OnSlabtributeChanged += (sender, e) => changes++;
                TextBox[] values = editor.Controls.Find("valueBox", true).Cast<TextBox>().ToArray();
                Assert.Equal(2, values.Length);
                values[0].Text = "Blue";
                values[1].Text = "30";
                Assert.Equal(2, changes);

                List<SlabtributeQuery> queries = editor.GetQuery();
                Assert.Equal(new[] { "Color", "Thickness" }, queries.Select(q => q.Name));
                Assert.Equal("Blue", queries[0].Value);
                Assert.Equal(SlabtributeQuery.QueryType.Numeric, queries[1].Type);
                Assert.Equal("30", queries[1].Value);
                Assert.Equal(1, editor.GetSlabtributeQueryCounts()["Thickness"]);

                List<SlabtributeQuery> bad;
                editor.SetQueries(new List<SlabtributeQuery> { queries[0], new SlabtributeQuery("Finish", true, "Honed") }, out bad);
                Assert.Equal("Finish", bad.Single().Name);
                Assert.Equal("Blue", values[0].Text);
                Assert.Equal("", values[1].Text);
                Assert.Equal(2, changes);
            }
        }
    
        [Fact]
        public void QuestionFormGivesTheAnswerOnlyWhenAccepted()
        {
            Timer timer = new Timer { Interval = 50 };
            bool accept = true;
            timer.Tick += (s, e) =>
            {
                QuestionForm open = Application.OpenForms.OfType<QuestionForm>().FirstOrDefault();
                if (open == null) return;
                ((IButtonControl)(accept ? open.AcceptButton : open.CancelButton)).PerformClick();
            };
            timer.Start();
            Assert.Equal("Slab 7", QuestionForm.GetAnswer("Name?", "Slab 7", "Rename"));
            accept = false;
            Assert.Null(QuestionForm.GetAnswer("Name?", "Slab 7"));
            timer.Dispose();
        }

        [Fact]
        public void TheEnhancementPreviewReportsOkWhenAccepted()
        {
            using (var form = new ImageEnhancementWithPreviewForm(null, 1, 2, 3, 4, true, null))
            {
                form.Show();
                ((IButtonControl)form.AcceptButton).PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }

        [Fact]
        public void AUnitsBoxKeepsItsValueThroughFocusInACommaDecimalCulture()
        {
            CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                using (Form form = new Form())
                {
                    TextBoxUnits box = new TextBoxUnits { Name = "gapBox", Value = new Measurement(20.5, UnitSelection.Millimeter) };
                    TextBox other = new TextBox();
                    form.Controls.AddRange(new Control[] { box, other });
                    form.Show();
                    box.Focus();
                    other.Focus();
                    Assert.Equal(20.5, box.Value.Value.Datum, 6);
                }
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }
    }
}
