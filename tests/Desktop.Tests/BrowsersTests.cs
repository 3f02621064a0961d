using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Gallevan;
using JobManagement;
using Xunit;
using Context = ServiceContracts.GallevanDBDataContext;
using Job = GarteLio.GallevanDatabase.Job;

namespace Desktop.Tests
{
    /// <summary>
    /// The slab and job browsers of a browser launch, over made rows: each reads its list through
    /// a context it builds from the connection it is given.
    /// </summary>
    public class BrowsersTests
    {
        static Context.ConnectionParameters Served(MadeConnection made, string catalog)
        {
            var connection = new Context.ConnectionParameters { Server = "made", Catalog = catalog, Username = "sa", Password = "none" };
            made.Serve(connection.ConnectionString);
            return connection;
        }

        static IEnumerable<Control> All(Control control) => control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));

        static Button Button(Form form, string text) => All(form).OfType<Button>().Single(button => button.Text == text);

        [Fact]
        public void TheSlabBrowserListsTheSlabsAndOpensTheJobBrowserOnAllJobs()
        {
            var made = new MadeConnection(new ServiceContracts.Slab { SlabID = Guid.NewGuid(), Name = "Carrara" }, new ServiceContracts.Slab { SlabID = Guid.NewGuid(), Name = "Nero" });
            var asked = new List<Guid>();
            using (var browser = new SlabBrowser(Served(made, "slabs"), false, null, files => { }, null, false, null, ""))
            {
                browser.OnOpenLayout += asked.Add;
                browser.Show();
                Assert.Equal(new[] { "Carrara", "Nero" }, All(browser).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Select(row => row.Cells[1].Value));
                Button(browser, "Open layout").PerformClick();
                Assert.Equal(new[] { Guid.Empty }, asked);
            }
        }

        [Fact]
        public void TheJobBrowserOpensTheLayoutOfTheChosenJob()
        {
            Job first = new Job { JobID = Guid.NewGuid(), ID = "J-1" }, second = new Job { JobID = Guid.NewGuid(), ID = "J-2" };
            var made = new MadeConnection(first, second);
            var opened = new List<Guid>();
            using (var browser = new JobBrowser(Served(made, "jobs"), Guid.Empty))
            {
                browser.OnOpenLayout += opened.Add;
                browser.Show();
                DataGridView jobs = All(browser).OfType<DataGridView>().Single();
                jobs.CurrentCell = jobs.Rows[1].Cells[1];
                Button(browser, "Open layout").PerformClick();
                Assert.Equal(new[] { second.JobID }, opened);
            }
        }

        [Fact]
        public void WithNoJobSelectedOpenLayoutOpensNone()
        {
            var opened = new List<Guid>();
            foreach (var made in new[] { new MadeConnection(new Job { JobID = Guid.NewGuid(), ID = "J-1" }), new MadeConnection() })
            {
                using (var browser = new JobBrowser(Served(made, "none" + made.Rows.Count), Guid.Empty))
                {
                    browser.OnOpenLayout += opened.Add;
                    browser.Show();
                    Button(browser, "Open layout").PerformClick();
                }
            }
            Assert.Empty(opened);
        }
    }
}
