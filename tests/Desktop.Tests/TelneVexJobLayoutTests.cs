using System;
using System.IO;
using System.Linq;
using FENDETOSecurity;
using Gallevan;
using GarteLio;
using JobItem = GarteLio.GallevanDatabase.JobItem;
using Job = GarteLio.GallevanDatabase.Job;
using TelneVex;
using Xunit;
using Context = ServiceContracts.GallevanDBDataContext;

namespace Desktop.Tests
{
    /// <summary>
    /// /job:ID reaches the job's layout: its newest layout arrangement, whose item's .nest lies in
    /// the item's folder of the job. No SQL Server is here, so the query is read, not run.
    /// </summary>
    public class TelneVexJobLayoutTests
    {
        [Fact]
        public void AJobsLayoutIsItsNewestArrangementsNestInTheItemsFolder()
        {
            string data = Path.Combine(Path.GetTempPath(), "TelneVexJobLayoutTests");
            Context.ConnectionParameters made = new Context.ConnectionParameters { ConnectionName = "made", Server = "127.0.0.1", Catalog = "GallevanMDF", Username = "sa", Password = "none", SlabDataDir = data };
            try
            {
                PublicSettings.CurrentConnection = made;
                Guid jobId = Guid.NewGuid();
                using (Context db = new Context(made.ConnectionString))
                {
                    string query = db.GetCommand(TelneVexForm.JobLayoutQuery(db, jobId)).CommandText;
                    Assert.Contains("FROM [CTD_LayoutJobItems]", query);
                    Assert.Contains("WHERE [t0].[GX_JobID] = @p0", query);
                    Assert.EndsWith("ORDER BY [t0].[UpdatedOn] DESC", query.Trim());

                    JobItem item = new JobItem { JobItemID = Guid.NewGuid(), JobUID = jobId, Job = new Job { JobID = jobId } };
                    string file = TelneVexForm.JobLayoutFile(db, item);
                    Assert.Equal(Path.Combine(data, "Jobs", jobId.ToString(), item.JobItemID.ToString(), item.JobItemID + ".nest"), file);
                }
            }
            finally
            {
                PublicSettings.CurrentConnection = null;
            }
        }

        [Fact]
        public void WithoutAConnectionAJobOpensTheEditorEmptyAndSaysSo()
        {
            MainForm.Hasp = new Security();
            using (MainForm mainForm = new MainForm())
            {
                mainForm.Controls.OfType<System.Windows.Forms.FlowLayoutPanel>().Single().Controls.OfType<ProductButton>().First().Enabled = true;
                Guid jobId = Guid.NewGuid();
                MainForm.StartupLayoutJob = jobId;
                mainForm.OpenStartupLayout();
                TelneVexForm form = Assert.IsType<TelneVexForm>(mainForm.ProductControl());
                Assert.Empty(form.Nest().slabs);
                Assert.EndsWith("/job:" + jobId, mainForm.Controls.OfType<System.Windows.Forms.Label>().Last().Text);
            }
        }
    }
}
