using System.Linq;
using System.Windows.Forms;
using GarteLio;
using GarteLio.Commands;
using Xunit;

namespace Desktop.Tests
{
    public class ShowAboutWindowCommandTests
    {
        [Fact]
        public void TheCommandShowsTheAboutBox()
        {
            About shown = null;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                shown = Application.OpenForms.OfType<About>().FirstOrDefault();
                shown?.Close();
            };
            timer.Start();
            new ShowAboutWindowCommand().Execute(null);
            Assert.NotNull(shown);
        }
    }
}
