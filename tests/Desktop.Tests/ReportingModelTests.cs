using System;
using System.IO;
using System.Linq;
using Reporting.Models;
using Telerik.Reporting;
using Xunit;

namespace Desktop.Tests
{
    public class ReportingModelTests
    {
        [Fact]
        public void TheReportTreeHoldsTheReportFoldersAndFilesAndAFileBecomesTheReportSource()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports");
            Directory.CreateDirectory(Path.Combine(folder, "Inventory"));
            File.WriteAllText(Path.Combine(folder, "Inventory", "Stock.trdp"), "");
            File.WriteAllText(Path.Combine(folder, "Sales.trdx"), "");
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "");
            try
            {
                var model = new ReportingModel();
                model.PopulateReports();

                Assert.Equal(new[] { "Inventory", "Sales.trdx" }, model.Tree.Select(n => n.Data.name));
                var stock = model.Tree[0].Children.Single();
                Assert.Equal("Stock.trdp", stock.Data.name);

                model.SelectedReport = stock;
                Assert.Equal(stock.Data.fullPath, Assert.IsType<UriReportSource>(model.ReportSource).Uri);
                model.SelectedReport = model.Tree[0];
                Assert.Null(model.ReportSource);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AStartTimeInThePastMakesTheTaskInvalid()
        {
            var task = new DailyTask { Program = "Sales.trdx" };
            task.StartTime = DateTime.Now.AddHours(-1);
            Assert.False(task.IsValid);
            Assert.Equal(new[] { "TaskScheduling_StartTimeWrongDate" }, task.GetErrors("StartTime").Cast<string>());

            task.StartTime = DateTime.Now.AddHours(1);
            Assert.True(task.IsValid);
        }
    }
}
