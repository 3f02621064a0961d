using GarteLio.GallevanDatabase.DXF;
using Gallevan.ViewModel;
using Xunit;

namespace Desktop.Tests
{
    public class DXFOptionTests
    {
        // Only a selected machine configuration can be deleted (the database is out of reach).
        [Fact]
        public void DeletingNeedsASelectedConfiguration()
        {
            var options = new DXFOptionViewModel("Server=127.0.0.1,1;Database=none;User Id=sa;Password=none;Connect Timeout=1");
            bool raised = false;
            options.DeleteSelectedConfiguration.CanExecuteChanged += (s, e) => raised = true;

            Assert.False(options.DeleteSelectedConfiguration.CanExecute(null));
            options.SelectedConfiguration = new DXFOutputSettings();

            Assert.True(raised);
            Assert.True(options.DeleteSelectedConfiguration.CanExecute(null));
        }

        // A delete that cannot reach the database is reported, not passed off as done.
        [Fact]
        public void AFailedDeleteIsReported()
        {
            var options = new DXFOptionViewModel("Server=127.0.0.1,1;Database=none;User Id=sa;Password=none;Connect Timeout=1");
            options.PreventRemoteUpdate = true;
            options.MachineConfigurations.Add(new DXFOutputSettings { Name = "Saw1" });
            options.PreventRemoteUpdate = false;

            Assert.ThrowsAny<System.Data.Common.DbException>(() => options.DeleteSelectedConfiguration.Execute(null));
        }
    }
}
