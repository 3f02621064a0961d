using System.Collections.Generic;
using CalvoTia;
using ObveRex;
using SSQuote;
using Xunit;

namespace Desktop.Tests
{
    public class TemplateFileTests
    {
        [Fact]
        public void ATemplateKeepsItsCountersThroughUndoAndItsContours()
        {
            var history = new History();
            var template = new TemplateFile("library/Kitchen L.dxf", history);
            var events = new List<string>();
            template.CounterAdded += (s, b) => events.Add("added");
            template.CounterRemoved += (s, b) => events.Add("removed");
            Body first = new Body(), second = new Body();

            Assert.Equal("Kitchen L", template.Name);
            Assert.True(template.AddCounter(first));
            Assert.False(template.AddCounter(first));
            Assert.True(template.ReplaceCounter(first, second));
            Assert.True(template.Contains(second));
            Assert.False(template.Contains(first));

            history.Undo();
            Assert.True(template.Contains(first));
            Assert.Equal(new[] { "added", "removed", "added", "removed", "added" }, events);
            Assert.True(template.RemoveCounter(first));
            Assert.False(template.RemoveCounter(first));

            template.AddContour(null);
            template.GetAllContours().Clear();
            Assert.Single(template.GetAllContours());
        }

        [Fact]
        public void TemplateColoringDictionaryGivesEachNameTheNextTintAndKeepsIt()
        {
            System.Drawing.Color first = GarteLio.TemplateColoringDictionary.GetColor("tint test A");
            System.Drawing.Color second = GarteLio.TemplateColoringDictionary.GetColor("tint test B");
            Assert.NotEqual(first, second);
            Assert.Equal(first, GarteLio.TemplateColoringDictionary.GetColor("tint test A"));
            Assert.Equal(255, second.A);
        }
    }
}
