using System.Linq;
using System.Windows.Forms;
using Gallevan;
using Xunit;

namespace Desktop.Tests
{
    public class RegistrationFormTests
    {
        [Fact]
        public void TheRegistrationFormShowsItsFieldsAndGrantsNothing()
        {
            using (var form = new Registration(null))
            {
                form.Show();
                Control[] all = Descendants(form).ToArray();
                Assert.Single(all.OfType<TextBox>());
                Assert.Equal(10, all.OfType<Label>().Count());
                Assert.Equal(3, all.OfType<Button>().Count());
                Assert.All(all, c => Assert.True(c.Visible));
                Assert.Equal(2, all.OfType<GroupBox>().Count());
                Assert.False(form.LoadedLocalLicenses);
            }
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
            => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }
}
