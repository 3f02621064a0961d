using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GarteLio;
using GarteLio.Slabtributes;
using ServiceContracts;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The scan choices form's OK: each scanned choice's definition is rearranged before the commit, and the
    /// slabs' values that no choice holds are inserted as choices.
    /// </summary>
    public class ScanChoicesTests
    {
        [Fact]
        public void RearrangingNumbersTheNewChoicesAfterTheHighestOnceOnly()
        {
            var colour = new SlabtributeDef("Colour", false, false, true);
            colour.Choices = new List<SlabtributeChoice> { new SlabtributeChoice(Guid.NewGuid(), "Black", 3, colour), new SlabtributeChoice(Guid.NewGuid(), "Ivory", -1, colour), new SlabtributeChoice(Guid.NewGuid(), "Blue", 0, colour), new SlabtributeChoice(Guid.NewGuid(), "Red", -1, colour) };
            var context = new SlabtributeChoiceManagement(null, new GallevanCommands.ScanFormFileSystemHelper());

            context.RearrangeChoices(colour);
            context.RearrangeChoices(colour);

            Assert.Equal(new[] { 3, 4, 0, 5 }, colour.Choices.Select(choice => choice.Ordinal));
        }

        [Fact]
        public void AValueOfTheSlabsThatNoChoiceHoldsIsInsertedAsAChoiceOfItsDefinition()
        {
            var colour = new GarteLio.GallevanDatabase.SlabtributeDefinition { DefinitionID = Guid.NewGuid(), Name = "Colour", Type = "Choice" };
            var made = new MadeConnection(colour);
            Func<System.Data.Common.DbCommand, DataTable> rows = made.Answer;
            var found = new DataTable();
            found.Columns.Add("value");
            found.Rows.Add("Blue");
            var none = found.Clone();
            none.Rows.Add(DBNull.Value);
            made.Answer = command => command.CommandText.StartsWith("SELECT DISTINCT") ? found : command.CommandText.StartsWith("SELECT MAX") ? none : rows(command);
            var scan = new SlabtributeChoiceManagement(made.Db);

            scan.AddChoices(scan.ScanForUnknownSlabtributeChoices());

            Assert.Null(made.Db.SQLResults);
            string sent = MadeConnection.Text(made.Sent.Single());
            Assert.StartsWith("INSERT INTO [dbo].[SlabtributeChoices]", sent);
            Assert.EndsWith(" @p1=" + colour.DefinitionID + " @p2=1 @p3=Blue @p4=", sent);
        }
    }
}
