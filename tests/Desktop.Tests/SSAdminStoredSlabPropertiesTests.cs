using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using GarteLio;
using GarteLio.Slabtributes;
using SSAdmin;
using Xunit;
using Row = GarteLio.GallevanDatabase.SlabtributeDefinition;
using ChoiceRow = GarteLio.GallevanDatabase.SlabtributeChoice;

namespace Desktop.Tests
{
    /// <summary>
    /// SSAdmin's slab properties over stored rows: a made connection answers the context's queries
    /// from made rows and keeps the statements a save sends.
    /// </summary>
    public class SSAdminStoredSlabPropertiesTests
    {
        static readonly Guid Colour = Guid.NewGuid();

        static Row Definition(string name, string type, string units = "varchar", string numericType = "string") => new Row { DefinitionID = name == "Colour" ? Colour : Guid.NewGuid(), Name = name, Type = type, Custom = true, NumericUnits = units, NumericType = numericType };

        static ChoiceRow Choice(string choice, int ordinal, ChoiceRow parent = null) => new ChoiceRow { SlabtributeChoiceID = Guid.NewGuid(), SlabtributeDefinitionUID = Colour, Choice = choice, Ordinal = ordinal, ParentChoiceUID = parent?.SlabtributeChoiceID };

        static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

        /// <summary>
        /// The tab over the made rows, as the main form opens it; dialogs it opens are closed and
        /// their captions kept.
        /// </summary>
        static void Run(MadeConnection made, Action<SlabPropertiesTab> act, List<string> shown = null)
        {
            NWDatabase.Database = made.Db;
            using (var timer = new Timer { Interval = 200 })
            using (var form = new Form())
            using (var tab = new SlabPropertiesTab { Database = made.Db, DefinitionSet = new SlabtributeDefinitionSet(made.Db), Dock = DockStyle.Fill })
            {
                timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(open => open.Modal).ToList().ForEach(open => { shown?.Add(open.Text); open.Close(); });
                timer.Start();
                form.Controls.Add(tab);
                form.Show();
                Application.DoEvents();
                act(tab);
            }
        }

        [Fact]
        public void AStoredDefinitionAndItsChoicesShowTheirNamesAndTheDefinitionOpensInEdit()
        {
            var shown = new List<string>();
            ChoiceRow red = Choice("Red", 0);
            Run(new MadeConnection(Definition("Colour", "Choice"), red, Choice("Blue", 1), Choice("Dark red", 0, red)), tab =>
            {
                Assert.Equal("Colour", Field<TreeView>(tab, "treeDefinitions").Nodes[0].Text);
                TreeNodeCollection choices = Field<TreeView>(tab, "treeChoices").Nodes;
                Assert.Equal(new[] { "Red", "Blue" }, choices.Cast<TreeNode>().Select(node => node.Text));
                Assert.Equal("Dark red", choices[0].Nodes.Cast<TreeNode>().Single().Text);
                Field<Button>(tab, "butDefinitionEdit").PerformClick();
            }, shown);
            Assert.Equal(new[] { "Slabtribute Mod: Colour" }, shown);
        }

        [Fact]
        public void AStoredDefinitionKeepsItsTypeAndASaveWithoutChangesSendsNothing()
        {
            var made = new MadeConnection(Definition("Colour", "Choice"), Definition("Lot", "nvarchar(64)", units: null, numericType: null));
            Run(made, tab =>
            {
                Assert.Equal(Slabtribute.FieldTypes.Choice, tab.DefinitionSet.definitions.First().Type);
                tab.Save();
            });
            Assert.Empty(made.Sent);
        }

        [Fact]
        public void ANewChoiceBesideAStoredOneIsInsertedOnSave()
        {
            var made = new MadeConnection(Definition("Colour", "Choice"), Choice("Red", 0));
            Run(made, tab =>
            {
                Field<TextBox>(tab, "txtCode").Text = "Green";
                Field<Button>(tab, "butAdd").PerformClick();
                tab.Save();
            });
            DbCommand insert = made.Sent.Single();
            Assert.StartsWith("INSERT INTO [dbo].[SlabtributeChoices]", insert.CommandText);
            Assert.Equal(new object[] { Colour, 1, "Green" }, insert.Parameters.Cast<DbParameter>().Skip(1).Take(3).Select(parameter => parameter.Value));
        }

        [Fact]
        public void RemovingAStoredChoiceDeletesTheChoicesUnderIt()
        {
            ChoiceRow red = Choice("Red", 0);
            var made = new MadeConnection(Definition("Colour", "Choice"), red, Choice("Dark red", 0, red));
            Run(made, tab =>
            {
                TreeView choices = Field<TreeView>(tab, "treeChoices");
                choices.SelectedNode = choices.Nodes[0];
                Field<Button>(tab, "butRemove").PerformClick();
                tab.Save();
            });
            Assert.All(made.Sent, delete => Assert.StartsWith("DELETE FROM [dbo].[SlabtributeChoices]", delete.CommandText));
            Assert.Equal(new[] { "Dark red", "Red" }, made.Sent.Select(delete => delete.Parameters.Cast<DbParameter>().ElementAt(3).Value).OrderBy(name => name));
        }

        [Fact]
        public void ACopyIsInsertedWithItsSourcesUnitsAndTypeAndItsChildChoiceUnderItsParentsCopy()
        {
            ChoiceRow red = Choice("Red", 0);
            var made = new MadeConnection(Definition("Colour", "nvarchar(64)"), red, Choice("Dark red", 0, red));
            Run(made, tab =>
            {
                Field<Button>(tab, "butDefinitionDuplicate").PerformClick();
                tab.Save();
            });
            object[][] inserts = made.Sent.Select(insert => insert.Parameters.Cast<DbParameter>().Select(parameter => parameter.Value).ToArray()).ToArray();
            Assert.StartsWith("INSERT INTO [dbo].[SlabtributeDefinitions]", made.Sent[0].CommandText);
            Assert.Equal(new object[] { "Colour_copy", "nvarchar(64)", "varchar", "string" }, inserts[0].Where(value => value is string));
            // A choice insert: @p0 its key, @p3 its name, @p4 its parent's key.
            Assert.Equal(inserts.Single(values => Equals(values[3], "Red"))[0], inserts.Single(values => Equals(values[3], "Dark red"))[4]);
        }

        [Fact]
        public void CancelDropsACopyAndARemovalNotYetSaved()
        {
            var made = new MadeConnection(Definition("Colour", "Choice"), Choice("Red", 0));
            Run(made, tab =>
            {
                TreeView choices = Field<TreeView>(tab, "treeChoices");
                choices.SelectedNode = choices.Nodes[0];
                Field<Button>(tab, "butRemove").PerformClick();
                Field<Button>(tab, "butDefinitionDuplicate").PerformClick();
                Field<Button>(tab, "butCancel").PerformClick();
                Assert.Equal(new[] { "Colour" }, Field<TreeView>(tab, "treeDefinitions").Nodes.Cast<TreeNode>().Select(node => node.Text));
                Assert.Equal("Red", choices.Nodes.Cast<TreeNode>().Single().Text);
                tab.Save();
            });
            Assert.Empty(made.Sent);
        }

        [Fact]
        public void TheChoicesAndDefinitionsShownAfterAnotherDefinitionOrASaveAreInTheOrderSaved()
        {
            ChoiceRow red = Choice("Red", 0);
            var made = new MadeConnection(Definition("Colour", "Choice"), Definition("Finish", "Text32"), red, Choice("Blue", 1), Choice("Green", 2), Choice("Dark red", 3, red));
            Run(made, tab =>
            {
                TreeView definitions = Field<TreeView>(tab, "treeDefinitions"), choices = Field<TreeView>(tab, "treeChoices");
                void Click(TreeView tree, string text) => tree.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(item => item.Text == text).PerformClick();
                string Shown(TreeNodeCollection nodes) => string.Join(",", nodes.Cast<TreeNode>().Select(node => node.Text + ((SlabtributeChoice)node.Tag).Ordinal + (node.Nodes.Count > 0 ? "(" + Shown(node.Nodes) + ")" : "")));
                choices.SelectedNode = choices.Nodes[1];
                Field<Button>(tab, "butRemove").PerformClick();
                Field<TextBox>(tab, "txtCode").Text = "Yellow";
                Field<Button>(tab, "butAdd").PerformClick();
                Assert.Equal("Red0(Dark red3),Green2,Yellow3", Shown(choices.Nodes));
                Point red0 = choices.PointToScreen(choices.Nodes[0].Bounds.Location + new Size(2, 2));
                typeof(SlabPropertiesTab).GetMethod("treeChoices_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tab, new object[] { choices, new DragEventArgs(new DataObject(choices.Nodes[1]), 0, red0.X, red0.Y, DragDropEffects.Move, DragDropEffects.Move) });
                Assert.Equal("Red0(Dark red0,Green1),Yellow3", Shown(choices.Nodes));
                choices.SelectedNode = choices.Nodes[0].Nodes[1];
                Click(choices, "Move up");
                choices.SelectedNode = choices.Nodes[1];
                Click(choices, "Move up");
                definitions.SelectedNode = definitions.Nodes[1];
                Click(definitions, "Move up");
                definitions.SelectedNode = definitions.Nodes[1];
                Assert.Equal("Yellow0,Red1(Green0,Dark red1)", Shown(choices.Nodes));
                tab.Save();
                Assert.Equal(new[] { "Finish", "Colour" }, definitions.Nodes.Cast<TreeNode>().Select(node => node.Text));
            });
        }

        [Fact]
        public void PendingEditsStaySavableAndTheOrderShownIsTheOrderKept()
        {
            var set = (SlabtributeDefinitionSet)FormatterServices.GetUninitializedObject(typeof(SlabtributeDefinitionSet));
            set.SlabtributeDefinitions = new[] { "Colour", "Finish", "Thickness" }.Select((name, index) => new SlabtributeDef(name, false, false, true) { Heading = name, Ordinal = index }).ToList();
            using (var form = new Form())
            using (var tab = new SlabPropertiesTab { DefinitionSet = set, Dock = DockStyle.Fill })
            {
                form.Controls.Add(tab);
                form.Show();
                Application.DoEvents();
                TreeView definitions = Field<TreeView>(tab, "treeDefinitions");
                definitions.SelectedNode = definitions.Nodes[1];
                definitions.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(item => item.Text == "Move up").PerformClick();
                Assert.Equal(new[] { 0, 1, 2 }, definitions.Nodes.Cast<TreeNode>().Select(node => ((SlabtributeDef)node.Tag).Ordinal));
                definitions.SelectedNode = definitions.Nodes[1];
                Assert.True(Field<Button>(tab, "butSave").Enabled);
                Field<Button>(tab, "butDefinitionDuplicate").PerformClick();
                Assert.Equal(new[] { "Finish", "Colour", "Colour copy", "Thickness" }, definitions.Nodes.Cast<TreeNode>().Select(node => node.Text));
                Assert.Equal(new[] { 0, 1, 2, 3 }, definitions.Nodes.Cast<TreeNode>().Select(node => ((SlabtributeDef)node.Tag).Ordinal));
            }
        }
    }
}
