using System;
using System.Collections.Generic;
using System.Linq;
using GarteLio;
using GarteLio.Slabtributes;
using ServiceContracts;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The scan choices form's OK: each scanned choice's definition is rearranged before the commit.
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
    }
}
